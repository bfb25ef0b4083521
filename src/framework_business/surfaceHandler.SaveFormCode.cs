/*
 * Generates the source text of a save routine for a form whose fields are defined as data. It also
 * builds SQL column lists for reading a surface's published records, and checks whether a label's
 * source field is a time field. BuildSaveFormCode walks the surface's field definitions. For each
 * field type it appends statements that copy a web control's value onto a typed object named "o"
 * plus the surface name, then appends an insert-or-update call. BuildPublishedSelectColumns loads
 * field definitions from pal_SurfaceField and turns each into a column expression on the alias
 * publ, resolving list and lookup keys to display text through subqueries. Both builders skip
 * fields whose names start with an underscore, and all three methods pass exceptions to
 * exception.HandleException with the session user and then return their default result.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using framework_library;
using Framework.Business.Frontend;

namespace framework_business
{
    //handle surfaces
    public partial class surfaceHandler
    {
        /// <summary>
        /// The emitted text is not compiled here. It refers to names it expects its host to supply:
        /// base.Entity, base.ParentSurfaceItemId, _surfaceItem, result, xData, utils,
        /// pnlSurfaceForm, Server, and one control per field named exactly like the field.
        /// generatedCode is assigned only at the very end, so on any exception it keeps whatever
        /// the caller passed in. Every element of surfaceFields must be an oSurfaceField, since the
        /// foreach casts each item and a wrong type throws into the catch.
        /// </summary>
        private static void BuildSaveFormCode(ref string generatedCode, oSurface _surface, ArrayList surfaceFields)
        {
            try
            {

                System.Text.StringBuilder c = new System.Text.StringBuilder();
                // The typed class name is "o" plus the surface name, e.g. a surface named Invoice
                // gives oInvoice. That name is used for the object and for the typeof passed to
                // the data calls at the end.
                string _surfaceName = "o" + _surface.name;
                // The emitted code starts from a new object and swaps in base.Entity when one
                // exists, so an edit keeps its loaded values. This includes recId, which later
                // decides update versus insert. Properties whose control is empty are then left as
                // loaded.
                c.AppendLine(_surfaceName + " _obj = new " + _surfaceName + "();");
                c.AppendLine("if (base.Entity != null)");
                c.AppendLine("_obj = (" + _surfaceName + ")base.Entity;");
                // itemID, surfaceId and isActive are set on every save regardless of what the form
                // holds.
                c.AppendLine("_obj.itemID = _surfaceItem.recId;");
                c.AppendLine("_obj.surfaceId = _surfaceItem.surfaceId;");
                c.AppendLine("_obj.isActive = true;");
                c.AppendLine("");
                // Each field yields one block of statements framed by begin and end comments
                // naming the field, so a field's code can be found in the generated text.
                foreach (oSurfaceField field in surfaceFields)
                {
                    // Fields whose names start with an underscore get no statements, so their
                    // properties keep the loaded entity's value.
                    if (field.surfaceFieldName.StartsWith("_") == false)
                    {
                        // The stored type id is converted to the enum without a range check. An id
                        // that matches no case below emits nothing for that field.
                        pNums.FieldType fieldType = (pNums.FieldType)Enum.ToObject(typeof(pNums.FieldType), field.surfaceFieldTypeId);
                        switch (fieldType)
                        {
                            case pNums.FieldType.Label:
                                // A label whose relationalSurface is "date" shows the creation
                                // date, and once the record has been updated it appends the update
                                // date in parentheses.
                                if (field.relationalSurface == "date")
                                {
                                    c.AppendLine("// **** Label: " + field.surfaceFieldName + " *****");
                                    // A dateUpdated year of 1900 or earlier is read as "never
                                    // updated", so only the creation date is written.
                                    c.AppendLine("if (_surfaceItem.dateUpdated.Year <= 1900)");
                                    c.AppendLine("_obj." + field.surfaceFieldName + " = utils.formatDateToString(_surfaceItem.dateCreated);");
                                    c.AppendLine("else");
                                    c.AppendLine("_obj." + field.surfaceFieldName + " = utils.formatDateToString(_surfaceItem.dateCreated) + \" (last updated on \" + utils.formatDateToString(_surfaceItem.dateUpdated) + \")\";");
                                    c.AppendLine("// **** Label: " + field.surfaceFieldName + " End *****");
                                }
                                else if (field.relationalSurface == "user")
                                {
                                    c.AppendLine("// **** Label: " + field.surfaceFieldName + " *****");
                                    // An updatedBy of zero means no update yet. The label then
                                    // takes the display name of the first shared user whose recId
                                    // equals createdBy, and the break stops after that user.
                                    c.AppendLine("if (_surfaceItem.updatedBy == 0)");
                                    c.AppendLine("{");
                                    c.AppendLine("foreach (ovUserShared createUsr in xData.GetTypedByCriteriaSpecific(\"recId\", typeof(ovUserShared), \"recId\", _surfaceItem.createdBy.ToString()))");
                                    c.AppendLine("{");
                                    c.AppendLine("_obj." + field.surfaceFieldName + " = createUsr.userDisplay;");
                                    c.AppendLine("break;");
                                    c.AppendLine("}");
                                    c.AppendLine("}");
                                    c.AppendLine("else");
                                    c.AppendLine("{");
                                    // Otherwise the current label text is cut before its first "("
                                    // and the updater's name is appended, so repeated saves
                                    // replace the suffix instead of stacking it. For example, "Ann
                                    // (last updated by Bob)" updated by Cy becomes "Ann " followed
                                    // by " (last updated by Cy)".
                                    c.AppendLine("foreach (ovUserShared updateUsr in xData.GetTypedByCriteriaSpecific(\"recId\", typeof(ovUserShared), \"recId\", _surfaceItem.updatedBy.ToString()))");
                                    c.AppendLine("{");
                                    c.AppendLine("if (_obj." + field.surfaceFieldName +".IndexOf(\"(\") >= 0)");
                                    c.AppendLine("_obj." + field.surfaceFieldName + " = _obj." + field.surfaceFieldName + ".Substring(0, _obj." + field.surfaceFieldName + ".IndexOf(\"(\")) + \" (last updated by \" + updateUsr.userDisplay + \")\";");
                                    c.AppendLine("else");
                                    c.AppendLine("_obj." + field.surfaceFieldName + " = _obj." + field.surfaceFieldName + " + \" (last updated by \" + updateUsr.userDisplay + \")\";");
                                    c.AppendLine("break;");
                                    c.AppendLine("}");
                                    c.AppendLine("}");
                                    c.AppendLine("// **** Label: " + field.surfaceFieldName + " End *****");
                                }
                                else if (field.isLabelHidden == false && field.isHidden == false)
                                {
                                    //search attachment config field                                    
                                    oSurfaceField eField = new oSurfaceField();
                                    // Other visible labels copy their display control. When
                                    // relationalFields is numeric it is the recId of another
                                    // field, which is looked up to see whether this label belongs
                                    // to an attachment.
                                    int labelId = 0;
                                    if (int.TryParse(field.relationalFields, out labelId))
                                    {
                                        // If several rows match, the last one wins. If none match,
                                        // or relationalFields is not a number, eField stays a new
                                        // default object.
                                        foreach (oSurfaceField _field in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "recId", field.relationalFields, "", "pal_"))
                                        {
                                            eField = _field;
                                        }
                                    }
                                    // GetHashCode on an int-based enum returns its underlying
                                    // value, so this compares the referenced field's type id with
                                    // Attachment. Labels tied to an attachment emit nothing.
                                    if (eField.surfaceFieldTypeId == pNums.FieldType.Attachment.GetHashCode())
                                    {
                                        //ignore attachment config label fields
                                    }
                                    else
                                    {
                                        c.AppendLine("// **** Label: " + field.surfaceFieldName + " *****");
                                        // The value comes from a control named lbl plus the field
                                        // name plus Value, e.g. lblStatusValue for a field named
                                        // Status.
                                        c.AppendLine("_obj." + field.surfaceFieldName + " = lbl" + field.surfaceFieldName + "Value.Text;");
                                        c.AppendLine("// **** Label: " + field.surfaceFieldName + " End *****");
                                    }
                                }
                                break;

                            // Text fields copy the control's Text without a check, so an empty box
                            // stores an empty string, unlike the number and date fields below.
                            case pNums.FieldType.Text:
                                c.AppendLine("// **** Text: " + field.surfaceFieldName + " *****");
                                c.AppendLine("_obj." + field.surfaceFieldName + " = " + field.surfaceFieldName + ".Text;");
                                c.AppendLine("// **** Text: " + field.surfaceFieldName + " END *****");
                                break;

                            case pNums.FieldType.Number:
                                switch (field.surfaceFieldName)
                                {
                                    // A number field named ParentSurfaceItemId is filled from the
                                    // host rather than from a control, which links the record to
                                    // its parent item.
                                    case "ParentSurfaceItemId":
                                        c.AppendLine("// **** Parent Surface Item ID: " + field.surfaceFieldName + " *****");
                                        c.AppendLine("_obj." + field.surfaceFieldName + " = base.ParentSurfaceItemId;");
                                        c.AppendLine("// **** Parent Surface Item ID: " + field.surfaceFieldName + " END *****");
                                        break;
                                    default:
                                        c.AppendLine("// **** Number: " + field.surfaceFieldName + " *****");
                                        // Empty text leaves the property as loaded. Non-empty text
                                        // goes through int.Parse in the generated code, so
                                        // non-numeric input throws there at save time.
                                        c.AppendLine("if (" + field.surfaceFieldName + ".Text != String.Empty)");
                                        c.AppendLine("_obj." + field.surfaceFieldName + " = int.Parse(" + field.surfaceFieldName + ".Text);");
                                        c.AppendLine("// **** Number: " + field.surfaceFieldName + " END *****");
                                        break;

                                }
                                break;

                            case pNums.FieldType.Decimal:
                                c.AppendLine("// **** Decimal: " + field.surfaceFieldName + " *****");
                                // Same pattern as numbers, but parsed with decimal.Parse, which
                                // follows the current culture's number format.
                                c.AppendLine("if (" + field.surfaceFieldName + ".Text != String.Empty)");
                                c.AppendLine("_obj." + field.surfaceFieldName + " = decimal.Parse(" + field.surfaceFieldName + ".Text);");
                                c.AppendLine("// **** Decimal: " + field.surfaceFieldName + "END *****");
                                break;

                            case pNums.FieldType.Picklist:
                                c.AppendLine("// **** Picklist: " + field.surfaceFieldName + " *****");
                                // Custom sources store SelectedValue as text. The branches below
                                // choose what else is stored: "oSurface" stores the selected
                                // item's visible text, other relational objects store
                                // SelectedValue, and anything else is a lookup id.
                                if (field.isCustomSource)
                                {
                                    c.AppendLine("_obj." + field.surfaceFieldName + " = " + field.surfaceFieldName + ".SelectedValue;");
                                }
                                else if (field.relationalObject.Length > 0 && field.relationalObject == "oSurface")
                                {
                                    // When nothing is selected, an empty string is stored instead
                                    // of reading Text from a null item.
                                    c.AppendLine("_obj." + field.surfaceFieldName + " = " + field.surfaceFieldName + ".SelectedItem != null ? " + field.surfaceFieldName + ".SelectedItem.Text : \"\"; ");
                                }
                                else if (field.relationalObject.Length > 0 && field.relationalObject != "0")
                                {
                                    c.AppendLine("_obj." + field.surfaceFieldName + " = " + field.surfaceFieldName + ".SelectedValue;");
                                }
                                else //surfaceLookup object
                                {
                                    // Lookup-backed picklists store the selected value parsed as
                                    // an integer recId.
                                    c.AppendLine("_obj." + field.surfaceFieldName + " = int.Parse(" + field.surfaceFieldName + ".SelectedValue);");                                    
                                }
                                c.AppendLine("// **** Picklist: " + field.surfaceFieldName + " END *****");
                                break;
                            case pNums.FieldType.MultiPicklist:
                                c.AppendLine("// **** Multi-Picklist: " + field.surfaceFieldName + " *****");
                                // The selected item values are joined with commas, e.g. selections
                                // with values 3 and 7 store "3,7". No selection stores an empty
                                // string.
                                c.AppendLine("var lst" + field.surfaceFieldName + " = " + field.surfaceFieldName + ".Items.GetSelectedItems();");
                                c.AppendLine("_obj." + field.surfaceFieldName + " = String.Join(\",\", lst" + field.surfaceFieldName + ".Select(x => x.Value).ToArray());");
                                c.AppendLine("// **** Multi-Picklist: " + field.surfaceFieldName + " END *****");
                                break;

                            case pNums.FieldType.Date:
                                c.AppendLine("// **** Date Picker: " + field.surfaceFieldName + " *****");
                                c.AppendLine("if (" + field.surfaceFieldName + ".Text != String.Empty)");
                                // For year-only date fields the box holds just a year, which is
                                // parsed and stored as the first of January of that year. Other
                                // dates go through utils.formatStringToDate.
                                if (field.surfaceDateTypeId == (int)pNums.SurfaceDateType.Year)
                                    c.AppendLine("_obj." + field.surfaceFieldName + " = new DateTime(int.Parse(" + field.surfaceFieldName + ".Text), 1, 1);");
                                else
                                    c.AppendLine("_obj." + field.surfaceFieldName + " = utils.formatStringToDate(" + field.surfaceFieldName + ".Text);");
                                c.AppendLine("// **** Date Picker: " + field.surfaceFieldName + " END *****");
                                break;

                            case pNums.FieldType.Time:
                                c.AppendLine("// **** Clock Picker: " + field.surfaceFieldName + " *****");
                                // Time fields follow the same empty-check pattern and convert
                                // through utils.formatStringToTime.
                                c.AppendLine("if (" + field.surfaceFieldName + ".Text != String.Empty)");
                                c.AppendLine("_obj." + field.surfaceFieldName + " = utils.formatStringToTime(" + field.surfaceFieldName + ".Text);");
                                c.AppendLine("// **** Clock Picker: " + field.surfaceFieldName + " END *****");
                                break;

                            case pNums.FieldType.Checkbox:
                                c.AppendLine("// **** Checkbox: " + field.surfaceFieldName + " *****");
                                // Checkboxes always write their state, so an unchecked box saves
                                // false.
                                c.AppendLine("_obj." + field.surfaceFieldName + " = " + field.surfaceFieldName + ".Checked;");
                                c.AppendLine("// **** Checkbox: " + field.surfaceFieldName + " END *****");
                                break;

                            case pNums.FieldType.RadioButtonList:
                                c.AppendLine("// **** RadioButtonList: " + field.surfaceFieldName + " *****");
                                // Radio lists mirror picklists, with two differences: there is no
                                // "oSurface" branch, and the lookup branch skips parsing when
                                // nothing is selected, leaving the loaded value.
                                if (field.isCustomSource)
                                {
                                    c.AppendLine("_obj." + field.surfaceFieldName + " = " + field.surfaceFieldName + ".SelectedValue;");
                                }
                                else if (field.relationalObject.Length > 0 && field.relationalObject != "0")
                                {
                                    c.AppendLine("_obj." + field.surfaceFieldName + " = " + field.surfaceFieldName + ".SelectedValue;");
                                }
                                else //lookup object
                                {
                                    c.AppendLine("if (" + field.surfaceFieldName + ".SelectedValue != String.Empty)");
                                    c.AppendLine("_obj." + field.surfaceFieldName + " = int.Parse(" + field.surfaceFieldName + ".SelectedValue);");
                                }
                                c.AppendLine("// **** RadioButtonList: " + field.surfaceFieldName + " END *****");
                                break;

                            case pNums.FieldType.Caption:
                                c.AppendLine("// **** Caption: " + field.surfaceFieldName + " *****");
                                // Captions are read from the control's Text, like text fields.
                                c.AppendLine("_obj." + field.surfaceFieldName + " = " + field.surfaceFieldName + ".Text;");
                                c.AppendLine("// **** Caption: " + field.surfaceFieldName + " END *****");
                                break;

                            // Formula fields emit nothing, so their property is never set from the
                            // form and keeps the loaded entity's value.
                            case pNums.FieldType.FormulaField:
                                break;

                            case pNums.FieldType.Address:
                                c.AppendLine("// **** Address: " + field.surfaceFieldName + " *****");
                                // An address is spread over six text boxes, found under
                                // pnlSurfaceForm by the field name plus a digit from 1 to 6. A box
                                // that is not found is null in the generated code.
                                c.AppendLine("TextBox txtAddress" + field.surfaceFieldName + "1 = (TextBox)pnlSurfaceForm.FindControl(\"" + field.surfaceFieldName + "1\");");
                                c.AppendLine("TextBox txtAddress" + field.surfaceFieldName + "2 = null;");
                                c.AppendLine("txtAddress" + field.surfaceFieldName + "2 = (TextBox)pnlSurfaceForm.FindControl(\"" + field.surfaceFieldName + "2\");");
                                c.AppendLine("TextBox txtAddress" + field.surfaceFieldName + "3 = (TextBox)pnlSurfaceForm.FindControl(\"" + field.surfaceFieldName + "3\");");
                                c.AppendLine("TextBox txtAddress" + field.surfaceFieldName + "4 = (TextBox)pnlSurfaceForm.FindControl(\"" + field.surfaceFieldName + "4\");");
                                c.AppendLine("TextBox txtAddress" + field.surfaceFieldName + "5 = (TextBox)pnlSurfaceForm.FindControl(\"" + field.surfaceFieldName + "5\");");
                                c.AppendLine("TextBox txtAddress" + field.surfaceFieldName + "6 = (TextBox)pnlSurfaceForm.FindControl(\"" + field.surfaceFieldName + "6\");");                                
                                // Each present box from 1 to 4 adds "~n~text~|~", and each missing
                                // box adds only "~|~", so positions stay countable. For example,
                                // only box 1 present with "A" gives "~1~A~|~~|~~|~~|~" after box
                                // 4.
                                c.AppendLine("string addressFull" + field.surfaceFieldName + " = string.Empty;");
                                c.AppendLine("if (txtAddress" + field.surfaceFieldName + "1 != null)");
                                c.AppendLine("addressFull" + field.surfaceFieldName + " += \"~1~\" + txtAddress" + field.surfaceFieldName + "1.Text + \"~|~\";");
                                c.AppendLine("else");
                                c.AppendLine("addressFull" + field.surfaceFieldName + " += \"~|~\";");
                                c.AppendLine("if (txtAddress" + field.surfaceFieldName + "2 != null)");
                                c.AppendLine("addressFull" + field.surfaceFieldName + " += \"~2~\" + txtAddress" + field.surfaceFieldName + "2.Text + \"~|~\";");
                                c.AppendLine("else");
                                c.AppendLine("addressFull" + field.surfaceFieldName + " += \"~|~\";");
                                c.AppendLine("if (txtAddress" + field.surfaceFieldName + "3 != null)");
                                c.AppendLine("addressFull" + field.surfaceFieldName + " += \"~3~\" + txtAddress" + field.surfaceFieldName + "3.Text + \"~|~\";");
                                c.AppendLine("else");
                                c.AppendLine("addressFull" + field.surfaceFieldName + " += \"~|~\";");
                                c.AppendLine("if (txtAddress" + field.surfaceFieldName + "4 != null)");
                                c.AppendLine("addressFull" + field.surfaceFieldName + " += \"~4~\" + txtAddress" + field.surfaceFieldName + "4.Text + \"~|~\";");
                                c.AppendLine("else");
                                c.AppendLine("addressFull" + field.surfaceFieldName + " += \"~|~\";");
                                // When box 5 exists but is left empty, a fixed default text is
                                // stored in its place, so the fifth part always carries a value.
                                c.AppendLine("if (txtAddress" + field.surfaceFieldName + "5 != null){");
                                c.AppendLine("if (txtAddress" + field.surfaceFieldName + "5.Text == String.Empty)");
                                c.AppendLine("addressFull" + field.surfaceFieldName + " += \"~5~South Africa~|~\";");
                                c.AppendLine("else");
                                c.AppendLine("addressFull" + field.surfaceFieldName + " += \"~5~\" + txtAddress" + field.surfaceFieldName + "5.Text + \"~|~\";");
                                c.AppendLine("}");
                                c.AppendLine("else{");
                                c.AppendLine("addressFull" + field.surfaceFieldName + " += \"~|~\";");
                                c.AppendLine("}");
                                // Box 6 is appended without a trailing separator and adds nothing
                                // when it is missing.
                                c.AppendLine("if (txtAddress" + field.surfaceFieldName + "6 != null)");
                                c.AppendLine("addressFull" + field.surfaceFieldName + " += \"~6~\" + txtAddress" + field.surfaceFieldName + "6.Text;");
                                c.AppendLine(" //remove the last \"~|~\" if line 4 is empty");
                                c.AppendLine("if (addressFull" + field.surfaceFieldName + ".Substring(addressFull" + field.surfaceFieldName + ".Length - 4).Equals(\"~|~\") && addressFull" + field.surfaceFieldName + ".Length > 4)");
                                c.AppendLine("addressFull" + field.surfaceFieldName + " = addressFull" + field.surfaceFieldName + ".Substring(0, addressFull" + field.surfaceFieldName + ".Length - 4);");
                                // The whole encoded string is stored in the one property.
                                c.AppendLine("_obj." + field.surfaceFieldName + " = addressFull" + field.surfaceFieldName + ";");
                                c.AppendLine("// **** Address: " + field.surfaceFieldName + " END *****");
                                break;

                            case pNums.FieldType.CheckboxList:
                                c.AppendLine("// **** CheckboxList: " + field.surfaceFieldName + " *****");
                                c.AppendLine("string lst" + field.surfaceFieldName + " = String.Empty;");
                                // There are two layouts. With alternateView the control is a list
                                // whose selected item values are collected. Otherwise it is a
                                // container of separate CheckBox children whose IDs carry the item
                                // key after the field name and an underscore.
                                if (field.alternateView)
                                {
                                    c.AppendLine("foreach (ListItem item in " + field.surfaceFieldName + ".Items)");
                                    c.AppendLine("{");
                                    c.AppendLine("if (item.Selected)");
                                    c.AppendLine("{");
                                    c.AppendLine("if (lst" + field.surfaceFieldName + " == String.Empty)");
                                    c.AppendLine("lst" + field.surfaceFieldName + " = item.Value;");
                                    c.AppendLine("else");
                                    c.AppendLine("lst" + field.surfaceFieldName + " += \",\" + item.Value;");
                                    c.AppendLine("}");
                                    c.AppendLine("}");
                                }
                                else
                                {
                                    c.AppendLine("foreach (Control ctl in " + field.surfaceFieldName + ".Controls)");
                                    c.AppendLine("{");
                                    // Only children whose exact runtime type is CheckBox count,
                                    // because GetType is compared for equality.
                                    c.AppendLine("if(ctl.GetType() == typeof(CheckBox))");
                                    c.AppendLine("{");
                                    c.AppendLine("if(((CheckBox)ctl).Checked)");
                                    c.AppendLine("{");
                                    c.AppendLine("if(lst" + field.surfaceFieldName + " == String.Empty)");
                                    // For a field named Colors, a checked box with ID Colors_4
                                    // contributes "4", and checked boxes 4 and 9 give "4,9".
                                    c.AppendLine("lst" + field.surfaceFieldName + " = ctl.ID.Replace(\"" + field.surfaceFieldName + "_\", \"\");");
                                    c.AppendLine("else");
                                    c.AppendLine("lst" + field.surfaceFieldName + " += \",\" + ctl.ID.Replace(\"" + field.surfaceFieldName + "_\", \"\");");
                                    c.AppendLine("}");
                                    c.AppendLine("}");
                                    c.AppendLine("}");
                                }

                                // With nothing selected the property becomes an empty string.
                                c.AppendLine("_obj." + field.surfaceFieldName + " = lst" + field.surfaceFieldName + ";");
                                c.AppendLine("// **** CheckboxList: " + field.surfaceFieldName + " END *****");
                                break;

                            case pNums.FieldType.Image:
                                c.AppendLine("// **** Image: " + field.surfaceFieldName + " *****");
                                // Nothing is written when no file was uploaded, so the stored
                                // image path is kept.
                                c.AppendLine("if (" + field.surfaceFieldName + ".UploadedFiles.Count > 0)");
                                c.AppendLine("{");
                                c.AppendLine("foreach (UploadedFile file in " + field.surfaceFieldName + ".UploadedFiles)");
                                c.AppendLine("{");
                                c.AppendLine("string ext = " + field.surfaceFieldName + ".UploadedFiles[0].GetExtension();");
                                // Each file gets a new GUID name plus an extension, so uploads
                                // never collide with earlier files in the folder.
                                c.AppendLine("string newfilename = Guid.NewGuid().ToString() + ext;");
                                c.AppendLine("string tempPath = Server.MapPath(\"~/upload/temp/\") + newfilename;");
                                c.AppendLine("string destDir = Server.MapPath(\"~/upload/surface/\" + _surfaceItem.recId.ToString() + \"/\");");
                                // Both folders are passed to utils.validateFolder before anything
                                // is written to them.
                                c.AppendLine("utils.validateFolder(Server.MapPath(\"~/upload/temp/\"));");
                                c.AppendLine("utils.validateFolder(destDir);");
                                // The property holds the path relative to upload/surface, e.g.
                                // item 42 stores "42/" plus the new file name. With several files,
                                // the last one processed stays.
                                c.AppendLine("_obj." + field.surfaceFieldName + " = _surfaceItem.recId + \"/\" + newfilename; ");
                                // The file is first saved under upload/temp, then resized into the
                                // item's folder with a maximum width of 800.
                                c.AppendLine("file.SaveAs(tempPath);");
                                c.AppendLine("utils.ResizeImageMaxWidth(tempPath, destDir, newfilename, true, true, 800);");
                                // If a preview div named after the field plus "Div" exists, its
                                // background is pointed at the new image, so this response shows
                                // it.
                                c.AppendLine("HtmlGenericControl imageDiv = (HtmlGenericControl)pnlSurfaceForm.FindControl(\"" + field.surfaceFieldName + "Div\");");
                                c.AppendLine("if (imageDiv != null)");
                                c.AppendLine("{");
                                c.AppendLine("string imageUrl = \"/upload/surface/\" + _surfaceItem.recId + \"/\" + newfilename;");
                                c.AppendLine("imageDiv.Style.Add(\"background-image\", \"url(\" + imageUrl + \")\");");
                                c.AppendLine("}");
                                c.AppendLine("}");
                                c.AppendLine("}");
                                c.AppendLine("// **** Image: " + field.surfaceFieldName + " END *****");
                                break;
                            case pNums.FieldType.Button:
                                c.AppendLine("// **** Button: " + field.surfaceFieldName + " *****");
                                // Buttons store their display text as a string literal baked into
                                // the generated code. Backslashes are doubled before quotes are
                                // escaped, so say "hi" becomes "say \"hi\"". Doing it the other
                                // way round would double the backslashes just added for the
                                // quotes.
                                c.AppendLine("_obj." + field.surfaceFieldName + " = \"" + (field.surfaceFieldDisplay ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"") + "\";");
                                c.AppendLine("// **** Button: " + field.surfaceFieldName + " END *****");
                                break;

                            case pNums.FieldType.BarcodeScanner:
                                c.AppendLine("// **** BarcodeScanner: " + field.surfaceFieldName + " *****");
                                // Scanner input is read from the control's Text, like a text
                                // field.
                                c.AppendLine("_obj." + field.surfaceFieldName + " = " + field.surfaceFieldName + ".Text;");
                                c.AppendLine("// **** BarcodeScanner: " + field.surfaceFieldName + " END *****");
                                break;
                        }
                    }
                }
                c.AppendLine("//Handle any custom control saving here... TO DO");
                // A positive recId, carried over from base.Entity, routes to UpdateTyped, and
                // result takes that call's return value.
                c.AppendLine("if(_obj.recId > 0)//update");
                c.AppendLine("{");
                c.AppendLine("result = xData.UpdateTyped(\"recId\", _obj.recId.ToString(), typeof(" + _surfaceName + "), _obj, \"publ_\", false);");
                c.AppendLine("}");
                c.AppendLine("else//save");
                c.AppendLine("{");
                // On insert, SaveTyped's return is taken as the new recId. result is set true only
                // when that id is positive; otherwise result keeps whatever the host had.
                c.AppendLine("_obj.recId = xData.SaveTyped(\"recId\", typeof(" + _surfaceName + "), _obj, \"publ_\", false);");
                c.AppendLine("if(_obj.recId > 0)");
                c.AppendLine("result = true;");
                c.AppendLine("}");
                // Storing the object back on base.Entity makes a later save through the same host
                // update the record just inserted instead of inserting it again.
                c.AppendLine("base.Entity = _obj;");
                generatedCode = c.ToString();
            }
            catch (Exception ex)
            {
                // Errors are logged with the session user, and generatedCode keeps its previous
                // value.
                exception.HandleException("surfaceHandler:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, HttpContext.Current.Session["user"], true);
            }
        }

        /// <summary>
        /// Returns comma-separated column expressions for the published rows of one surface. The
        /// expressions refer to the alias publ, so the caller's query must alias the data table
        /// that way. allFields picks active, non-hidden fields; otherwise only grid, filter and
        /// grouped fields plus ParentSurfaceItemId are used. Returns an empty string when nothing
        /// matches or on error.
        /// </summary>
        public static string BuildPublishedSelectColumns(int surfaceId, bool allFields, bool showAllActiveFields = false)
        {
            string query = string.Empty;
            try
            {
                string sql = string.Empty;
                if (allFields)
                {
                    // All three queries exclude the same set of field type ids and sort by
                    // gridSequence, which fixes the column order of the result.
                    sql = @"Select sf.* from pal_SurfaceField sf where sf.surfaceFieldTypeId NOT IN (1,2,16,11,19)   and sf.isActive = 1 and isHidden = 0 and sf.surfaceId = " + surfaceId.ToString() + "  order by sf.gridSequence";
                }
                else
                {
                    sql = @"Select sf.* from pal_SurfaceField sf where sf.surfaceFieldTypeId NOT IN (1,2,16,11,19)   and sf.isActive = 1 and sf.surfaceId = " + surfaceId.ToString() + " and (sf.isGrid = 1 or sf.isFilter = 1 or sf.surfaceFieldName = 'ParentSurfaceItemId' or sf.isGrouped = 1)  order by sf.gridSequence";
                }

                // This is checked after allFields, so it replaces whichever query was chosen above
                // with every active field, hidden or not.
                if (showAllActiveFields == true)
                {
                    sql = @"Select sf.* from pal_SurfaceField sf where sf.surfaceFieldTypeId NOT IN (1,2,16,11,19)   and sf.isActive = 1 and sf.surfaceId = " + surfaceId.ToString() + "  order by sf.gridSequence";
                }              
                System.Data.DataTable surfaceFields = xData.GetCustomTypedTable(sql, false);
                System.Text.StringBuilder selectStatement = new System.Text.StringBuilder();
                // The rows are turned into oSurfaceField objects so field properties can drive
                // each column choice.
                foreach (oSurfaceField field in utils.ConvertDataTableToList(surfaceFields, typeof(oSurfaceField)))
                {
                    // Underscore-prefixed names are skipped, the same rule the save code builder
                    // uses.
                    if (field.surfaceFieldName.StartsWith("_") == false)
                    {
                        pNums.FieldType fieldType = (pNums.FieldType)Enum.ToObject(typeof(pNums.FieldType), field.surfaceFieldTypeId);
                        // A comma goes before every column after the first. Every branch below
                        // appends something, so no empty entries appear between commas.
                        if (selectStatement.Length > 1)
                        {
                            selectStatement.Append(",");
                        }
                        switch (fieldType)
                        {
                            case pNums.FieldType.Picklist:
                                // Custom sources turn the stored key into display text with a TOP
                                // 1 subquery aliased back to the field name, so the result column
                                // keeps the field's name.
                                if (field.isCustomSource == true && field.relationalObject != string.Empty)
                                {
                                    string refTable = string.Empty;
                                    string refColumns = string.Empty;
                                    if (field.relationalObject == "pal_User")
                                    {
                                        // pal_User is read through pal_vUserShared and its
                                        // userDisplay column.
                                        refTable = "pal_vUserShared";
                                        refColumns = "userDisplay";
                                    }
                                    else
                                    {
                                        refTable = field.relationalObject;
                                        // relationalFields lists display columns to join with
                                        // single spaces in SQL, e.g. "firstName,lastName" becomes
                                        // firstName + ' ' + lastName.
                                        string[] values = field.relationalFields.Split(char.Parse(","));
                                        foreach (string value in values)
                                        {
                                            if (refColumns == string.Empty)
                                                refColumns = value;
                                            else
                                                refColumns = refColumns + " + ' ' + " + value;
                                        }
                                    }
                                    // relationalValues names the key column compared with the
                                    // stored value, and a NULL stored value is compared as an
                                    // empty string.
                                    selectStatement.Append("(SELECT Top 1 " + refColumns + " FROM " + refTable + " WHERE " + field.relationalValues + " = ISNULL(publ.[" + field.surfaceFieldName + "],''))[" + field.surfaceFieldName + "]");
                                }
                                else if (field.relationalObject.Length > 0 && field.relationalObject == "oSurface")
                                {
                                    // For "oSurface" the stored value is already display text,
                                    // because the save code writes the selected item's text, so
                                    // the raw column is returned.
                                    selectStatement.Append("publ.[" + field.surfaceFieldName + "]");
                                }
                                else if (field.relationalObject.Length > 0 && field.relationalObject != "0") 
                                {                                   
                                    // Other relational objects are described by an oModule row
                                    // matched on objectName. If several match, the last row's
                                    // valueField and displayField are used; if none match, both
                                    // stay empty.
                                    System.Data.DataTable dt = xData.GetTypedByCriteriaSpecificTable("recId", typeof(oModule), "objectName", field.relationalObject, "", "pal_");
                                    string values = string.Empty;
                                    string displays = string.Empty;
                                    foreach (System.Data.DataRow dr in dt.Rows)
                                    {
                                        values = dr["valueField"].ToString();
                                        displays = dr["displayField"].ToString();
                                    }                                     
									// The table name is pal_ plus the object name without its
									// first character, e.g. oCountry gives pal_Country. The
									// subquery returns the valueField column where the
									// displayField column equals the stored value, with NULL
									// compared as 0.
									selectStatement.Append("(SELECT Top 1 " + values + " FROM pal_" + field.relationalObject.Substring(1) + " WHERE " + displays + " = ISNULL(publ.[" + field.surfaceFieldName + "],0))[" + field.surfaceFieldName + "]");
                                }
                                else if(field.relationalObject == string.Empty || field.relationalObject == "0")
                                {                                   
                                    // Otherwise the stored value is a pal_SurfaceLookup recId,
                                    // which is replaced by that row's display text.
                                    selectStatement.Append("(Select display FROM pal_SurfaceLookup where recId = ISNULL(publ.[" + field.surfaceFieldName + "],0))[" + field.surfaceFieldName + "]");
                                }
                                else
                                {
                                    selectStatement.Append("publ.[" + field.surfaceFieldName + "]");
                                }
                                break;
                            case pNums.FieldType.RadioButtonList:
                                // Radio lists resolve like picklists, except that "oSurface" gets
                                // no raw-column shortcut and falls into the module lookup below.
                                if (field.isCustomSource == true && field.relationalObject != string.Empty)
                                {
                                    string refTable = string.Empty;
                                    string refColumns = string.Empty;
                                    if (field.relationalObject == "pal_User")
                                    {
                                        refTable = "pal_vUserShared";
                                        refColumns = "userDisplay";
                                    }
                                    else
                                    {
                                        refTable = field.relationalObject;
                                        string[] values = field.relationalFields.Split(char.Parse(","));
                                        foreach (string value in values)
                                        {
                                            if (refColumns == string.Empty)
                                                refColumns = value;
                                            else
                                                refColumns = refColumns + " + ' ' + " + value;
                                        }
                                    }
                                    selectStatement.Append("(SELECT Top 1 " + refColumns + " FROM " + refTable + " WHERE " + field.relationalValues + " = ISNULL(publ.[" + field.surfaceFieldName + "],''))[" + field.surfaceFieldName + "]");
                                }
                                else if (field.relationalObject.Length > 0 && field.relationalObject != "0")
                                {                               
                                    System.Data.DataTable dt = xData.GetTypedByCriteriaSpecificTable("recId", typeof(oModule), "objectName", field.relationalObject, "", "pal_");
                                    string values = string.Empty;
                                    string displays = string.Empty;
                                    foreach (System.Data.DataRow dr in dt.Rows)
                                    {
                                        values = dr["valueField"].ToString();
                                        displays = dr["displayField"].ToString();
                                    }                                    
									selectStatement.Append("(SELECT Top 1 " + values + " FROM pal_" + field.relationalObject.Substring(1) + " WHERE " + displays + " = ISNULL(publ.[" + field.surfaceFieldName + "],0))[" + field.surfaceFieldName + "]");
                                }
                                else if (field.relationalObject == string.Empty || field.relationalObject == "0")
                                {
                                    selectStatement.Append("(Select display FROM pal_SurfaceLookup where recId = ISNULL(publ.[" + field.surfaceFieldName + "],0))[" + field.surfaceFieldName + "]");
                                }
                                else
                                {
                                    selectStatement.Append("publ.[" + field.surfaceFieldName + "]");
                                }
                                break;
                            case pNums.FieldType.MultiPicklist:
                                // Multi-value fields store comma-separated keys. The function's
                                // splitdata rows select the matching display values, FOR XML
                                // PATH('') joins them with a leading comma each, and STUFF deletes
                                // the first character. For example, keys "3,7" give "Red,Blue".
                                if (field.isCustomSource == true && field.relationalObject != string.Empty)
                                {
                                    string refTable = string.Empty;
                                    string refColumns = string.Empty;
                                    if (field.relationalObject == "pal_User")
                                    {
                                        refTable = "pal_vUserShared";
                                        refColumns = "userDisplay";
                                    }
                                    else
                                    {
                                        refTable = field.relationalObject;
                                        string[] values = field.relationalFields.Split(char.Parse(","));
                                        foreach (string value in values)
                                        {
                                            if (refColumns == string.Empty)
                                                refColumns = value;
                                            else
                                                refColumns = refColumns + " + ' ' + " + value;
                                        }
                                    }
                                    // The display expression is cast to varchar before each comma
                                    // is prepended.
                                    selectStatement.Append("(STUFF((SELECT ',' + cast(" + refColumns + " as varchar) FROM " + refTable + " WHERE " + field.relationalValues + " IN(SELECT splitdata FROM dbo.SplitString(ISNULL(publ.[" + field.surfaceFieldName + "],''), ','))" +  " FOR XML PATH('')), 1, 1, ''))[" + field.surfaceFieldName + "]");
                                }
                                else
                                {
                                    // Lookup-backed values are further limited to rows in the
                                    // field's lookupCategory.
                                    selectStatement.Append("(STUFF((SELECT ',' + cast(Display as varchar) FROM pal_SurfaceLookup L WHERE recId IN(SELECT splitdata FROM dbo.SplitString([" + field.surfaceFieldName + "], ',')) AND categoryId = " + field.lookupCategory + " FOR XML PATH('')), 1, 1, ''))[" + field.surfaceFieldName + "]");
                                }
                                break;
                            case pNums.FieldType.CheckboxList:
                                // Checkbox lists build the same comma-joined display text as
                                // multi-picklists.
                                if (field.isCustomSource == true && field.relationalObject != string.Empty)
                                {
                                    string refTable = string.Empty;
                                    string refColumns = string.Empty;
                                    if (field.relationalObject == "pal_User")
                                    {
                                        refTable = "pal_vUserShared";
                                        refColumns = "userDisplay";
                                    }
                                    else
                                    {
                                        refTable = field.relationalObject;
                                        string[] values = field.relationalFields.Split(char.Parse(","));
                                        foreach (string value in values)
                                        {
                                            if (refColumns == string.Empty)
                                                refColumns = value;
                                            else
                                                refColumns = refColumns + " + ' ' + " + value;
                                        }
                                    }
                                    // Unlike the multi-picklist, the display columns are not cast,
                                    // so they are concatenated with the comma as they are.
                                    selectStatement.Append("(STUFF((SELECT ',' + " + refColumns + " FROM " + refTable + " WHERE " + field.relationalValues + " IN(SELECT splitdata FROM dbo.SplitString(ISNULL(publ.[" + field.surfaceFieldName + "],''), ','))" + " FOR XML PATH('')), 1, 1, ''))[" + field.surfaceFieldName + "]");
                                }
                                else
                                {
                                    selectStatement.Append("(STUFF((SELECT ',' + Display FROM pal_SurfaceLookup L WHERE recId IN(SELECT splitdata FROM dbo.SplitString([" + field.surfaceFieldName + "], ',')) AND categoryId = " + field.lookupCategory + " FOR XML PATH('')), 1, 1, ''))[" + field.surfaceFieldName + "]");
                                }
                                break;
                            case pNums.FieldType.Date:
                                if (field.surfaceDateTypeId == (int)pNums.SurfaceDateType.Year)
                                {
                                    // Year-only dates return just the YEAR number, aliased to the
                                    // field name, which matches the save code storing the first of
                                    // January of that year.
                                    selectStatement.Append("YEAR(publ.[" + field.surfaceFieldName + "])[" + field.surfaceFieldName + "] ");
                                }
                                else
                                    selectStatement.Append("publ.[" + field.surfaceFieldName + "]");
                                break;
                            default:
                                // Every other type returns the stored column unchanged.
                                selectStatement.Append("publ.[" + field.surfaceFieldName + "]");
                                break;
                        }

                    }
                }
                // query is assigned only here, so an exception earlier leaves it as an empty
                // string.
                query = selectStatement.ToString();
            }
            catch (Exception ex)
            {
                exception.HandleException("surfaceHandler:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, HttpContext.Current.Session["user"], true);
            }
            return query;
        }
        /// <summary>
        /// Tells whether the field a label points at is a Time field. The label's relationalSurface
        /// holds the source surface id and relationalFields holds the source field's recId. Both
        /// are sent as one comma-joined criteria pair against surfaceId and recId.
        /// </summary>
        private static bool LabelSourceIsTime(oSurfaceField labelField)
        {
            bool resultTime = false;
            try
            {
                int eFieldSurId = 0;
                // A relationalSurface that is not an integer, such as the "date" and "user" values
                // the save code handles, gives false without a query.
                if (int.TryParse(labelField.relationalSurface.ToString(), out eFieldSurId))
                {
                    // For surface 12 and field 34 the values passed are "12,34", matched in order
                    // to surfaceId and recId.
                    foreach (oSurfaceField _field in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,recId", (eFieldSurId.ToString() + "," + labelField.relationalFields.ToString()), "", "pal_"))
                    {
                        if (_field.surfaceFieldTypeId == (int)pNums.FieldType.Time)
                            resultTime = true;
                        // Only the first returned field is examined; the loop exits after it
                        // whether or not it is a Time field.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // On error the call is logged, and the method returns false unless a match was
                // already found.
                exception.HandleException("surfaceHandler:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, HttpContext.Current.Session["user"], true);
            }
            return resultTime;
        }
    }
}
