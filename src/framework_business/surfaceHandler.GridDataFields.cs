/*
 * Generates, as one string, the ASP.NET template markup for the table cells of one grid row,
 * writing a <td> for each surface field that is flagged isGrid and is not a Tab or Group. A cell
 * usually holds a hidden lblToSort copy of the value, a visible display control and a hidden
 * editor. The field's type and its isReadOnly flag decide which of these are written. Before the
 * loop, the first styling action whose action is "Text Colour" is looked up once and shared by
 * every field; a field pointing at it has its pipe-separated actionValue turned into a fixed or
 * per-row red text class. Any exception is logged and an empty string is returned instead of
 * partial markup.
 */
using System;
using System.Data.Common;
using System.Collections;
using System.Text;
using System.Web;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Web.Services;
using System.Web.UI;


namespace framework_business
{
    public partial class surfaceHandler
    {

        /// <summary>
        /// fields is walked in order, and each element is cast to oSurfaceField by the foreach.
        /// isChild adds a hidden ParentSurfaceItemId binding next to hfActive. isCapitalize adds an
        /// onchange capitalize(this) handler, but only to the editable Text, Caption and
        /// BarcodeScanner textboxes. The returned text is full of &lt;%# %&gt; expressions over
        /// Container and DataItem, so it only works when parsed as a data-bound template whose
        /// items expose every field name used here.
        /// </summary>
        private static string BuildSurfaceGridDataFields(ArrayList fields, bool isChild = false, bool isCapitalize = false)
        {
            // result stays empty until the whole loop has finished. An exception anywhere leaves
            // it empty, and that empty string is what the method returns after logging.
            string result = string.Empty;
            StringBuilder outputBuilder = new StringBuilder();
            try
            {
                // Starts as a new oSurfaceAction so the styling comparison further down can still
                // run when no "Text Colour" action is found; in that case each field is compared
                // against this object's default actionType and recId.
                oSurfaceAction assignedAction = new oSurfaceAction();
                // Queries the actions with actionType set to the numeric value of
                // ActionType.Styling and keeps the first whose action text is exactly "Text
                // Colour". The break stops at the first match, so when several match, only the
                // earliest one returned is used. This lookup runs once per call, not once per
                // field.
                foreach (oSurfaceAction aa in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceAction), "actionType", (Convert.ToInt32(pNums.ActionType.Styling)).ToString(), "", "pal_", false))
                {
                    if (aa.action == "Text Colour")
                    {
                        assignedAction = aa; break;
                    }
                }

                // Built once and spliced verbatim into the editable Text, Caption and
                // BarcodeScanner textboxes. The spaces on both sides keep it from running into the
                // neighbouring attributes when concatenated.
                string capitalize = "";
                if (isCapitalize)
                    capitalize = " onchange=\"capitalize(this)\" ";

                // Keeps the hidden hfActive, and for child grids hfParentSurfaceItemId, to at most
                // one copy per row, placed in the first cell that reaches the visible branch.
                // Writing them in every cell would give several server controls the same ID inside
                // one template item.
                bool activeAdded = false;
                // Column order follows the order of the ArrayList; nothing here sorts it.
                foreach (oSurfaceField sf in fields)
                {
                    // Tab and Group entries get no cell. Fields not flagged isGrid are skipped
                    // completely, so they add nothing to the row, not even an empty <td>.
                    if (sf.surfaceFieldTypeId != pNums.FieldType.Tab.GetHashCode() && sf.surfaceFieldTypeId != pNums.FieldType.Group.GetHashCode() && sf.isGrid)
                    {

                        if (sf.isHidden && !sf.isGrid)
                            outputBuilder.AppendLine("<td id=\"td" + sf.surfaceFieldName + "\" runat=\"server\"  style='text-align:center;' class=\"noShow\">");
                        else
                        {
                            // Text, Caption and Label fields are left-aligned, and every other
                            // type is centred.
                            if (sf.surfaceFieldTypeId == pNums.FieldType.Text.GetHashCode() || sf.surfaceFieldTypeId == pNums.FieldType.Caption.GetHashCode() || sf.surfaceFieldTypeId == pNums.FieldType.Label.GetHashCode())   //label ,text or caption
                                outputBuilder.AppendLine("<td id=\"td" + sf.surfaceFieldName + "\"  style='text-align:left;' runat=\"server\">");
                            else
                                outputBuilder.AppendLine("<td id=\"td" + sf.surfaceFieldName + "\"  style='text-align:center;' runat=\"server\">");

                            if (!activeAdded)
                            {
                                // hfActive binds DataItem.isActive for every row, so each bound
                                // item must expose an isActive member.
                                outputBuilder.AppendLine("<asp:HiddenField ID=\"hfActive\" runat=\"server\" Value='<%#DataBinder.Eval(Container, \"DataItem.isActive\")%>' />");
                                // Only child grids bind ParentSurfaceItemId, so items of a
                                // non-child grid need not expose that member.
                                if (isChild)
                                    outputBuilder.AppendLine("<asp:HiddenField ID=\"hfParentSurfaceItemId\" runat=\"server\" Value='<%#DataBinder.Eval(Container, \"DataItem.ParentSurfaceItemId\")%>' />");
                                activeAdded = true;
                            }
                        }

                        // Label fields get only the hidden sort label and the visible label from
                        // this block. Neither switch below has a Label case, so no editor is ever
                        // added for them.
                        if (sf.surfaceFieldTypeId == pNums.FieldType.Label.GetHashCode())
                        {
                            outputBuilder.AppendLine("<asp:Label id=\"lblToSort" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' CssClass=\"noShow toExport\" runat=\"server\" />");

                            // LabelSourceIsTime decides whether the label shows a time. An empty
                            // value renders as empty text; any other value goes through
                            // formatStringToTime and is printed with displayTimeFormat(). The sort
                            // label above keeps the raw value either way.
                            if (LabelSourceIsTime(sf))
                                outputBuilder.AppendLine("<asp:Label id=\"lbl" + sf.surfaceFieldName + "\" Text='<%#: String.IsNullOrEmpty( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\").ToString() )  ? \"\" : framework_library.utils.formatStringToTime( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\").ToString()).ToString(\"" + framework_library.utils.displayTimeFormat() + "\") %>' runat=\"server\" CssClass=\"surfaceView" + sf.surfaceFieldName + "\" />");
                            else
                                outputBuilder.AppendLine("<asp:Label id=\"lbl" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' runat=\"server\" CssClass=\"surfaceView" + sf.surfaceFieldName + "\" />");

                        }
                        else if (sf.surfaceFieldTypeId != pNums.FieldType.Checkbox.GetHashCode() && sf.surfaceFieldTypeId != pNums.FieldType.Decimal.GetHashCode() && sf.surfaceFieldTypeId != pNums.FieldType.Number.GetHashCode() && sf.surfaceFieldTypeId != pNums.FieldType.Date.GetHashCode() && sf.surfaceFieldTypeId != pNums.FieldType.Button.GetHashCode() && sf.surfaceFieldTypeId != pNums.FieldType.Text.GetHashCode() && sf.surfaceFieldTypeId != pNums.FieldType.Time.GetHashCode() && sf.surfaceFieldTypeId != pNums.FieldType.FormulaField.GetHashCode() && sf.surfaceFieldTypeId != pNums.FieldType.Caption.GetHashCode() && sf.surfaceFieldTypeId != pNums.FieldType.Image.GetHashCode() && sf.surfaceFieldTypeId != pNums.FieldType.BarcodeScanner.GetHashCode())
                        {
                            // Fallback label pair for every type not excluded above, for example
                            // Picklist, RadioButtonList, RelationalField, Attachment or Control.
                            // It gives them a visible nowrap label of the raw value beside
                            // whatever the switch adds. Each excluded type either writes its own
                            // lbl and lblToSort labels inside the switches or shows no label at
                            // all. Without the exclusion, those types would carry two controls
                            // with the same ID in one cell.
                            outputBuilder.AppendLine("<asp:Label id=\"lblToSort" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' CssClass=\"noShow toExport\" runat=\"server\" />");
                            outputBuilder.AppendLine("<asp:Label id=\"lbl" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' runat=\"server\" CssClass=\"nowrap surfaceView" + sf.surfaceFieldName + "\" />");
                        }

                        // These three hold the parsed styling rule for the current field only.
                        // They are reset on every pass, so a rule never carries over from one
                        // column to the next.
                        string operatorString = string.Empty;
                        string valueString = string.Empty;
                        string textColour = string.Empty;

                        // The rule applies only when three things hold: the field's actionType
                        // matches that of the found action, its action holds that action's recId,
                        // and actionValue is not empty.
                        if (sf.actionType == assignedAction.actionType && sf.action == assignedAction.recId && sf.actionValue != string.Empty)
                        {
                            int counter = 0;
                            // actionValue is read as operator|value|colour. Only the first three
                            // parts are used, extra parts are ignored, and missing parts leave
                            // their variables empty. For example, "*||Red" gives operator "*", no
                            // value and colour Red, which the cases below treat as always red.
                            // ">|100|Red" gives operator ">", value "100" and colour Red, which
                            // turns red only on rows whose value is above 100.
                            foreach (string act in sf.actionValue.Split('|'))
                            {
                                if (counter == 0)
                                {
                                    operatorString = act;
                                }
                                else if (counter == 1)
                                {
                                    valueString = act;
                                }
                                else if (counter == 2)
                                {
                                    textColour = act;
                                }
                                counter++;
                            }
                        }

                        // Read-only fields get the same visible labels as editable ones, but their
                        // hidden editors are written with Enabled=false. Most of them also lack
                        // the batchEdit class and the key or change handlers that the edit branch
                        // adds.
                        if (sf.isReadOnly)
                        {
                            String readonlyColourCSS = "";
                            // The stored integer type id is cast back to the FieldType enum. An id
                            // with no case in this switch, such as Label or Link, matches nothing
                            // and adds no markup beyond what was written above.
                            pNums.FieldType fieldType = (pNums.FieldType)Enum.ToObject(typeof(pNums.FieldType), sf.surfaceFieldTypeId);
                            switch (fieldType)
                            {
                                //text
                                case pNums.FieldType.Text:

                                    readonlyColourCSS = "";
                                    // Only the unconditional "*" form of the rule is honoured for
                                    // text; a comparison rule has no effect here. Any colour other
                                    // than Red yields an empty class name, so red is the only
                                    // colour that changes the output.
                                    if (textColour != string.Empty && operatorString == "*")
                                    {
                                        readonlyColourCSS = (textColour == "Red" ? "surfaceStylingTextColourRed" : "");
                                    }
                                    // Both labels use the encoding binding <%#:, so the bound
                                    // value is HTML-encoded in the page. The visible lbl adds
                                    // gridlabelwrap and the optional colour class. The class
                                    // surfaceView followed by the field name gives every column
                                    // its own class.
                                    outputBuilder.AppendLine("<asp:Label id=\"lblToSort" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' CssClass=\"noShow toExport\" runat=\"server\" />");
                                    outputBuilder.AppendLine("<asp:Label id=\"lbl" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' runat=\"server\" CssClass=\"gridlabelwrap " + readonlyColourCSS + " surfaceView" + sf.surfaceFieldName + "\" />");

                                    // The editor's ID is the bare field name, distinct from the
                                    // lbl and lblToSort IDs. MaxLength is the field's configured
                                    // length; a length of 0 is written as MaxLength="0", which
                                    // ASP.NET treats as no limit.
                                    outputBuilder.AppendLine("<asp:TextBox ID=\"" + sf.surfaceFieldName + "\" MaxLength=\"" + sf.length.ToString() + "\" CssClass=\"form-control " + readonlyColourCSS + " noShow\" runat=\"server\" Enabled=\"false\" Text='<%#DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>'></asp:TextBox>");

                                    break;

                                //number
                                case pNums.FieldType.Number:

                                    // Read-only numbers ignore any colour rule and show the raw
                                    // bound value in both labels and the disabled editor.
                                    outputBuilder.AppendLine("<asp:Label id=\"lblToSort" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' CssClass=\"noShow toExport\" runat=\"server\" />");
                                    outputBuilder.AppendLine("<asp:Label id=\"lbl" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' runat=\"server\" CssClass=\"nowrap surfaceView" + sf.surfaceFieldName + "\" />");

                                    outputBuilder.AppendLine("<asp:TextBox ID=\"" + sf.surfaceFieldName + "\" MaxLength=\"" + sf.length.ToString() + "\" CssClass=\"form-control noShow\" onkeypress=\"return isNumberKey(event)\" runat=\"server\" Enabled=\"false\" Text='<%#DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>'></asp:TextBox>");
                                    break;
                                //decimal
                                case pNums.FieldType.Decimal:

                                    // Currency decimals show the value through {0:N2} beside a
                                    // fixed currency symbol in a Bootstrap input-group. N2 gives
                                    // two decimals with group separators, so 1234.5 becomes
                                    // 1,234.50 under a culture that uses comma and point. The
                                    // hidden sort label still keeps the unformatted value.
                                    if (sf.isCurrency)
                                    {
                                        outputBuilder.AppendLine("<asp:Label id=\"lblToSort" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' CssClass=\"noShow toExport\" runat=\"server\" />");
                                        // cssStr carries its own quotes because it is pasted
                                        // straight after CssClass=. A fixed class list is wrapped
                                        // in double quotes, while the per-row form is a <%# %>
                                        // expression wrapped in single quotes so that its inner
                                        // double quotes survive.
                                        string cssStr = "\"form-control\"";

                                        if (textColour != string.Empty && operatorString != string.Empty && operatorString != "*" && valueString != string.Empty)
                                        {
                                            // A comparison rule becomes code that runs for each
                                            // row. An empty value is treated as "0", the value is
                                            // converted to decimal, and it is compared with the
                                            // configured operator and number. For field Amount
                                            // with rule ">|1000|Red", the class becomes
                                            // "form-control " + (Convert.ToDecimal(...) > 1000 ?
                                            // "surfaceStylingTextColourRed" : ""), so only rows
                                            // above 1000 turn red. The operator and value are
                                            // inserted exactly as stored, so together they must
                                            // form valid expression text in the template.
                                            cssStr = "'<%# \"form-control \" + (Convert.ToDecimal( String.IsNullOrEmpty( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\").ToString() )  ? \"0\" : DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\") ) " + operatorString + " " + valueString + " ? \"" + (textColour == "Red" ? "surfaceStylingTextColourRed" : "") + "\": \"\") %>'";
                                        }
                                        else if (textColour != string.Empty && operatorString == "*")
                                        {
                                            // The "*" operator needs no per-row test, so the red
                                            // class is written directly into the attribute and
                                            // applies to every row.
                                            cssStr = "\"form-control " + (textColour == "Red" ? "surfaceStylingTextColourRed" : "") + "\"";
                                        }

                                        //add currency symbol
                                        string symbol = "R";
                                        // The visible label sits in an input-group next to the
                                        // symbol addon. Its bare disabled attribute is an unknown
                                        // attribute on asp:Label, so it is passed through to the
                                        // rendered element.
                                        outputBuilder.AppendLine("<div class=\"input-group \" runat=\"server\">");
                                        outputBuilder.AppendLine("<span class=\"input-group-addon\" id=\"currency-addon\">" + symbol + "</span>");
                                        outputBuilder.AppendLine("<asp:Label ID=\"lbl" + sf.surfaceFieldName + "\" disabled  CssClass=" + cssStr + "  aria-describedby=\"currency-addon\" runat=\"server\" Text='<%#:string.Format(\"{0:N2}\",DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\"))%>'></asp:Label>");
                                        outputBuilder.AppendLine("</div>");


                                        // The class is rebuilt from the same rule for the hidden
                                        // editor, so the label and the editor turn red under the
                                        // same condition.
                                        cssStr = "\"form-control\"";
                                        if (textColour != string.Empty && operatorString != string.Empty && operatorString != "*" && valueString != string.Empty)
                                        {
                                            cssStr = "'<%# \"form-control \" + (Convert.ToDecimal( String.IsNullOrEmpty( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\").ToString() )  ? \"0\" : DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\") ) " + operatorString + " " + valueString + " ? \"" + (textColour == "Red" ? "surfaceStylingTextColourRed" : "") + "\": \"\") %>'";
                                        }
                                        else if (textColour != string.Empty && operatorString == "*")
                                        {
                                            cssStr = "\"form-control " + (textColour == "Red" ? "surfaceStylingTextColourRed" : "") + "\"";
                                        }

                                        // This wrapper carries batchEdit noShow, so the whole
                                        // currency editor group is marked like the other hidden
                                        // editors, while the first group stays visible.
                                        outputBuilder.AppendLine("<div class=\"input-group batchEdit noShow\" runat=\"server\">");
                                        outputBuilder.AppendLine("<span class=\"input-group-addon\" id=\"currency-addon\">" + symbol + "</span>");
                                        outputBuilder.AppendLine("<asp:TextBox ID=\"" + sf.surfaceFieldName + "\" MaxLength=\"" + sf.length.ToString() + "\" CssClass=" + cssStr + " aria-describedby=\"currency-addon\" runat=\"server\" Enabled=\"false\" Text='<%#string.Format(\"{0:N2}\",DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\"))%>'></asp:TextBox>");
                                        outputBuilder.AppendLine("</div>");
                                    }
                                    else
                                    {
                                        // Non-currency decimals show the raw bound value in both
                                        // labels, while the hidden editor shows it through {0:N2};
                                        // 3.14159, for example, appears as 3.14 only in the
                                        // editor.
                                        outputBuilder.AppendLine("<asp:Label id=\"lblToSort" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' CssClass=\"noShow toExport\" runat=\"server\" />");
                                        outputBuilder.AppendLine("<asp:Label id=\"lbl" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' runat=\"server\" CssClass=\"nowrap surfaceView" + sf.surfaceFieldName + "\" />");

                                        outputBuilder.AppendLine("<asp:TextBox ID=\"" + sf.surfaceFieldName + "\" MaxLength=\"" + sf.length.ToString() + "\" CssClass=\"form-control noShow\" onkeypress=\"return isDecimalKey(event)\" runat=\"server\" Enabled=\"false\" Text='<%#string.Format(\"{0:N2}\",DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\"))%>'></asp:TextBox>");
                                    }
                                    break;
                                //picklist
                                case pNums.FieldType.Picklist:

                                    // Lookup rows are queried by the field's lookupCategory. Each
                                    // becomes a ListItem whose value is its recId and whose text
                                    // is its HTML-encoded display.
                                    ArrayList alistItems = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceLookup), "categoryId", sf.lookupCategory.ToString(), "sequence", "pal_", false);
                                    StringBuilder listItems = new StringBuilder();
                                    String reasonApplies = string.Empty;
                                    foreach (oSurfaceLookup l in alistItems)
                                    {
                                        listItems.AppendLine("<asp:ListItem Value=\"" + l.recId.ToString() + "\">" + HttpUtility.HtmlEncode(l.display) + "</asp:ListItem>");
                                        // recIds of lookups flagged wantsReason are collected,
                                        // each preceded by a space, so ids 12 and 15 give " 12
                                        // 15". That text is appended to the dropdown's class list
                                        // right after the field name, so the class attribute
                                        // itself records which choices need a reason.
                                        if (l.wantsReason)
                                            reasonApplies = reasonApplies + " " + l.recId.ToString();
                                    }
                                    // The whole picklist block sits in a server div with class
                                    // noShow, holding the dropdown and its reason box, while the
                                    // generic label written earlier shows the raw value.
                                    outputBuilder.AppendLine("<div runat=\"server\" id=\"div" + sf.surfaceFieldName + "\" class=\"noShow\" >");
                                    outputBuilder.AppendLine("<asp:DropDownList ID=\"" + sf.surfaceFieldName + "\" runat=\"server\" Enabled=\"false\"  CssClass=\"form-control " + sf.surfaceFieldName + reasonApplies + " batchEdit\">");
                                    // A "select.." item with value 0 always comes first and is
                                    // preselected, so value 0 means no choice has been made.
                                    outputBuilder.AppendLine("<asp:ListItem Value=\"0\" Selected=\"True\">select..</asp:ListItem>");
                                    outputBuilder.AppendLine(listItems.ToString());
                                    outputBuilder.AppendLine("</asp:DropDownList>");
                                    // The reason textbox binds the same field value as the
                                    // dropdown. It is written with visible="true" only when at
                                    // least one lookup wants a reason; with visible="false",
                                    // ASP.NET renders nothing for it.
                                    outputBuilder.AppendLine("<asp:TextBox ID=\"reason" + sf.surfaceFieldName + "\" CssClass=\"form-control reason" + sf.surfaceFieldName + "\" runat=\"server\" Enabled=\"false\" visible=\"" + (reasonApplies != string.Empty ? "true" : "false") + "\" Placeholder=\"Specify\"   Text='<%#DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' ></asp:TextBox>");
                                    // An unbound hidden sel textbox, with class sel followed by
                                    // the field name, accompanies each picklist; no value is set
                                    // for it here.
                                    outputBuilder.AppendLine("<asp:TextBox ID=\"sel" + sf.surfaceFieldName + "\" CssClass=\"form-control noShow sel" + sf.surfaceFieldName + "\" runat=\"server\"  ></asp:TextBox>");
                                    outputBuilder.AppendLine("</div>");
                                    break;
                                //Date
                                case pNums.FieldType.Date:

                                    // Dates use one of three layouts chosen by surfaceDateTypeId.
                                    // Year shows the raw value. MonthYear shows "MMMM yyyy", such
                                    // as March 2024. Any other id uses displayDateFormat() and
                                    // also gets a regular-expression validator.
                                    if (sf.surfaceDateTypeId == pNums.SurfaceDateType.Year.GetHashCode())
                                    {
                                        outputBuilder.AppendLine("<asp:Label id=\"lblToSort" + sf.surfaceFieldName + "\" Text='<%#: DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")  %>' CssClass=\"noShow toExport\" runat=\"server\" />");
                                        outputBuilder.AppendLine("<asp:Label id=\"lbl" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' runat=\"server\" CssClass=\"nowrap surfaceView" + sf.surfaceFieldName + "\" />");
                                        outputBuilder.AppendLine("<div class=\"input-group date noShow\" runat=\"server\" >");
                                        outputBuilder.AppendLine("<asp:TextBox CssClass=\"form-control palette-datepicker-y\" ID=\"" + sf.surfaceFieldName + "\" Text='<%#DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' runat=\"server\" Enabled=\"false\" data-date-format=\"yyyy\"></asp:TextBox>");
                                        outputBuilder.AppendLine("<div class=\"input-group-addon-y\">");
                                        outputBuilder.AppendLine("<span class=\"glyphicon glyphicon-th\"></span>");
                                        outputBuilder.AppendLine("</div>");
                                        outputBuilder.AppendLine("</div>");
                                    }
                                    else if (sf.surfaceDateTypeId == pNums.SurfaceDateType.MonthYear.GetHashCode())
                                    {
                                        // For MonthYear, the hidden sort label holds yyyyMM, such
                                        // as 202403, so sorting that text alphabetically matches
                                        // date order. Empty values produce empty text and are
                                        // never passed to Convert.ToDateTime.
                                        outputBuilder.AppendLine("<asp:Label id=\"lblToSort" + sf.surfaceFieldName + "\" Text='<%#: String.IsNullOrEmpty( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\").ToString() )  ? \"\" : Convert.ToDateTime( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")).ToString(\"yyyyMM\")  %>' CssClass=\"noShow toExport\" runat=\"server\" />");
                                        outputBuilder.AppendLine("<asp:Label id=\"lbl" + sf.surfaceFieldName + "\" Text='<%#: String.IsNullOrEmpty( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\").ToString() )  ? \"\" : Convert.ToDateTime( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")).ToString(\"MMMM yyyy\")  %>' runat=\"server\" CssClass=\"nowrap surfaceView" + sf.surfaceFieldName + "\" />");
                                        outputBuilder.AppendLine("<div class=\"input-group date noShow\" runat=\"server\" >");
                                        outputBuilder.AppendLine("<asp:TextBox CssClass=\"form-control palette-datepicker-ym\" Text='<%# String.IsNullOrEmpty( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\").ToString() )  ? \"\" : Convert.ToDateTime( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")).ToString(\"MMMM yyyy\")  %>' ID=\"" + sf.surfaceFieldName + "\" runat=\"server\" Enabled=\"false\" data-date-format=\"MM yyyy\"></asp:TextBox>");
                                        outputBuilder.AppendLine("<div class=\"input-group-addon-ym\">");
                                        outputBuilder.AppendLine("<span class=\"glyphicon glyphicon-th\"></span>");
                                        outputBuilder.AppendLine("</div>");
                                        outputBuilder.AppendLine("</div>");
                                    }
                                    else
                                    {
                                        // Here the sort label keeps the raw bound value, while the
                                        // visible label and the textbox use displayDateFormat().
                                        // Convert.ToDateTime is reached only for non-empty values,
                                        // so an empty date shows as blank.
                                        outputBuilder.AppendLine("<asp:Label id=\"lblToSort" + sf.surfaceFieldName + "\" Text='<%#: DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")  %>' CssClass=\"noShow toExport\" runat=\"server\" />");
                                        outputBuilder.AppendLine("<asp:Label id=\"lbl" + sf.surfaceFieldName + "\" Text='<%#: String.IsNullOrEmpty( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\").ToString() )  ? \"\" : Convert.ToDateTime( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")).ToString(\"" + framework_library.utils.displayDateFormat() + "\")  %>' runat=\"server\" CssClass=\"nowrap surfaceView" + sf.surfaceFieldName + "\" />");
                                        outputBuilder.AppendLine("<div class=\"input-group date noShow\" runat=\"server\" >");
                                        outputBuilder.AppendLine("<asp:TextBox CssClass=\"form-control palette-datepicker\" ID=\"" + sf.surfaceFieldName + "\" runat=\"server\" Enabled=\"false\" Text='<%# String.IsNullOrEmpty( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\").ToString() )  ? \"\" : Convert.ToDateTime( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")).ToString(\"" + framework_library.utils.displayDateFormat() + "\")  %>' data-date-format=\"" + framework_library.utils.displayDateFormat() + "\"></asp:TextBox>");
                                        outputBuilder.AppendLine("<div class=\"input-group-addon\">");
                                        outputBuilder.AppendLine("<span class=\"glyphicon glyphicon-th\"></span>");
                                        outputBuilder.AppendLine("</div>");
                                        outputBuilder.AppendLine("</div>");

                                        // The default pattern accepts day/month/year with years
                                        // 1900 to 2099. It allows day 31 only in months 01, 03,
                                        // 05, 07, 08, 10 and 12, and days 29 and 30 in every month
                                        // except 02. It accepts 29/02 only when the last two year
                                        // digits follow its multiple-of-four digit pairs. So
                                        // 29/02/2024 matches through the leap branch, while
                                        // 29/02/2023 and 31/04/2024 do not.
                                        string DateFormatExp = "^(((((0[1-9])|(1\\d)|(2[0-8]))\\/((0[1-9])|(1[0-2])))|((31\\/((0[13578])|(1[02])))|((29|30)\\/((0[1,3-9])|(1[0-2])))))\\/((20[0-9][0-9])|(19[0-9][0-9])))|((29\\/02\\/(19|20)(([02468][048])|([13579][26]))))$";
                                        // Only when displayDateFormat() returns exactly yyyy/MM/dd
                                        // is the year-first form of the same rules used, for
                                        // example 2024/02/29. Every other format keeps the
                                        // day-first pattern.
                                        if (framework_library.utils.displayDateFormat() == "yyyy/MM/dd")
                                            DateFormatExp = "^(((20[0-9][0-9])|(19[0-9][0-9]))\\/((((0[1-9])|(1[0-2]))\\/((0[1-9])|(1\\d)|(2[0-8])))|((((0[13578])|(1[02]))\\/31)|(((0[1,3-9])|(1[0-2]))\\/(29|30)))))|(((19|20)(([02468][048])|([13579][26]))\\/02\\/29))$";

                                        // The validator targets the textbox named after the field
                                        // within the "surface" validation group. It shows no
                                        // inline text because of Display=None and moves focus to
                                        // the field on failure. The pattern contains no double
                                        // quotes, so it fits inside the quoted attribute.
                                        outputBuilder.AppendLine("<asp:RegularExpressionValidator ID=\"reg" + sf.surfaceFieldName + "\" ValidationGroup=\"surface\" runat=\"server\" ErrorMessage=\"Invalid: Date\"");
                                        outputBuilder.AppendLine(" ControlToValidate=\"" + sf.surfaceFieldName + "\" CssClass=\"alert alert-warning\" Display=\"None\" SetFocusOnError=\"true\"");
                                        outputBuilder.AppendLine(" ValidationExpression=\"" + DateFormatExp + "\"></asp:RegularExpressionValidator>");
                                    }
                                    break;
                                //time
                                case pNums.FieldType.Time:
                                    // Read-only times keep the raw value in the sort label and
                                    // show formatStringToTime output, printed with
                                    // displayTimeFormat(), in the visible label.
                                    outputBuilder.AppendLine("<asp:Label id=\"lblToSort" + sf.surfaceFieldName + "\" Text='<%#: DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")  %>' CssClass=\"noShow toExport\" runat=\"server\" />");
                                    outputBuilder.AppendLine("<asp:Label id=\"lbl" + sf.surfaceFieldName + "\" Text='<%#: String.IsNullOrEmpty( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\").ToString() )  ? \"\" : framework_library.utils.formatStringToTime( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\").ToString()).ToString(\"" + framework_library.utils.displayTimeFormat() + "\")  %>' runat=\"server\" CssClass=\"nowrap surfaceView" + sf.surfaceFieldName + "\" />");

                                    // The clockpicker editor starts with the same formatted time
                                    // as the visible label, not the stored string.
                                    outputBuilder.AppendLine("<div class=\"input-group clockpicker noShow\" runat=\"server\" >");
                                    outputBuilder.AppendLine("<asp:TextBox CssClass=\"form-control palette-clockpicker\" ID=\"" + sf.surfaceFieldName + "\" runat=\"server\" Enabled=\"false\" Text='<%# String.IsNullOrEmpty( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\").ToString() )  ? \"\" : framework_library.utils.formatStringToTime( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\").ToString()).ToString(\"" + framework_library.utils.displayTimeFormat() + "\")  %>' ></asp:TextBox>");
                                    outputBuilder.AppendLine("<div class=\"input-group-addon\">");
                                    outputBuilder.AppendLine("<span class=\"glyphicon glyphicon-time\"></span>");
                                    outputBuilder.AppendLine("</div>");
                                    outputBuilder.AppendLine("</div>");

                                    break;
                                //checkbox
                                case pNums.FieldType.Checkbox:
                                    // Checkbox values go through handler.GetBoolString, and a box
                                    // is checked only when that text equals "Yes". The sort label
                                    // holds the same text rather than the raw stored value.
                                    outputBuilder.AppendLine("<asp:Label id=\"lblToSort" + sf.surfaceFieldName + "\" Text='<%#: String.Format(\"{0}\", framework_business.handler.GetBoolString(Eval(\"" + sf.surfaceFieldName + "\").ToString()))%>' CssClass=\"noShow toExport\" runat=\"server\" />");
                                    // lblchk is the always-disabled checkbox that stays in view.
                                    // The checkbox named after the field is hidden with noShow
                                    // and, in this branch, is also disabled.
                                    outputBuilder.AppendLine("<asp:CheckBox ID=\"lblchk" + sf.surfaceFieldName + "\" runat=\"server\" Enabled=\"false\" Checked='<%# String.Format(\"{0}\", framework_business.handler.GetBoolString(Eval(\"" + sf.surfaceFieldName + "\").ToString())) == \"Yes\" %>' Text=\"\" />");

                                    outputBuilder.AppendLine("<asp:CheckBox ID=\"" + sf.surfaceFieldName + "\" runat=\"server\" Enabled=\"false\"  CssClass=\"noShow \" Text=\"\" Checked='<%# String.Format(\"{0}\", framework_business.handler.GetBoolString(Eval(\"" + sf.surfaceFieldName + "\").ToString())) == \"Yes\" %>' />");

                                    break;
                                //radiobuttonlist
                                case pNums.FieldType.RadioButtonList:
                                    // In read-only mode, radio lists keep their lookup options as
                                    // a horizontal RadioButtonList; edit mode renders the same
                                    // field as a dropdown.
                                    ArrayList alistItems1b = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceLookup), "categoryId", sf.lookupCategory.ToString(), "sequence", "pal_", false);
                                    outputBuilder.AppendLine("<asp:RadioButtonList ID=\"" + sf.surfaceFieldName + "\" runat=\"server\" Enabled=\"false\" CssClass=\"noShow\"  RepeatDirection=\"Horizontal\" >");
                                    foreach (oSurfaceLookup l in alistItems1b)
                                    {
                                        outputBuilder.AppendLine("<asp:ListItem Value=\"" + l.recId.ToString() + "\" Text=\"" + l.display + "\"></asp:ListItem>");
                                    }
                                    outputBuilder.AppendLine("</asp:RadioButtonList>");

                                    break;
                                //button
                                case pNums.FieldType.Button:
                                    // The button's text is the bound value, and CommandArgument
                                    // binds itemID, so surfaceButton_Click receives the row's item
                                    // id. The page that parses the template must define that
                                    // handler.
                                    outputBuilder.AppendLine("<asp:LinkButton ID=\"" + sf.surfaceFieldName + "\" CssClass=\"bn btn-primary noShow\" runat=\"server\" Enabled=\"false\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' OnClick=\"surfaceButton_Click\" CommandArgument='<%# Bind(\"itemID\")%>' ></asp:LinkButton>");
                                    break;
                                //relational
                                case pNums.FieldType.RelationalField:
                                    // RelationalField shows only a disabled hidden textbox here,
                                    // and its visible value comes from the generic label pair
                                    // written earlier.
                                    outputBuilder.AppendLine("<asp:TextBox ID=\"" + sf.surfaceFieldName + "\" CssClass=\"form-control noShow\" runat=\"server\" Enabled=\"false\" Text='<%#DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>'></asp:TextBox>");

                                    break;
                                //attachment
                                case pNums.FieldType.Attachment:
                                    // Attachment, Note, Debtors, Composite and Sales cells are
                                    // action buttons that pass the row's itemID as CommandArgument
                                    // to their page handlers. None of them is disabled in
                                    // read-only mode.
                                    outputBuilder.AppendLine("<div style=\"text-align:center;\"><asp:LinkButton ID=\"" + sf.surfaceFieldName + "\" CssClass=\"glyphicon glyphicon-paperclip palette-back\" data-toggle=\"tooltip\" title=\"Attachments\" runat=\"server\"  OnClick=\"btnAttachments_Click\" CommandArgument='<%# Bind(\"itemID\") %>' /></div>");
                                    break;
                                //notes
                                case pNums.FieldType.Note:
                                    // The Note button's ID is lnkNote_ followed by the field's
                                    // recId rather than its name. The Control case produces the
                                    // same ID when it stands for the Notes module.
                                    outputBuilder.AppendLine("<div style=\"text-align:center;\"><asp:LinkButton ID=\"lnkNote_" + sf.recId.ToString() + "\" CssClass=\"glyphicon glyphicon-briefcase palette-back\" data-toggle=\"tooltip\" title=\"Notes\" runat=\"server\" OnClick=\"btnNotes_Click\" CommandArgument='<%# Bind(\"itemID\") %>' /></div>");
                                    break;
                                //debtors
                                case pNums.FieldType.Debtors:
                                    outputBuilder.AppendLine("<div style=\"text-align:center;\"><asp:LinkButton ID=\"" + sf.surfaceFieldName + "\" CssClass=\"palette-edit\" data-toggle=\"tooltip\" title=\"Billing\" runat=\"server\" OnClick=\"btnDebtors_Click\" CommandArgument='<%# Bind(\"itemID\") %>' ><i class=\"fa fa-money\" aria-hidden=\"true\"></i></asp:LinkButton></div>");
                                    break;
                                //profile
                                case pNums.FieldType.Composite:
                                    outputBuilder.AppendLine("<div style=\"text-align:center;\"><asp:LinkButton ID=\"" + sf.surfaceFieldName + "\" CssClass=\"glyphicon glyphicon-user palette-add\" data-toggle=\"tooltip\" title=\"Profile\" runat=\"server\" OnClick=\"btnComposite_Click\" CommandArgument='<%# Bind(\"itemID\") %>' /></div>");
                                    break;

                                //formulaFiled
                                case pNums.FieldType.FormulaField:
                                    // FormulaField is excluded from the generic labels, so in
                                    // read-only mode it has only this hidden disabled textbox and
                                    // no visible label.
                                    outputBuilder.AppendLine("<asp:TextBox ID=\"" + sf.surfaceFieldName + "\" CssClass=\"form-control noShow\" runat=\"server\" Enabled=\"false\" Text='<%#DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>'></asp:TextBox>");
                                    break;

                                //checkbox list
                                case pNums.FieldType.CheckboxList:
                                    // CheckboxList and MultiPicklist show a label whose ID is the
                                    // bare field name, alongside the generic lbl label written
                                    // earlier; the prefixes keep the two IDs apart.
                                    outputBuilder.AppendLine("<asp:Label ID=\"" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' runat=\"server\" CssClass=\"surfaceView" + sf.surfaceFieldName + "\" />");
                                    break;
                                //Multi Picklist
                                case pNums.FieldType.MultiPicklist:
                                    outputBuilder.AppendLine("<asp:Label ID=\"" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' runat=\"server\" CssClass=\"surfaceView" + sf.surfaceFieldName + "\" />");
                                    break;
                                //Sales
                                case pNums.FieldType.Sales:
                                    outputBuilder.AppendLine("<div style=\"text-align:center;\"><asp:LinkButton ID=\"" + sf.surfaceFieldName + "\" Text=\"S\" CssClass=\"palette-btn-green\" data-toggle=\"tooltip\" title=\"Sales\" runat=\"server\" OnClick=\"btnSales_Click\" CommandArgument='<%# Bind(\"itemID\") %>' /></div>");
                                    break;
                                //Control
                                case pNums.FieldType.Control:
                                    // A Control field whose controlledValue equals the Notes
                                    // module's number as text renders the notes button. Any other
                                    // value gives a plain disabled hidden textbox.
                                    if (sf.controlledValue == pNums.Module.Notes.GetHashCode().ToString())
                                        outputBuilder.AppendLine("<div style=\"text-align:center;\"><asp:LinkButton ID=\"lnkNote_" + sf.recId.ToString() + "\" CssClass=\"glyphicon glyphicon-briefcase palette-back\" data-toggle=\"tooltip\" title=\"Notes\" runat=\"server\" OnClick=\"btnNotes_Click\" CommandArgument='<%# Bind(\"itemID\") %>' /></div>");
                                    else
                                    {
                                        outputBuilder.AppendLine("<asp:TextBox ID=\"" + sf.surfaceFieldName + "\" MaxLength=\"" + sf.length.ToString() + "\" CssClass=\"form-control noShow\" runat=\"server\" Enabled=\"false\" Text='<%#DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>'></asp:TextBox>");
                                    }
                                    break;

                                //caption
                                case pNums.FieldType.Caption:
                                    // Caption follows the Text case, except that its hidden editor
                                    // is a four-row multiline textbox that also carries batchEdit.
                                    readonlyColourCSS = "";
                                    if (textColour != string.Empty && operatorString == "*")
                                    {
                                        readonlyColourCSS = (textColour == "Red" ? "surfaceStylingTextColourRed" : "");
                                    }
                                    outputBuilder.AppendLine("<asp:Label id=\"lblToSort" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' CssClass=\"noShow toExport\" runat=\"server\" />");
                                    outputBuilder.AppendLine("<asp:Label id=\"lbl" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' runat=\"server\" CssClass=\"gridlabelwrap " + readonlyColourCSS + " surfaceView" + sf.surfaceFieldName + "\" />");

                                    outputBuilder.AppendLine("<asp:TextBox ID=\"" + sf.surfaceFieldName + "\" MaxLength=\"" + sf.length.ToString() + "\" CssClass=\"form-control batchEdit noShow\" runat=\"server\" Enabled=\"false\" Text='<%#DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' TextMode=\"MultiLine\" Rows=\"4\"></asp:TextBox>");

                                    break;

                                //image
                                case pNums.FieldType.Image:
                                    // The image URL is ~/upload/surface/ followed by the bound
                                    // file name, shown at most 50 by 50 pixels; no label is
                                    // written for image fields.
                                    outputBuilder.AppendLine("<asp:Image id=\"img" + sf.surfaceFieldName + "\" ImageUrl='<%#\"~/upload/surface/\"+DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' runat=\"server\" style=\"max-width:50px; max-height:50px;\" />");
                                    break;

                                //barcodescanner
                                case pNums.FieldType.BarcodeScanner:
                                    // BarcodeScanner renders exactly like read-only Text,
                                    // including the fixed "*" colour rule.
                                    readonlyColourCSS = "";
                                    if (textColour != string.Empty && operatorString == "*")
                                    {
                                        readonlyColourCSS = (textColour == "Red" ? "surfaceStylingTextColourRed" : "");
                                    }

                                    outputBuilder.AppendLine("<asp:Label id=\"lblToSort" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' CssClass=\"noShow toExport\" runat=\"server\" />");
                                    outputBuilder.AppendLine("<asp:Label id=\"lbl" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' runat=\"server\" CssClass=\"gridlabelwrap " + readonlyColourCSS + " surfaceView" + sf.surfaceFieldName + "\" />");

                                    outputBuilder.AppendLine("<asp:TextBox ID=\"" + sf.surfaceFieldName + "\" MaxLength=\"" + sf.length.ToString() + "\" CssClass=\"form-control " + readonlyColourCSS + " noShow\" runat=\"server\" Enabled=\"false\" Text='<%#DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>'></asp:TextBox>");

                                    break;

                            }
                        }
                        else
                        {
                            //edit
                            String editColourCSS = "";
                            // Edit mode enables most editors, adds batchEdit to them, and attaches
                            // client handlers such as isNumberKey, isDecimalKey,
                            // PicklistEnableReasonGrid and the optional capitalize call.
                            pNums.FieldType fieldType = (pNums.FieldType)Enum.ToObject(typeof(pNums.FieldType), sf.surfaceFieldTypeId);

                            switch (fieldType)
                            {
                                //text
                                case pNums.FieldType.Text:

                                    // Uses the same fixed-colour rule as read-only text; the
                                    // editor also receives the optional capitalize handler.
                                    editColourCSS = "";
                                    if (textColour != string.Empty && operatorString == "*")
                                    {
                                        editColourCSS = (textColour == "Red" ? "surfaceStylingTextColourRed" : "");
                                    }
                                    outputBuilder.AppendLine("<asp:Label id=\"lblToSort" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' CssClass=\"noShow toExport\" runat=\"server\" />");
                                    outputBuilder.AppendLine("<asp:Label id=\"lbl" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' runat=\"server\" CssClass=\"gridlabelwrap " + editColourCSS + " surfaceView" + sf.surfaceFieldName + "\" />");

                                    outputBuilder.AppendLine("<asp:TextBox ID=\"" + sf.surfaceFieldName + "\" MaxLength=\"" + sf.length.ToString() + "\" " + capitalize + " CssClass =\"form-control " + editColourCSS + " batchEdit noShow\" runat=\"server\" Text='<%#DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>'></asp:TextBox>");
                                    break;

                                //number
                                case pNums.FieldType.Number:
                                    // A positive length sets the editor width at ten pixels per
                                    // character, so length 8 gives width:80px. Zero or negative
                                    // lengths add no style attribute.
                                    string stylecss = "";
                                    if (sf.length > 0)
                                    {
                                        int width = sf.length * 10;
                                        stylecss = "style=\"width:" + width.ToString() + "px\"";
                                    }

                                    outputBuilder.AppendLine("<asp:Label id=\"lblToSort" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' CssClass=\"noShow toExport\" runat=\"server\" />");

                                    // Unlike read-only mode, edit-mode numbers honour both forms
                                    // of the rule on the label and on the editor.
                                    string rdcss1 = "\"nowrap surfaceView" + sf.surfaceFieldName + "\"";

                                    if (textColour != string.Empty && operatorString != string.Empty && operatorString != "*" && valueString != string.Empty)
                                    {
                                        // The per-row test maps an empty value to 0 and converts
                                        // with Convert.ToInt32. For rule "<|5|Red" on field Qty,
                                        // the class is nowrap surfaceViewQty plus the red class on
                                        // rows where Qty is below 5. An empty Qty counts as 0 and
                                        // is therefore red as well.
                                        rdcss1 = "'<%# \"nowrap surfaceView" + sf.surfaceFieldName + " \" + (Convert.ToInt32((DataBinder.Eval(Container,  \"DataItem." + sf.surfaceFieldName + "\")).ToString()==\"\"?0:DataBinder.Eval(Container,  \"DataItem." + sf.surfaceFieldName + "\"))" + operatorString + " " + valueString + " ? \"" + (textColour == "Red" ? "surfaceStylingTextColourRed" : "") + "\": \"\") %>'";
                                    }
                                    else if (textColour != string.Empty && operatorString == "*")
                                    {
                                        // With the "*" rule, the label's classes become
                                        // form-control plus the colour class, so nowrap and
                                        // surfaceView are no longer on it.
                                        rdcss1 = "\"form-control " + (textColour == "Red" ? "surfaceStylingTextColourRed" : "") + "\"";
                                    }
                                    outputBuilder.AppendLine("<asp:Label id=\"lbl" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' runat=\"server\" CssClass=" + rdcss1 + " />");


                                    // The editor keeps batchEdit noShow in all three forms, so a
                                    // colour rule only adds a class and never changes the editor's
                                    // hidden marking.
                                    string cssStr1 = "\"form-control batchEdit noShow\"";

                                    if (textColour != string.Empty && operatorString != string.Empty && operatorString != "*" && valueString != string.Empty)
                                    {
                                        cssStr1 = "'<%# \"form-control batchEdit noShow \" + (Convert.ToInt32((DataBinder.Eval(Container,  \"DataItem." + sf.surfaceFieldName + "\")).ToString()==\"\"?0:DataBinder.Eval(Container,  \"DataItem." + sf.surfaceFieldName + "\"))" + operatorString + " " + valueString + " ? \"" + (textColour == "Red" ? "surfaceStylingTextColourRed" : "") + "\": \"\") %>'";
                                    }
                                    else if (textColour != string.Empty && operatorString == "*")
                                    {
                                        cssStr1 = "\"form-control batchEdit noShow " + (textColour == "Red" ? "surfaceStylingTextColourRed" : "") + "\"";
                                    }
                                    // stylecss is placed before ID and is an empty string when no
                                    // width applies.
                                    outputBuilder.AppendLine("<asp:TextBox " + stylecss + " ID=\"" + sf.surfaceFieldName + "\" MaxLength=\"" + sf.length.ToString() + "\" CssClass=" + cssStr1 + " onkeypress=\"return isNumberKey(event)\" runat=\"server\" Text='<%#DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>'></asp:TextBox>");
                                    break;
                                //decimal
                                case pNums.FieldType.Decimal:
                                    // Decimal editors use the same ten-pixels-per-character width
                                    // rule as numbers, and every decimal editor selects its text
                                    // on focus.
                                    string styleDecimalCss = "";
                                    if (sf.length > 0)
                                    {
                                        int width = sf.length * 10;
                                        styleDecimalCss = "style=\"width:" + width.ToString() + "px\"";
                                    }

                                    outputBuilder.AppendLine("<asp:Label id=\"lblToSort" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' CssClass=\"noShow toExport\" runat=\"server\" />");

                                    // rdcss2 is used only on the non-currency path. cssStr is also
                                    // used by the FormulaField case below, because all sections of
                                    // one switch share a single scope; that case assigns it before
                                    // use.
                                    string rdcss2 = string.Empty;
                                    string cssStr = string.Empty;
                                    if (sf.isCurrency)
                                    {

                                        // Currency edit mirrors read-only currency, but the hidden
                                        // editor is enabled, gets the width style and limits keys
                                        // with isDecimalKey.
                                        cssStr = "\"form-control\"";
                                        if (textColour != string.Empty && operatorString != string.Empty && operatorString != "*" && valueString != string.Empty)
                                        {
                                            cssStr = "'<%# \"form-control \" + (Convert.ToDecimal( String.IsNullOrEmpty( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\").ToString() )  ? \"0\" : DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\") ) " + operatorString + " " + valueString + " ? \"" + (textColour == "Red" ? "surfaceStylingTextColourRed" : "") + "\": \"\") %>'";
                                        }
                                        else if (textColour != string.Empty && operatorString == "*")
                                        {
                                            cssStr = "\"form-control " + (textColour == "Red" ? "surfaceStylingTextColourRed" : "") + "\"";
                                        }

                                        //add currency symbol
                                        string symbol = "R";
                                        outputBuilder.AppendLine("<div class=\"input-group \" runat=\"server\">");
                                        outputBuilder.AppendLine("<span class=\"input-group-addon\" id=\"currency-addon\">" + symbol + "</span>");
                                        outputBuilder.AppendLine("<asp:Label ID=\"lbl" + sf.surfaceFieldName + "\" disabled  CssClass=" + cssStr + "  aria-describedby=\"currency-addon\" runat=\"server\" Text='<%#:string.Format(\"{0:N2}\",DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\"))%>'></asp:Label>");
                                        outputBuilder.AppendLine("</div>");

                                        cssStr = "\"form-control\"";
                                        if (textColour != string.Empty && operatorString != string.Empty && operatorString != "*" && valueString != string.Empty)
                                        {
                                            cssStr = "'<%# \"form-control \" + (Convert.ToDecimal( String.IsNullOrEmpty( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\").ToString() )  ? \"0\" : DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\") ) " + operatorString + " " + valueString + " ? \"" + (textColour == "Red" ? "surfaceStylingTextColourRed" : "") + "\": \"\") %>'";
                                        }
                                        else if (textColour != string.Empty && operatorString == "*")
                                        {
                                            cssStr = "\"form-control " + (textColour == "Red" ? "surfaceStylingTextColourRed" : "") + "\"";
                                        }

                                        outputBuilder.AppendLine("<div class=\"input-group batchEdit noShow\" runat=\"server\">");
                                        outputBuilder.AppendLine("<span class=\"input-group-addon\" id=\"currency-addon\">" + symbol + "</span>");
                                        outputBuilder.AppendLine("<asp:TextBox " + styleDecimalCss + " ID=\"" + sf.surfaceFieldName + "\" MaxLength=\"" + sf.length.ToString() + "\" CssClass=" + cssStr + " onkeypress=\"return isDecimalKey(event)\" onFocus=\"this.select()\" aria-describedby=\"currency-addon\" runat=\"server\" Text='<%#string.Format(\"{0:N2}\",DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\"))%>'></asp:TextBox>");
                                        outputBuilder.AppendLine("</div>");
                                    }
                                    else
                                    {
                                        // Non-currency decimals compare with Convert.ToDecimal, so
                                        // fractional thresholds such as 99.5 work. The label keeps
                                        // nowrap and surfaceView unless the "*" rule replaces them
                                        // with form-control.
                                        rdcss2 = "\"nowrap surfaceView" + sf.surfaceFieldName + "\"";
                                        if (textColour != string.Empty && operatorString != string.Empty && operatorString != "*" && valueString != string.Empty)
                                        {
                                            rdcss2 = "'<%# \"nowrap surfaceView" + sf.surfaceFieldName + " \" + (Convert.ToDecimal( String.IsNullOrEmpty( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\").ToString() )  ? \"0\" : DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\") ) " + operatorString + " " + valueString + " ? \"" + (textColour == "Red" ? "surfaceStylingTextColourRed" : "") + "\": \"\") %>'";
                                        }
                                        else if (textColour != string.Empty && operatorString == "*")
                                        {
                                            rdcss2 = "\"form-control " + (textColour == "Red" ? "surfaceStylingTextColourRed" : "") + "\"";
                                        }
                                        outputBuilder.AppendLine("<asp:Label id=\"lbl" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' runat=\"server\" CssClass=" + rdcss2 + " />");

                                        cssStr = "\"form-control batchEdit noShow\"";
                                        if (textColour != string.Empty && operatorString != string.Empty && operatorString != "*" && valueString != string.Empty)
                                        {
                                            cssStr = "'<%# \"form-control batchEdit noShow \" + (Convert.ToDecimal( String.IsNullOrEmpty( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\").ToString() )  ? \"0\" : DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\") ) " + operatorString + " " + valueString + " ? \"" + (textColour == "Red" ? "surfaceStylingTextColourRed" : "") + "\": \"\") %>'";
                                        }
                                        else if (textColour != string.Empty && operatorString == "*")
                                        {
                                            cssStr = "\"form-control batchEdit noShow " + (textColour == "Red" ? "surfaceStylingTextColourRed" : "") + "\"";
                                        }

                                        // The editor shows the value through {0:N2}, while the
                                        // label above shows it raw.
                                        outputBuilder.AppendLine("<asp:TextBox " + styleDecimalCss + " ID=\"" + sf.surfaceFieldName + "\" MaxLength=\"" + sf.length.ToString() + "\" CssClass=" + cssStr + " onkeypress=\"return isDecimalKey(event)\" onFocus=\"this.select()\" runat=\"server\" Text='<%#string.Format(\"{0:N2}\",DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\"))%>'></asp:TextBox>");
                                    }
                                    break;
                                //picklist
                                case pNums.FieldType.Picklist:
                                    // Edit picklists repeat the read-only markup, but the dropdown
                                    // is enabled and calls PicklistEnableReasonGrid with itself
                                    // and the field name on change. The reason textbox is still
                                    // written disabled.
                                    ArrayList alistItems = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceLookup), "categoryId", sf.lookupCategory.ToString(), "sequence", "pal_", false);
                                    StringBuilder listItems = new StringBuilder();
                                    String reasonApplies = string.Empty;
                                    foreach (oSurfaceLookup l in alistItems)
                                    {
                                        listItems.AppendLine("<asp:ListItem Value=\"" + l.recId.ToString() + "\">" + HttpUtility.HtmlEncode(l.display) + "</asp:ListItem>");
                                        if (l.wantsReason)
                                            reasonApplies = reasonApplies + " " + l.recId.ToString();
                                    }

                                    string onchange = " onchange=\"PicklistEnableReasonGrid(this, '" + sf.surfaceFieldName + "');\" ";

                                    outputBuilder.AppendLine("<div runat=\"server\" id=\"div" + sf.surfaceFieldName + "\" class=\"noShow\" >");
                                    outputBuilder.AppendLine("<asp:DropDownList ID=\"" + sf.surfaceFieldName + "\" runat=\"server\" " + onchange + " CssClass=\"form-control " + sf.surfaceFieldName + reasonApplies + " batchEdit\">");
                                    outputBuilder.AppendLine("<asp:ListItem Value=\"0\" Selected=\"True\">select..</asp:ListItem>");
                                    outputBuilder.AppendLine(listItems.ToString());
                                    outputBuilder.AppendLine("</asp:DropDownList>");
                                    outputBuilder.AppendLine("<asp:TextBox ID=\"reason" + sf.surfaceFieldName + "\" CssClass=\"form-control reason" + sf.surfaceFieldName + "\" runat=\"server\" Enabled=\"false\" visible=\"" + (reasonApplies != string.Empty ? "true" : "false") + "\" Placeholder=\"Specify\"   Text='<%#DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' ></asp:TextBox>");
                                    outputBuilder.AppendLine("<asp:TextBox ID=\"sel" + sf.surfaceFieldName + "\" CssClass=\"form-control noShow sel" + sf.surfaceFieldName + "\" runat=\"server\"  ></asp:TextBox>");
                                    outputBuilder.AppendLine("</div>");
                                    break;
                                //date
                                case pNums.FieldType.Date:
                                    // Edit-mode dates use the same three layouts as read-only
                                    // mode. The textboxes are enabled, and each wrapper div gets
                                    // the id dvdt followed by the field name.
                                    if (sf.surfaceDateTypeId == pNums.SurfaceDateType.Year.GetHashCode())
                                    {
                                        outputBuilder.AppendLine("<asp:Label id=\"lblToSort" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' CssClass=\"noShow toExport\" runat=\"server\" />");
                                        outputBuilder.AppendLine("<asp:Label id=\"lbl" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' runat=\"server\" CssClass=\"nowrap surfaceView" + sf.surfaceFieldName + "\" />");

                                        outputBuilder.AppendLine("<div id=\"dvdt" + sf.surfaceFieldName + "\" class=\"input-group date noShow\" runat=\"server\" >");
                                        outputBuilder.AppendLine("<asp:TextBox CssClass=\"form-control palette-datepicker-y\" min-width=\"60px\" Text='<%#DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' ID=\"" + sf.surfaceFieldName + "\" runat=\"server\" data-date-format=\"yyyy\"></asp:TextBox>");
                                        outputBuilder.AppendLine("<div class=\"input-group-addon-y\">");
                                        outputBuilder.AppendLine("<span class=\"glyphicon glyphicon-th\"></span>");
                                        outputBuilder.AppendLine("</div>");
                                        outputBuilder.AppendLine("</div>");
                                    }
                                    else if (sf.surfaceDateTypeId == pNums.SurfaceDateType.MonthYear.GetHashCode())
                                    {
                                        outputBuilder.AppendLine("<asp:Label id=\"lblToSort" + sf.surfaceFieldName + "\" Text='<%#:  String.IsNullOrEmpty( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\").ToString() )  ? \"\" : Convert.ToDateTime( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")).ToString(\"yyyyMM\") %>' CssClass=\"noShow toExport\" runat=\"server\" />");
                                        outputBuilder.AppendLine("<asp:Label id=\"lbl" + sf.surfaceFieldName + "\" Text='<%#:  String.IsNullOrEmpty( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\").ToString() )  ? \"\" : Convert.ToDateTime( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")).ToString(\"MMMM yyyy\") %>' runat=\"server\" CssClass=\"nowrap surfaceView" + sf.surfaceFieldName + "\" />");

                                        outputBuilder.AppendLine("<div id=\"dvdt" + sf.surfaceFieldName + "\" class=\"input-group date noShow\" runat=\"server\" >");
                                        outputBuilder.AppendLine("<asp:TextBox CssClass=\"form-control palette-datepicker-ym\" Text='<%# String.IsNullOrEmpty( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\").ToString() )  ? \"\" : Convert.ToDateTime( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")).ToString(\"MMMM yyyy\")  %>' ID=\"" + sf.surfaceFieldName + "\" runat=\"server\" data-date-format=\"MM yyyy\"></asp:TextBox>");
                                        outputBuilder.AppendLine("<div class=\"input-group-addon-ym\">");
                                        outputBuilder.AppendLine("<span class=\"glyphicon glyphicon-th\"></span>");
                                        outputBuilder.AppendLine("</div>");
                                        outputBuilder.AppendLine("</div>");
                                    }
                                    else
                                    {
                                        outputBuilder.AppendLine("<asp:Label id=\"lblToSort" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' CssClass=\"noShow toExport\" runat=\"server\" />");
                                        outputBuilder.AppendLine("<asp:Label id=\"lbl" + sf.surfaceFieldName + "\" Text='<%#: String.IsNullOrEmpty( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\").ToString() )  ? \"\" : Convert.ToDateTime( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")).ToString(\"" + framework_library.utils.displayDateFormat() + "\") %>' runat=\"server\" CssClass=\"nowrap surfaceView" + sf.surfaceFieldName + "\" />");

                                        outputBuilder.AppendLine("<div id=\"dvdt" + sf.surfaceFieldName + "\" class=\"input-group date noShow\" runat=\"server\" >");
                                        outputBuilder.AppendLine("<asp:TextBox CssClass=\"form-control palette-datepicker\" Text='<%# String.IsNullOrEmpty( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\").ToString() )  ? \"\" : Convert.ToDateTime( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")).ToString(\"" + framework_library.utils.displayDateFormat() + "\")  %>' ID=\"" + sf.surfaceFieldName + "\" runat=\"server\" data-date-format=\"" + framework_library.utils.displayDateFormat() + "\"></asp:TextBox>");
                                        outputBuilder.AppendLine("<div class=\"input-group-addon\">");
                                        outputBuilder.AppendLine("<span class=\"glyphicon glyphicon-th\"></span>");
                                        outputBuilder.AppendLine("</div>");
                                        outputBuilder.AppendLine("</div>");

                                        // The day-first or year-first validator pattern is chosen
                                        // exactly as in read-only mode.
                                        string DateFormatExp = "^(((((0[1-9])|(1\\d)|(2[0-8]))\\/((0[1-9])|(1[0-2])))|((31\\/((0[13578])|(1[02])))|((29|30)\\/((0[1,3-9])|(1[0-2])))))\\/((20[0-9][0-9])|(19[0-9][0-9])))|((29\\/02\\/(19|20)(([02468][048])|([13579][26]))))$";
                                        if (framework_library.utils.displayDateFormat() == "yyyy/MM/dd")
                                            DateFormatExp = "^(((20[0-9][0-9])|(19[0-9][0-9]))\\/((((0[1-9])|(1[0-2]))\\/((0[1-9])|(1\\d)|(2[0-8])))|((((0[13578])|(1[02]))\\/31)|(((0[1,3-9])|(1[0-2]))\\/(29|30)))))|(((19|20)(([02468][048])|([13579][26]))\\/02\\/29))$";

                                        outputBuilder.AppendLine("<asp:RegularExpressionValidator ID=\"reg" + sf.surfaceFieldName + "\" ValidationGroup=\"surface\" runat=\"server\" ErrorMessage=\"Invalid: Date\"");
                                        outputBuilder.AppendLine(" ControlToValidate=\"" + sf.surfaceFieldName + "\" CssClass=\"alert alert-warning\" Display=\"None\" SetFocusOnError=\"true\"");
                                        outputBuilder.AppendLine(" ValidationExpression=\"" + DateFormatExp + "\"></asp:RegularExpressionValidator>");
                                    }
                                    break;
                                //time
                                case pNums.FieldType.Time:
                                    // Edit-mode times show the formatted time in both the label
                                    // and the clockpicker textbox, and the wrapper gets a dvdt id
                                    // like the date editors.
                                    outputBuilder.AppendLine("<asp:Label id=\"lblToSort" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' CssClass=\"noShow toExport\" runat=\"server\" />");
                                    outputBuilder.AppendLine("<asp:Label id=\"lbl" + sf.surfaceFieldName + "\" Text='<%#: String.IsNullOrEmpty( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\").ToString() )  ? \"\" : framework_library.utils.formatStringToTime( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\").ToString()).ToString(\"" + framework_library.utils.displayTimeFormat() + "\") %>' runat=\"server\" CssClass=\"nowrap surfaceView" + sf.surfaceFieldName + "\" />");

                                    outputBuilder.AppendLine("<div id=\"dvdt" + sf.surfaceFieldName + "\" class=\"input-group clockpicker noShow\" runat=\"server\" >");
                                    outputBuilder.AppendLine("<asp:TextBox CssClass=\"form-control palette-clockpicker\" Text='<%# String.IsNullOrEmpty( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\").ToString() )  ? \"\" : framework_library.utils.formatStringToTime( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\").ToString()).ToString(\"" + framework_library.utils.displayTimeFormat() + "\")  %>' ID=\"" + sf.surfaceFieldName + "\" runat=\"server\" ></asp:TextBox>");
                                    outputBuilder.AppendLine("<div class=\"input-group-addon\">");
                                    outputBuilder.AppendLine("<span class=\"glyphicon glyphicon-time\"></span>");
                                    outputBuilder.AppendLine("</div>");
                                    outputBuilder.AppendLine("</div>");
                                    break;
                                //checkbox
                                case pNums.FieldType.Checkbox:
                                    // Only in edit mode does the checkbox sort label also carry
                                    // batchEdit. The checkbox named after the field is enabled,
                                    // while lblchk stays disabled.
                                    outputBuilder.AppendLine("<asp:Label id=\"lblToSort" + sf.surfaceFieldName + "\" Text='<%#: String.Format(\"{0}\", framework_business.handler.GetBoolString(Eval(\"" + sf.surfaceFieldName + "\").ToString()))%>' CssClass=\"batchEdit noShow toExport\" runat=\"server\" />");
                                    outputBuilder.AppendLine("<asp:CheckBox ID=\"lblchk" + sf.surfaceFieldName + "\" runat=\"server\" Enabled=\"false\" Checked='<%# String.Format(\"{0}\", framework_business.handler.GetBoolString(Eval(\"" + sf.surfaceFieldName + "\").ToString())) == \"Yes\" %>' Text=\"\" />");

                                    outputBuilder.AppendLine("<asp:CheckBox ID=\"" + sf.surfaceFieldName + "\" runat=\"server\"  CssClass=\"noShow\" Text=\"\" Checked='<%# String.Format(\"{0}\", framework_business.handler.GetBoolString(Eval(\"" + sf.surfaceFieldName + "\").ToString())) == \"Yes\" %>' />");

                                    break;
                                //radiobuttonlist
                                case pNums.FieldType.RadioButtonList:
                                    // RadioButtonList fields are edited through a dropdown built
                                    // the same way as the picklist one, with the "select.." item,
                                    // the reason box and the PicklistEnableReasonGrid handler.
                                    ArrayList alistItems1 = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceLookup), "categoryId", sf.lookupCategory.ToString(), "sequence", "pal_", false);
                                    StringBuilder listItems1 = new StringBuilder();
                                    String reasonApplies1 = string.Empty;
                                    foreach (oSurfaceLookup l in alistItems1)
                                    {
                                        listItems1.AppendLine("<asp:ListItem Value=\"" + l.recId.ToString() + "\">" + HttpUtility.HtmlEncode(l.display) + "</asp:ListItem>");
                                        if (l.wantsReason)
                                            reasonApplies1 = reasonApplies1 + " " + l.recId.ToString();
                                    }

                                    string onchange1 = " onchange=\"PicklistEnableReasonGrid(this, '" + sf.surfaceFieldName + "');\" ";

                                    outputBuilder.AppendLine("<div runat=\"server\" id=\"div" + sf.surfaceFieldName + "\" class=\"noShow\" >");
                                    outputBuilder.AppendLine("<asp:DropDownList ID=\"" + sf.surfaceFieldName + "\" runat=\"server\" " + onchange1 + " CssClass=\"form-control " + sf.surfaceFieldName + reasonApplies1 + " batchEdit\">");
                                    outputBuilder.AppendLine("<asp:ListItem Value=\"0\" Selected=\"True\">select..</asp:ListItem>");
                                    outputBuilder.AppendLine(listItems1.ToString());
                                    outputBuilder.AppendLine("</asp:DropDownList>");
                                    outputBuilder.AppendLine("<asp:TextBox ID=\"reason" + sf.surfaceFieldName + "\" CssClass=\"form-control reason" + sf.surfaceFieldName + "\" runat=\"server\" Enabled=\"false\" visible=\"" + (reasonApplies1 != string.Empty ? "true" : "false") + "\" Placeholder=\"Specify\"   Text='<%#DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' ></asp:TextBox>");
                                    outputBuilder.AppendLine("<asp:TextBox ID=\"sel" + sf.surfaceFieldName + "\" CssClass=\"form-control noShow sel" + sf.surfaceFieldName + "\" runat=\"server\"  ></asp:TextBox>");
                                    outputBuilder.AppendLine("</div>");
                                    break;
                                //button
                                case pNums.FieldType.Button:
                                    // The edit-mode button is not hidden, uses OnCommand rather
                                    // than OnClick, and passes itemID as CommandArgument.
                                    outputBuilder.AppendLine("<asp:LinkButton ID=\"" + sf.surfaceFieldName + "\" CssClass=\"btn btn-primary \" runat=\"server\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' OnCommand=\"surfaceButton_Click\" CommandArgument='<%# Bind(\"itemID\")%>' ></asp:LinkButton>");
                                    break;
                                //relational
                                case pNums.FieldType.RelationalField:
                                    // RelationalField stays disabled even in edit mode; the only
                                    // difference is that its class gains batchEdit.
                                    outputBuilder.AppendLine("<asp:TextBox ID=\"" + sf.surfaceFieldName + "\" CssClass=\"form-control batchEdit noShow\" runat=\"server\" Enabled=\"false\" Text='<%#DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>'></asp:TextBox>");

                                    break;
                                //attachment
                                case pNums.FieldType.Attachment:
                                    outputBuilder.AppendLine("<div style=\"text-align:center;\"><asp:LinkButton ID=\"" + sf.surfaceFieldName + "\" CssClass=\"batchEdit glyphicon glyphicon-paperclip palette-back\" data-toggle=\"tooltip\" title=\"Attachments\" runat=\"server\" OnClick=\"btnAttachments_Click\" CommandArgument='<%# Bind(\"itemID\") %>' /></div>");
                                    break;
                                //link
                                case pNums.FieldType.Link:
                                    // Link fields have a case only in edit mode. They render a
                                    // paperclip hyperlink pointing to "#" with no bound value.
                                    outputBuilder.AppendLine("<div style=\"text-align:center;\"><asp:HyperLink ID=\"" + sf.surfaceFieldName + "\" CssClass=\"glyphicon glyphicon-paperclip palette-back\" runat=\"server\" NavigateUrl=\"#\" /></div>");
                                    break;
                                //notes
                                case pNums.FieldType.Note:
                                    outputBuilder.AppendLine("<div style=\"text-align:center;\"><asp:LinkButton ID=\"lnkNote_" + sf.recId.ToString() + "\" CssClass=\"batchEdit glyphicon glyphicon-briefcase palette-back\" data-toggle=\"tooltip\" title=\"Notes\" runat=\"server\" OnClick=\"btnNotes_Click\" CommandArgument='<%# Bind(\"itemID\") %>' /></div>");
                                    break;
                                //debtors
                                case pNums.FieldType.Debtors:
                                    outputBuilder.AppendLine("<div style=\"text-align:center;\"><asp:LinkButton ID=\"" + sf.surfaceFieldName + "\" CssClass=\"batchEdit palette-edit\" data-toggle=\"tooltip\" title=\"Billing\" runat=\"server\" OnClick=\"btnDebtors_Click\" CommandArgument='<%# Bind(\"itemID\") %>' ><i class=\"fa fa-money\" aria-hidden=\"true\"></i></asp:LinkButton></div>");
                                    break;
                                //formulaFiled
                                case pNums.FieldType.FormulaField:
                                    // Currency formula fields show only the formatted label with
                                    // the symbol and get no sort label or editor. The colour rule
                                    // reuses cssStr, declared in the Decimal section.
                                    if (sf.isCurrency)
                                    {
                                        cssStr = "\"form-control\"";
                                        if (textColour != string.Empty && operatorString != string.Empty && operatorString != "*" && valueString != string.Empty)
                                        {
                                            cssStr = "'<%# \"form-control \" + (Convert.ToDecimal( String.IsNullOrEmpty( DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\").ToString() )  ? \"0\" : DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\") ) " + operatorString + " " + valueString + " ? \"" + (textColour == "Red" ? "surfaceStylingTextColourRed" : "") + "\": \"\") %>'";
                                        }
                                        else if (textColour != string.Empty && operatorString == "*")
                                        {
                                            cssStr = "\"form-control " + (textColour == "Red" ? "surfaceStylingTextColourRed" : "") + "\"";
                                        }

                                        //add currency symbol
                                        string symbol = "R";
                                        outputBuilder.AppendLine("<div class=\"input-group \" runat=\"server\">");
                                        outputBuilder.AppendLine("<span class=\"input-group-addon\" id=\"currency-addon\">" + symbol + "</span>");
                                        outputBuilder.AppendLine("<asp:Label ID=\"lbl" + sf.surfaceFieldName + "\" disabled  CssClass=" + cssStr + "  aria-describedby=\"currency-addon\" runat=\"server\" Text='<%#:string.Format(\"{0:N2}\",DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\"))%>'></asp:Label>");
                                        outputBuilder.AppendLine("</div>");
                                    }
                                    else
                                    {
                                        // Non-currency formula fields get their label pair here,
                                        // because they are excluded from the generic pair, plus a
                                        // disabled hidden editor.
                                        outputBuilder.AppendLine("<asp:Label id=\"lblToSort" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' CssClass=\"noShow toExport\" runat=\"server\" />");
                                        outputBuilder.AppendLine("<asp:Label id=\"lbl" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' runat=\"server\" CssClass=\"nowrap surfaceView" + sf.surfaceFieldName + "\" />");
                                        outputBuilder.AppendLine("<asp:TextBox ID=\"" + sf.surfaceFieldName + "\" CssClass=\"form-control batchEdit noShow\" runat=\"server\" Enabled=\"false\" Text='<%#DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>'></asp:TextBox>");
                                    }
                                    break;

                                //profile
                                case pNums.FieldType.Composite:
                                    outputBuilder.AppendLine("<div style=\"text-align:center;\"><asp:LinkButton ID=\"" + sf.surfaceFieldName + "\" CssClass=\"batchEdit glyphicon glyphicon-user palette-add\" data-toggle=\"tooltip\" title=\"Profile\" runat=\"server\" OnClick=\"btnComposite_Click\" CommandArgument='<%# Bind(\"itemID\") %>' /></div>");
                                    break;

                                //checkbox list
                                case pNums.FieldType.CheckboxList:
                                    outputBuilder.AppendLine("<asp:Label ID=\"" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' runat=\"server\" CssClass=\"batchEdit noShow surfaceView" + sf.surfaceFieldName + "\" />");
                                    break;
                                //MultiPicklist
                                case pNums.FieldType.MultiPicklist:
                                    // MultiPicklist options come from the field's lookup category.
                                    // The ListBox allows multiple selection and is written with
                                    // Visible=false, so ASP.NET renders nothing for it until
                                    // server code makes it visible.
                                    ArrayList alistItems15 = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceLookup), "categoryId", sf.lookupCategory.ToString(), "sequence", "pal_", false);

                                    outputBuilder.AppendLine("<asp:ListBox SelectionMode=\"Multiple\" ID=\"" + sf.surfaceFieldName + "\" Visible=\"false\" CssClass=\"batchEdit palette-multiselect\" runat=\"server\">");
                                    foreach (oSurfaceLookup l in alistItems15)
                                    {
                                        outputBuilder.AppendLine("<asp:ListItem Value=\"" + l.recId.ToString() + "\" >" + HttpUtility.HtmlEncode(l.display) + "</asp:ListItem>");
                                    }
                                    outputBuilder.AppendLine("</asp:ListBox>");
                                    break;
                                //Sales
                                case pNums.FieldType.Sales:
                                    outputBuilder.AppendLine("<div style=\"text-align:center;\"><asp:LinkButton ID=\"" + sf.surfaceFieldName + "\" Text=\"S\" CssClass=\"batchEdit palette-btn-green\" data-toggle=\"tooltip\" title=\"Sales\" runat=\"server\" OnClick=\"btnSales_Click\" CommandArgument='<%# Bind(\"itemID\") %>' /></div>");
                                    break;
                                //Control
                                case pNums.FieldType.Control:
                                    // This behaves like the read-only Control case, except that
                                    // the notes button carries batchEdit and the fallback textbox
                                    // is enabled.
                                    if (sf.controlledValue == pNums.Module.Notes.GetHashCode().ToString())
                                        outputBuilder.AppendLine("<div style=\"text-align:center;\"><asp:LinkButton ID=\"lnkNote_" + sf.recId.ToString() + "\" CssClass=\"batchEdit glyphicon glyphicon-briefcase palette-back\" data-toggle=\"tooltip\" title=\"Notes\" runat=\"server\" OnClick=\"btnNotes_Click\" CommandArgument='<%# Bind(\"itemID\") %>' /></div>");
                                    else
                                    {
                                        outputBuilder.AppendLine("<asp:TextBox ID=\"" + sf.surfaceFieldName + "\" MaxLength=\"" + sf.length.ToString() + "\" CssClass=\"form-control batchEdit noShow\" runat=\"server\" Text='<%#DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>'></asp:TextBox>");
                                    }
                                    break;

                                //caption
                                case pNums.FieldType.Caption:

                                    // Edit captions apply the "*" colour only to the visible
                                    // label; the multiline editor receives capitalize but no
                                    // colour class.
                                    editColourCSS = "";
                                    if (textColour != string.Empty && operatorString == "*")
                                    {
                                        editColourCSS = (textColour == "Red" ? "surfaceStylingTextColourRed" : "");
                                    }
                                    outputBuilder.AppendLine("<asp:Label id=\"lblToSort" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' CssClass=\"noShow toExport\" runat=\"server\" />");
                                    outputBuilder.AppendLine("<asp:Label id=\"lbl" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' runat=\"server\" CssClass=\"gridlabelwrap " + editColourCSS + " surfaceView" + sf.surfaceFieldName + "\" />");

                                    outputBuilder.AppendLine("<asp:TextBox ID=\"" + sf.surfaceFieldName + "\" MaxLength=\"" + sf.length.ToString() + "\" " + capitalize + " CssClass=\"form-control batchEdit noShow\" runat=\"server\" Text='<%#DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' TextMode=\"MultiLine\" Rows=\"4\"></asp:TextBox>");
                                    break;

                                //image
                                case pNums.FieldType.Image:
                                    // Images render the same in edit mode as in read-only mode and
                                    // have no editor.
                                    outputBuilder.AppendLine("<asp:Image id=\"img" + sf.surfaceFieldName + "\" ImageUrl='<%#\"~/upload/surface/\"+DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' runat=\"server\" style=\"max-width:50px; max-height:50px;\" />");
                                    break;
                                //barcode scanner
                                case pNums.FieldType.BarcodeScanner:

                                    // BarcodeScanner in edit mode is identical to edit-mode Text,
                                    // including capitalize and the fixed colour class on the
                                    // editor.
                                    editColourCSS = "";
                                    if (textColour != string.Empty && operatorString == "*")
                                    {
                                        editColourCSS = (textColour == "Red" ? "surfaceStylingTextColourRed" : "");
                                    }

                                    outputBuilder.AppendLine("<asp:Label id=\"lblToSort" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' CssClass=\"noShow toExport\" runat=\"server\" />");
                                    outputBuilder.AppendLine("<asp:Label id=\"lbl" + sf.surfaceFieldName + "\" Text='<%#:DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>' runat=\"server\" CssClass=\"gridlabelwrap " + editColourCSS + " surfaceView" + sf.surfaceFieldName + "\" />");

                                    outputBuilder.AppendLine("<asp:TextBox ID=\"" + sf.surfaceFieldName + "\" MaxLength=\"" + sf.length.ToString() + "\" " + capitalize + " CssClass =\"form-control " + editColourCSS + " batchEdit noShow\" runat=\"server\" Text='<%#DataBinder.Eval(Container, \"DataItem." + sf.surfaceFieldName + "\")%>'></asp:TextBox>");

                                    break;
                            }
                        }
                        // Every cell that passed the filter is closed here, whichever branch and
                        // case produced its content.
                        outputBuilder.AppendLine("</td>");
                    }
                }
                // Reached only when every field rendered without an exception. Otherwise the catch
                // logs the error together with the session user, and the method returns the
                // still-empty result.
                result = outputBuilder.ToString();
            }
            catch (Exception ex) { framework_library.exception.HandleException("handler:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, HttpContext.Current.Session["user"], true); }

            return result;
        }
    }
}
