/*
 * Fills placeholder tokens in ASP.NET grid markup templates for one surface. SetButtonVisibility
 * takes a template string and replaces each action-button, visibility, paging and table-class
 * token. The values come from the surface's grid-option records loaded through xData, or from
 * defaults when it has none. BuildSurfaceGridHeaderFields produces the header cells from field
 * records. It first measures vertical header labels so that rotated headers get a height that
 * fits. Both methods return the new markup and leave any token they do not handle in place.
 */
using System;
using System.Text;
using System.Collections;
using System.Reflection;
using System.Data.SqlClient;
using System.Drawing;
using Google.Apis.Sheets.v4;
using Google.Apis.Sheets.v4.Data;
using Google.Apis.Auth.OAuth2;
using Google.Apis;
using Newtonsoft.Json;
using framework_library;
using BCrypt.Net;
using System.Web;
using ValueRange = Google.Apis.Sheets.v4.Data.ValueRange;

namespace framework_business
{
    public partial class surfaceHandler
    {
        /// <summary>
        /// Returns codeFront with its tokens resolved. A button token becomes "" to show the button
        /// or the CSS class "noShow" to hide it, and a Visible token becomes "true" or "false".
        /// isView hides the remove button, and the edit button when options exist. isChild selects
        /// the child table classes and leaves out bulk-update checkboxes. A positive length sets
        /// the grid height.
        /// </summary>
        private static string SetButtonVisibility(string codeFront, oSurface _surface, bool isChild, bool isView, int length = 0)
        {
            // The user-link button and its visible flag always change together, so markup and
            // server-side visibility agree.
            if (_surface.linkUser)
            {
                codeFront = codeFront.Replace("<%--{UserLinkButton}--%>", "");
                codeFront = codeFront.Replace("<%--{UserLinkVisible}--%>", "true");
            }
            else
            {
                codeFront = codeFront.Replace("<%--{UserLinkButton}--%>", "noShow");
                codeFront = codeFront.Replace("<%--{UserLinkVisible}--%>", "false");
            }

            // When length is zero or negative, the dtGridHeight token is left in the markup
            // unchanged.
            if (length > 0)
                codeFront = codeFront.Replace("<%--{dtGridHeight}--%>", length.ToString());
            
            // Loads the grid-option records whose surfaceId matches this surface.
            ArrayList al2 = xData.GetTypedByCriteriaSpecific("redId", typeof(oSurfaceGridOptions), "surfaceId", _surface.recId.ToString(), "", "pal_", false);
            // With no options the grid gets defaults: only Edit is shown (hidden in view mode),
            // with 10 rows per page, two fixed columns and no bulk-update checkbox cells.
            if (al2.Count == 0)
            {
                codeFront = codeFront.Replace("<%--{AddButton}--%>", "noShow");
                codeFront = codeFront.Replace("<%--{BulkUpdateButton}--%>", "noShow");
                codeFront = codeFront.Replace("<%--{EditButton}--%>", isView ? "noShow" : "");
                codeFront = codeFront.Replace("<%--{CloneButton}--%>", "noShow");
                codeFront = codeFront.Replace("<%--{RemoveButton}--%>", "noShow");
                codeFront = codeFront.Replace("<%--{ViewButton}--%>", "noShow");
                codeFront = codeFront.Replace("<%--{StatusButton}--%>", "noShow");
                codeFront = codeFront.Replace("<%--{dtPageLength}--%>", "10");
                codeFront = codeFront.Replace("<%--{dtFixedColumns}--%>", "2");
                codeFront = codeFront.Replace("<%--{EditVisible}--%>", "true");
                codeFront = codeFront.Replace("<%--{CloneVisible}--%>", "false");
                codeFront = codeFront.Replace("<%--{RemoveVisible}--%>", "false");
                codeFront = codeFront.Replace("<%--{ViewVisible}--%>", "false");
                codeFront = codeFront.Replace("<%--{StatusVisible}--%>", "false");
                codeFront = codeFront.Replace("<%--{BulkUpdateCheckboxHdr}--%>", "");
                codeFront = codeFront.Replace("<%--{BulkUpdateCheckbox}--%>", "");
            }
            else
            {
                // String.Replace swaps every occurrence of a token, so the first record resolves
                // each token it handles. Any later record finds those tokens gone and changes
                // nothing.
                foreach (oSurfaceGridOptions oSurfaceAction in al2)
                {
                    codeFront = codeFront.Replace("<%--{StatusButton}--%>", oSurfaceAction.showWizardStatus ? "" : "noShow");
                    codeFront = codeFront.Replace("<%--{dtPageLength}--%>", oSurfaceAction.pagingCount.ToString());
                    codeFront = codeFront.Replace("<%--{dtFixedColumns}--%>", oSurfaceAction.fixedColumns.ToString());

                    // A linked surface shown as a child hides every row action and the Add button,
                    // whatever its options say. Status still follows showWizardStatus.
                    if (isChild && _surface.isLinkedSurface)
                    {
                        codeFront = codeFront.Replace("<%--{BulkUpdateButton}--%>", "noShow");
                        codeFront = codeFront.Replace("<%--{CloneButton}--%>", "noShow");
                        codeFront = codeFront.Replace("<%--{RemoveButton}--%>", "noShow");
                        codeFront = codeFront.Replace("<%--{ViewButton}--%>", "noShow");
                        codeFront = codeFront.Replace("<%--{EditButton}--%>", "noShow");
                        codeFront = codeFront.Replace("<%--{EditVisible}--%>", "false");
                        codeFront = codeFront.Replace("<%--{CloneVisible}--%>", "false");
                        codeFront = codeFront.Replace("<%--{RemoveVisible}--%>", "false");
                        codeFront = codeFront.Replace("<%--{ViewVisible}--%>", "false");
                        codeFront = codeFront.Replace("<%--{AddButton}--%>", "noShow");
                    }
                    else
                    {
                        codeFront = codeFront.Replace("<%--{BulkUpdateButton}--%>", oSurfaceAction.allowBulkUpdate ? "" : "noShow");
                        codeFront = codeFront.Replace("<%--{CloneButton}--%>", oSurfaceAction.allowClone ? "" : "noShow");
                        // View mode overrides allowRemove. Edit below likewise needs a non-view
                        // page, allowEdit, and an editIcon other than "none".
                        codeFront = codeFront.Replace("<%--{RemoveButton}--%>", isView ? "noShow" : (oSurfaceAction.allowRemove ? "" : "noShow"));
                        codeFront = codeFront.Replace("<%--{ViewButton}--%>", oSurfaceAction.allowView ? "" : "noShow");
                        codeFront = codeFront.Replace("<%--{EditButton}--%>", isView ? "noShow" : (oSurfaceAction.allowEdit && oSurfaceAction.editIcon != "none" ? "" : "noShow"));
                        codeFront = codeFront.Replace("<%--{AddButton}--%>", oSurfaceAction.allowAdd ? "" : "noShow");
                        // EditVisible does not look at isView, so in view mode the edit button can
                        // carry "noShow" while its flag is "true".
                        codeFront = codeFront.Replace("<%--{EditVisible}--%>", oSurfaceAction.allowEdit && oSurfaceAction.editIcon != "none" ? "true" : "false");
                        codeFront = codeFront.Replace("<%--{CloneVisible}--%>", oSurfaceAction.allowClone ? "true" : "false");
                        codeFront = codeFront.Replace("<%--{RemoveVisible}--%>", oSurfaceAction.allowRemove ? "true" : "false");
                        codeFront = codeFront.Replace("<%--{ViewVisible}--%>", oSurfaceAction.allowView ? "true" : "false");
                    }

                    codeFront = codeFront.Replace("<%--{StatusVisible}--%>", oSurfaceAction.showWizardStatus ? "true" : "false");

                    // Builds a space-separated class list for the table. For example, a top-level
                    // DataTables grid with sort and export allowed gives "dataTableGridSurface
                    // dataTableSort dataTableExport".
                    string dtGridClasses = "";
                    if (isChild)
                    {
                        dtGridClasses = oSurfaceAction.useFooTable ? "fooTableGridSurfaceChild" : "dataTableGridSurfaceChild";
                        if (oSurfaceAction.allowScroll) dtGridClasses += " dataTableScrollChild";                        
                    }
                    else
                    {
                        dtGridClasses = oSurfaceAction.useFooTable ? "fooTableGridSurface" : "dataTableGridSurface";
                        if (oSurfaceAction.allowSort) dtGridClasses += " dataTableSort";
                        // A non-empty defaultSort adds dataTableSortNoInit next to any sort class.
                        if (oSurfaceAction.defaultSort != String.Empty) dtGridClasses += " dataTableSortNoInit";
                        if (oSurfaceAction.allowExport) dtGridClasses += " dataTableExport";
                        if (oSurfaceAction.allowColVis) dtGridClasses += " dataTableColVis";
                        if (oSurfaceAction.allowScroll) dtGridClasses += " dataTableScroll";
                        // Searches for active, grouped fields of this surface. Any match adds the
                        // group scroll class, and this query runs once for each options record.
                        ArrayList al3 = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,isActive,isGrouped", _surface.recId.ToString() + ",1,1", "gridSequence", "pal_", false);
                        if (al3.Count > 0) dtGridClasses += " dataTableScrollGroup";
                    }

                    codeFront = codeFront.Replace("<%--{dtTableClasses}--%>", dtGridClasses);
                    // "noBreak" applies only when filtering is off and pagingCount is zero or
                    // negative.
                    codeFront = codeFront.Replace("<%--{RemoveWhiteSpace}--%>", (oSurfaceAction.allowFilter == false && oSurfaceAction.pagingCount <= 0) ? "noBreak" : "");

                    // The bulk-update checkboxes are inserted only on top-level grids that allow
                    // bulk update. They are server controls, and the header box posts back to
                    // chkBulkUpdateAll_OnCheckedChanged.
                    if (oSurfaceAction.allowBulkUpdate && !isChild)
                    {
                        codeFront = codeFront.Replace("<%--{BulkUpdateCheckboxHdr}--%>", "<th data-priority=\"1\"><asp:CheckBox ID=\"chkBulkUpdateAll\" runat=\"server\" AutoPostback=\"true\" OnCheckedChanged=\"chkBulkUpdateAll_OnCheckedChanged\"  /></th>");
                        codeFront = codeFront.Replace("<%--{BulkUpdateCheckbox}--%>", "<td><asp:CheckBox ID=\"chkBulkUpdate\" runat=\"server\"   /></td>");
                    }
                    else
                    {
                        codeFront = codeFront.Replace("<%--{BulkUpdateCheckboxHdr}--%>", "");
                        codeFront = codeFront.Replace("<%--{BulkUpdateCheckbox}--%>", "");
                    }
                }
            }

            return codeFront;
        }

        /// <summary>
        /// Returns the concatenated header cell markup for the given fields, in list order. If any
        /// step throws, the exception is logged and an empty string is returned, because frontCode
        /// is assigned only after the loop finishes.
        /// </summary>
        private static string BuildSurfaceGridHeaderFields(ArrayList fields)
        {
            string frontCode = string.Empty;
            StringBuilder sb = new StringBuilder();

            try
            {
                int longestString = 0;

                // The first pass finds the widest label among grid fields with vertical headers,
                // measured in 14pt Helvetica on a screen Graphics context. The width is in pixels
                // and rounded up.
                using (Font arialFont = new Font("Helvetica", 14))
                {
                    foreach (oSurfaceField oField in fields)
                    {
                        if (oField.isGrid && oField.isVerticalHeader)
                        {
                            // An empty controlText falls back to surfaceFieldDisplay, and the same
                            // rule builds the displayed label below.
                            string comment = oField.controlText != "" ? oField.controlText : oField.surfaceFieldDisplay;

                            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                            {
                                SizeF stringSize = g.MeasureString(comment, arialFont);
                                int width = (int)Math.Ceiling(stringSize.Width);
                                if (width > longestString) longestString = width;
                            }
                        }
                    }

                    // The widest width is reduced to 80% and floored: 125 becomes 100. The result
                    // becomes the vertical header height, and it stays 0 when there are no
                    // vertical headers.
                    if (longestString > 0) longestString = (int)Math.Floor(longestString * 0.8);
                }

                int iColNum = 0;
                bool hasVerticalHeaders = false;

                foreach (oSurfaceField oField in fields)
                {
                    // Tab and Group fields, and fields not marked for the grid, produce no header
                    // cell.
                    if (oField.surfaceFieldTypeId != pNums.FieldType.Tab.GetHashCode() && oField.surfaceFieldTypeId != pNums.FieldType.Group.GetHashCode() && oField.isGrid) 
                    {
                        // hasVerticalHeaders is set when the first vertical field is reached and
                        // is never cleared. Fields listed before it can still get breakpoints, but
                        // fields after it get none.
                        if (oField.isVerticalHeader)
                            hasVerticalHeaders = true;

                        string comment = oField.controlText != "" ? oField.controlText : oField.surfaceFieldDisplay;

                        if (oField.isHidden && !oField.isGrid)
                        {
                            sb.AppendLine("<th id=\"th" + oField.surfaceFieldName + "\" runat=\"server\" style='text-align:center;' class=\"noShow\">" + comment + "</th>");
                        }
                        else
                        {
                            // iColNum counts the columns emitted so far. Sales and Debtors fields
                            // get a fixed priority of 2, and any other field uses its column
                            // position as priority.
                            iColNum++;
                            string dtPriority = (oField.surfaceFieldTypeId == pNums.FieldType.Sales.GetHashCode() || oField.surfaceFieldTypeId == pNums.FieldType.Debtors.GetHashCode()) ? "2" : iColNum.ToString();
                            string dtBreakpoints = "";

                            // Priority is mapped to the footable breakpoints that hide the column.
                            // 1–2 give none, 3–4 give "xs", 5 gives "xs sm", 6 gives "xs sm md",
                            // and 7 or more give "xs sm md lg".
                            if (!oField.isVerticalHeader && hasVerticalHeaders == false)
                            {
                                if (int.Parse(dtPriority) >= 3) dtBreakpoints = "xs";
                                if (int.Parse(dtPriority) > 4) dtBreakpoints = "xs sm";
                                if (int.Parse(dtPriority) > 5) dtBreakpoints = "xs sm md";
                                if (int.Parse(dtPriority) > 6) dtBreakpoints = "xs sm md lg";
                            }

                            if (oField.isVerticalHeader)
                            {
                                // The rotated wrapper width uses integer division: a height of 100
                                // gives (100 + 50) / 20 = 7px. The cell itself is as tall as
                                // longestString.
                                comment = "<div class='hgs_rotate' style='width: " + ((longestString + 50) / 20).ToString() + "px; left: 0px; position: relative; '>" + comment + "</div>";
                                sb.AppendLine("<th data-breakpoints=\"" + dtBreakpoints + "\" data-priority=\"" + dtPriority + "\" id=\"th" + oField.surfaceFieldName + "\" runat=\"server\" style='height:" + longestString.ToString() + "px; '>" + comment + "</th>");
                            }
                            else
                            {
                                // Text and Label headers are left-aligned, and headers of every
                                // other field type are centred.
                                if (oField.surfaceFieldTypeId == pNums.FieldType.Text.GetHashCode() || oField.surfaceFieldTypeId == pNums.FieldType.Label.GetHashCode())
                                    sb.AppendLine("<th data-breakpoints=\"" + dtBreakpoints + "\" data-priority=\"" + dtPriority + "\" id=\"th" + oField.surfaceFieldName + "\" runat=\"server\" style='text-align:left;'>" + comment + "</th>");
                                else
                                    sb.AppendLine("<th data-breakpoints=\"" + dtBreakpoints + "\" data-priority=\"" + dtPriority + "\" id=\"th" + oField.surfaceFieldName + "\" runat=\"server\" style='text-align:center;'>" + comment + "</th>");
                            }
                        }
                    }
                }
                frontCode = sb.ToString();
            }
            catch (Exception Ex)
            {
                // The error is logged with the method name and the session user, which needs a
                // current HttpContext with a session.
                exception.HandleException("handler:", MethodBase.GetCurrentMethod().Name, Ex, HttpContext.Current.Session["user"], true);
            }

            return frontCode;
        }
    }
}
