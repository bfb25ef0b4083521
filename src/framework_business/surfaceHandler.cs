/*
 * Generates ASP.NET user-control markup for one configured surface by filling placeholder tokens
 * in template .ascx files with fragments built from surface, field, action and grid-option records
 * read through xData. BuildSurfaceAppTemplate drives the work. It loads a main template and its
 * _grid, _form and _view siblings, asks the builder methods for fragments, substitutes them,
 * writes four files, and then runs a stored procedure for the surface. Each builder runs its own
 * queries and returns a string. If a builder throws, it logs through exception.HandleException and
 * returns its result variable as it stood at that moment. Everything depends on
 * HttpContext.Current for path mapping and session data, so these methods only work inside a web
 * request.
 */
using framework_library;
using System;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;
using System.Web.Hosting;
using System.Net.Mail;
using System.Collections.Generic;
using System.IO.Compression;
using System.Xml.Serialization;
using System.Web.UI;
using System.Reflection;
using System.Linq;

namespace framework_business
{
  public partial class surfaceHandler
    {
        /// <summary>
        /// Does nothing; the generator methods shown here are static and are called without an
        /// instance.
        /// </summary>
        public surfaceHandler()
        {
        }

        #region surface xmlgenerator

        /// <summary>
        /// Produces four generated controls for the surface under destinationPath: the main control
        /// plus _grid, _form and _view variants. It then asks the database to build the surface's
        /// query table. Returns the flag set by the file writes. It returns false if an exception
        /// is raised before any write, because the catch only logs.
        /// </summary>
        public static Boolean BuildSurfaceAppTemplate( oSurface surface, String sourceTemplateControl, String destinationPath,bool uniqueValidationRequired=false)
        {
            bool bSuccess = false;
            // Stays empty until the procedure parameters are built, so the error log shows
            // parameters only for failures near the end.
            string paramString = string.Empty;
            try
            {
                // Runs before any file is written, so the output folder is ready before the four
                // writes.
                utils.validateFolder(HttpContext.Current.Server.MapPath(destinationPath));
                string _HTML = utils.ConvertHTMLFiletoString(HttpContext.Current.Server.MapPath(sourceTemplateControl));
                // Sibling template paths come from the main one by replacing ".ascx". For example,
                // "~/tpl/surface.ascx" gives "~/tpl/surface_grid.ascx". Every occurrence is
                // replaced, so the extension should appear only once in the path.
                string _HTML_Grid = utils.ConvertHTMLFiletoString(HttpContext.Current.Server.MapPath(sourceTemplateControl.Replace(".ascx", "_grid.ascx")));
                string _HTML_Form = utils.ConvertHTMLFiletoString(HttpContext.Current.Server.MapPath(sourceTemplateControl.Replace(".ascx", "_form.ascx")));
                string _HTML_View = utils.ConvertHTMLFiletoString(HttpContext.Current.Server.MapPath(sourceTemplateControl.Replace(".ascx", "_view.ascx")));
                
                // Default options are used when the surface has no grid-options record. In that
                // case filtering and bulk update depend on the defaults of oSurfaceGridOptions.
                oSurfaceGridOptions gridOptions = new oSurfaceGridOptions();
                // Only the first record returned is used; the loop breaks after one pass.
                foreach (oSurfaceGridOptions _gridOptions in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceGridOptions), "surfaceId", surface.recId.ToString(), "", "pal_", false))
                {
                    gridOptions = _gridOptions;
                    break;
                }


                // Heading and surface-name tokens are plain braces and are replaced in all four
                // templates. The remaining tokens are wrapped in ASP.NET server comments, so any
                // token that no template step replaces stays inert markup.
                _HTML = _HTML.Replace("{Heading}", surface.surface);
                _HTML_Grid = _HTML_Grid.Replace("{Heading}", surface.surface);
                _HTML_Form = _HTML_Form.Replace("{Heading}", surface.surface);
                _HTML_View = _HTML_View.Replace("{Heading}", surface.surface);

                _HTML = _HTML.Replace("{SurfaceName}", surface.name);
                _HTML_Grid = _HTML_Grid.Replace("{SurfaceName}", surface.name);
                _HTML_Form = _HTML_Form.Replace("{SurfaceName}", surface.name);
                _HTML_View = _HTML_View.Replace("{SurfaceName}", surface.name);

                // The column filter row goes only into the main and grid templates. It is emitted
                // only when the options allow filtering; otherwise the token becomes empty.
                _HTML = _HTML.Replace("<%--{SurfaceGridColumnFilter}--%>", gridOptions.allowFilter ? SurfaceGridColumnFilter(surface, gridOptions.iconsAsText) : "");
                _HTML_Grid = _HTML_Grid.Replace("<%--{SurfaceGridColumnFilter}--%>", gridOptions.allowFilter ? SurfaceGridColumnFilter(surface, gridOptions.iconsAsText) : "");

                // The top-level grid is built with ischild and isView false. That means no
                // update-panel wrapper and no child add/import buttons; those belong to nested
                // grids.
                _HTML = _HTML.Replace("<%--{SurfaceGrid}--%>", BuildSurfaceGrid(surface, false, false));
                _HTML_Grid = _HTML_Grid.Replace("<%--{SurfaceGrid}--%>", BuildSurfaceGrid(surface, false, false));
                // Button visibility is applied to each template after the grid is inserted, so any
                // buttons the grid markup contains are processed too.
                _HTML = SetButtonVisibility(_HTML, surface, false, false, 0);
                _HTML_Grid = SetButtonVisibility(_HTML_Grid, surface, false, false, 0);
                _HTML_Form = SetButtonVisibility(_HTML_Form, surface, false, false, 0);
                // The view template is the only one processed with the view flag set.
                _HTML_View = SetButtonVisibility(_HTML_View, surface, false, true, 0);
                
                // The compare token is cleared when the surface is not comparable, so no empty
                // placeholder survives into any output.
                if (surface.isComparable)
                {
                    _HTML = _HTML.Replace("<%--{SurfaceCompare}--%>", BuildSurfaceCompare(surface));
                    _HTML_Grid = _HTML_Grid.Replace("<%--{SurfaceCompare}--%>", BuildSurfaceCompare(surface));
                    _HTML_Form = _HTML_Form.Replace("<%--{SurfaceCompare}--%>", BuildSurfaceCompare(surface));
                    _HTML_View = _HTML_View.Replace("<%--{SurfaceCompare}--%>", BuildSurfaceCompare(surface));
                }
                else
                {
                    _HTML = _HTML.Replace("<%--{SurfaceCompare}--%>", "");
                    _HTML_Grid = _HTML_Grid.Replace("<%--{SurfaceCompare}--%>", "");
                    _HTML_Form = _HTML_Form.Replace("<%--{SurfaceCompare}--%>", "");
                    _HTML_View = _HTML_View.Replace("<%--{SurfaceCompare}--%>", "");
                }
                // Passed by reference to BuildSurfaceForm. Its value after the second form build
                // is what fills the validation-summary token. That is why the summary replacement
                // comes after both form builds, and the later view build's changes to it go
                // unused.
                string tabValSummary = "";
                _HTML = _HTML.Replace("<%--{SurfaceForm}--%>", BuildSurfaceForm(surface, false,ref tabValSummary));
                _HTML_Form = _HTML_Form.Replace("<%--{SurfaceForm}--%>", BuildSurfaceForm(surface, false,ref tabValSummary));

                _HTML = _HTML.Replace("<%--{SurfaceValSummaryTabs}--%>", tabValSummary);
                _HTML_Form = _HTML_Form.Replace("<%--{SurfaceValSummaryTabs}--%>", tabValSummary);
                // The same form builder, called with the view flag, produces the read-only view
                // for the main and view templates.
                _HTML = _HTML.Replace("<%--{SurfaceView}--%>", BuildSurfaceForm(surface, true,ref tabValSummary));
                _HTML_View = _HTML_View.Replace("<%--{SurfaceView}--%>", BuildSurfaceForm(surface, true,ref tabValSummary));

                // Modal start and end wrappers are inserted only into the main template here. The
                // form and view templates get their own pairs below.
                _HTML = _HTML.Replace("<%--{ModalSurfaceFormStart}--%>", BuildSurfaceModalStart(surface, false));
                _HTML = _HTML.Replace("<%--{ModalSurfaceFormEnd}--%>", BuildSurfaceModalEnd(surface));

                _HTML = _HTML.Replace("<%--{ModalSurfaceViewStart}--%>", BuildSurfaceModalStart(surface, true));
                _HTML = _HTML.Replace("<%--{ModalSurfaceViewEnd}--%>", BuildSurfaceModalEnd(surface));

                _HTML_Form = _HTML_Form.Replace("<%--{ModalSurfaceFormStart}--%>", BuildSurfaceModalStart(surface, false));
                _HTML_Form = _HTML_Form.Replace("<%--{ModalSurfaceFormEnd}--%>", BuildSurfaceModalEnd(surface));

                _HTML_View = _HTML_View.Replace("<%--{ModalSurfaceViewStart}--%>", BuildSurfaceModalStart(surface, true));
                _HTML_View = _HTML_View.Replace("<%--{ModalSurfaceViewEnd}--%>", BuildSurfaceModalEnd(surface));

                // The bulk-update modal is built separately for each of the four templates, and
                // only when the grid options allow bulk update.
                _HTML =_HTML.Replace("<%--{BulkUpdateFields}--%>", gridOptions.allowBulkUpdate ? BuildSurfaceBulkUpdateModal(surface) : "");
                _HTML_Grid=_HTML_Grid.Replace("<%--{BulkUpdateFields}--%>", gridOptions.allowBulkUpdate ? BuildSurfaceBulkUpdateModal(surface) : "");
                _HTML_Form=_HTML_Form.Replace("<%--{BulkUpdateFields}--%>", gridOptions.allowBulkUpdate ? BuildSurfaceBulkUpdateModal(surface) : "");
                _HTML_View=_HTML_View.Replace("<%--{BulkUpdateFields}--%>", gridOptions.allowBulkUpdate ? BuildSurfaceBulkUpdateModal(surface) : "");

                // Fills this token from the embedded-control lookup in GetUserControl. It returns
                // an empty string when the surface has no active field of the matching type, which
                // removes the token.
                _HTML = _HTML.Replace("<%--{Mediswitch}--%>", GetUserControl(surface, "Mediswitch"));
                _HTML_View = _HTML_View.Replace("<%--{Mediswitch}--%>", GetUserControl(surface, "Mediswitch"));
                _HTML_Form = _HTML_Form.Replace("<%--{Mediswitch}--%>", GetUserControl(surface, "Mediswitch"));

                // This commented token is separate from the plain {SurfaceName} token, so both are
                // substituted with the surface name.
                _HTML = _HTML.Replace("<%--{SurfaceNamePlaceholder}--%>", surface.name);
                _HTML_Grid = _HTML_Grid.Replace("<%--{SurfaceNamePlaceholder}--%>", surface.name);
                _HTML_Form = _HTML_Form.Replace("<%--{SurfaceNamePlaceholder}--%>", surface.name);
                _HTML_View = _HTML_View.Replace("<%--{SurfaceNamePlaceholder}--%>", surface.name);
                // Renames the default "surface" validation group to the surface name in the main,
                // form and view templates. This keeps validators of several generated surfaces on
                // one page apart. The grid template is not touched.
                if (uniqueValidationRequired)
                {
                    _HTML = _HTML.Replace("ValidationGroup=\"surface\"", "ValidationGroup=\""+surface.name+"\"");
                    _HTML_Form = _HTML_Form.Replace("ValidationGroup=\"surface\"", "ValidationGroup=\"" + surface.name + "\"");
                    _HTML_View = _HTML_View.Replace("ValidationGroup=\"surface\"", "ValidationGroup=\"" + surface.name + "\"");
                }

                // Output file names are destinationPath concatenated directly with the surface
                // name and a suffix. For example, "~/gen/" and "orders" give
                // "~/gen/orders_form.ascx". The destination must therefore end with a path
                // separator.
                bSuccess = utils.ConvertStringtoHTMLFile(_HTML, HttpContext.Current.Server.MapPath(destinationPath + surface.name + ".ascx"));
                bSuccess = utils.ConvertStringtoHTMLFile(_HTML_Grid, HttpContext.Current.Server.MapPath(destinationPath + surface.name + "_grid.ascx"));
                bSuccess = utils.ConvertStringtoHTMLFile(_HTML_Form, HttpContext.Current.Server.MapPath(destinationPath + surface.name + "_form.ascx"));
                bSuccess = utils.ConvertStringtoHTMLFile(_HTML_View, HttpContext.Current.Server.MapPath(destinationPath + surface.name + "_view.ascx"));
                // Procedure parameters are named SurfaceID, UserLink and UserId. Only SurfaceID
                // varies with the input; the other two are fixed values.
                List<oDynamicParam> _oDynamicParams = new List<oDynamicParam>();
                oDynamicParam _oDynamicParam;
                _oDynamicParam = new oDynamicParam();
                _oDynamicParam.paramDisplayName = "SurfaceID";
                _oDynamicParam.paramObject = surface.recId;
                _oDynamicParams.Add(_oDynamicParam);
                _oDynamicParam = new oDynamicParam();
                _oDynamicParam.paramDisplayName = "UserLink";
                _oDynamicParam.paramObject = 0;
                _oDynamicParams.Add(_oDynamicParam);
                _oDynamicParam = new oDynamicParam();
                _oDynamicParam.paramDisplayName = "UserId";
                _oDynamicParam.paramObject = 216;
                _oDynamicParams.Add(_oDynamicParam);
                // Recorded only so the catch block can include the parameters in its log message.
                paramString =String.Join(",",_oDynamicParams);
                // Runs after all four files are written. A failure here is logged, but the files
                // stay on disk.
                xData.ExecuteProc("sp_CreateSurfaceQueryTable", _oDynamicParams, "pal_", false); 
            }
            catch (Exception ex)
            {
                // The log message carries the destination, surface name, parameter string and
                // template path, so a failed generation can be traced to its inputs.
                exception.HandleException("handler:", MethodBase.GetCurrentMethod().Name + " " + destinationPath + " " + surface?.name + " params " + paramString + " template:"+ sourceTemplateControl, ex, HttpContext.Current.Session["user"], true);
            }
            return bSuccess;
        }

        /// <summary>
        /// Returns the register directive and tag for an embedded control, chosen by
        /// controlModuleName and the surface's active field types. Each matching field overwrites
        /// the result, so the last field in query order that produces markup wins. An empty string
        /// means no field matched.
        /// </summary>
        private static string GetUserControl(oSurface surface, string controlModuleName, string controlPath = "", string controlID = "", bool isView = false, string surfaceFieldName = "", string fieldGroupName = "")
        {
            string _ret = string.Empty;
            // The tag name and ID are the given controlID with the field name appended, plus
            // "View" for views. For example, controlID "notes", field "Main" and isView true give
            // "notesMainView".
            controlID = controlID + surfaceFieldName;
            if (isView == true) controlID += "View";
            try
            {
                // The criteria names and values are parallel comma-separated lists: surfaceId
                // paired with the surface's recId, and isActive paired with 1.
                foreach (oSurfaceField sf in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,isActive", surface.recId.ToString() + "," + "1", "", "pal_"))
                {
                    // Converts the stored numeric type id to the FieldType enum; ids outside the
                    // enum fall to the default case.
                    pNums.FieldType _type = (pNums.FieldType)System.Enum.ToObject(typeof(pNums.FieldType), sf.surfaceFieldTypeId);
                    switch (_type)
                    {
                        case pNums.FieldType.Attachment:
                            // Emits only the tag, with no register directive; the hosting template
                            // must already register that prefix.
                            if (controlModuleName == "Attachments") _ret = "<uc1:attachments runat=\"server\" ID=\"attachments\" />";
                            break;

                        case pNums.FieldType.Mediswitch:
                            // Emits both the register directive and the tag, so the template needs
                            // no prior registration.
                            if (controlModuleName == "Mediswitch")
                            {
                                _ret = "<%@ Register Src=\"~/controls/module/mediswitchMSV.ascx\" TagPrefix=\"uc1\" TagName=\"mediswitchMSV\" %>";
                                _ret += "<uc1:mediswitchMSV runat=\"server\" ID=\"mediswitchMSV\" />";
                            }
                            break;
                        // For Control fields, "Surface Notes" with a group name gets a
                        // SurfaceGroupId of "tog" plus the group name. Other module names, apart
                        // from the two handled above, get a plain control.
                        case pNums.FieldType.Control:
                            if (controlModuleName == "Surface Notes" && fieldGroupName != "")
                            {
                                _ret = "<%@ Register Src=\"~/controls/" + controlPath + "\" TagPrefix=\"uc1\" TagName=\"" + controlID + "\" %>";
                                _ret = _ret + "<uc1:"+controlID+" runat=\"server\" ID=\"" + controlID + "\"  SurfaceGroupId=\"tog" + fieldGroupName + "\" />";
                            }
                            else if (controlModuleName != "Attachments" && controlModuleName != "Mediswitch")
                            {
                                // Clears any earlier match first, so only this field's markup is
                                // returned unless a later field replaces it.
                                _ret = string.Empty;
                                // For drawings, an image-map control is prepended when the session
                                // holds a setup object whose code equals one fixed value. Without
                                // a session setup, only the plain control is emitted.
                                if (controlModuleName == "Surface Drawing")
                                {
                                    if (HttpContext.Current.Session["osetup"] != null)
                                    {
                                        oSetup _oSetup = (oSetup)HttpContext.Current.Session["osetup"];
                                        if (_oSetup.code == "SHOU-1")
                                        {
                                            _ret = "<%@ Register Src=\"~/controls/module/imageMap.ascx\" TagPrefix=\"uc1\" TagName=\"imageMap" + controlID + "\" %>";
                                            _ret = _ret + "<uc1:imageMap" + controlID + " runat=\"server\" ID=\"imageMap" + controlID + "\" />";
                                        }
                                    }
                                }
                                // The control path is relative to "~/controls/". The controlID
                                // doubles as the tag name, so it must be a valid tag and ID.
                                _ret = _ret + "<%@ Register Src=\"~/controls/" + controlPath + "\" TagPrefix=\"uc1\" TagName=\"" + controlID + "\" %>";
                                _ret = _ret + "<uc1:"+controlID+" runat=\"server\" ID=\"" + controlID + "\" />";
                            }

                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                exception.HandleException("handler:", MethodBase.GetCurrentMethod().Name, ex, HttpContext.Current.Session["user"], true);
            }
            // A failure partway through the loop returns whatever markup the last processed field
            // had set.
            return _ret;
        }

        /// <summary>
        /// Builds the column-filter row shown above the grid. It has one multi-select list box per
        /// filter field, followed by a refresh/clear/apply button column. It returns an empty
        /// string when the surface has no filter fields.
        /// </summary>
        private static string SurfaceGridColumnFilter(oSurface _surface,bool iconsAsText)
        {
            string _ret = string.Empty;
            System.Text.StringBuilder _sb = new System.Text.StringBuilder();
            try
            {
                // Ends as the recId of the last visible toggle-view action returned, or 0 when
                // none exists. The query does not depend on the surface.
                int toggleViewActionId = 0;
                foreach (oSurfaceAction _sa in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceAction), "actionType,action",
                    pNums.ActionType.ToggleView.GetHashCode().ToString()+ ",Visible",
                    "", "pal_"))
                {
                    toggleViewActionId = _sa.recId;
                }
                // Filter fields are ordered by sequence, which sets the left-to-right order of the
                // filter boxes.
                ArrayList _oSurfaceFields = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,isFilter", _surface.recId.ToString() + ",1", "sequence", "pal_");
                foreach (oSurfaceField sf in _oSurfaceFields)
                {
                    // Opens the enclosing row once, before the first filter field, by checking
                    // that nothing has been written yet. The closing tag is written after the
                    // buttons.
                    if (_sb.ToString() == string.Empty) _sb.AppendLine("<div class=\"row\">");
                    string controlID = "colFilter_" + sf.surfaceFieldName;
                    string strLabel = sf.surfaceFieldDisplay;
                    // A non-empty controlText overrides the display name as the label.
                    if (sf.controlText != string.Empty) strLabel = sf.controlText;
                    string style = "";
                    // A filter whose field toggles visibility from another filter field starts
                    // hidden. This applies only when that source field is also in the filter list
                    // and the action is the visible toggle found above.
                    if (sf.actionType == pNums.ActionType.ToggleView.GetHashCode() && sf.action == toggleViewActionId)
                    {
                        foreach (oSurfaceField sfChild in _oSurfaceFields)
                        {
                            if (sfChild.recId == sf.actionSource)
                            {
                                style = " style='display:none' ";
                                break;
                            }
                        }
                        
                    }
                    // The wrapper id "divFilter_" plus the field name is server-side, so page code
                    // can show or hide it by that id.
                    _sb.AppendLine("<div id=\"divFilter_"+ sf.surfaceFieldName + "\" runat=\"server\" "+ style +" class=\"col-sm-6 col-md-3  \">");
                        _sb.AppendLine("<div class=\"form-group\">");

                            _sb.AppendLine("<div class=\"col-sm-12\">");
                                _sb.AppendLine("<label for=\"" + controlID + "\">" + strLabel + "</label>");
                            _sb.AppendLine("</div>");

                            _sb.AppendLine("<div class=\"col-sm-12\">");
                                _sb.AppendLine("<div class=\"multiselect-width maxWidth\">");
                                // The list box ID "colFilter_" plus the field name is what page
                                // code must use to fill and read each filter. It starts hidden and
                                // is styled as a multiselect.
                                _sb.AppendLine("<asp:ListBox SelectionMode=\"Multiple\" ID=\"" + controlID + "\"  Style=\"display:none\" CssClass=\"palette-multiselect\" runat=\"server\">");
                                _sb.AppendLine("</asp:ListBox>");
                                _sb.AppendLine("</div>");
                            _sb.AppendLine("</div>");
                        _sb.AppendLine("</div>");
                    _sb.AppendLine("</div>");
                }
                // Buttons are added only when at least one filter was written. No filter fields
                // means no button column at all.
                if (_sb.ToString() != string.Empty)
                {
                    _sb.AppendLine("<div class=\"col-sm-6 col-md-3\">");
                    _sb.AppendLine("<div class=\"form-group\">");
                    _sb.AppendLine("<div class=\"col-sm-12\">");
                    _sb.AppendLine("            <label>&nbsp;</label>");
                    _sb.AppendLine("        </div>");
                    _sb.AppendLine("        <div class=\"col-sm-12\">");
                    _sb.AppendLine("            <div class=\"multiselect-width maxWidth\">");
                    // Both branches use the same three IDs and click handlers, so the page code
                    // works whether buttons render as text or as icons.
                    if (iconsAsText)
                    {
                        _sb.AppendLine("                  <asp:LinkButton ID=\"lnkRefreshFilterSurfaceGrid\" CssClass=\"btn btn-warning \" ");
                        _sb.AppendLine("                      runat=\"server\" OnClick=\"lnkRefreshFilterSurfaceGrid_Click\" Text=\"Refresh\"  >");
                        _sb.AppendLine("                  </asp:LinkButton>");
                        _sb.AppendLine("                  <asp:LinkButton ID=\"lnkRemoveFilterSurfaceGrid\" CssClass=\"btn btn-danger  \" ");
                        _sb.AppendLine("                      runat=\"server\" OnClick=\"lnkRemoveFilterSurfaceGrid_Click\" Text=\"Clear\"> ");
                        _sb.AppendLine("                  </asp:LinkButton>");
                        _sb.AppendLine("                  <asp:LinkButton ID=\"lnkFilterSurfaceGrid\" CssClass=\"btn btn-info  \" ");
                        _sb.AppendLine("                      runat=\"server\" OnClick=\"lnkFilterSurfaceGrid_Click\" Text=\"Apply\"> ");
                        _sb.AppendLine("                  </asp:LinkButton>");

                    }
                    else
                    {
                        _sb.AppendLine("                  <asp:LinkButton ID=\"lnkRefreshFilterSurfaceGrid\" CssClass=\"glyphicon glyphicon-refresh palette-back panelButton \" ");
                        _sb.AppendLine("                      runat=\"server\" data-toggle=\"tooltip\" OnClick=\"lnkRefreshFilterSurfaceGrid_Click\" title=\"Refresh Filters\"  >");
                        _sb.AppendLine("                  </asp:LinkButton>");
                        _sb.AppendLine("                  <asp:LinkButton ID=\"lnkRemoveFilterSurfaceGrid\" CssClass=\"glyphicon glyphicon-ban-circle palette-remove panelButton  \" ");
                        _sb.AppendLine("                      runat=\"server\" data-toggle=\"tooltip\" OnClick=\"lnkRemoveFilterSurfaceGrid_Click\" title=\"Clear Filters\"> ");
                        _sb.AppendLine("                  </asp:LinkButton>");
                        _sb.AppendLine("                  <asp:LinkButton ID=\"lnkFilterSurfaceGrid\" CssClass=\"glyphicon glyphicon-filter palette-add panelButton  \" ");
                        _sb.AppendLine("                      runat=\"server\" data-toggle=\"tooltip\" OnClick=\"lnkFilterSurfaceGrid_Click\" title=\"Apply Filters\"> ");
                        _sb.AppendLine("                  </asp:LinkButton>");
                    }
                    _sb.AppendLine("            </div>");
                    _sb.AppendLine("        </div>");
                    _sb.AppendLine("    </div>");
                    _sb.AppendLine("</div>");
                    _sb.AppendLine("</div>");
                    // A spacer row separates the filter area from the grid below.
                    _sb.AppendLine("<div class=\"row\">");
                    _sb.AppendLine("    <br />");
                    _sb.AppendLine("</div>");
                }
                // Assigned only on success; an exception leaves the empty string.
                _ret = _sb.ToString();

            }catch(Exception ex)
            {
                exception.HandleException("handler:", MethodBase.GetCurrentMethod().Name, ex, HttpContext.Current.Session["user"], true);
            }
            return _ret;
        }

        /// <summary>
        /// Builds grid markup for a surface, either as the top-level grid or, when ischild is set,
        /// as a nested grid. A nested grid is wrapped in an update panel with add, import and
        /// compare controls. The body is one repeater, or one repeater per tab.
        /// </summary>
        private static string BuildSurfaceGrid(oSurface _surface, bool ischild, bool isView, string validationGroup = "", string fieldName = "", int parentSurfaceId = 0, bool isComparable = false, int length = 0)
        {
            string _ret = string.Empty;
            StringBuilder _sb = new StringBuilder();
            Boolean _isTabbed = false;
            string viewIcon = "glyphicon-eye-open";
            string editIcon = "edit";
            string tabPrefix = "g";
            try
            {
                // Uses the first grid-options record, or defaults when none exist.
                ArrayList _oaSurfaceGridOptions = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceGridOptions), "surfaceId", _surface.recId.ToString(), "", "pal_");
                oSurfaceGridOptions _oSurfaceGridOptions = new oSurfaceGridOptions();
                if (_oaSurfaceGridOptions != null && _oaSurfaceGridOptions.Count > 0)
                    _oSurfaceGridOptions = (oSurfaceGridOptions)_oaSurfaceGridOptions[0];
                _isTabbed = _oSurfaceGridOptions.isTabbed;
                // Only "eye" and "user" are recognised view icons; any other value falls back to
                // the eye icon.
                switch (_oSurfaceGridOptions.viewIcon)
                {
                    case "eye":
                        viewIcon = "glyphicon-eye-open";
                        break;
                    case "user":
                        viewIcon = "glyphicon-user";
                        break;
                    default:
                        viewIcon = "glyphicon-eye-open";
                        break;
                }
                // An empty editIcon option falls back to "edit".
                editIcon = _oSurfaceGridOptions.editIcon != string.Empty ? _oSurfaceGridOptions.editIcon : "edit";
                // Nested grids get an update panel and panel whose IDs combine the parent surface
                // id and field name. For parent 12 and field "Items", the view gives
                // "upSurfaceGrid_v12_Items" and "pnlSurfaceGrid_v12_Items". The edit form gives
                // "upSurfaceGrid12_Items" and "pnlSurfaceGrid_12_Items". Page code must use these
                // exact forms.
                if (ischild)
                {
                    if (isView)
                    {
                        _sb.AppendLine("<asp:UpdatePanel ID=\"upSurfaceGrid_v" + parentSurfaceId.ToString() + "_" + fieldName + "\" UpdateMode=\"Conditional\" ChildrenAsTriggers=\"true\" runat=\"server\"><ContentTemplate>");
                        _sb.AppendLine("<asp:Panel ID=\"pnlSurfaceGrid_v" + parentSurfaceId.ToString() + "_" + fieldName + "\" runat=\"server\">");
                    }
                    else
                    {
                        _sb.AppendLine("<asp:UpdatePanel ID=\"upSurfaceGrid" + parentSurfaceId.ToString() + "_" + fieldName + "\" UpdateMode=\"Conditional\" ChildrenAsTriggers=\"true\" runat=\"server\"><ContentTemplate>");
                        _sb.AppendLine("<asp:Panel ID=\"pnlSurfaceGrid_" + parentSurfaceId.ToString() + "_" + fieldName + "\" runat=\"server\">");
                    }

                    // Add, import and compare controls appear only in edit mode and only when the
                    // options allow adding. Otherwise a spacer row is written.
                    if (_oSurfaceGridOptions.allowAdd && !isView)
                    {
                        _sb.AppendLine("<div class=\"row\">");
                        // With import enabled, the row splits into 8, 3 and 1 columns on medium
                        // screens: filler, uploader with import button, and add button. Without
                        // import, the add button takes the full width.
                        if (_oSurfaceGridOptions.allowImport)
                        {
                            _sb.AppendLine("<div class=\"col-md-8 col-sm-5 hidden-xs \"></div>");
                            _sb.AppendLine("<div class=\"col-md-3 col-sm-5 col-xs-10 text-right\">");
                            // The uploader accepts one .xlsx file. Its ID uses this surface's
                            // recId and the field name, unlike the panels, which use the parent
                            // id.
                            _sb.AppendLine("<telerik:RadAsyncUpload runat=\"server\" ID=\"radDataChildUpload_" + _surface.recId.ToString() + "_" + fieldName + "\" MultipleFileSelection=\"Disabled\" MaxFileInputsCount=\"1\" AllowedFileExtensions=\".xlsx\" OnFileUploaded=\"radDataChildUpload_FileUploaded\" EnableInlineProgress=\"false\">");
                            _sb.AppendLine("<FileFilters>");
                            _sb.AppendLine("<telerik:FileFilter Description=\"Excel Document(xlsx)\" Extensions=\"xlsx\" />");
                            _sb.AppendLine("</FileFilters>");
                            _sb.AppendLine("</telerik:RadAsyncUpload>");
                            // The import button carries the caller's validation group, so
                            // importing triggers the same validators as the parent form.
                            _sb.AppendLine("<asp:LinkButton ID=\"btnImportDataChild_" + _surface.recId.ToString() + "_" + fieldName + "\" ValidationGroup=\""+validationGroup+"\" CssClass=\"glyphicon glyphicon-import palette-edit panelButton importButton\" runat=\"server\"  OnClick=\"btnImportDataChild_Click\" data-toggle=\"tooltip\" title=\"Import Data\"></asp:LinkButton>");
                            _sb.AppendLine("</div>");
                            _sb.AppendLine("<div class=\"col-md-1 col-sm-2 col-xs-2 text-right\">");
                        }
                        else
                        {
                            _sb.AppendLine("<div class=\"col-md-12\">");
                        }
                        // The compare button is emitted only when the caller passes isComparable;
                        // this method does not check the surface flag.
                        if(isComparable)
                        {
                            _sb.AppendLine("<asp:LinkButton ID=\"btnCompareViewChild_" + parentSurfaceId.ToString() + "_" + fieldName + "\" CssClass=\"glyphicon glyphicon-road palette-back panelButton pull-right\" runat=\"server\" OnClick=\"btnCompareViewChild_Click\" data-toggle=\"tooltip\" title=\"Compare View\"></asp:LinkButton>");
                        }
                        // Before posting back, the add button runs a client script with the
                        // surface name to reset tab cookies.
                        _sb.AppendLine("<asp:LinkButton ID=\"btnNewChild_" + _surface.recId.ToString() + "_" + fieldName +"\" ValidationGroup=\""+ validationGroup + "\" CssClass=\"glyphicon glyphicon-plus palette-add panelButton pull-right\" runat=\"server\"  OnClientClick=\"resetTabCookiesChild('" + _surface.name + "');\"  OnClick=\"btnNewChild_Click\" data-toggle=\"tooltip\" title=\"Add\"></asp:LinkButton>");
                        _sb.AppendLine("</div>");
                        _sb.AppendLine("</div>");
                        // With import enabled, the spacer row is left out, since the upload row
                        // already provides spacing.
                        if(!_oSurfaceGridOptions.allowImport)
                        {
                            _sb.AppendLine("<div class=\"row\"><br/>");
                            _sb.AppendLine("</div>");
                        }
                    }
                    else
                    {
                        _sb.AppendLine("<div class=\"row\"><br/>");
                        _sb.AppendLine("</div>");
                    }

                }
                // Fetches this surface's active top-level fields (parentId 0) of the Tab type, in
                // sequence order, to use as grid tabs.
                ArrayList _oaSurfaceFields = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,isActive,parentId,surfaceFieldTypeId", _surface.recId.ToString() + ",1,0," + pNums.FieldType.Tab.GetHashCode().ToString(), "sequence", "pal_");
                // Tabs are drawn only when the options ask for them and there are at least two tab
                // fields. With a single tab, or with tabs off, one untabbed repeater is built with
                // tab id 0.
                if (_oaSurfaceFields.Count > 1 & _isTabbed)
                {
                    _sb.AppendLine("<div role=\"tabpanel\">");
                    _sb.AppendLine("<ul class=\"nav nav-pills\" id=\"gSurfaceTabs\" role=\"tablist\">");
                    int tabCounter = 0;
                    foreach (oSurfaceField sf in _oaSurfaceFields)
                    {
                        // The tab caption prefers controlText over the display name.
                        string tabText = sf.controlText != "" ? sf.controlText : sf.surfaceFieldDisplay;
                        tabCounter++;
                        // The first tab is marked active. Each tab link's "#hd" target must match
                        // the pane id "hd" plus the field name written below. List item ids carry
                        // the "g" prefix.
                        if (tabCounter == 1) _sb.AppendLine("<li role=\"presentation\" class=\"active\" id=\"li_" + tabPrefix + sf.surfaceFieldName + "\" runat=\"server\"><a href = \"#hd" + sf.surfaceFieldName + "\" runat=\"server\" aria-controls=\"home\" role=\"tab\" data-toggle=\"tab\">" + tabText + " </a></li>");
                        else _sb.AppendLine("<li role=\"presentation\" id=\"li_" + tabPrefix + sf.surfaceFieldName + "\" runat=\"server\"><a href = \"#hd" + sf.surfaceFieldName + "\" runat=\"server\" aria-controls=\"home\" role=\"tab\" data-toggle=\"tab\">" + tabText + " </a></li>");
                    }
                    _sb.AppendLine("</ul>");
                    _sb.AppendLine("<div class=\"tab-content\">");

                    int tabCounter2 = 0;
                    foreach (oSurfaceField sf in _oaSurfaceFields)
                    {
                        tabCounter2++;
                        // The first pane is the active one, matching the first tab above.
                        if (tabCounter2 == 1) _sb.AppendLine("<div role=\"tabpanel\" class=\"tab-pane fade in active\" id=\"hd" + sf.surfaceFieldName + "\">");
                        else _sb.AppendLine("<div role=\"tabpanel\" class=\"tab-pane fade in\" id=\"hd" + sf.surfaceFieldName + "\">");

                        _sb.AppendLine("<div class=\"row\">");
                        _sb.AppendLine("<div class=\"col-md-12\"><br/>");


                        // Each pane holds a repeater limited to that tab's recId, with the
                        // resolved icons and the child/view flags passed through.
                        _sb.AppendLine(BuildRepeater(_surface, sf.recId, viewIcon, ischild, isView, fieldName, editIcon));

                        _sb.AppendLine("</div>");
                        _sb.AppendLine("</div>");
                        _sb.AppendLine("</div>");
                    }
                    _sb.AppendLine("</div>");
                    _sb.AppendLine("</div>");

                }
                else
                {
                    // Tab id 0 makes BuildRepeater cover the whole surface without a tab
                    // restriction.
                    _sb.AppendLine(BuildRepeater(_surface, 0, viewIcon, ischild, isView, fieldName, editIcon));

                }
                // Closes the panel and update panel opened for nested grids; both blocks depend on
                // the same ischild flag, so the tags always pair up.
                if (ischild)
                {
                    _sb.AppendLine("</asp:Panel>");
                    _sb.AppendLine("</ContentTemplate></asp:UpdatePanel>");
                }
                _ret = _sb.ToString();
                // Nested grids apply button visibility here using the caller's length. Top-level
                // grids are processed by BuildSurfaceAppTemplate instead.
                if (ischild) _ret = SetButtonVisibility(_ret, _surface, true, isView, length);
            }
            catch (Exception ex)
            {
                exception.HandleException("handler:", MethodBase.GetCurrentMethod().Name, ex, HttpContext.Current.Session["user"], true);
            }
            // On exception, the empty string is returned, so the grid token is replaced with
            // nothing.
            return _ret;
        }
        #endregion



    }
}
