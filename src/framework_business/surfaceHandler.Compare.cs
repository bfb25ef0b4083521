/*
 * Builds ASP.NET Web Forms markup as a string, with asp: server controls, for a side-by-side
 * comparison view of one surface, for a page to parse into controls. BuildSurfaceCompare reads the
 * surface's grid options, its filter field and its other comparable fields through xData. It then
 * lays out one column per surface column, each with optional edit and clone buttons and a filter
 * dropdown, and calls BuildSurfaceCompareView for that column's field rows. Control IDs carry the
 * column number, the surface recId and, for child surfaces, the parent field name, joined with
 * double underscores. Both methods send any exception to exception.HandleException and then return
 * an empty string.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Text;
using System.Web;

using framework_library;
#pragma warning disable CS1591

#pragma warning disable CS1591

namespace framework_business
{
    #region Helper


    public partial class surfaceHandler
    {



        /// <summary>
        /// Returns the compare markup for one surface, or an empty string if anything throws. When
        /// isChild is true, the whole view sits in a server Panel rendered with visible="false",
        /// and the IDs of the Add and Grid View buttons use parentSurfaceId and parentFieldName.
        /// For example, parentSurfaceId 7 and parentFieldName "Items" give the panel ID
        /// "pnlSurfaceCompare_7_Items". A non-empty parentFieldName also switches the edit and
        /// clone buttons to their child click handlers.
        /// </summary>
        private static string BuildSurfaceCompare(oSurface _surface, bool isChild = false, string parentFieldName = "", int parentSurfaceId = 0)
        {
            // Stays empty until the last step of the try block succeeds, so a failure at any point
            // returns "" rather than half-built markup.
            string strHtml = string.Empty;
            StringBuilder sb = new StringBuilder();
            bool isTabbed = false;

            // Every data lookup and string step is inside this try, so database or arithmetic
            // errors end in the catch below instead of reaching the caller.
            try
            {

                //// Get Surface Options
                var tabbedOptions = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceGridOptions), "surfaceId", _surface.recId.ToString());
                // A new options object is used when no options row matches the surface. In that
                // case allowAdd, allowEdit, allowClone and isTabbed take that object's default
                // values rather than failing on null.
                oSurfaceGridOptions _gridOptions = new oSurfaceGridOptions();
                // If several option rows match the surface, only the first one returned is used.
                if (tabbedOptions != null && tabbedOptions.Count > 0)
                    _gridOptions = ((oSurfaceGridOptions)tabbedOptions[0]);

                isTabbed = _gridOptions.isTabbed;

                // Child mode opens the hidden panel first; the matching close is appended only
                // under the same condition at the end, so the tags stay balanced.
                if (isChild)
                {
                    sb.AppendLine("<asp:Panel ID=\"pnlSurfaceCompare_" + parentSurfaceId.ToString() + "_" + parentFieldName + "\" runat=\"server\" visible=\"false\">");

                    // The Add and Grid View buttons appear only for child surfaces whose options
                    // allow adding, right-aligned in their own row.
                    if (_gridOptions.allowAdd && isChild)
                    {
                        sb.AppendLine("<div class=\"row\">");
                        sb.AppendLine("<div class=\"col-md-12\">");

                        // The Grid View button ID uses the parent surface id, e.g.
                        // "btnGridViewChild_7_Items".
                        sb.AppendLine("<asp:LinkButton ID=\"btnGridViewChild_" + parentSurfaceId.ToString() + "_" + parentFieldName + "\" CssClass=\"glyphicon glyphicon-list-alt palette-back panelButton pull-right\" runat=\"server\" OnClick=\"btnGridViewChild_Click\" data-toggle=\"tooltip\" title=\"Grid View\"></asp:LinkButton>");
                        // The Add button ID uses this surface's own recId with no separator after
                        // the prefix, e.g. recId 12 gives "btnNewChild_Compare12_Items". The
                        // client script gets the surface name before the server click runs.
                        sb.AppendLine("<asp:LinkButton ID=\"btnNewChild_Compare" + _surface.recId.ToString() + "_" + parentFieldName + "\" CssClass=\"glyphicon glyphicon-plus palette-add panelButton pull-right\" runat=\"server\"  OnClientClick=\"resetTabCookiesChild('" + _surface.name + "');\" OnClick=\"btnNewChild_Click\" data-toggle=\"tooltip\" title=\"Add\"></asp:LinkButton>");
                        sb.AppendLine("</div>");
                        sb.AppendLine("</div>");
                        // An empty row with a line break puts a gap between the button row and the
                        // compare columns.
                        sb.AppendLine("<div class=\"row\"><br/>");
                        sb.AppendLine("</div>");

                    }
                }
                // This empty list is replaced by the field query below before anything reads it.
                ArrayList alFields = new ArrayList();

                //Get a filter field
                oSurfaceField filterField = new oSurfaceField();
                // The criteria values are joined with commas to match the comma-joined column
                // names. For recId 12 the string is "12,1,1,1", which asks for active, comparable
                // fields that are flagged as filters. The loop breaks on the first match. If
                // nothing matches, filterField stays a new oSurfaceField, and the label below
                // reads its default texts.
                foreach (oSurfaceField surfaceField in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,isActive,isComparable,isFilter", _surface.recId.ToString() + "," + 1 + "," + 1 + "," + 1))
                {
                    filterField = surfaceField;
                    break;
                }

                //Get Fields
                alFields = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,isActive,isComparable,isFilter", _surface.recId.ToString() + "," + 1 + "," + 1 + "," + 0, "sequence");

                // These two wrapper divs are closed after the column loop, together with the inner
                // row opened just below.
                sb.AppendLine("<div class=\"row\">");
                sb.AppendLine("<div class=\"col-md-12\">");

                // Integer division of the 12-unit grid. columnCount 3 gives width 4; 5 gives 2, so
                // 10 of 12 units are used; 13 or more gives 0. A columnCount of 0 throws
                // DivideByZeroException, which is caught below, so the method returns "".
                int colWidth = (12 / _surface.columnCount);
                sb.AppendLine("<div class=\"row\">");
                // Columns are numbered from 1, and that number goes into every control ID in the
                // column, both here and in BuildSurfaceCompareView.
                for (int col = 1; col <= _surface.columnCount; col++)
                {
                    // Every column except the last gets a thick right border, so the border shows
                    // only between columns and not after the final one.
                    if (col == _surface.columnCount)
                        sb.AppendLine("<div class=\"col-md-" + colWidth.ToString() + " noPad\" >");
                    else
                        sb.AppendLine("<div class=\"col-md-" + colWidth.ToString() + " noPad\" style=\"border-right:thick solid #777;\">");


                    // The right-aligned container holds the edit and clone buttons for this
                    // column. It is emitted even when both are turned off, in which case it is
                    // empty.
                    sb.AppendLine("<div class=\"pull-right\">");
                    if (_gridOptions.allowEdit)
                    {
                        // With column 2 and recId 12, the ID is "lnkEdit_2__12", or
                        // "lnkEdit_2__12__Items" for a child. The child form is wired to
                        // lnkEditCompareChild_Click instead of lnkEditCompare_Click.
                        if (parentFieldName != "")
                            sb.AppendLine("<asp:LinkButton ID=\"lnkEdit_" + col.ToString() + "__" + _surface.recId.ToString() + "__" + parentFieldName + "\" runat=\"server\" CssClass=\"glyphicon glyphicon-edit palette-edit\" OnClick=\"lnkEditCompareChild_Click\" />");
                        else
                            sb.AppendLine("<asp:LinkButton ID=\"lnkEdit_" + col.ToString() + "__" + _surface.recId.ToString() + "\" runat=\"server\" CssClass=\"glyphicon glyphicon-edit palette-edit\" OnClick=\"lnkEditCompare_Click\" />");
                    }

                    // Clone buttons follow the same ID pattern and child/top-level handler split
                    // as the edit buttons, and appear only when allowClone is set.
                    if (_gridOptions.allowClone)
                    {
                        if (parentFieldName != "")
                            sb.AppendLine("<asp:LinkButton ID=\"lnkClone_" + col.ToString() + "__" + _surface.recId.ToString() + "__" + parentFieldName + "\" runat=\"server\" CssClass=\"glyphicon glyphicon-copy palette-back\" OnClick=\"lnkCloneCompareChild_Click\" />");
                        else
                            sb.AppendLine("<asp:LinkButton ID=\"lnkClone_" + col.ToString() + "__" + _surface.recId.ToString() + "\" runat=\"server\" CssClass=\"glyphicon glyphicon-copy palette-back\" OnClick=\"lnkCloneCompare_Click\" />");

                    }

                    sb.AppendLine("</div>");

                    // Each column starts with a filter row: a label in a 3-wide cell and a
                    // dropdown in a 9-wide cell.
                    sb.AppendLine("<div class=\"row\">");
                    sb.AppendLine("<div class=\"col-sm-12\">");
                    //Add Filter
                    sb.AppendLine("<div class=\"form-group\">");
                    sb.AppendLine("<div class=\"col-sm-3\">");
                    // The label uses controlText when it is non-empty and falls back to
                    // surfaceFieldDisplay otherwise. The closing tag is added in both branches of
                    // the conditional, so the output is the same shape either way.
                    sb.AppendLine("<label for=\"" + filterField.surfaceFieldName + "\" class=\"control-label\">" + (filterField.controlText != "" ? (filterField.controlText + "</label>") : (filterField.surfaceFieldDisplay + "</label>")));
                    sb.AppendLine("</div>");
                    sb.AppendLine("<div class=\"col-sm-9\">");
                    // The dropdown is written with no items. AutoPostBack sends every selection
                    // change to ddlCompare_SelectedIndexChanged, which is the same handler for
                    // child and top-level views. Only the ID differs: "ddlCompare_2__12" or
                    // "ddlCompare_2__12__Items".
                    if (parentFieldName != "")
                        sb.AppendLine("<asp:DropDownList CssClass=\"form-control\" ID=\"ddlCompare_" + col.ToString() + "__" + _surface.recId.ToString() + "__" + parentFieldName + "\" AutoPostBack=\"true\" OnSelectedIndexChanged=\"ddlCompare_SelectedIndexChanged\" runat=\"server\"></asp:DropDownList>");
                    else
                        sb.AppendLine("<asp:DropDownList CssClass=\"form-control\" ID=\"ddlCompare_" + col.ToString() + "__" + _surface.recId.ToString() + "\" AutoPostBack=\"true\" OnSelectedIndexChanged=\"ddlCompare_SelectedIndexChanged\" runat=\"server\"></asp:DropDownList>");

                    sb.AppendLine("</div>");
                    sb.AppendLine("</div>");


                    // These close the filter's col-sm-12 cell and its row, so the field rows below
                    // sit directly inside the column div.
                    sb.AppendLine("</div>");
                    sb.AppendLine("</div>");
                    // The field rows for this column are added after the filter row and before the
                    // column div is closed. The column number passed here is what makes each
                    // column's label IDs unique.
                    sb.AppendLine(surfaceHandler.BuildSurfaceCompareView(_surface, alFields, col, parentFieldName));
                    sb.AppendLine("</div>");

                }

                // Closes the row that holds all the columns. The next two close the outer row and
                // cell opened before the loop.
                sb.AppendLine("</div>");

                sb.AppendLine("</div>");
                sb.AppendLine("</div>");

                // Closes the panel only in child mode, matching the open above.
                if (isChild)
                    sb.AppendLine("</asp:Panel>");


                strHtml = sb.ToString();
            }
            catch (Exception ex)
            {
                // The exception is logged with the method name and the session's "user" value, and
                // strHtml is left empty, so the caller gets "".
                framework_library.exception.HandleException("handler:", MethodBase.GetCurrentMethod().Name, ex, HttpContext.Current.Session["user"], true);
            }
            return strHtml;

        }
        /// <summary>
        /// Returns one read-only row per field for a single compare column, in the order of the
        /// fields list, or an empty string on error. Each row has an empty server Label whose ID is
        /// "lblC_" followed directly by the column number and the field name, with no separator.
        /// For example, column 2 and field "Price" give "lblC_2Price", and "lblC_2Price__Items"
        /// under a parent field.
        /// </summary>
        private static string BuildSurfaceCompareView(oSurface _surface, ArrayList fields, int colNum, string parentFieldName = "")
        {
            string strHtml = string.Empty;
            StringBuilder sb = new StringBuilder();

            try
            {
                // Starts true and is flipped before first use, so the first field is unshaded, the
                // second gets "faded", the third is unshaded, and so on. The flip happens for
                // every field in the list, including hidden fields and fields of types the switch
                // does not match, so shading follows list position, not visible rows.
                bool isShaded = true;
                foreach (oSurfaceField surfaceField in fields)
                {
                    isShaded = !isShaded;
                    // The stored type id is converted to the FieldType enum. Enum.ToObject does
                    // not reject numbers outside the enum, so an id matching no case simply falls
                    // through with no markup, but it still counts toward the shading.
                    switch ((pNums.FieldType)Enum.ToObject(typeof(pNums.FieldType), surfaceField.surfaceFieldTypeId))
                    {
                        case pNums.FieldType.Text:
                            // Hidden fields are still emitted, with the "noShow" class instead of
                            // "padding8". Their labels therefore still exist in the markup; a
                            // hidden field in a shaded position gets "noShow faded".
                            string divClassText = (surfaceField.isHidden) ? "noShow" : "padding8";
                            if (isShaded)
                                divClassText = divClassText + " faded";

                            // The label text falls back to surfaceFieldDisplay only when
                            // controlText is exactly the empty string.
                            string controlTextText = (surfaceField.controlText != "") ? surfaceField.controlText : surfaceField.surfaceFieldDisplay;

                            sb.AppendLine("<div class=\"col-sm-12 " + divClassText + "\">");

                            sb.AppendLine("<div class=\"form-group\">");
                            sb.AppendLine("<div class=\"col-sm-3\">");
                            sb.AppendLine("<label for=\"" + surfaceField.surfaceFieldName + "\" class=\"control-label\">" + controlTextText + "</label>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("<div class=\"col-sm-9\">");
                            // The value label is written empty. Its ID, built from column number,
                            // field name and optional parent field, is the only link between this
                            // row and the value it will show.
                            if (parentFieldName != "")
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "__" + parentFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                            else
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("</div>");

                            sb.AppendLine("</div>");
                            break;
                        // Number fields get the same layout as text fields: a 3-wide caption cell,
                        // a 9-wide value cell, and one empty label.
                        case pNums.FieldType.Number:
                            string divClassNumber = (surfaceField.isHidden) ? "noShow" : "padding8";
                            if (isShaded)
                                divClassNumber = divClassNumber + " faded";
                            string controlTextNumber = (surfaceField.controlText != "") ? surfaceField.controlText : surfaceField.surfaceFieldDisplay;
                            sb.AppendLine("<div class=\"col-sm-12 " + divClassNumber + "\">");

                            sb.AppendLine("<div class=\"form-group\">");
                            sb.AppendLine("<div class=\"col-sm-3\">");
                            sb.AppendLine("<label for=\"" + surfaceField.surfaceFieldName + "\" class=\"control-label\">" + controlTextNumber + "</label>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("<div class=\"col-sm-9\">");
                            if (parentFieldName != "")
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "__" + parentFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                            else
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("</div>");

                            sb.AppendLine("</div>");
                            break;
                        // Decimal fields follow the same row layout. In compare mode a value of
                        // any type is shown as label text, not in an input.
                        case pNums.FieldType.Decimal:
                            string divClassDecimal = (surfaceField.isHidden) ? "noShow" : "padding8";
                            if (isShaded)
                                divClassDecimal = divClassDecimal + " faded";
                            string controlTextDecimal = (surfaceField.controlText != "") ? surfaceField.controlText : surfaceField.surfaceFieldDisplay;
                            sb.AppendLine("<div class=\"col-sm-12 " + divClassDecimal + "\">");

                            sb.AppendLine("<div class=\"form-group\">");
                            sb.AppendLine("<div class=\"col-sm-3\">");
                            sb.AppendLine("<label for=\"" + surfaceField.surfaceFieldName + "\" class=\"control-label\">" + controlTextDecimal + "</label>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("<div class=\"col-sm-9\">");
                            if (parentFieldName != "")
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "__" + parentFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                            else
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("</div>");

                            sb.AppendLine("</div>");
                            break;
                        // Picklists are shown as a single read-only label, with no dropdown, so
                        // each column shows the chosen value side by side with the others.
                        case pNums.FieldType.Picklist:
                            string divClassPicklist = (surfaceField.isHidden) ? "noShow" : "padding8";
                            if (isShaded)
                                divClassPicklist = divClassPicklist + " faded";
                            string controlTextPicklist = (surfaceField.controlText != "") ? surfaceField.controlText : surfaceField.surfaceFieldDisplay;
                            sb.AppendLine("<div class=\"col-sm-12 " + divClassPicklist + "\">");

                            sb.AppendLine("<div class=\"form-group\">");
                            sb.AppendLine("<div class=\"col-sm-3\">");
                            sb.AppendLine("<label for=\"" + surfaceField.surfaceFieldName + "\" class=\"control-label\">" + controlTextPicklist + "</label>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("<div class=\"col-sm-9\">");
                            if (parentFieldName != "")
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "__" + parentFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                            else
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("</div>");

                            sb.AppendLine("</div>");
                            break;
                        // Date fields use the same shading, hidden class and label ID scheme as
                        // the other types.
                        case pNums.FieldType.Date:
                            string divClassDate = (surfaceField.isHidden) ? "noShow" : "padding8";
                            if (isShaded)
                                divClassDate = divClassDate + " faded";
                            string controlTextDate = (surfaceField.controlText != "") ? surfaceField.controlText : surfaceField.surfaceFieldDisplay;
                            sb.AppendLine("<div class=\"col-sm-12 " + divClassDate + "\">");

                            sb.AppendLine("<div class=\"form-group\">");
                            sb.AppendLine("<div class=\"col-sm-3\">");
                            sb.AppendLine("<label for=\"" + surfaceField.surfaceFieldName + "\" class=\"control-label\">" + controlTextDate + "</label>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("<div class=\"col-sm-9\">");
                            if (parentFieldName != "")
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "__" + parentFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                            else
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("</div>");

                            sb.AppendLine("</div>");
                            break;
                        // Time fields get the standard caption and value row.
                        case pNums.FieldType.Time:
                            string divClassTime = (surfaceField.isHidden) ? "noShow" : "padding8";
                            if (isShaded)
                                divClassTime = divClassTime + " faded";
                            string controlTextTime = (surfaceField.controlText != "") ? surfaceField.controlText : surfaceField.surfaceFieldDisplay;
                            sb.AppendLine("<div class=\"col-sm-12 " + divClassTime + "\">");

                            sb.AppendLine("<div class=\"form-group\">");
                            sb.AppendLine("<div class=\"col-sm-3\">");
                            sb.AppendLine("<label for=\"" + surfaceField.surfaceFieldName + "\" class=\"control-label\">" + controlTextTime + "</label>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("<div class=\"col-sm-9\">");
                            if (parentFieldName != "")
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "__" + parentFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                            else
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("</div>");

                            sb.AppendLine("</div>");
                            break;
                        // Checkbox fields are shown as a label rather than a checkbox control.
                        case pNums.FieldType.Checkbox:
                            string divClassCheckbox = (surfaceField.isHidden) ? "noShow" : "padding8";
                            if (isShaded)
                                divClassCheckbox = divClassCheckbox + " faded";
                            string controlTextCheckbox = (surfaceField.controlText != "") ? surfaceField.controlText : surfaceField.surfaceFieldDisplay;
                            sb.AppendLine("<div class=\"col-sm-12 " + divClassCheckbox + "\">");

                            sb.AppendLine("<div class=\"form-group\">");
                            sb.AppendLine("<div class=\"col-sm-3\">");
                            sb.AppendLine("<label for=\"" + surfaceField.surfaceFieldName + "\" class=\"control-label\">" + controlTextCheckbox + "</label>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("<div class=\"col-sm-9\">");
                            if (parentFieldName != "")
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "__" + parentFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                            else
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("</div>");

                            sb.AppendLine("</div>");
                            break;
                        // RadioButtonList fields also reduce to one label in the value cell.
                        case pNums.FieldType.RadioButtonList:
                            string divClassRadioButtonList = (surfaceField.isHidden) ? "noShow" : "padding8";
                            if (isShaded)
                                divClassRadioButtonList = divClassRadioButtonList + " faded";
                            string controlTextRadioButtonList = (surfaceField.controlText != "") ? surfaceField.controlText : surfaceField.surfaceFieldDisplay;
                            sb.AppendLine("<div class=\"col-sm-12 " + divClassRadioButtonList + "\">");


                            sb.AppendLine("<div class=\"form-group\">");
                            sb.AppendLine("<div class=\"col-sm-3\">");
                            sb.AppendLine("<label for=\"" + surfaceField.surfaceFieldName + "\" class=\"control-label\">" + controlTextRadioButtonList + "</label>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("<div class=\"col-sm-9\">");
                            if (parentFieldName != "")
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "__" + parentFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                            else
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("</div>");

                            sb.AppendLine("</div>");
                            break;
                        // Relational fields are shown as one label like the others.
                        case pNums.FieldType.RelationalField:
                            string divClassRelationalField = (surfaceField.isHidden) ? "noShow" : "padding8";
                            if (isShaded)
                                divClassRelationalField = divClassRelationalField + " faded";
                            string controlTextRelationalField = (surfaceField.controlText != "") ? surfaceField.controlText : surfaceField.surfaceFieldDisplay;
                            sb.AppendLine("<div class=\"col-sm-12 " + divClassRelationalField + "\">");


                            sb.AppendLine("<div class=\"form-group\">");
                            sb.AppendLine("<div class=\"col-sm-3\">");
                            sb.AppendLine("<label for=\"" + surfaceField.surfaceFieldName + "\" class=\"control-label\">" + controlTextRelationalField + "</label>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("<div class=\"col-sm-9\">");
                            if (parentFieldName != "")
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "__" + parentFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                            else
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("</div>");

                            sb.AppendLine("</div>");
                            break;
                        // Caption fields still get both a caption cell and an empty value label.
                        case pNums.FieldType.Caption:
                            string divClassCaption = (surfaceField.isHidden) ? "noShow" : "padding8";
                            if (isShaded)
                                divClassCaption = divClassCaption + " faded";
                            string controlTextCaption = (surfaceField.controlText != "") ? surfaceField.controlText : surfaceField.surfaceFieldDisplay;
                            sb.AppendLine("<div class=\"col-sm-12 " + divClassCaption + "\">");


                            sb.AppendLine("<div class=\"form-group\">");
                            sb.AppendLine("<div class=\"col-sm-3\">");
                            sb.AppendLine("<label for=\"" + surfaceField.surfaceFieldName + "\" class=\"control-label\">" + controlTextCaption + "</label>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("<div class=\"col-sm-9\">");
                            if (parentFieldName != "")
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "__" + parentFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                            else
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("</div>");

                            sb.AppendLine("</div>");
                            break;
                        // Content rows have no caption cell. The value label gets a full-width
                        // col-sm-12 cell, so the content spans the whole column.
                        case pNums.FieldType.Content:
                            string divClassContent = (surfaceField.isHidden) ? "noShow" : "padding8";
                            if (isShaded)
                                divClassContent = divClassContent + " faded";
                            string controlTextContent = (surfaceField.controlText != "") ? surfaceField.controlText : surfaceField.surfaceFieldDisplay;
                            sb.AppendLine("<div class=\"col-sm-12 " + divClassContent + "\">");

                            sb.AppendLine("<div class=\"form-group\">");
                            sb.AppendLine("<div class=\"col-sm-12\">");
                            if (parentFieldName != "")
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "__" + parentFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                            else
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("</div>");

                            sb.AppendLine("</div>");
                            break;
                        // Checkbox lists are shown as a single label, like the other multi-value
                        // types.
                        case pNums.FieldType.CheckboxList:
                            string divClassCheckboxList = (surfaceField.isHidden) ? "noShow" : "padding8";
                            if (isShaded)
                                divClassCheckboxList = divClassCheckboxList + " faded";
                            string controlTextCheckboxList = (surfaceField.controlText != "") ? surfaceField.controlText : surfaceField.surfaceFieldDisplay;
                            sb.AppendLine("<div class=\"col-sm-12 " + divClassCheckboxList + "\">");

                            sb.AppendLine("<div class=\"form-group\">");
                            sb.AppendLine("<div class=\"col-sm-3\">");
                            sb.AppendLine("<label for=\"" + surfaceField.surfaceFieldName + "\" class=\"control-label\">" + controlTextCheckboxList + "</label>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("<div class=\"col-sm-9\">");
                            if (parentFieldName != "")
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "__" + parentFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                            else
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("</div>");

                            sb.AppendLine("</div>");
                            break;
                        // Same layout as the single-value types, but the label carries an inline
                        // height:auto, letting its height follow its content.
                        case pNums.FieldType.MultiPicklist:
                            string divClassMultiPicklist = (surfaceField.isHidden) ? "noShow" : "padding8";
                            if (isShaded)
                                divClassMultiPicklist = divClassMultiPicklist + " faded";
                            string controlTextMultiPicklist = (surfaceField.controlText != "") ? surfaceField.controlText : surfaceField.surfaceFieldDisplay;
                            sb.AppendLine("<div class=\"col-sm-12 " + divClassMultiPicklist + "\">");


                            sb.AppendLine("<div class=\"form-group\">");
                            sb.AppendLine("<div class=\"col-sm-3\">");
                            sb.AppendLine("<label for=\"" + surfaceField.surfaceFieldName + "\" class=\"control-label\">" + controlTextMultiPicklist + "</label>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("<div class=\"col-sm-9\">");
                            if (parentFieldName != "")
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "__" + parentFieldName + "\" CssClass=\"form-label\" style=\"height:auto;\" runat =\"server\"></asp:Label>");
                            else
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" style=\"height:auto;\" runat =\"server\"></asp:Label>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("</div>");


                            sb.AppendLine("</div>");
                            break;
                        // Images put the caption on its own full-width line above the value. Their
                        // label has no form-label class, so it does not get that class's styling.
                        case pNums.FieldType.Image:
                            string divClassImage = (surfaceField.isHidden) ? "noShow" : "padding8";
                            if (isShaded)
                                divClassImage = divClassImage + " faded";
                            // This line also opens the row div, as a second statement after the
                            // caption text is chosen.
                            string controlTextImage = (surfaceField.controlText != "") ? surfaceField.controlText : surfaceField.surfaceFieldDisplay; sb.AppendLine("<div class=\"col-sm-12 " + divClassImage + "\">");


                            sb.AppendLine("<div class=\"form-group\">");
                            sb.AppendLine("<label for=\"" + surfaceField.surfaceFieldName + "\" class=\"col-sm-12 control-label\">" + controlTextImage + "</label>");
                            sb.AppendLine("<div class=\"col-sm-12\">");
                            if (parentFieldName != "")
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "__" + parentFieldName + "\" runat =\"server\"></asp:Label>");
                            else
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "\" runat =\"server\"></asp:Label>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("</div>");

                            sb.AppendLine("</div>");
                            break;
                        // Control fields get the standard 3/9 caption and value row with an empty
                        // label.
                        case pNums.FieldType.Control:
                            string divClassControl = (surfaceField.isHidden) ? "noShow" : "padding8";
                            if (isShaded)
                                divClassControl = divClassControl + " faded";
                            string controlTextControl = (surfaceField.controlText != "") ? surfaceField.controlText : surfaceField.surfaceFieldDisplay;
                            sb.AppendLine("<div class=\"col-sm-12 " + divClassControl + "\">");


                            sb.AppendLine("<div class=\"form-group\">");
                            sb.AppendLine("<div class=\"col-sm-3\">");
                            sb.AppendLine("<label for=\"" + surfaceField.surfaceFieldName + "\" class=\"control-label\">" + controlTextControl + "</label>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("<div class=\"col-sm-9\">");
                            if (parentFieldName != "")
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "__" + parentFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                            else
                                sb.AppendLine("<asp:Label ID=\"lblC_" + colNum.ToString() + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("</div>");


                            sb.AppendLine("</div>");
                            break;
                    }

                }

                // Only reached if every field was written without an exception. An empty fields
                // list gives an empty string without error.
                strHtml = sb.ToString();
            }
            catch (Exception ex)
            {
                // Same error path as BuildSurfaceCompare. The caller then gets "" for this column
                // and goes on building the rest of its markup.
                framework_library.exception.HandleException("handler:", MethodBase.GetCurrentMethod().Name, ex, HttpContext.Current.Session["user"], true);
            }
            return strHtml;

        }




    }




    #endregion
}
