/*
 * Produces, as a string of C# source, the body of a routine that loads one record for a surface
 * and pushes its values into page controls: read-only view labels when isView is set, editable
 * form controls otherwise. The generator first emits code that fetches the record for the current
 * surface item into _obj and assigns it to base.Entity. It then walks the supplied surface field
 * definitions in order and appends one marked block per field, chosen by the field's type and by
 * the isView flag. Some branches query xData while the text is being built, to resolve relational
 * field, module or lookup metadata, so those lookups run at generation time rather than when the
 * emitted code runs. The finished text goes back through the ref parameter, and any exception is
 * passed to the framework exception handler.
 */
namespace framework_business
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Text;
    using System.Web;
    using Framework.Business.Frontend;

    public partial class surfaceHandler
    {
        /// <summary>
        /// Builds the populate routine for _surface from the oSurfaceField entries in
        /// surfaceFields. The emitted text relies on names that must exist where it is compiled:
        /// _surfaceItem, xData, utils, base.Entity, pnlSurfaceView or pnlSurfaceForm, and one
        /// control per field named from surfaceFieldName. isView switches every branch between
        /// label output and form-control output. The result replaces generatedCode only on success.
        /// </summary>
        private static void BuildPopulateFormCode(ref string generatedCode, oSurface _surface, ArrayList surfaceFields, bool isView)
        {
            // generatedCode is assigned only as the last statement of this block. If any metadata
            // lookup or string operation throws part way through, the caller's string keeps its
            // previous value and the partial text in the builder is discarded.
            try
            {
                // prefix is the marker for view mode used throughout the switch. It stays empty
                // for the edit form, where controls are named after the field itself. It becomes
                // "lblv" for the view, where labels carry that prefix. Many branches test prefix
                // != string.Empty rather than isView, so the two must stay in step.
                string prefix = "";

                if (isView) prefix = "lblv";

                // All generated text accumulates in _methodBuilder, one AppendLine per emitted
                // source line. The emitted code therefore has one statement or brace per line, in
                // the order the appends run.
                StringBuilder _methodBuilder = new StringBuilder();
                StringBuilder _innerMethodBuilder = new StringBuilder();

                _methodBuilder.AppendLine(@"//instantiate object and fetch the data for it");
                // The entity class name is "o" followed by the surface name, so a surface named
                // Contact yields the type oContact and the declaration "oContact _obj = new
                // oContact();". A new instance is created first, so _obj is never null in the
                // emitted code even when no record matches.
                string objName = "o" + _surface.name;
                _methodBuilder.AppendLine(objName + " _obj = new " + objName + "();");
                // The emitted loop asks xData for records of the entity type whose itemId equals
                // the current surface item's recId and keeps only the first one through the break.
                // If nothing matches, _obj stays the freshly constructed instance and every later
                // field block reads that object's values.
                _methodBuilder.AppendLine(@"foreach(" + objName + @" ob in xData.GetTypedByCriteriaSpecific(""recId"", typeof(" + objName + @"), ""itemId"", _surfaceItem.recId.ToString(), """", ""publ_""))");
                _methodBuilder.AppendLine(@"{");
                _methodBuilder.AppendLine(@"_obj = ob;");
                _methodBuilder.AppendLine(@"break;");
                _methodBuilder.AppendLine(@"}");
                _methodBuilder.AppendLine(@"//cast object to entity");
                // The entity is assigned before any field code, so base.Entity is set even when
                // the surface has no fields or every field block is skipped.
                _methodBuilder.AppendLine(@"base.Entity = _obj;");
                // Fields are processed in list order, and their generated blocks appear in that
                // same order. Generated local names are built from surfaceFieldName or recId, so
                // two fields with the same name would emit duplicate declarations in the same
                // scope.
                foreach (oSurfaceField _surfaceField in surfaceFields)
                {
                    // Any field whose name begins with an underscore emits nothing at all, not
                    // even the marker comments.
                    if (!_surfaceField.surfaceFieldName.StartsWith("_"))
                    {
                        // The stored integer type id is turned into a pNums.FieldType with
                        // Enum.ToObject. An id with no matching named member still converts, but
                        // no case below matches it, so such a field emits nothing because the
                        // switch has no default.
                        pNums.FieldType _myFieldType = (pNums.FieldType)Enum.ToObject(typeof(pNums.FieldType), _surfaceField.surfaceFieldTypeId);
                        switch (_myFieldType)
                        {
                            case pNums.FieldType.Label:
                                // A label emits code only when neither the label nor the field is
                                // marked hidden. Otherwise the case falls through to the break
                                // with no output.
                                if (!_surfaceField.isLabelHidden && !_surfaceField.isHidden)
                                {
                                    // When relationalSurface holds this field's own surfaceId as
                                    // text, the label shows the value of another field on the same
                                    // surface. The relational field definitions are then looked up
                                    // by the ids in relationalFields.
                                    if (_surfaceField.surfaceId.ToString() == _surfaceField.relationalSurface)
                                    {
                                        // This query runs now, during generation. It loads the
                                        // oSurfaceField metadata whose recId matches
                                        // relationalFields, and that metadata decides which
                                        // display code is emitted for the label.
                                        foreach (oSurfaceField _myRelationalSurfaceField in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "recId", _surfaceField.relationalFields, "", "pal_"))
                                        {
                                            // Every emitted block is wrapped in start and END
                                            // marker comments that carry the field name, which
                                            // makes the generated source searchable per field.
                                            _methodBuilder.AppendLine(@"// **** Label: " + _surfaceField.surfaceFieldName + " *****");
                                            //if relational field is a picklist or radio button list then you need to get the relational field's value and lookup the display value
                                            if (_myRelationalSurfaceField.surfaceFieldTypeId == pNums.FieldType.Picklist.GetHashCode() || _myRelationalSurfaceField.surfaceFieldTypeId == pNums.FieldType.RadioButtonList.GetHashCode())
                                            {
                                                //handle as custom picklist or related module picklist or surface picklist 
                                                if (_myRelationalSurfaceField.isCustomSource)
                                                {
                                                    // A custom-source list needs a relationalObject that
                                                    // is neither empty nor "0". If it is either, nothing
                                                    // is emitted for this label apart from the marker
                                                    // comments.
                                                    if (_myRelationalSurfaceField.relationalObject != string.Empty && _myRelationalSurfaceField.relationalObject != "0")
                                                    {
                                                        string selectFields = string.Empty;
                                                        // relationalFields is split on commas and the column
                                                        // names are joined with a SQL space concatenation.
                                                        // For example "FirstName,LastName" becomes
                                                        // "FirstName + ' ' + LastName", which the query
                                                        // below aliases as Display.
                                                        string[] _relationalFields = _myRelationalSurfaceField.relationalFields.Split(char.Parse(","));
                                                        foreach (string _field in _relationalFields)
                                                        {
                                                            if (selectFields == string.Empty) selectFields = _field; else selectFields = selectFields + " + ' ' + " + _field;
                                                        }

                                                        //for custom picklist relational object will be the table name
                                                        _methodBuilder.AppendLine(@"if (_obj." + _myRelationalSurfaceField.surfaceFieldName + ".ToString() != String.Empty){");
                                                        // The emitted query selects the Display expression
                                                        // from the table in relationalObject where the
                                                        // column named by relationalValues equals the stored
                                                        // value. Single quotes in the stored value are
                                                        // doubled at run time, so a stored value O'Neil
                                                        // becomes 'O''Neil' in the SQL text.
                                                        _methodBuilder.AppendLine(@"string query = ""Select " + selectFields + @" AS Display FROM " + _myRelationalSurfaceField.relationalObject + @" WHERE " + _myRelationalSurfaceField.relationalValues + @" = '"" + _obj." + _myRelationalSurfaceField.surfaceFieldName + @".ToString().Replace(""'"", ""''"") + ""'"";");
                                                        // The table variable is named dt plus the relational
                                                        // field name. It is declared inside the braces
                                                        // opened by the preceding emitted if, as is the
                                                        // query variable, so several labels can each declare
                                                        // query without clashing.
                                                        _methodBuilder.AppendLine(@"DataTable dt" + _myRelationalSurfaceField.surfaceFieldName + @" = xData.GetCustomTypedTable(query);");
                                                        _methodBuilder.AppendLine(@"foreach(DataRow row in dt" + _myRelationalSurfaceField.surfaceFieldName + @".Rows)");
                                                        _methodBuilder.AppendLine(@"{");
                                                        // Only the first returned row is used, through the
                                                        // emitted break. In view mode the target is lblv
                                                        // plus the label name plus Value; on the form it is
                                                        // lbl plus the label name plus Value.
                                                        if (prefix != string.Empty)
                                                            _methodBuilder.AppendLine(prefix + _surfaceField.surfaceFieldName + @"Value.Text = row[0].ToString();");
                                                        else
                                                            _methodBuilder.AppendLine(@"lbl" + _surfaceField.surfaceFieldName + @"Value.Text = row[0].ToString();");
                                                        _methodBuilder.AppendLine(@"break;");
                                                        _methodBuilder.AppendLine(@"}");
                                                        _methodBuilder.AppendLine(@"}");
                                                    }
                                                }
                                                else
                                                {
                                                    // For a list whose source is another surface
                                                    // ("oSurface"), the stored value is shown as it is,
                                                    // with no lookup. The emitted if has no braces, so
                                                    // it guards only the single assignment line that
                                                    // follows it.
                                                    if (_myRelationalSurfaceField.relationalObject.Length > 0 && _myRelationalSurfaceField.relationalObject == "oSurface")
                                                    {
                                                        _methodBuilder.AppendLine(@"if (_obj." + _myRelationalSurfaceField.surfaceFieldName + ".ToString() != String.Empty)");
                                                        if (prefix != string.Empty)
                                                            _methodBuilder.AppendLine(prefix + _surfaceField.surfaceFieldName + @"Value.Text = _obj." + _myRelationalSurfaceField.surfaceFieldName + @".ToString();");
                                                        else
                                                            _methodBuilder.AppendLine(@"lbl" + _surfaceField.surfaceFieldName + @"Value.Text = _obj." + _myRelationalSurfaceField.surfaceFieldName + @".ToString();");
                                                    }
                                                    else if (_myRelationalSurfaceField.relationalObject.Length > 0 && _myRelationalSurfaceField.relationalObject != "0")
                                                    {
                                                        string valueField = string.Empty;
                                                        string displayField = string.Empty;
                                                        // Module metadata is read now to find which columns
                                                        // of the related class hold the stored value and the
                                                        // display text. The loop keeps the last row's
                                                        // values. If no oModule row matches, both names stay
                                                        // empty and the emitted code contains an empty
                                                        // member name.
                                                        DataTable dtModule = xData.GetTypedByCriteriaSpecificTable("recId", typeof(oModule), "objectName", _myRelationalSurfaceField.relationalObject, "", "pal_");
                                                        foreach (DataRow rowModule in dtModule.Rows) { valueField = rowModule["valueField"].ToString(); displayField = rowModule["displayField"].ToString(); }
                                                        // The emitted loop fetches items of the related
                                                        // module class whose valueField matches the stored
                                                        // value, and the label takes the displayField of the
                                                        // first match.
                                                        _methodBuilder.AppendLine(@"foreach(" + _myRelationalSurfaceField.relationalObject + @" itm in xData.GetTypedByCriteriaSpecific(""recId"", typeof(" + _myRelationalSurfaceField.relationalObject + @"), """ + valueField + @""", _obj." + _myRelationalSurfaceField.surfaceFieldName + @".ToString()))");
                                                        _methodBuilder.AppendLine(@"{");
                                                        if (prefix != string.Empty)
                                                            _methodBuilder.AppendLine(prefix + _surfaceField.surfaceFieldName + @"Value.Text = itm." + displayField + @".ToString();");
                                                        else
                                                            _methodBuilder.AppendLine(@"lbl" + _surfaceField.surfaceFieldName + @"Value.Text = itm." + displayField + @".ToString();");
                                                        _methodBuilder.AppendLine(@"break;");
                                                        _methodBuilder.AppendLine(@"}");
                                                    }
                                                    else
                                                    {
                                                        // Any remaining list, with relationalObject empty or
                                                        // "0", is treated as a lookup-backed list. The
                                                        // stored value is used as an oSurfaceLookup recId,
                                                        // and the display text of the first match is shown.
                                                        _methodBuilder.AppendLine(@"if (_obj." + _myRelationalSurfaceField.surfaceFieldName + ".ToString() != String.Empty){");
                                                        _methodBuilder.AppendLine(@"foreach(oSurfaceLookup look in xData.GetTypedByCriteriaSpecific(""recId"", typeof(oSurfaceLookup), ""recId"", _obj." + _myRelationalSurfaceField.surfaceFieldName + @".ToString()))");
                                                        _methodBuilder.AppendLine(@"{");
                                                        if (prefix != string.Empty)
                                                            _methodBuilder.AppendLine(prefix + _surfaceField.surfaceFieldName + @"Value.Text = look.display;");
                                                        else
                                                            _methodBuilder.AppendLine(@"lbl" + _surfaceField.surfaceFieldName + @"Value.Text = look.display;");
                                                        _methodBuilder.AppendLine(@"break;");
                                                        _methodBuilder.AppendLine(@"}");
                                                        _methodBuilder.AppendLine(@"}");
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // A related field that is not a list or radio list
                                                // is copied into the label through ToString, and
                                                // only when its string form is non-empty.
                                                _methodBuilder.AppendLine(@"if (_obj." + _myRelationalSurfaceField.surfaceFieldName + ".ToString() != String.Empty)");
                                                if (prefix != string.Empty)
                                                    _methodBuilder.AppendLine(prefix + _surfaceField.surfaceFieldName + @"Value.Text = _obj." + _myRelationalSurfaceField.surfaceFieldName + @".ToString();");
                                                else
                                                    _methodBuilder.AppendLine(@"lbl" + _surfaceField.surfaceFieldName + @"Value.Text = _obj." + _myRelationalSurfaceField.surfaceFieldName + @".ToString();");
                                            }
                                            _methodBuilder.AppendLine(@"// **** Label: " + _surfaceField.surfaceFieldName + @" END *****");
                                            break;//note we should only have one related field for a label however user can select more. 
                                        }
                                    }
                                    else if (_surfaceField.relationalSurface.ToString() != "date" && _surfaceField.relationalSurface.ToString() != "user" && _surfaceField.relationalSurface.ToString() != "static")
                                    {
                                        // The case of a label tied to another surface, excluding
                                        // the "date", "user" and "static" sources, starts here. If
                                        // relationalFields is not an integer, no lookup runs and
                                        // the type test below reads the freshly constructed
                                        // oSurfaceField.
                                        oSurfaceField myRelationalField = new oSurfaceField();
                                        int itemId = 0;
                                        if (int.TryParse(_surfaceField.relationalFields, out itemId))
                                        {
                                            // If several definitions match, the loop keeps the
                                            // last one.
                                            foreach (oSurfaceField _myRelationalSurfaceField in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "recId", _surfaceField.relationalFields, "", "pal_"))
                                            {
                                                myRelationalField = _myRelationalSurfaceField;
                                            }
                                        }

                                        // When the related field is an attachment, nothing is
                                        // emitted for this label, not even marker comments.
                                        if (myRelationalField.surfaceFieldTypeId == pNums.FieldType.Attachment.GetHashCode())
                                        {
                                            //handled up stream elsewhere
                                        }
                                        else
                                        {
                                            _methodBuilder.AppendLine(@"// **** Label: " + _surfaceField.surfaceFieldName + @" *****");
                                            // In this branch the label shows its own stored value,
                                            // _obj plus the label's name, rather than the related
                                            // field's value. Unlike most label branches, the
                                            // emitted test compares the value to String.Empty
                                            // directly without calling ToString.
                                            _methodBuilder.AppendLine(@"if (_obj." + _surfaceField.surfaceFieldName + " != String.Empty)");
                                            if (prefix != string.Empty)
                                                _methodBuilder.AppendLine(prefix + _surfaceField.surfaceFieldName + @"Value.Text = _obj." + _surfaceField.surfaceFieldName + @".ToString();");
                                            else
                                                _methodBuilder.AppendLine(@"lbl" + _surfaceField.surfaceFieldName + @"Value.Text = _obj." + _surfaceField.surfaceFieldName + @".ToString();");
                                            _methodBuilder.AppendLine(@"// **** Label: " + _surfaceField.surfaceFieldName + @" END *****");
                                        }
                                    }
                                }
                                break;
                            // Text fields copy the stored string into the control's Text when it
                            // is non-empty. On the form the control carries the field's own name;
                            // in view mode it is lblv plus the name, with no Value suffix, unlike
                            // labels.
                            case pNums.FieldType.Text:
                                _methodBuilder.AppendLine(@"// **** Text: " + _surfaceField.surfaceFieldName + @" *****");
                                _methodBuilder.AppendLine(@"if (_obj." + _surfaceField.surfaceFieldName + " != String.Empty)");
                                _methodBuilder.AppendLine(prefix + _surfaceField.surfaceFieldName + @".Text = _obj." + _surfaceField.surfaceFieldName + @";");
                                _methodBuilder.AppendLine(@"// **** Text: " + _surfaceField.surfaceFieldName + @" END *****");
                                break;
                            case pNums.FieldType.Number:
                                // A number field named ParentSurfaceItemId is skipped entirely.
                                // Every other number is written through ToString without an
                                // emptiness check.
                                if (_surfaceField.surfaceFieldName != "ParentSurfaceItemId")
                                {
                                    _methodBuilder.AppendLine(@"// **** Number: " + _surfaceField.surfaceFieldName + @" *****");
                                    _methodBuilder.AppendLine(prefix + _surfaceField.surfaceFieldName + @".Text = _obj." + _surfaceField.surfaceFieldName + @".ToString();");
                                    _methodBuilder.AppendLine(@"// **** Number: " + _surfaceField.surfaceFieldName + @" END *****");
                                }
                                break;
                            case pNums.FieldType.Decimal:
                                _methodBuilder.AppendLine(@"// **** Decimal: " + _surfaceField.surfaceFieldName + @" *****");
                                // Decimal values are converted to a string and passed through
                                // utils.returnFormattedDecimal before being shown, so display
                                // formatting is decided by that helper.
                                _methodBuilder.AppendLine(prefix + _surfaceField.surfaceFieldName + @".Text = utils.returnFormattedDecimal(Convert.ToString(_obj." + _surfaceField.surfaceFieldName + @"));");
                                _methodBuilder.AppendLine(@"// **** Decimal: " + _surfaceField.surfaceFieldName + @" END *****");
                                break;
                            case pNums.FieldType.Picklist:
                                _methodBuilder.AppendLine(@"// **** Picklist: " + _surfaceField.surfaceFieldName + @" *****");
                                // In view mode a picklist is rendered as text showing the resolved
                                // display value. On the form the list control is filled with its
                                // options and the stored value is selected.
                                if (prefix != string.Empty)
                                {
                                    if (_surfaceField.isCustomSource)
                                    {
                                        // A custom-source picklist in view mode uses the same
                                        // single-row Display query as the relational label branch,
                                        // but it writes into lblv plus the field name.
                                        if (_surfaceField.relationalObject != string.Empty && _surfaceField.relationalObject != "0")
                                        {
                                            string selectFields = string.Empty;
                                            string[] _relationalFields = _surfaceField.relationalFields.Split(char.Parse(","));
                                            foreach (string _field in _relationalFields)
                                            {
                                                if (selectFields == string.Empty) selectFields = _field; else selectFields = selectFields + " + ' ' + " + _field;
                                            }

                                            //for custom picklist relational object will be the table name
                                            _methodBuilder.AppendLine(@"if (_obj." + _surfaceField.surfaceFieldName + ".ToString() != String.Empty){");
                                            // The stored value of this picklist is quoted with
                                            // single quotes doubled and compared against the
                                            // relationalValues column, and the first returned row
                                            // supplies the text.
                                            _methodBuilder.AppendLine(@"string query = ""Select " + selectFields + @" AS Display FROM " + _surfaceField.relationalObject + @" WHERE " + _surfaceField.relationalValues + @" = '"" + _obj." + _surfaceField.surfaceFieldName + @".ToString().Replace(""'"", ""''"") + ""'"";");
                                            _methodBuilder.AppendLine(@"DataTable dt" + _surfaceField.surfaceFieldName + @" = xData.GetCustomTypedTable(query);");
                                            _methodBuilder.AppendLine(@"foreach(DataRow row in dt" + _surfaceField.surfaceFieldName + @".Rows)");
                                            _methodBuilder.AppendLine(@"{");
                                            _methodBuilder.AppendLine(prefix + _surfaceField.surfaceFieldName + @".Text = row[0].ToString();");
                                            _methodBuilder.AppendLine(@"break;");
                                            _methodBuilder.AppendLine(@"}");
                                            _methodBuilder.AppendLine(@"}");
                                        }
                                    }
                                    else
                                    {
                                        if (_surfaceField.relationalObject.Length > 0 && _surfaceField.relationalObject == "oSurface")
                                        {
                                            // for surface pick list relational field will be the surfaceFieldId int
                                            _methodBuilder.AppendLine(prefix + _surfaceField.surfaceFieldName + @".Text = _obj." + _surfaceField.surfaceFieldName + @";");
                                        }
                                        else if (_surfaceField.relationalObject.Length > 0 && _surfaceField.relationalObject != "0")
                                        {
                                            string valueField = string.Empty;
                                            string displayField = string.Empty;
                                            // The module metadata lookup runs at generation time
                                            // and keeps the last matching row's valueField and
                                            // displayField, as in the label branch.
                                            DataTable dtModule = xData.GetTypedByCriteriaSpecificTable("recId", typeof(oModule), "objectName", _surfaceField.relationalObject, "", "pal_");
                                            foreach (DataRow rowModule in dtModule.Rows) { valueField = rowModule["valueField"].ToString(); displayField = rowModule["displayField"].ToString(); }
                                            //for related module picklist relational object will be the namaspace class name
                                            _methodBuilder.AppendLine(@"if (_obj." + _surfaceField.surfaceFieldName + ".ToString() != String.Empty){");
                                            // Related module items whose valueField equals the
                                            // stored value are fetched, and the first item's
                                            // displayField becomes the view text.
                                            _methodBuilder.AppendLine(@"foreach(" + _surfaceField.relationalObject + @" itm in xData.GetTypedByCriteriaSpecific(""recId"", typeof(" + _surfaceField.relationalObject + @"), """ + valueField + @""", _obj." + _surfaceField.surfaceFieldName + @".ToString()))");
                                            _methodBuilder.AppendLine(@"{");
                                            _methodBuilder.AppendLine(prefix + _surfaceField.surfaceFieldName + @".Text = itm." + displayField + @".ToString();");
                                            _methodBuilder.AppendLine(@"break;");
                                            _methodBuilder.AppendLine(@"}");
                                            _methodBuilder.AppendLine(@"}");
                                        }
                                        else
                                        {
                                            // A lookup-backed picklist in view mode resolves the
                                            // stored value as an oSurfaceLookup recId and shows
                                            // look.display for the first match.
                                            _methodBuilder.AppendLine(@"if (_obj." + _surfaceField.surfaceFieldName + ".ToString() != String.Empty){");
                                            _methodBuilder.AppendLine(@"foreach (oSurfaceLookup look in xData.GetTypedByCriteriaSpecific(""recId"", typeof(oSurfaceLookup), ""recId"", _obj." + _surfaceField.surfaceFieldName + @".ToString()))");
                                            _methodBuilder.AppendLine(@"{");
                                            _methodBuilder.AppendLine(prefix + _surfaceField.surfaceFieldName + @".Text = look.display;");
                                            _methodBuilder.AppendLine(@"break;");
                                            _methodBuilder.AppendLine(@"}");
                                            _methodBuilder.AppendLine(@"}");
                                        }
                                    }
                                }
                                else
                                {
                                    // On the form a custom-source picklist is bound to a query
                                    // built at generation time. The list text is the Display
                                    // expression and each item's value is the relationalValues
                                    // column.
                                    if (_surfaceField.isCustomSource)
                                    {
                                        if (_surfaceField.relationalObject != string.Empty && _surfaceField.relationalObject != "0")
                                        {
                                            //build select for query
                                            string selectFields = string.Empty;
                                            string[] _relationalFields = _surfaceField.relationalFields.Split(char.Parse(","));
                                            foreach (string _field in _relationalFields)
                                            {
                                                if (selectFields == string.Empty) selectFields = _field; else selectFields = selectFields + " + ' ' + " + _field;
                                            }

                                            // The full query text is fixed now. For example,
                                            // relationalValues Id, relationalFields
                                            // "FirstName,LastName" and relationalObject People
                                            // give "Select Id,FirstName + ' ' + LastName As
                                            // Display FROM People ". A non-empty where and order
                                            // by are then appended in that order, each followed by
                                            // a space.
                                            string _query = "Select " + _surfaceField.relationalValues + @"," + selectFields + @" As Display FROM " + _surfaceField.relationalObject + @" ";

                                            // relationalWhere is inserted as written, after the
                                            // WHERE keyword, with no quoting or checks.
                                            if (_surfaceField.relationalWhere != string.Empty)
                                            {
                                                //append where to query if there is one
                                                _query = _query + "WHERE " + _surfaceField.relationalWhere + @" ";
                                            }

                                            // The ORDER By clause is added only after any WHERE
                                            // clause, which keeps the SQL clause order valid.
                                            if (_surfaceField.relationalOrderBy != string.Empty)
                                            {
                                                //append order by to query if there is one
                                                _query = _query + "ORDER By " + _surfaceField.relationalOrderBy + @" ";
                                            }

                                            //for custom picklist relational object will be the table name
                                            _methodBuilder.AppendLine(@"string query" + _surfaceField.surfaceFieldName + @" = """ + _query + @""";");
                                            // The emitted code runs the fixed query through
                                            // xData.GetCustomTypedTable, using variables named
                                            // query and custom plus the field name, so several
                                            // picklists can share one generated method without
                                            // name clashes.
                                            _methodBuilder.AppendLine(@"DataTable custom" + _surfaceField.surfaceFieldName + @" = xData.GetCustomTypedTable(query" + _surfaceField.surfaceFieldName + @");");

                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".DataSource = custom" + _surfaceField.surfaceFieldName + @";");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".DataTextField = ""Display"";");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".DataValueField = """ + _surfaceField.relationalValues + @""";");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".DataBind();");
                                            // The Select placeholder with value "0" is inserted
                                            // after DataBind. Binding replaces the list's items,
                                            // so inserting it earlier would lose it. The
                                            // placeholder sits at index 0.
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".Items.Insert(0, new ListItem(""Select"", ""0""));");
                                        }
                                        // The stored value is selected only if an item with that
                                        // value exists, because setting SelectedValue to a value
                                        // the list lacks throws. This check is emitted even when
                                        // the query branch above was skipped, in which case it
                                        // searches whatever items the control already has.
                                        _methodBuilder.AppendLine(@"if (" + _surfaceField.surfaceFieldName + @".Items.FindByValue(_obj." + _surfaceField.surfaceFieldName + @".ToString()) != null)");
                                        _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".SelectedValue = _obj." + _surfaceField.surfaceFieldName + @".ToString();");
                                    }
                                    else
                                    {
                                        if (_surfaceField.relationalObject.Length > 0 && _surfaceField.relationalObject == "oSurface")
                                        {
                                            // The id of the source surface field comes from
                                            // relationalFields. If it does not parse, the literal
                                            // 0 is emitted. For example, relationalFields "42" and
                                            // recId 7 produce "int surfaceFieldId7 =42;".
                                            int itemId = 0;
                                            int.TryParse(_surfaceField.relationalFields, out itemId);
                                            _methodBuilder.AppendLine(@"int surfaceFieldId" + _surfaceField.recId + " =" + itemId + @";");
                                            // Variable names for this branch use the field's recId
                                            // rather than its name. xData.GetSurfaceModulePicklist
                                            // supplies DataText and DataValue columns, which
                                            // become the list's text and value fields.
                                            _methodBuilder.AppendLine(@"DataTable dtSurfaceData" + _surfaceField.recId + @" = xData.GetSurfaceModulePicklist(surfaceFieldId" + _surfaceField.recId + @");");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".DataSource = dtSurfaceData" + _surfaceField.recId + @";");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".DataTextField = ""DataText"";");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".DataValueField = ""DataValue"";");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".DataBind();");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".Items.Insert(0, new ListItem(""Select"", ""0""));");

                                            // For surface picklists the stored value is matched
                                            // against item text, not item value, and the matching
                                            // item's value is then selected. This agrees with the
                                            // view branch, which prints the stored value directly
                                            // as display text.
                                            _methodBuilder.AppendLine(@"if (" + _surfaceField.surfaceFieldName + @".Items.FindByText(_obj." + _surfaceField.surfaceFieldName + @".ToString()) != null)");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".SelectedValue = " + _surfaceField.surfaceFieldName + @".Items.FindByText(_obj." + _surfaceField.surfaceFieldName + @".ToString()).Value;");

                                        }
                                        else if (_surfaceField.relationalObject.Length > 0 && _surfaceField.relationalObject != "0")
                                        {
                                            string valueField = string.Empty;
                                            string displayField = string.Empty;
                                            // As elsewhere, the oModule row named by
                                            // relationalObject supplies the display and value
                                            // column names, and the last matching row wins.
                                            DataTable dtModule = xData.GetTypedByCriteriaSpecificTable("recId", typeof(oModule), "objectName", _surfaceField.relationalObject, "", "pal_");
                                            foreach (DataRow rowModule in dtModule.Rows) { valueField = rowModule["valueField"].ToString(); displayField = rowModule["displayField"].ToString(); }
                                            // The emitted call loads the related module's table
                                            // with empty criteria and binds it using the metadata
                                            // column names. A Select placeholder with value "0" is
                                            // then inserted at index 0.
                                            _methodBuilder.AppendLine(@"DataTable dtModuleData" + _surfaceField.surfaceFieldName + @" = xData.GetTypedByCriteriaSpecificTable(""recId"", typeof(" + _surfaceField.relationalObject + @"), """", """");");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".DataSource = dtModuleData" + _surfaceField.surfaceFieldName + @";");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".DataTextField = """ + displayField + @""";");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".DataValueField = """ + valueField + @""";");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".DataBind();");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".Items.Insert(0, new ListItem(""Select"", ""0""));");

                                            // Module picklists select by stored value, guarded by
                                            // FindByValue so that an absent value leaves the
                                            // placeholder selected.
                                            _methodBuilder.AppendLine(@"if (" + _surfaceField.surfaceFieldName + @".Items.FindByValue(_obj." + _surfaceField.surfaceFieldName + @".ToString()) != null)");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".SelectedValue = _obj." + _surfaceField.surfaceFieldName + @".ToString();");

                                        }
                                        else
                                        {
                                            // A list with no relational source is not bound here.
                                            // The emitted code only tries to select the stored
                                            // value among the items the control already holds.
                                            _methodBuilder.AppendLine(@"if (" + _surfaceField.surfaceFieldName + @".Items.FindByValue(_obj." + _surfaceField.surfaceFieldName + @".ToString()) != null)");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".SelectedValue = _obj." + _surfaceField.surfaceFieldName + @".ToString();");
                                        }
                                    }
                                }
                                _methodBuilder.AppendLine(@"// **** Picklist: " + _surfaceField.surfaceFieldName + @" END *****");
                                break;
                            // A multi-picklist stores its selected values as one comma-separated
                            // string. View mode builds display text from that string; the form
                            // binds the list and marks each stored value as selected.
                            case pNums.FieldType.MultiPicklist:
                                _methodBuilder.AppendLine(@"// **** Multi-Picklist: " + _surfaceField.surfaceFieldName + @" *****");
                                if (prefix != string.Empty)
                                {
                                    if (_surfaceField.isCustomSource)
                                    {
                                        if (_surfaceField.relationalObject != string.Empty && _surfaceField.relationalObject != "0")
                                        {
                                            //build select for query
                                            string selectFields = string.Empty;
                                            string[] _relationalFields = _surfaceField.relationalFields.Split(char.Parse(","));
                                            foreach (string _field in _relationalFields)
                                            {
                                                if (selectFields == string.Empty) selectFields = _field; else selectFields = selectFields + " + ' ' + " + _field;
                                            }

                                            // This query has the same shape as the picklist one:
                                            // value column first, then the Display alias, then the
                                            // optional WHERE and ORDER By clauses.
                                            string _query = "Select " + _surfaceField.relationalValues + @"," + selectFields + @" As Display FROM " + _surfaceField.relationalObject + @" ";

                                            if (_surfaceField.relationalWhere != string.Empty)
                                            {
                                                //append where to query if there is one
                                                _query = _query + "WHERE " + _surfaceField.relationalWhere + @" ";
                                            }

                                            if (_surfaceField.relationalOrderBy != string.Empty)
                                            {
                                                //append order by to query if there is one
                                                _query = _query + "ORDER By " + _surfaceField.relationalOrderBy + @" ";
                                            }

                                            //for custom multi picklist relational object will be the table name
                                            _methodBuilder.AppendLine(@"string query" + _surfaceField.surfaceFieldName + @" = """ + _query + @""";");
                                            _methodBuilder.AppendLine(@"DataTable custom" + _surfaceField.surfaceFieldName + @" = xData.GetCustomTypedTable(query" + _surfaceField.surfaceFieldName + @");");
                                            // The emitted loops check each result row against
                                            // every stored value, comparing the row's first column
                                            // with each comma-split piece exactly, including any
                                            // spaces.
                                            _methodBuilder.AppendLine(@"foreach (DataRow row in custom" + _surfaceField.surfaceFieldName + @".Rows)");
                                            _methodBuilder.AppendLine(@"{");
                                            _methodBuilder.AppendLine(@"foreach (string valueId in _obj." + _surfaceField.surfaceFieldName + @".Split(','))");
                                            _methodBuilder.AppendLine(@"{");
                                            _methodBuilder.AppendLine(@"if (valueId == row[0].ToString())");
                                            _methodBuilder.AppendLine(@"{");
                                            // Matching Display texts are appended to the label's
                                            // Text with no separator, in the order the query
                                            // returns rows, not the order of the stored values.
                                            _methodBuilder.AppendLine(prefix + _surfaceField.surfaceFieldName + @".Text += row[""Display""].ToString();");
                                            _methodBuilder.AppendLine(@"break;");
                                            _methodBuilder.AppendLine(@"}");
                                            _methodBuilder.AppendLine(@"}");
                                            _methodBuilder.AppendLine(@"}");
                                        }
                                    }
                                    else
                                    {
                                        // Without a custom source, each comma-separated stored
                                        // value is looked up as an oSurfaceLookup recId and its
                                        // customCode, not its display, is appended to the view
                                        // text.
                                        _methodBuilder.AppendLine(@"foreach (string valueId in _obj." + _surfaceField.surfaceFieldName + @".Split(','))");
                                        _methodBuilder.AppendLine(@"{");
                                        _methodBuilder.AppendLine(@"foreach (oSurfaceLookup look in xData.GetTypedByCriteriaSpecific(""recId"", typeof(oSurfaceLookup), ""recId"", valueId))");
                                        _methodBuilder.AppendLine(@"{");
                                        _methodBuilder.AppendLine(prefix + _surfaceField.surfaceFieldName + @".Text += look.customCode;");
                                        _methodBuilder.AppendLine(@"}");
                                        _methodBuilder.AppendLine(@"}");
                                    }
                                }
                                else
                                {
                                    if (_surfaceField.isCustomSource)
                                    {
                                        if (_surfaceField.relationalObject != string.Empty && _surfaceField.relationalObject != "0")
                                        {
                                            //build select for query
                                            string selectFields = string.Empty;
                                            string[] _relationalFields = _surfaceField.relationalFields.Split(char.Parse(","));
                                            foreach (string _field in _relationalFields)
                                            {
                                                if (selectFields == string.Empty) selectFields = _field; else selectFields = selectFields + " + ' ' + " + _field;
                                            }

                                            string _query = "Select " + _surfaceField.relationalValues + @"," + selectFields + @" As Display FROM " + _surfaceField.relationalObject + @" ";

                                            if (_surfaceField.relationalWhere != string.Empty)
                                            {
                                                //append where to query if there is one
                                                _query = _query + "WHERE " + _surfaceField.relationalWhere + @" ";
                                            }

                                            if (_surfaceField.relationalOrderBy != string.Empty)
                                            {
                                                //append order by to query if there is one
                                                _query = _query + "ORDER By " + _surfaceField.relationalOrderBy + @" ";
                                            }

                                            //for custom picklist relational object will be the table name
                                            _methodBuilder.AppendLine(@"string query" + _surfaceField.surfaceFieldName + @" = """ + _query + @""";");
                                            _methodBuilder.AppendLine(@"DataTable custom" + _surfaceField.surfaceFieldName + @" = xData.GetCustomTypedTable(query" + _surfaceField.surfaceFieldName + @");");

                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".DataSource = custom" + _surfaceField.surfaceFieldName + @";");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".DataTextField = ""Display"";");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".DataValueField = """ + _surfaceField.relationalValues + @""";");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".DataBind();");

                                            // On the form the stored string is split on commas and
                                            // each piece selects the list item whose value equals
                                            // it exactly. Pieces with no matching item are
                                            // ignored. For example "3,7" selects the items valued
                                            // "3" and "7".
                                            _methodBuilder.AppendLine("String[] arr" + _surfaceField.surfaceFieldName + " = _obj." + _surfaceField.surfaceFieldName + @".Split(char.Parse(""" + @",""));");
                                            _methodBuilder.AppendLine("foreach (string s in arr" + _surfaceField.surfaceFieldName + ")");
                                            _methodBuilder.AppendLine("{");
                                            _methodBuilder.AppendLine("foreach (ListItem item in " + _surfaceField.surfaceFieldName + ".Items)");
                                            _methodBuilder.AppendLine("{");
                                            _methodBuilder.AppendLine("if (item.Value == s)");
                                            _methodBuilder.AppendLine("{");
                                            _methodBuilder.AppendLine("item.Selected = true;");
                                            _methodBuilder.AppendLine("break;");
                                            _methodBuilder.AppendLine("}");
                                            _methodBuilder.AppendLine("}");
                                            _methodBuilder.AppendLine("}");
                                        }
                                    }
                                    else
                                    {
                                        // Without a custom source the list is not bound here, so
                                        // the stored values are matched only against items the
                                        // control already has.
                                        _methodBuilder.AppendLine("String[] arr" + _surfaceField.surfaceFieldName + " = _obj." + _surfaceField.surfaceFieldName + @".Split(char.Parse(""" + @",""));");
                                        _methodBuilder.AppendLine("foreach (string s in arr" + _surfaceField.surfaceFieldName + ")");
                                        _methodBuilder.AppendLine("{");
                                        _methodBuilder.AppendLine("foreach (ListItem item in " + _surfaceField.surfaceFieldName + ".Items)");
                                        _methodBuilder.AppendLine("{");
                                        _methodBuilder.AppendLine("if (item.Value == s)");
                                        _methodBuilder.AppendLine("{");
                                        _methodBuilder.AppendLine("item.Selected = true;");
                                        _methodBuilder.AppendLine("break;");
                                        _methodBuilder.AppendLine("}");
                                        _methodBuilder.AppendLine("}");
                                        _methodBuilder.AppendLine("}");
                                    }
                                }
                                _methodBuilder.AppendLine(@"// **** Multi-Picklist: " + _surfaceField.surfaceFieldName + @" END *****");
                                break;
                            case pNums.FieldType.Date:
                                _methodBuilder.AppendLine(@"// **** Date Picker: " + _surfaceField.surfaceFieldName + @" *****");
                                // The date is shown only when its year is greater than 1901.
                                // Otherwise the control keeps whatever text it already had.
                                _methodBuilder.AppendLine(@"if (_obj." + _surfaceField.surfaceFieldName + ".Year > 1901)");
                                // Fields whose surfaceDateTypeId equals the Year member show just
                                // the year number. Every other date type goes through
                                // utils.formatDateToString.
                                if (_surfaceField.surfaceDateTypeId == pNums.SurfaceDateType.Year.GetHashCode())
                                    _methodBuilder.AppendLine(prefix + _surfaceField.surfaceFieldName + @".Text = _obj." + _surfaceField.surfaceFieldName + @".Year.ToString();");
                                else
                                    _methodBuilder.AppendLine(prefix + _surfaceField.surfaceFieldName + @".Text = utils.formatDateToString(_obj." + _surfaceField.surfaceFieldName + @");");
                                _methodBuilder.AppendLine(@"// **** Date Picker: " + _surfaceField.surfaceFieldName + @" END *****");
                                break;
                            case pNums.FieldType.Time:
                                _methodBuilder.AppendLine(@"// **** Clock Picker: " + _surfaceField.surfaceFieldName + @" *****");
                                // Time values are always formatted through
                                // utils.formatTimeToString, with no emptiness or range guard.
                                _methodBuilder.AppendLine(prefix + _surfaceField.surfaceFieldName + @".Text = utils.formatTimeToString(_obj." + _surfaceField.surfaceFieldName + @");");
                                _methodBuilder.AppendLine(@"// **** Clock Picker: " + _surfaceField.surfaceFieldName + @" END *****");
                                break;
                            case pNums.FieldType.Checkbox:
                                _methodBuilder.AppendLine(@"// **** CheckBox: " + _surfaceField.surfaceFieldName + @" *****");
                                if (prefix != string.Empty)
                                {
                                    // In view mode the checkbox value is written as text through
                                    // ToString, which for a boolean gives True or False.
                                    _methodBuilder.AppendLine(prefix + _surfaceField.surfaceFieldName + @".Text = _obj." + _surfaceField.surfaceFieldName + @".ToString();");
                                }
                                else
                                {
                                    // On the form the stored value is assigned straight to
                                    // Checked, so the entity member must be a bool for the emitted
                                    // code to compile.
                                    _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".Checked = _obj." + _surfaceField.surfaceFieldName + @";");
                                }
                                _methodBuilder.AppendLine(@"// **** CheckBox: " + _surfaceField.surfaceFieldName + @" END *****");
                                break;
                            case pNums.FieldType.RadioButtonList:
                                _methodBuilder.AppendLine(@"// **** RadioButtonList: " + _surfaceField.surfaceFieldName + @" *****");
                                // Radio button lists follow the picklist pattern: resolved display
                                // text in view mode, a bound list with a selected value on the
                                // form. No Select placeholder is inserted in any radio branch.
                                if (prefix != string.Empty)
                                {
                                    if (_surfaceField.isCustomSource)
                                    {
                                        if (_surfaceField.relationalObject != string.Empty && _surfaceField.relationalObject != "0")
                                        {
                                            string selectFields = string.Empty;
                                            string[] _relationalFields = _surfaceField.relationalFields.Split(char.Parse(","));
                                            foreach (string _field in _relationalFields)
                                            {
                                                if (selectFields == string.Empty) selectFields = _field; else selectFields = selectFields + " + ' ' + " + _field;
                                            }

                                            //for custom picklist relational object will be the table name
                                            _methodBuilder.AppendLine(@"if (_obj." + _surfaceField.surfaceFieldName + ".ToString() != String.Empty){");
                                            // This is a single-row Display query keyed by the
                                            // stored value, with quotes doubled, and the first row
                                            // becomes the view text.
                                            _methodBuilder.AppendLine(@"string query = ""Select " + selectFields + @" AS Display FROM " + _surfaceField.relationalObject + @" WHERE " + _surfaceField.relationalValues + @" = '"" + _obj." + _surfaceField.surfaceFieldName + @".ToString().Replace(""'"", ""''"") + ""'"";");
                                            _methodBuilder.AppendLine(@"DataTable dt" + _surfaceField.surfaceFieldName + @" = xData.GetCustomTypedTable(query);");
                                            _methodBuilder.AppendLine(@"foreach(DataRow row in dt" + _surfaceField.surfaceFieldName + @".Rows)");
                                            _methodBuilder.AppendLine(@"{");
                                            _methodBuilder.AppendLine(prefix + _surfaceField.surfaceFieldName + @".Text = row[0].ToString();");
                                            _methodBuilder.AppendLine(@"break;");
                                            _methodBuilder.AppendLine(@"}");
                                            _methodBuilder.AppendLine(@"}");
                                        }
                                    }
                                    else
                                    {
                                        // Unlike the picklist branches, radio lists have no
                                        // separate oSurface branch: any relationalObject other
                                        // than empty or "0" is treated as a module class name.
                                        if (_surfaceField.relationalObject.Length > 0 && _surfaceField.relationalObject != "0")
                                        {
                                            string valueField = string.Empty;
                                            string displayField = string.Empty;
                                            DataTable dtModule = xData.GetTypedByCriteriaSpecificTable("recId", typeof(oModule), "objectName", _surfaceField.relationalObject, "", "pal_");
                                            foreach (DataRow rowModule in dtModule.Rows) { valueField = rowModule["valueField"].ToString(); displayField = rowModule["displayField"].ToString(); }
                                            //for related module picklist relational object will be the namaspace class name
                                            _methodBuilder.AppendLine(@"if (_obj." + _surfaceField.surfaceFieldName + ".ToString() != String.Empty){");
                                            _methodBuilder.AppendLine(@"foreach(" + _surfaceField.relationalObject + @" itm in xData.GetTypedByCriteriaSpecific(""recId"", typeof(" + _surfaceField.relationalObject + @"), """ + valueField + @""", _obj." + _surfaceField.surfaceFieldName + @".ToString()))");
                                            _methodBuilder.AppendLine(@"{");
                                            _methodBuilder.AppendLine(prefix + _surfaceField.surfaceFieldName + @".Text = itm." + displayField + @".ToString();");
                                            _methodBuilder.AppendLine(@"break;");
                                            _methodBuilder.AppendLine(@"}");
                                            _methodBuilder.AppendLine(@"}");
                                        }
                                        else
                                        {
                                            // With no relational object, the stored value is
                                            // resolved as an oSurfaceLookup recId and look.display
                                            // is shown.
                                            _methodBuilder.AppendLine(@"if (_obj." + _surfaceField.surfaceFieldName + ".ToString() != String.Empty){");
                                            _methodBuilder.AppendLine(@"foreach (oSurfaceLookup look in xData.GetTypedByCriteriaSpecific(""recId"", typeof(oSurfaceLookup), ""recId"", _obj." + _surfaceField.surfaceFieldName + @".ToString()))");
                                            _methodBuilder.AppendLine(@"{");
                                            _methodBuilder.AppendLine(prefix + _surfaceField.surfaceFieldName + @".Text = look.display;");
                                            _methodBuilder.AppendLine(@"break;");
                                            _methodBuilder.AppendLine(@"}");
                                            _methodBuilder.AppendLine(@"}");
                                        }
                                    }
                                }
                                else
                                {
                                    // On the form, each data source branch only binds the list.
                                    // Selection is handled once, after the branches, for every
                                    // source.
                                    if (_surfaceField.isCustomSource)
                                    {
                                        if (_surfaceField.relationalObject != string.Empty && _surfaceField.relationalObject != "0")
                                        {
                                            //build select for query
                                            string selectFields = string.Empty;
                                            string[] _relationalFields = _surfaceField.relationalFields.Split(char.Parse(","));
                                            foreach (string _field in _relationalFields)
                                            {
                                                if (selectFields == string.Empty) selectFields = _field; else selectFields = selectFields + " + ' ' + " + _field;
                                            }

                                            string _query = "Select " + _surfaceField.relationalValues + @"," + selectFields + @" As Display FROM " + _surfaceField.relationalObject + @" ";

                                            if (_surfaceField.relationalWhere != string.Empty)
                                            {
                                                //append where to query if there is one
                                                _query = _query + "WHERE " + _surfaceField.relationalWhere + @" ";
                                            }

                                            if (_surfaceField.relationalOrderBy != string.Empty)
                                            {
                                                //append order by to query if there is one
                                                _query = _query + "ORDER By " + _surfaceField.relationalOrderBy + @" ";
                                            }
                                            //for custom picklist relational object will be the table name
                                            _methodBuilder.AppendLine(@"string query" + _surfaceField.surfaceFieldName + @" = """ + _query + @""";");
                                            _methodBuilder.AppendLine(@"DataTable custom" + _surfaceField.surfaceFieldName + @" = xData.GetCustomTypedTable(query" + _surfaceField.surfaceFieldName + @");");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".DataSource = custom" + _surfaceField.surfaceFieldName + @";");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".DataTextField = ""Display"";");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".DataValueField = """ + _surfaceField.relationalValues + @""";");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".DataBind();");
                                        }
                                    }
                                    else
                                    {
                                        if (_surfaceField.relationalObject.Length > 0 && _surfaceField.relationalObject != "0")
                                        {
                                            string valueField = string.Empty;
                                            string displayField = string.Empty;
                                            DataTable dtModule = xData.GetTypedByCriteriaSpecificTable("recId", typeof(oModule), "objectName", _surfaceField.relationalObject, "", "pal_");
                                            foreach (DataRow rowModule in dtModule.Rows) { valueField = rowModule["valueField"].ToString(); displayField = rowModule["displayField"].ToString(); }
                                            // Related module items are loaded with empty criteria
                                            // and bound using displayField and valueField from the
                                            // oModule metadata read at generation time.
                                            _methodBuilder.AppendLine(@"DataTable dtModuleData" + _surfaceField.surfaceFieldName + @" = xData.GetTypedByCriteriaSpecificTable(""recId"", typeof(" + _surfaceField.relationalObject + @"), """", """");");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".DataSource = dtModuleData" + _surfaceField.surfaceFieldName + @";");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".DataTextField = """ + displayField + @""";");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".DataValueField = """ + valueField + @""";");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".DataBind();");
                                        }
                                    }
                                    // This selection runs for every form radio list, whether or
                                    // not it was bound above, and is guarded by FindByValue
                                    // because the stored value may not be in the list.
                                    _methodBuilder.AppendLine(@"if (" + _surfaceField.surfaceFieldName + @".Items.FindByValue(_obj." + _surfaceField.surfaceFieldName + @".ToString()) != null)");
                                    _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".SelectedValue = _obj." + _surfaceField.surfaceFieldName + @".ToString();");
                                }
                                // For auto-postback radio lists on the form, the emitted code
                                // calls SetToggleViewActionVisibilityRadioButtonList after the
                                // value is selected, so that it sees the selected value. View
                                // output never gets this call.
                                if (_surfaceField.isAutoPostback && !isView)
                                    _methodBuilder.AppendLine(@"SetToggleViewActionVisibilityRadioButtonList(" + _surfaceField.surfaceFieldName + @");");
                                _methodBuilder.AppendLine(@"// **** RadioButtonList: " + _surfaceField.surfaceFieldName + @" END *****");
                                break;
                            case pNums.FieldType.Caption:
                                _methodBuilder.AppendLine(@"// **** Caption: " + _surfaceField.surfaceFieldName + @" *****");
                                _methodBuilder.AppendLine(@"if (_obj." + _surfaceField.surfaceFieldName + " != String.Empty)");
                                // View captions are written to a Value property and form captions
                                // to Text, so the two modes expect different control types. Both
                                // skip an empty stored value.
                                if (prefix != string.Empty)
                                    _methodBuilder.AppendLine(prefix + _surfaceField.surfaceFieldName + @".Value = _obj." + _surfaceField.surfaceFieldName + @";");
                                else
                                    _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".Text = _obj." + _surfaceField.surfaceFieldName + @";");
                                _methodBuilder.AppendLine(@"// **** Caption: " + _surfaceField.surfaceFieldName + @" END *****");
                                break;
                            // Formula fields emit nothing, not even marker comments.
                            case pNums.FieldType.FormulaField:
                                break;
                            case pNums.FieldType.Address:
                                _methodBuilder.AppendLine(@"// **** Address: " + _surfaceField.surfaceFieldName + @" *****");
                                if (prefix != string.Empty)
                                {
                                    //if view type: check view placeholder for the label and set the text to values in address object separated by delimiter
                                    _methodBuilder.AppendLine("string _addr" + _surfaceField.surfaceFieldName + " = _obj." + _surfaceField.surfaceFieldName + @";");
                                    // The stored address is one string split on "~|~". In view
                                    // mode a single Label, found in pnlSurfaceView under lblv plus
                                    // the field name, collects every part. If that label is
                                    // missing, nothing is written.
                                    _methodBuilder.AppendLine(@"Label txtAddress" + _surfaceField.surfaceFieldName + @" = (Label)pnlSurfaceView.FindControl(""" + prefix + _surfaceField.surfaceFieldName + @""");");
                                    _methodBuilder.AppendLine(@"int itemNo" + _surfaceField.surfaceFieldName + " = 0;");
                                    // StringSplitOptions.None keeps empty segments, so the counter
                                    // below advances for every segment, empty ones included, and
                                    // stays aligned with each segment's position.
                                    _methodBuilder.AppendLine(@"foreach (string addressLine in _addr" + _surfaceField.surfaceFieldName + ".Split(new string[] { " + '"' + "~|~" + '"' + @" }, StringSplitOptions.None))");
                                    _methodBuilder.AppendLine(@"{");
                                    _methodBuilder.AppendLine("itemNo" + _surfaceField.surfaceFieldName + @" ++;");
                                    // A segment is used only when its second character equals the
                                    // running 1-based counter. For example, the third segment
                                    // "#3:Springfield" passes because index 1 is "3", and
                                    // Substring(3) yields "Springfield". A non-empty segment needs
                                    // at least two characters for this test. The single-character
                                    // test only works for the first nine positions.
                                    _methodBuilder.AppendLine(@"if (txtAddress" + _surfaceField.surfaceFieldName + " != null && addressLine != String.Empty && addressLine.Substring(1, 1) == itemNo" + _surfaceField.surfaceFieldName + @".ToString())");
                                    _methodBuilder.AppendLine(@"{");
                                    // Each accepted part is appended with a trailing space, so the
                                    // label reads as the parts joined by spaces with one extra
                                    // space at the end.
                                    _methodBuilder.AppendLine(@"txtAddress" + _surfaceField.surfaceFieldName + ".Text += addressLine.Substring(3) + " + '"' + " " + '"' + @";");
                                    _methodBuilder.AppendLine(@"}");
                                    _methodBuilder.AppendLine(@"}");

                                }
                                else
                                {
                                    //if set text boxes with the corresponding parts of the address based on delimiter
                                    _methodBuilder.AppendLine("string _addr" + _surfaceField.surfaceFieldName + " = _obj." + _surfaceField.surfaceFieldName + @";");
                                    _methodBuilder.AppendLine(@"int itemNo" + _surfaceField.surfaceFieldName + " = 0;");
                                    _methodBuilder.AppendLine(@"foreach (string addressLine in _addr" + _surfaceField.surfaceFieldName + ".Split(new string[] { " + '"' + "~|~" + '"' + @" }, StringSplitOptions.None))");
                                    _methodBuilder.AppendLine(@"{");
                                    _methodBuilder.AppendLine("itemNo" + _surfaceField.surfaceFieldName + @" ++;");
                                    // On the form each segment goes to its own TextBox, found in
                                    // pnlSurfaceForm under the field name plus the counter. For
                                    // example, Address with counter 2 looks for Address2. Segments
                                    // without a matching box are skipped.
                                    _methodBuilder.AppendLine(@"TextBox txtAddress" + _surfaceField.surfaceFieldName + @" = (TextBox)pnlSurfaceForm.FindControl(""" + _surfaceField.surfaceFieldName + @""" + itemNo" + _surfaceField.surfaceFieldName + @");");
                                    _methodBuilder.AppendLine(@"if (txtAddress" + _surfaceField.surfaceFieldName + " != null && addressLine != String.Empty && addressLine.Substring(1, 1) == itemNo" + _surfaceField.surfaceFieldName + @".ToString())");
                                    _methodBuilder.AppendLine(@"{");
                                    // Form boxes are assigned rather than appended, each with the
                                    // text after the first three characters plus a trailing space.
                                    _methodBuilder.AppendLine(@"txtAddress" + _surfaceField.surfaceFieldName + ".Text = addressLine.Substring(3) + " + '"' + " " + '"' + @";");
                                    _methodBuilder.AppendLine(@"}");
                                    _methodBuilder.AppendLine(@"}");
                                }
                                _methodBuilder.AppendLine(@"// **** Address: " + _surfaceField.surfaceFieldName + @" END *****");
                                break;
                            case pNums.FieldType.CheckboxList:
                                _methodBuilder.AppendLine(@"// **** CheckBoxList: " + _surfaceField.surfaceFieldName + @" *****");
                                // Checkbox lists reuse the multi-picklist view logic. On the form
                                // the stored comma-separated values tick the matching boxes in one
                                // of two ways, depending on alternateView.
                                if (prefix != string.Empty)
                                {
                                    if (_surfaceField.isCustomSource)
                                    {
                                        if (_surfaceField.relationalObject != string.Empty && _surfaceField.relationalObject != "0")
                                        {
                                            //build select for query
                                            string selectFields = string.Empty;
                                            string[] _relationalFields = _surfaceField.relationalFields.Split(char.Parse(","));
                                            foreach (string _field in _relationalFields)
                                            {
                                                if (selectFields == string.Empty) selectFields = _field; else selectFields = selectFields + " + ' ' + " + _field;
                                            }

                                            // This is the same query shape as the other custom
                                            // lists, fixed at generation time with the optional
                                            // WHERE and ORDER By clauses appended in that order.
                                            string _query = "Select " + _surfaceField.relationalValues + @"," + selectFields + @" As Display FROM " + _surfaceField.relationalObject + @" ";

                                            if (_surfaceField.relationalWhere != string.Empty)
                                            {
                                                //append where to query if there is one
                                                _query = _query + "WHERE " + _surfaceField.relationalWhere + @" ";
                                            }

                                            if (_surfaceField.relationalOrderBy != string.Empty)
                                            {
                                                //append order by to query if there is one
                                                _query = _query + "ORDER By " + _surfaceField.relationalOrderBy + @" ";
                                            }

                                            //for custom multi picklist relational object will be the table name
                                            _methodBuilder.AppendLine(@"string query" + _surfaceField.surfaceFieldName + @" = """ + _query + @""";");
                                            _methodBuilder.AppendLine(@"DataTable custom" + _surfaceField.surfaceFieldName + @" = xData.GetCustomTypedTable(query" + _surfaceField.surfaceFieldName + @");");
                                            _methodBuilder.AppendLine(@"foreach (DataRow row in custom" + _surfaceField.surfaceFieldName + @".Rows)");
                                            _methodBuilder.AppendLine(@"{");
                                            // View text is built by concatenating the Display of
                                            // every row whose first column equals one of the
                                            // stored values, with no separator.
                                            _methodBuilder.AppendLine(@"foreach (string valueId in _obj." + _surfaceField.surfaceFieldName + @".Split(','))");
                                            _methodBuilder.AppendLine(@"{");
                                            _methodBuilder.AppendLine(@"if (valueId == row[0].ToString())");
                                            _methodBuilder.AppendLine(@"{");
                                            _methodBuilder.AppendLine(prefix + _surfaceField.surfaceFieldName + @".Text += row[""Display""].ToString();");
                                            _methodBuilder.AppendLine(@"break;");
                                            _methodBuilder.AppendLine(@"}");
                                            _methodBuilder.AppendLine(@"}");
                                            _methodBuilder.AppendLine(@"}");
                                        }
                                    }
                                    else
                                    {
                                        // Without a custom source, each stored value's
                                        // oSurfaceLookup customCode is appended to the view text.
                                        _methodBuilder.AppendLine(@"foreach (string valueId in _obj." + _surfaceField.surfaceFieldName + @".Split(','))");
                                        _methodBuilder.AppendLine(@"{");
                                        _methodBuilder.AppendLine(@"foreach (oSurfaceLookup look in xData.GetTypedByCriteriaSpecific(""recId"", typeof(oSurfaceLookup), ""recId"", valueId))");
                                        _methodBuilder.AppendLine(@"{");
                                        _methodBuilder.AppendLine(prefix + _surfaceField.surfaceFieldName + @".Text += look.customCode;");
                                        _methodBuilder.AppendLine(@"}");
                                        _methodBuilder.AppendLine(@"}");
                                    }
                                }
                                else
                                {
                                    // On the form a custom-source checkbox list is bound first, so
                                    // that the selection code below has items or child controls to
                                    // match.
                                    if (_surfaceField.isCustomSource)
                                    {
                                        if (_surfaceField.relationalObject != string.Empty && _surfaceField.relationalObject != "0")
                                        {
                                            //build select for query
                                            string selectFields = string.Empty;
                                            string[] _relationalFields = _surfaceField.relationalFields.Split(char.Parse(","));
                                            foreach (string _field in _relationalFields)
                                            {
                                                if (selectFields == string.Empty) selectFields = _field; else selectFields = selectFields + " + ' ' + " + _field;
                                            }

                                            string _query = "Select " + _surfaceField.relationalValues + @"," + selectFields + @" As Display FROM " + _surfaceField.relationalObject + @" ";

                                            if (_surfaceField.relationalWhere != string.Empty)
                                            {
                                                //append where to query if there is one
                                                _query = _query + "WHERE " + _surfaceField.relationalWhere + @" ";
                                            }

                                            if (_surfaceField.relationalOrderBy != string.Empty)
                                            {
                                                //append order by to query if there is one
                                                _query = _query + "ORDER By " + _surfaceField.relationalOrderBy + @" ";
                                            }
                                            //for custom picklist relational object will be the table name
                                            _methodBuilder.AppendLine(@"string query" + _surfaceField.surfaceFieldName + @" = """ + _query + @""";");
                                            _methodBuilder.AppendLine(@"DataTable custom" + _surfaceField.surfaceFieldName + @" = xData.GetCustomTypedTable(query" + _surfaceField.surfaceFieldName + @");");

                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".DataSource = custom" + _surfaceField.surfaceFieldName + @";");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".DataTextField = ""Display"";");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".DataValueField = """ + _surfaceField.relationalValues + @""";");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".DataBind();");

                                            _methodBuilder.AppendLine("String[] arr" + _surfaceField.surfaceFieldName + " = _obj." + _surfaceField.surfaceFieldName + @".Split(char.Parse(""" + @",""));");
                                            _methodBuilder.AppendLine("foreach (string s in arr" + _surfaceField.surfaceFieldName + ")");
                                            _methodBuilder.AppendLine("{");
                                            // With alternateView the list is treated as a list
                                            // control and items are selected with FindByValue.
                                            // Otherwise the code scans the control's child
                                            // controls for one whose ID is the field name, an
                                            // underscore and the value, for example Colors_3, and
                                            // ticks it as a CheckBox.
                                            if (_surfaceField.alternateView)
                                            {
                                                _methodBuilder.AppendLine("if (" + _surfaceField.surfaceFieldName + ".Items.FindByValue(s) != null)");
                                                _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".Items.FindByValue(s).Selected = true;");
                                            }
                                            else
                                            {
                                                // The emitted cast assumes every child whose ID
                                                // matches is a CheckBox. Children with other IDs are
                                                // passed over and the scan stops at the first match.
                                                _methodBuilder.AppendLine("foreach (Control ctl in " + _surfaceField.surfaceFieldName + ".Controls)");
                                                _methodBuilder.AppendLine("{");
                                                _methodBuilder.AppendLine("if (ctl.ID == \"" + _surfaceField.surfaceFieldName + @"_"" + s + """")");
                                                _methodBuilder.AppendLine("{");
                                                _methodBuilder.AppendLine("((CheckBox)ctl).Checked = true;");
                                                _methodBuilder.AppendLine("break;");
                                                _methodBuilder.AppendLine("}");
                                                _methodBuilder.AppendLine("}");
                                            }
                                            _methodBuilder.AppendLine("}");
                                        }
                                    }
                                    else
                                    {
                                        // Without a custom source nothing is bound, so the stored
                                        // values can only select items or boxes the control
                                        // already contains.
                                        _methodBuilder.AppendLine("String[] arr" + _surfaceField.surfaceFieldName + " = _obj." + _surfaceField.surfaceFieldName + @".Split(char.Parse(""" + @",""));");
                                        _methodBuilder.AppendLine("foreach (string s in arr" + _surfaceField.surfaceFieldName + ")");
                                        _methodBuilder.AppendLine("{");
                                        if (_surfaceField.alternateView)
                                        {
                                            _methodBuilder.AppendLine("if (" + _surfaceField.surfaceFieldName + ".Items.FindByValue(s) != null)");
                                            _methodBuilder.AppendLine(_surfaceField.surfaceFieldName + @".Items.FindByValue(s).Selected = true;");
                                        }
                                        else
                                        {
                                            _methodBuilder.AppendLine("foreach (Control ctl in " + _surfaceField.surfaceFieldName + ".Controls)");
                                            _methodBuilder.AppendLine("{");
                                            _methodBuilder.AppendLine("if (ctl.ID == \"" + _surfaceField.surfaceFieldName + @"_"" + s + """")");
                                            _methodBuilder.AppendLine("{");
                                            _methodBuilder.AppendLine("((CheckBox)ctl).Checked = true;");
                                            _methodBuilder.AppendLine("break;");
                                            _methodBuilder.AppendLine("}");
                                            _methodBuilder.AppendLine("}");
                                        }
                                        _methodBuilder.AppendLine("}");
                                    }
                                }
                                _methodBuilder.AppendLine(@"// **** CheckBoxList: " + _surfaceField.surfaceFieldName + @" END *****");
                                break;
                            case pNums.FieldType.Image:
                                _methodBuilder.AppendLine(@"// **** Image: " + _surfaceField.surfaceFieldName + @" *****");
                                // Every image starts from a placeholder URL. A non-empty stored
                                // value replaces it with the upload folder path plus the stored
                                // file name, so a.png becomes /upload/surface/a.png.
                                _methodBuilder.AppendLine(@"string imageUrl_" + _surfaceField.surfaceFieldName + " = \"/images/placeholder.png\";");
                                _methodBuilder.AppendLine(@"if (_obj." + _surfaceField.surfaceFieldName + " != String.Empty)");
                                _methodBuilder.AppendLine(@"imageUrl_" + _surfaceField.surfaceFieldName + " = \"/upload/surface/\" + _obj." + _surfaceField.surfaceFieldName + ";");

                                if (prefix != string.Empty)
                                {
                                    // In view mode the image container is found in pnlSurfaceView
                                    // under "v" plus the field name plus "Div". On the form it is
                                    // found in pnlSurfaceForm under the field name plus "Div". A
                                    // missing container is skipped.
                                    _methodBuilder.AppendLine("HtmlGenericControl imageDiv" + _surfaceField.surfaceFieldName + " = (HtmlGenericControl)pnlSurfaceView.FindControl(\"v" + _surfaceField.surfaceFieldName + "Div\");");

                                    _methodBuilder.AppendLine(@"if (imageDiv" + _surfaceField.surfaceFieldName + " != null)");
                                    _methodBuilder.AppendLine(@"{");
                                    // The image is shown as a CSS background on the container div.
                                    // For the example above the emitted style value is
                                    // url(/upload/surface/a.png).
                                    _methodBuilder.AppendLine(@"imageDiv" + _surfaceField.surfaceFieldName + @".Style.Add(""background-image"", ""url("" + imageUrl_" + _surfaceField.surfaceFieldName + @" + "")"");");
                                    _methodBuilder.AppendLine(@"}");
                                }
                                else
                                {
                                    _methodBuilder.AppendLine("HtmlGenericControl imageDiv" + _surfaceField.surfaceFieldName + " = (HtmlGenericControl)pnlSurfaceForm.FindControl(\"" + _surfaceField.surfaceFieldName + "Div\");");

                                    _methodBuilder.AppendLine(@"if (imageDiv" + _surfaceField.surfaceFieldName + " != null)");
                                    _methodBuilder.AppendLine(@"{");
                                    _methodBuilder.AppendLine(@"imageDiv" + _surfaceField.surfaceFieldName + @".Style.Add(""background-image"", ""url("" + imageUrl_" + _surfaceField.surfaceFieldName + @" + "")"");");
                                    _methodBuilder.AppendLine(@"}");
                                }
                                _methodBuilder.AppendLine(@"// **** Image: " + _surfaceField.surfaceFieldName + @" END *****");
                                break;
                            case pNums.FieldType.BarcodeScanner:
                                // Barcode scanner fields behave like text fields: a non-empty
                                // stored string is copied to the control, named lblv plus the
                                // field name in view mode or the field name on the form.
                                _methodBuilder.AppendLine(@"// **** BarcodeScanner: " + _surfaceField.surfaceFieldName + @" *****");
                                _methodBuilder.AppendLine(@"if (_obj." + _surfaceField.surfaceFieldName + " != String.Empty)");
                                _methodBuilder.AppendLine(prefix + _surfaceField.surfaceFieldName + @".Text = _obj." + _surfaceField.surfaceFieldName + @";");
                                _methodBuilder.AppendLine(@"// **** BarcodeScanner: " + _surfaceField.surfaceFieldName + @" END *****");
                                break;
                        }
                    }
                }

                // The accumulated text replaces the caller's string only here, after every field
                // has been processed without an exception.
                generatedCode = _methodBuilder.ToString();
            }
            catch (Exception exc)
            {
                // Failures are reported through framework_library.exception.HandleException with
                // the method name taken by reflection and the current session's user object. The
                // method then returns normally without rethrowing.
                framework_library.exception.HandleException("surfaceHandler:", System.Reflection.MethodBase.GetCurrentMethod().Name, exc, HttpContext.Current.Session["user"], true);
            }
        }
    }
}
