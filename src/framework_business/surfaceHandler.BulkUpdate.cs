/*
 * Builds the markup for a bulk-update modal on a surface. BuildSurfaceBulkUpdateModal loads the
 * surface's active fields once and walks them by layout parent: header groups first, then the
 * groups under each tab. It hands each bulk-enabled child field to
 * BuildSurfaceBulkUpdateModalField and joins the pieces inside a fixed row and column wrapper. The
 * field builder picks its markup by field type. It emits a text box, date picker or drop-down with
 * an ID prefixed "bulk_", plus validators bound to that ID in the "BulkUpdate" validation group.
 * Both methods report any exception through exception.HandleException and then return an empty
 * string instead of partial markup.
 */
using framework_library;
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;

namespace framework_business
{
    public partial class surfaceHandler
    {
        /// <summary>
        /// Returns the markup for one field, or an empty string when the type id has no case or
        /// building throws. Each case opens three divs (grid column, form-group, inner control
        /// column) and leaves them open. The three AppendLine calls after the switch close them, so
        /// any new case must open exactly those three.
        /// </summary>
        private static string BuildSurfaceBulkUpdateModalField(oSurface _surface, oSurfaceField bulkField)
        {
            // Stays empty until the last step of the try block, so a failure anywhere earlier
            // returns an empty string.
            string responseText = string.Empty;
            StringBuilder fieldHtml = new StringBuilder();
            try
            {
                string onChangeCapitalize = "";
                // When the surface asks for capitalised input, the text boxes of number, decimal
                // and caption fields get a client onchange handler. Date and picklist controls
                // never get it.
                if (_surface.isCapitalizeInput) onChangeCapitalize = " onchange=\"capitalize(this)\" ";
                // Every validator emitted here shares this group, so they run only for a control
                // that triggers the BulkUpdate group.
                string validationGroup = "BulkUpdate";
                string defaultCssClass = "";
                int controlGrid = 6;
                int labelGrid = 4;
                int actualGrid = 8;
                defaultCssClass = "";
                // Border classes are appended with a leading space, so a field with both flags
                // gets " surfaceFieldBorder surfaceFieldBorderBottom".
                if (bulkField.hasFullBorder) defaultCssClass += " surfaceFieldBorder";
                if (bulkField.hasBottomBorder) defaultCssClass += " surfaceFieldBorderBottom";
                // A size of zero means unset and falls back to the defaults: a 6-column control
                // and a 4-column label.
                controlGrid = bulkField.surfaceFieldSize == 0 ? 6 : bulkField.surfaceFieldSize;
                labelGrid = bulkField.labelSize == 0 ? 4 : bulkField.labelSize;
                // The label and control columns share a 12-column row. For example, labelSize 0
                // gives 4 and 8, and labelSize 3 gives 3 and 9.
                actualGrid = 12 - labelGrid;
                // An empty controlText falls back to the display name. The chosen text appears
                // both in the label and in the "Missing:" error message.
                string controlLabel = bulkField.controlText != "" ? bulkField.controlText : bulkField.surfaceFieldDisplay;
                // The stored integer type id is mapped onto the field-type enum. An id with no
                // matching case emits no markup at all, not even the three closing divs below.
                switch ((pNums.FieldType)Enum.ToObject(typeof(pNums.FieldType), bulkField.surfaceFieldTypeId))
                {
                    // Number: a single-line text box limited to length characters, with keystrokes
                    // passed through the client isNumberKey function.
                    case pNums.FieldType.Number:
                        fieldHtml.AppendLine("<div class=\"col-sm-" + controlGrid.ToString() + " " + defaultCssClass + "\" >");
                        fieldHtml.AppendLine("<div class=\"form-group\">");
                        // With the label shown, the label and control columns split the row by
                        // labelGrid and actualGrid. With it hidden, the control column takes all
                        // 12 columns. Either branch leaves the control column open for the control
                        // appended next.
                        if (bulkField.isLabelHidden == false)
                        {
                            fieldHtml.AppendLine("<div class=\"col-sm-" + labelGrid.ToString() + "\"><div class=\"row\"><div class=\"col-sm-12\">");
                            fieldHtml.AppendLine("<label for=\"bulk_" + bulkField.surfaceFieldName + "\" class=\"control-label\">" + controlLabel + "</label></div></div>");
                            fieldHtml.AppendLine("</div>");
                            fieldHtml.AppendLine("<div class=\"col-sm-" + actualGrid.ToString() + "\">");
                        }
                        else
                        {
                            fieldHtml.AppendLine("<div class=\"col-sm-12\">");
                        }
                        // The field name forms the IDs "bulk_", "reqbulk_" and "regbulk_".
                        // Validators find their control through ControlToValidate, so each
                        // rendered field needs a distinct name.
                        fieldHtml.AppendLine("<asp:TextBox ID=\"bulk_" + bulkField.surfaceFieldName + "\" MaxLength=\"" + bulkField.length.ToString() + "\" CssClass=\"form-control\" onkeypress=\"return isNumberKey(event)\" onFocus=\"this.select()\" runat=\"server\"  " + onChangeCapitalize + "></asp:TextBox>");
                        // A required validator is emitted only when the field is required and the
                        // surface has not turned required checks off. Display None keeps its
                        // message out of the field's own position.
                        if (bulkField.required && _surface.isDisableRequired == false)
                        {
                            fieldHtml.AppendLine("<asp:RequiredFieldValidator ID=\"reqbulk_" + bulkField.surfaceFieldName + "\"  runat=\"server\" SetFocusOnError=\"true\"");
                            fieldHtml.AppendLine(" ControlToValidate=\"bulk_" + bulkField.surfaceFieldName + "\" ValidationGroup=\"" + validationGroup + "\" Display=\"None\"");
                            fieldHtml.AppendLine(" ErrorMessage=\"Missing: " + controlLabel + "\" ></asp:RequiredFieldValidator>");
                        }
                        break;
                    // Decimal: like Number, but keys go through isDecimalKey, and the label column
                    // also carries the markup returned by SetActionButton for this field.
                    case pNums.FieldType.Decimal:
                        fieldHtml.AppendLine("<div class=\"col-sm-" + controlGrid.ToString() + " " + defaultCssClass + "\" >");
                        fieldHtml.AppendLine("<div class=\"form-group\">");
                        if (bulkField.isLabelHidden == false)
                        {
                            fieldHtml.AppendLine("<div class=\"col-sm-" + labelGrid.ToString() + "\"><div class=\"row\"><div class=\"col-sm-12\">");
                            fieldHtml.AppendLine("<label for=\"bulk_" + bulkField.surfaceFieldName + "\" class=\"control-label\">" + controlLabel + "</label></div></div>");
                            fieldHtml.AppendLine(SetActionButton(bulkField));
                            fieldHtml.AppendLine("</div>");
                            fieldHtml.AppendLine("<div class=\"col-sm-" + actualGrid.ToString() + "\">");
                        }
                        else
                        {
                            fieldHtml.AppendLine("<div class=\"col-sm-12\">");
                        }
                        // Currency fields wrap the box in an input group with a fixed "R" addon,
                        // and aria-describedby ties the box to that addon's id. Every currency
                        // field in the modal uses the same id, currency-addon.
                        if (bulkField.isCurrency)
                        {
                            fieldHtml.AppendLine("<div class=\"input-group\">");
                            string currencyName = "R";
                            fieldHtml.AppendLine("<span class=\"input-group-addon\" id=\"currency-addon\">" + currencyName + "</span>");
                            fieldHtml.AppendLine("<asp:TextBox ID=\"bulk_" + bulkField.surfaceFieldName + "\" MaxLength=\"" + bulkField.length.ToString() + "\" CssClass=\"form-control  \" onkeypress=\"return isDecimalKey(event)\" onFocus=\"this.select()\" aria-describedby=\"currency-addon\" runat=\"server\"  " + onChangeCapitalize + "></asp:TextBox>");
                            fieldHtml.AppendLine("</div>");
                        }
                        else
                        {
                            fieldHtml.AppendLine("<asp:TextBox ID=\"bulk_" + bulkField.surfaceFieldName + "\" MaxLength=\"" + bulkField.length.ToString() + "\" CssClass=\"form-control  \" onkeypress=\"return isDecimalKey(event)\" onFocus=\"this.select()\" runat=\"server\"  " + onChangeCapitalize + "></asp:TextBox>");
                        }
                        if (bulkField.required && _surface.isDisableRequired == false)
                        {
                            fieldHtml.AppendLine("<asp:RequiredFieldValidator ID=\"reqbulk_" + bulkField.surfaceFieldName + "\"  runat=\"server\" SetFocusOnError=\"true\"");
                            fieldHtml.AppendLine(" ControlToValidate=\"bulk_" + bulkField.surfaceFieldName + "\" ValidationGroup=\"" + validationGroup + "\" Display=\"None\"");
                            fieldHtml.AppendLine(" ErrorMessage=\"Missing: " + controlLabel + "\" ></asp:RequiredFieldValidator>");
                        }
                        break;
                    // Date: the outer column also gets the srt-item class. The picker variant is
                    // chosen from surfaceDateTypeId, and date text boxes carry no MaxLength.
                    case pNums.FieldType.Date:
                        fieldHtml.AppendLine("<div class=\"col-sm-" + controlGrid.ToString() + " srt-item " + defaultCssClass + "\" >");
                        fieldHtml.AppendLine("<div class=\"form-group\">");
                        if (bulkField.isLabelHidden == false)
                        {
                            fieldHtml.AppendLine("<div class=\"col-sm-" + labelGrid.ToString() + "\"><div class=\"row\"><div class=\"col-sm-12\">");
                            fieldHtml.AppendLine("<label for=\"bulk_" + bulkField.surfaceFieldName + "\" class=\"control-label\">" + controlLabel + "</label></div></div>");
                            fieldHtml.AppendLine(SetActionButton(bulkField));
                            fieldHtml.AppendLine("</div>");
                            fieldHtml.AppendLine("<div class=\"col-sm-" + actualGrid.ToString() + "\">");
                        }
                        else
                        {
                            fieldHtml.AppendLine("<div class=\"col-sm-12\">");
                        }
                        // Year and month-year pickers use their own CSS classes and fixed formats.
                        // They get no regular-expression validator.
                        if (bulkField.surfaceDateTypeId == (int)pNums.SurfaceDateType.Year)
                        {
                            fieldHtml.AppendLine("<div class=\"input-group date\" >");
                            fieldHtml.AppendLine("<asp:TextBox CssClass=\"form-control palette-datepicker-y\" ID=\"bulk_" + bulkField.surfaceFieldName + "\" runat=\"server\" data-date-format=\"yyyy\"></asp:TextBox>");
                            fieldHtml.AppendLine("<div class=\"input-group-addon-y\">");
                            fieldHtml.AppendLine("<span class=\"glyphicon glyphicon-th\"></span>");
                            fieldHtml.AppendLine("</div>");
                            fieldHtml.AppendLine("</div>");
                        }
                        else if (bulkField.surfaceDateTypeId == (int)pNums.SurfaceDateType.MonthYear)
                        {
                            fieldHtml.AppendLine("<div class=\"input-group date\" >");
                            fieldHtml.AppendLine("<asp:TextBox CssClass=\"form-control palette-datepicker-ym\" ID=\"bulk_" + bulkField.surfaceFieldName + "\" runat=\"server\" data-date-format=\"MM yyyy\"></asp:TextBox>");
                            fieldHtml.AppendLine("<div class=\"input-group-addon-ym\">");
                            fieldHtml.AppendLine("<span class=\"glyphicon glyphicon-th\"></span>");
                            fieldHtml.AppendLine("</div>");
                            fieldHtml.AppendLine("</div>");
                        }
                        else
                        {
                            // Any other date type uses the full-date picker. Its format comes from
                            // utils.displayDateFormat, which also picks the validation pattern
                            // below.
                            fieldHtml.AppendLine("<div class=\"input-group date\" >");
                            fieldHtml.AppendLine("<asp:TextBox CssClass=\"form-control palette-datepicker\" ID=\"bulk_" + bulkField.surfaceFieldName + "\" runat=\"server\" data-date-format=\"" + utils.displayDateFormat() + "\"></asp:TextBox>");
                            fieldHtml.AppendLine("<div class=\"input-group-addon\">");
                            fieldHtml.AppendLine("<span class=\"glyphicon glyphicon-th\"></span>");
                            fieldHtml.AppendLine("</div>");
                            fieldHtml.AppendLine("</div>");
                            // The default pattern accepts day/month/year with slashes and a year
                            // from 1900 to 2099. It allows day 31 only in the long months and days
                            // 29 and 30 only outside February. It allows 29/02 only when the last
                            // two year digits fit the leap patterns, so 29/02/2024 passes and
                            // 29/02/2023 fails.
                            string dateFormatValidation = "^(((((0[1-9])|(1\\d)|(2[0-8]))\\/((0[1-9])|(1[0-2])))|((31\\/((0[13578])|(1[02])))|((29|30)\\/((0[1,3-9])|(1[0-2])))))\\/((20[0-9][0-9])|(19[0-9][0-9])))|((29\\/02\\/(19|20)(([02468][048])|([13579][26]))))$";
                            // When dates are displayed year first, the same rules apply in
                            // year/month/day order, so 2024/02/29 passes. Any other display format
                            // keeps the day-first pattern.
                            if (utils.displayDateFormat() == "yyyy/MM/dd") dateFormatValidation = "^(((20[0-9][0-9])|(19[0-9][0-9]))\\/((((0[1-9])|(1[0-2]))\\/((0[1-9])|(1\\d)|(2[0-8])))|((((0[13578])|(1[02]))\\/31)|(((0[1,3-9])|(1[0-2]))\\/(29|30)))))|(((19|20)(([02468][048])|([13579][26]))\\/02\\/29))$";
                            // An empty value is not checked by the regular-expression validator;
                            // the required validator below catches a blank required date.
                            fieldHtml.AppendLine("<asp:RegularExpressionValidator ID=\"regbulk_" + bulkField.surfaceFieldName + "\" ValidationGroup=\"" + validationGroup + "\" runat=\"server\" ErrorMessage=\"Invalid: Date\"");
                            fieldHtml.AppendLine(" ControlToValidate=\"bulk_" + bulkField.surfaceFieldName + "\" CssClass=\"alert alert-warning\" Display=\"None\" SetFocusOnError=\"true\"");
                            fieldHtml.AppendLine(" ValidationExpression=\"" + dateFormatValidation + "\"></asp:RegularExpressionValidator>");
                        }
                        // For dates this check runs for all three picker variants, including year
                        // and month-year, which have no pattern check.
                        if (bulkField.required && _surface.isDisableRequired == false)
                        {
                            fieldHtml.AppendLine("<asp:RequiredFieldValidator ID=\"reqbulk_" + bulkField.surfaceFieldName + "\"  runat=\"server\" SetFocusOnError=\"true\"");
                            fieldHtml.AppendLine(" ControlToValidate=\"bulk_" + bulkField.surfaceFieldName + "\" ValidationGroup=\"" + validationGroup + "\" Display=\"None\"");
                            fieldHtml.AppendLine(" ErrorMessage=\"Missing: " + controlLabel + "\" ></asp:RequiredFieldValidator>");
                        }
                        break;
                    // Picklist: a drop-down whose options are the lookup rows of the field's
                    // lookupCategory, in sequence order.
                    case pNums.FieldType.Picklist:
                        fieldHtml.AppendLine("<div class=\"col-sm-" + controlGrid.ToString() + " " + defaultCssClass + "\" >");
                        fieldHtml.AppendLine("<div class=\"form-group\">");
                        if (bulkField.isLabelHidden == false)
                        {
                            fieldHtml.AppendLine("<div class=\"col-sm-" + labelGrid.ToString() + "\"><div class=\"row\"><div class=\"col-sm-12\">");
                            fieldHtml.AppendLine("<label for=\"bulk_" + bulkField.surfaceFieldName + "\" class=\"control-label\">" + controlLabel + "</label></div></div>");
                            fieldHtml.AppendLine("</div>");
                            fieldHtml.AppendLine("<div class=\"col-sm-" + actualGrid.ToString() + "\">");
                        }
                        else
                        {
                            fieldHtml.AppendLine("<div class=\"col-sm-12\">");
                        }
                        // Uses the same query helper as the modal builder, here filtered by a
                        // single category. An empty category leaves only the placeholder option.
                        ArrayList options = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceLookup), "categoryId", bulkField.lookupCategory.ToString(), "sequence", "pal_", false, null);
                        fieldHtml.AppendLine("<asp:DropDownList ID=\"bulk_" + bulkField.surfaceFieldName + "\" runat=\"server\" CssClass=\"form-control\" >");
                        // The placeholder carries value 0, and the required validator below uses
                        // InitialValue 0, so leaving it selected counts as missing.
                        fieldHtml.AppendLine("<asp:ListItem Value=\"0\" Selected=\"True\">select..</asp:ListItem>");
                        foreach (oSurfaceLookup setting in options)
                        {
                            // Each option posts the lookup's recId and shows its display text
                            // HTML-encoded, so markup characters in lookup text appear literally.
                            fieldHtml.AppendLine("<asp:ListItem Value=\"" + setting.recId.ToString() + "\">" + HttpUtility.HtmlEncode(setting.display) + "</asp:ListItem>");
                        }
                        fieldHtml.AppendLine("</asp:DropDownList>");
                        if (bulkField.required && _surface.isDisableRequired == false)
                        {
                            fieldHtml.AppendLine("<asp:RequiredFieldValidator ID=\"reqbulk_" + bulkField.surfaceFieldName + "\" InitialValue=\"0\"  runat=\"server\" SetFocusOnError=\"true\"");
                            fieldHtml.AppendLine(" ControlToValidate=\"bulk_" + bulkField.surfaceFieldName + "\" ValidationGroup=\"" + validationGroup + "\" Display=\"None\"");
                            fieldHtml.AppendLine(" ErrorMessage=\"Missing: " + controlLabel + "\" ></asp:RequiredFieldValidator>");
                        }
                        break;
                    // Caption: a four-row multi-line text box with the same length, capitalise and
                    // required handling as Number, but with no key filter.
                    case pNums.FieldType.Caption:
                        fieldHtml.AppendLine("<div class=\"col-sm-" + controlGrid.ToString() + " " + defaultCssClass + "\" >");
                        fieldHtml.AppendLine("<div class=\"form-group\">");
                        if (bulkField.isLabelHidden == false)
                        {
                            fieldHtml.AppendLine("<div class=\"col-sm-" + labelGrid.ToString() + "\"><div class=\"row\"><div class=\"col-sm-12\">");
                            fieldHtml.AppendLine("<label for=\"bulk_" + bulkField.surfaceFieldName + "\" class=\"control-label\">" + controlLabel + "</label></div></div>");
                            fieldHtml.AppendLine("</div>");
                            fieldHtml.AppendLine("<div class=\"col-sm-" + actualGrid.ToString() + "\">");
                        }
                        else
                        {
                            fieldHtml.AppendLine("<div class=\"col-sm-12\">");
                        }
                        fieldHtml.AppendLine("<asp:TextBox ID=\"bulk_" + bulkField.surfaceFieldName + "\" MaxLength=\"" + bulkField.length.ToString() + "\" CssClass=\"form-control\" onFocus=\"this.select()\" runat=\"server\"  " + onChangeCapitalize + " TextMode=\"MultiLine\" Rows=\"4\"></asp:TextBox>");
                        if (bulkField.required && _surface.isDisableRequired == false)
                        {
                            fieldHtml.AppendLine("<asp:RequiredFieldValidator ID=\"reqbulk_" + bulkField.surfaceFieldName + "\"  runat=\"server\" SetFocusOnError=\"true\"");
                            fieldHtml.AppendLine(" ControlToValidate=\"bulk_" + bulkField.surfaceFieldName + "\" ValidationGroup=\"" + validationGroup + "\" Display=\"None\"");
                            fieldHtml.AppendLine(" ErrorMessage=\"Missing: " + controlLabel + "\" ></asp:RequiredFieldValidator>");
                        }
                        break;
                    // Any other type, including the layout types HeaderGroup, Tab and Group,
                    // returns the empty string before any closing divs are added.
                    default:
                        return responseText;
                }

                // Closes the inner control column, the form-group and the grid column that the
                // case opened.
                fieldHtml.AppendLine("</div>");
                fieldHtml.AppendLine("</div>");
                fieldHtml.AppendLine("</div>");
                responseText = fieldHtml.ToString();
            }
            catch (Exception exc)
            {
                // Logs through the shared handler with the session user. responseText is still
                // empty here, so the caller gets no markup for this field. This call reads
                // HttpContext.Current, so it needs a request context.
                exception.HandleException("handler:", MethodBase.GetCurrentMethod().Name, exc, HttpContext.Current.Session["user"], true);
            }
            return responseText;
        }
        /// <summary>
        /// Returns the modal body for a surface, or an empty string when no active field has bulk
        /// update enabled or when building fails.
        /// </summary>
        private static string BuildSurfaceBulkUpdateModal(oSurface _surface)
        {
            string responseText = string.Empty;
            StringBuilder modalHtml = new StringBuilder();
            try
            {
                // Loads only this surface's active fields, ordered by sequence. The criteria names
                // and values are passed as matching comma-separated lists. The list is loaded once
                // and filtered in memory for every level below.
                ArrayList fields = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,isActive", _surface.recId.ToString() + ",1", "sequence", "pal_", false, null);
                // This counts every active field, so a bulk-enabled field under no rendered parent
                // still causes the wrapper to be emitted, even if no field markup ends up inside.
                if (fields.Cast<oSurfaceField>().Count(d => d.enableBulkUpdate) > 0)
                {
                    modalHtml.AppendLine("<div class=\"row\">");
                    modalHtml.AppendLine("<div class=\"col-md-12\">");
                    modalHtml.AppendLine("<div class=\"form-horizontal\">");
                    modalHtml.AppendLine("<div class=\"row\">");
                    // Fields placed directly under a header group are rendered first, header by
                    // header in sequence order.
                    ArrayList headers = new ArrayList(fields.Cast<oSurfaceField>().Where(d => d.surfaceFieldTypeId == (int)pNums.FieldType.HeaderGroup).ToList());
                    foreach (oSurfaceField grpHdrField in headers)
                    {
                        ArrayList grpHeaderFields = new ArrayList(fields.Cast<oSurfaceField>().Where(d => d.enableBulkUpdate && d.parentId == grpHdrField.recId).ToList());
                        foreach (oSurfaceField grpHdrControlField in grpHeaderFields)
                        {
                            // A field whose type the builder does not handle adds only an empty
                            // line.
                            modalHtml.AppendLine(BuildSurfaceBulkUpdateModalField(_surface, grpHdrControlField));
                        }
                    }
                    // Next come each tab's groups and the bulk-enabled fields under each group.
                    // Fields placed directly under a tab, or under a parent of any other type, are
                    // not rendered.
                    ArrayList tabs = new ArrayList(fields.Cast<oSurfaceField>().Where(d => d.surfaceFieldTypeId == (int)pNums.FieldType.Tab).ToList());
                    foreach (oSurfaceField tabField in tabs)
                    {
                        ArrayList groups = new ArrayList(fields.Cast<oSurfaceField>().Where(d => d.surfaceFieldTypeId == (int)pNums.FieldType.Group && d.parentId == tabField.recId).ToList());
                        foreach (oSurfaceField grpField in groups)
                        {
                            ArrayList groupFields = new ArrayList(fields.Cast<oSurfaceField>().Where(d => d.enableBulkUpdate && d.parentId == grpField.recId).ToList());
                            foreach (oSurfaceField grpFieldField in groupFields)
                            {
                                modalHtml.AppendLine(BuildSurfaceBulkUpdateModalField(_surface, grpFieldField));
                            }
                        }
                    }
                    // Closes the four wrappers opened above. The field markup between them depends
                    // on each field closing its own three divs.
                    modalHtml.AppendLine("</div>");
                    modalHtml.AppendLine("</div>");
                    modalHtml.AppendLine("</div>");
                    modalHtml.AppendLine("</div>");
                    responseText = modalHtml.ToString();
                }
            }
            catch (Exception exc)
            {
                // On failure nothing from modalHtml is returned, even if some fields were already
                // built.
                exception.HandleException("handler:", MethodBase.GetCurrentMethod().Name, exc, HttpContext.Current.Session["user"], true);
            }
            return responseText;
        }
    }
}
