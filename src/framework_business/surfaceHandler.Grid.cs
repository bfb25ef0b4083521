/*
 * Builds, as one string, the ASP.NET Web Forms markup for a surface's data grid: an asp:Repeater
 * whose header, item and footer templates together form one striped HTML table. BuildRepeater
 * reads the surface's grid options and field lists through xData. It then writes a skeleton in
 * which server-comment placeholders such as {GridHeader}, {GroupedItems} and {Footer} mark the
 * variable parts, and finally swaps each placeholder for the output of its builder.
 * BuildSurfaceGridFooter reads the grid options a second time and, when aggregates are on, calls
 * BuildSurfaceGridFooterFields, which loads the aggregate definitions field by field. Other
 * tokens, such as {dtPageLength} and the button-visibility tokens, are left in the returned string
 * unchanged. Failures go to exception.HandleException and make the builders return an empty or
 * partly substituted string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;

using framework_library;
using static framework_library.exception;

using System.Web.UI;
using pNums = framework_business.pNums;

namespace framework_business
{
    public partial class surfaceHandler
    {
        // surfaceHandler
        private static string BuildRepeater(oSurface _surface, int tabId, string viewIcon, bool isChild, bool isView, string fieldName, string editIcon)
        {
            #region local variables

            #region grid options
            //obtain grid options to be used to configure the grid.
            oSurfaceGridOptions surfaceGridOptions = null;
            // Each row returned overwrites the one before, so when several option rows exist for
            // the surface the last one returned is used.
            foreach (oSurfaceGridOptions surfaceGridOption in xData.GetTypedByCriteriaSpecific("redId", typeof(oSurfaceGridOptions), "surfaceId", _surface.recId.ToString(), string.Empty, "pal_", false))
            {
                //just get the first one as just one option available for each grid.
                surfaceGridOptions = surfaceGridOption;
            }
            // With no option row the grid is not emitted at all, and the caller gets an empty
            // string.
            if (surfaceGridOptions == null)
                return string.Empty;
            #endregion

            // Despite its name this holds the finished repeater markup; it stays empty if an
            // exception is raised before the substitutions start.
            string tableClasses = string.Empty;
            //this over rides the classes if to be used as a child
            string childFix = string.Empty;
            //this over rides the classes if to be used as a child or a view
            string viewFix = string.Empty;
            //local instance to compile dynamic markup for repeater, header and footer
            StringBuilder markup = new StringBuilder();

            //set child markup flag to be used to handel specific markup
            if (isChild)
                childFix = "Child";

            // The "v" prefix goes into the repeater ID, so a view grid and an edit grid of the
            // same surface get distinct control IDs; for surface "Client" on tab 0 the view
            // repeater becomes "rptvClient0".
            if (isView)
                viewFix = "v";

            #endregion

            // Any exception is logged with the session user; if it is raised during the
            // placeholder substitutions, the partly substituted markup is still returned.
            try
            {
                #region grid hedaer and footer fields

                //get fields relevant to the grid header and footer output.
                ArrayList fields = new ArrayList();
                //Get grid Grouped fields... may be empty.
                ArrayList groupedFields = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField)
                        , "surfaceId,isActive,isGrouped"
                        , _surface.recId.ToString() + ",1,1", "gridSequence", "pal_", false);

                //if a tabId given then line is to outupt in a tab i.e. used by main tabs.
                if (tabId > 0)
                {
                    // In tab mode, fields are found in two steps: first the Group-type fields
                    // whose parent is the tab, then every field whose parent is one of those
                    // groups.
                    List<string> parentFieldIds = new List<string>();
                    // Criteria values are matched to the comma-separated column names by position;
                    // for surface 7 on tab 3 the value string is "7,1,3," followed by the Group
                    // type's enum value, since GetHashCode on an int enum returns its underlying
                    // value.
                    ArrayList parentFields = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField)
                        , "surfaceId,isActive,parentId,surfaceFieldTypeId"
                        , _surface.recId.ToString() + ",1," + tabId.ToString() + "," + pNums.FieldType.Group.GetHashCode().ToString(), "sequence", "pal_", false);

                    // Collects the group record ids so they can be passed as one comma-joined
                    // parentId criterion, for example "11,12" for two groups.
                    foreach (oSurfaceField parentField in parentFields)
                    {
                        parentFieldIds.Add(parentField.recId.ToString());
                    }

                    // This second lookup filters on parentId alone and orders by gridSequence,
                    // then Sequence, so field order follows the grid sequence across all groups of
                    // the tab.
                    fields = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField)
                        , "parentId"
                        , string.Join(",", parentFieldIds.ToArray()), "gridSequence,Sequence", "pal_", false);
                }
                //else just get grid fields
                else
                {
                    // Without a tab, only active fields flagged for the grid are taken, in the
                    // same gridSequence then Sequence order.
                    fields = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField)
                        , "surfaceId,isActive,isGrid"
                        , _surface.recId.ToString() + ",1,1", "gridSequence,Sequence", "pal_", false);
                }
                #endregion

                #region grid style
                // Borders are on by default; the noBorders option clears the class entirely.
                string bordered = " table-bordered";
                string hdrClasses = "table-responsive";

                if (surfaceGridOptions.noBorders)
                    bordered = string.Empty;

                // A frozen header applies only to top-level grids: child grids keep the responsive
                // wrapper even when the option is set.
                if (surfaceGridOptions.freezeHeader && !isChild)
                {
                    bordered += " palette-freeze-header";
                    hdrClasses = "palette-table-fixed";
                }
                #endregion

                #region Grid Header
                //Whitespace needed to insure prod build remove the mark up later with regex
                markup.AppendLine("<div class=\"" + hdrClasses + " <%--{RemoveWhiteSpace}--%>\">");

                // Child grids get an ID that also includes "Child" and the field name, plus their
                // own ItemDataBound and PreRender handlers; for example "rptClientChild3Notes".
                // ItemCreated goes to the same handler for both kinds of grid.
                if (isChild)
                    markup.AppendLine("<asp:Repeater ID=\"rpt" + viewFix + _surface.name + childFix + tabId.ToString() + fieldName + "\" runat=\"server\" OnItemDataBound=\"rptSurfaceChildGrid_ItemDataBound\" OnPreRender=\"rptSurfaceChildGrid_PreRender\" OnItemCreated=\"rptSurfaceGrid_ItemCreated\">");
                else
                    markup.AppendLine("<asp:Repeater ID=\"rpt" + viewFix + _surface.name + tabId.ToString() + "\" runat=\"server\" OnItemDataBound=\"rptSurfaceGrid_ItemDataBound\" OnPreRender=\"rptSurfaceGrid_PreRender\" OnItemCreated=\"rptSurfaceGrid_ItemCreated\">");


                // The header template opens the table and tbody, and the footer template closes
                // them, so every item row renders inside the same tbody.
                markup.AppendLine("<HeaderTemplate>");
                // The hidden field carries the child surface's record id in the header so server
                // code can tell which child surface a postback came from.
                if (isChild)
                {
                    //used to pass to a selection scenario
                    markup.AppendLine("<asp:HiddenField ID=\"hfChildSurfaceId\" Value=\"" + _surface.recId.ToString() + "\" runat=\"server\" />");
                    // The dt* tokens are not replaced in this method; as ASP.NET server comments
                    // they render as nothing if nothing else fills them.
                    markup.AppendLine("<table id=\"" + _surface.recId + "\" data-surface-name=\"" + _surface.name+ "\" class=\"<%--{dtTableClasses}--%> table" + bordered + " table-striped table-hover\" data-fixed-cols=\"<%--{dtFixedColumns}--%>\" data-page-length=\"<%--{dtPageLength}--%>\" data-grid-height=\"<%--{dtGridHeight}--%>\">");
                }
                else
                    markup.AppendLine("<table id=\"" + _surface.recId.ToString() + "\" width=\"100%\" class=\"<%--{dtTableClasses}--%> table" + bordered + " table-striped table-hover\" data-fixed-cols=\"<%--{dtFixedColumns}--%>\" data-page-length=\"<%--{dtPageLength}--%>\" data-grid-height=\"<%--{dtGridHeight}--%>\">");

                // The header cells follow a fixed column order: grouped, bulk checkbox, status,
                // linked user, grid fields, then View, Edit, Clone and Delete. The item template
                // must keep exactly the same order for the columns to line up.
                markup.AppendLine("<thead>");
                markup.AppendLine("<tr class=\"active\">");
                //header for group data
                markup.AppendLine("<%--{GroupedHeader}--%>");
                //header for bulk update check box
                markup.AppendLine("<%--{BulkUpdateCheckboxHdr}--%>");
                //ststus and linked user
                markup.AppendLine("<th id=\"thStatus\" runat=\"server\" data-priority=\"1\" class=\"no-sort optionCol <%--{StatusButton}--%>\" visible='<%--{StatusVisible}--%>'>Status</th>");
                markup.AppendLine("<th id=\"thUserLink\" runat=\"server\" data-priority=\"1\" class=\"no-sort optionCol <%--{UserLinkButton}--%>\" visible='<%--{UserLinkVisible}--%>'>Linked User</th>");

                //header for grid data    
                markup.AppendLine("<%--{GridHeader}--%>");

                //header for action buttons
                markup.AppendLine("<th id=\"thView\" runat=\"server\" data-priority=\"1\" class=\"no-sort optionCol <%--{ViewButton}--%>\" visible='<%--{ViewVisible}--%>'>View</th>");
                // The editIcon value picks the Edit column's caption here; the same values pick
                // the edit glyph in image mode, and any other value falls back to "Edit".
                if (editIcon == "profile")
                    markup.AppendLine("<th id=\"thEdit\" runat=\"server\" data-priority=\"2\" class=\"no-sort optionCol <%--{EditButton}--%>\" visible='<%--{EditVisible}--%>'>Profile</th>");
                else if (editIcon == "results")
                    markup.AppendLine("<th id=\"thEdit\" runat=\"server\" data-priority=\"2\" class=\"no-sort optionCol <%--{EditButton}--%>\" visible='<%--{EditVisible}--%>'>Results</th>");
                else
                    markup.AppendLine("<th id=\"thEdit\" runat=\"server\" data-priority=\"2\" class=\"no-sort optionCol <%--{EditButton}--%>\" visible='<%--{EditVisible}--%>'>Edit</th>");
                // Clone and Delete carry breakpoint and priority attributes, unlike View and Edit;
                // these are read by client-side table code, not by the server.
                markup.AppendLine("<th id=\"thClone\" runat=\"server\" data-breakpoints=\"xs sm\" data-priority=\"4\" class=\"no-sort optionCol <%--{CloneButton}--%>\" visible='<%--{CloneVisible}--%>'>Clone</th>");
                markup.AppendLine("<th id=\"thRemove\" runat=\"server\" data-breakpoints=\"xs\"  data-priority=\"3\" class=\"no-sort optionCol <%--{RemoveButton}--%>\" visible='<%--{RemoveVisible}--%>'>Delete</th>");
                markup.AppendLine("</tr>");
                markup.AppendLine("</thead>");
                markup.AppendLine("<tbody>");
                markup.AppendLine("</HeaderTemplate>");
                #endregion

                #region Grid Rows

                // Each row calls doPostBack with the item's itemID and the row element, and the
                // same itemID is used as the row's HTML id.
                markup.AppendLine("<ItemTemplate>");
                markup.AppendLine("<tr onclick=\"doPostBack(<%#DataBinder.Eval(Container, \"DataItem.itemID\")%>, this)\" id=\"<%#DataBinder.Eval(Container, \"DataItem.itemID\")%>\">");
                //group values
                markup.AppendLine("<%--{GroupedItems}--%>");
                //bulk update checkbox
                markup.AppendLine("<%--{BulkUpdateCheckbox}--%>");
                //status and linked User
                markup.AppendLine("<td class=\"optionCol <%--{StatusButton}--%>\" runat=\"server\" id=\"tdStatus\" visible='<%# (bool)DataBinder.Eval(Container, \"DataItem.showWizardStatus\") %>'>");

                // The label shows a check-circle icon when isComplete is true and an exclamation
                // icon otherwise; the cast to bool throws if the data item lacks a boolean
                // isComplete.
                markup.AppendLine("<asp:Label ID=\"lblStatus\" CssClass=\"palette-add\" runat=\"server\" Text='<%#(bool)DataBinder.Eval(Container, \"DataItem.isComplete\")?\" <i class=\\\"fa fa-check-circle-o palette-edit\\\" aria-hidden=\\\"true\\\" data-toggle=\\\"tooltip\\\" title=\\\"Complete\\\"></i>\":\"<i class=\\\"fa fa-exclamation-circle palette-back\\\" aria-hidden=\\\"true\\\" data-toggle=\\\"tooltip\\\" title=\\\"Not Complete\\\"></i>\"%>' />");

                // The raw isComplete value is kept in a hidden field so server code can read it
                // without parsing the label's icon markup.
                markup.AppendLine("<asp:HiddenField ID=\"hfStatus\" runat=\"server\" Value='<%#DataBinder.Eval(Container, \"DataItem.isComplete\")%>' />");
                markup.AppendLine("</td>");
                // The linked-user cell shows only when the item's linkUser flag is true and the
                // current user's type equals AdminUser.
                markup.AppendLine("<td runat=\"server\" id=\"tdUserLink\" class=\"optionCol <%--{UserLinkButton}--%>\" visible='<%#(bool)DataBinder.Eval(Container, \"DataItem.linkUser\") && User.userType == (int)framework_business.pNums.UserType.AdminUser%>'>");

                // CommandArgument carries the row's itemID to the click handler; the handler name
                // gets the childFix suffix, so a child grid calls lnkUserLinkChild_Click and the
                // page must define both variants.
                markup.AppendLine("<asp:LinkButton ID=\"lnkUserLink\" runat=\"server\" CommandArgument='<%# Bind(\"itemID\") %>'");
                markup.AppendLine(" CssClass=\"fa fa-users palette-add\" OnClick=\"lnkUserLink" + childFix + "_Click\">");
                markup.AppendLine("</asp:LinkButton>");

                markup.AppendLine("</td>");
                //items for grid data    
                markup.AppendLine("<%--{GridItem}--%>");


                //used actions as buttons
                 if (surfaceGridOptions.iconsAsText)
                {
                    #region actions as text buttons
                    // A cell is visible only when allowView is true and the user's access level
                    // meets viewAccessType. A user of type 5 is judged by mimicUserType instead of
                    // userType. For example, with viewAccessType 3, a userType of 4 shows the
                    // cell, while userType 5 with mimicUserType 2 hides it. The Edit, Clone and
                    // Delete cells repeat this rule with their own flag and access field.
                    markup.AppendLine("<td id=\"tdView\" runat=\"server\" class=\"optionCol <%--{ViewButton}--%>\" visible='<%#(bool)DataBinder.Eval(Container, \"DataItem.allowView\") && ((User.userType >= (int)DataBinder.Eval(Container, \"DataItem.viewAccessType\") && User.userType != 5) || (User.userType == 5 && User.mimicUserType >= (int)DataBinder.Eval(Container, \"DataItem.viewAccessType\"))) %>' >");
                    markup.AppendLine("<asp:LinkButton ID=\"lnkView\" runat=\"server\" CommandArgument='<%# Bind(\"itemID\") %>'");
                    markup.AppendLine(" CssClass=\"actionButton\" Text=\"<i class='fa fa-eye'></i> View\" OnClick =\"lnkView" + childFix + "_Click\">");
                    markup.AppendLine("</asp:LinkButton>");
                    markup.AppendLine("</td>");

                    markup.AppendLine("<td id=\"tdEdit\" runat=\"server\" class=\"optionCol <%--{EditButton}--%>\" visible='<%#(bool)DataBinder.Eval(Container, \"DataItem.allowEdit\") && ((User.userType >= (int)DataBinder.Eval(Container, \"DataItem.editAccessType\") && User.userType != 5) || (User.userType == 5 && User.mimicUserType >= (int)DataBinder.Eval(Container, \"DataItem.editAccessType\")))%>'>");
                    markup.AppendLine("<asp:LinkButton ID=\"lnkEdit\" runat=\"server\" CommandArgument='<%# Bind(\"itemID\") %>'   ");
                    // For a child grid with edit type 2, the client click also calls focusElement.
                    // Other child grids only reset the tab cookies for the named surface, and
                    // top-level grids reset all tab cookies.
                    if (isChild && surfaceGridOptions != null && surfaceGridOptions.surfaceGridEditTypeId == 2)
                        markup.AppendLine("  OnClientClick=\"resetTabCookiesChild('" + _surface.name + "'); focusElement(this);\"  ");
                    else if (isChild && surfaceGridOptions != null && surfaceGridOptions.surfaceGridEditTypeId != 2)
                        markup.AppendLine("  OnClientClick=\"resetTabCookiesChild('" + _surface.name + "');\"  ");
                    else
                        markup.AppendLine("  OnClientClick=\"resetTabCookies();\"  ");
                    // The text-mode buttons use a Font Awesome icon plus a caption in the Text
                    // attribute, instead of the glyph-only CssClass used in image mode.
                    markup.AppendLine(" CssClass=\"actionButton\" Text=\"<i class='fa fa-pencil'></i> Edit\" OnClick=\"lnkEdit" + childFix + "_Click\">");
                    markup.AppendLine("</asp:LinkButton>");
                    // Save and Cancel share the Edit and Delete cells but carry noShow, so they
                    // start hidden. For edit type 2 child grids, they call unFocusElement, pairing
                    // with the focusElement call added on Edit.
                    markup.AppendLine("<asp:LinkButton ID=\"lnkSaveRow\" runat=\"server\" CommandArgument='<%# Bind(\"itemID\") %>'");
                    if (isChild && surfaceGridOptions != null && surfaceGridOptions.surfaceGridEditTypeId == 2)
                        markup.AppendLine(" OnClientClick=\"unFocusElement(this);\" ");
                    markup.AppendLine(" CssClass=\"actionButton noShow\" Text=\"<i class='fa fa-floppy-o'></i> Save\" OnClick=\"lnkSaveRow" + childFix + "_Click\">");
                    markup.AppendLine("</asp:LinkButton>");
                    markup.AppendLine("</td>");

                    markup.AppendLine("<td id=\"tdClone\" runat=\"server\" class=\"optionCol <%--{CloneButton}--%>\" visible='<%#(bool)DataBinder.Eval(Container, \"DataItem.allowClone\") && ((User.userType >= (int)DataBinder.Eval(Container, \"DataItem.cloneAccessType\") && User.userType != 5) || (User.userType == 5 && User.mimicUserType >= (int)DataBinder.Eval(Container, \"DataItem.cloneAccessType\")))%>'>");
                    markup.AppendLine("<asp:LinkButton ID=\"lnkClone\" runat=\"server\" CommandArgument='<%# Bind(\"itemID\") %>'");
                    markup.AppendLine(" CssClass=\"actionButton\" Text=\"<i class='fa fa-files-o'></i> Clone\" OnClick=\"lnkClone" + childFix + "_Click\">");
                    markup.AppendLine("</asp:LinkButton>");
                    markup.AppendLine("</td>");

                    // Delete follows the same access pattern, using allowRemove and
                    // removeAccessType.
                    markup.AppendLine("<td id=\"tdRemove\" runat=\"server\" class=\"optionCol <%--{RemoveButton}--%>\" visible='<%#(bool)DataBinder.Eval(Container, \"DataItem.allowRemove\") && ((User.userType >= (int)DataBinder.Eval(Container, \"DataItem.removeAccessType\") && User.userType != 5) || (User.userType == 5 && User.mimicUserType >= (int)DataBinder.Eval(Container, \"DataItem.removeAccessType\")))%>'>");
                    markup.AppendLine("<asp:LinkButton ID=\"lnkRemove\" runat=\"server\" CommandArgument='<%# Bind(\"itemID\")%>'");
                    markup.AppendLine(" CssClass=\"actionButton\" Text=\"<i class='fa fa-trash-o'></i> Delete\" OnClick=\"lnkRemove" + childFix + "_Click\"");
                    // Because the client click returns the confirm result, declining the dialog
                    // stops the postback and the delete handler is not called.
                    markup.AppendLine(" OnClientClick=\"return window.confirm('Are you sure wish to delete this item?');\">");
                    markup.AppendLine("</asp:LinkButton>");
                    // Cancel lives in the Delete cell, so it is shown or hidden together with the
                    // Delete button.
                    markup.AppendLine("<asp:LinkButton ID=\"lnkCancel\" runat=\"server\" CommandArgument='<%# Bind(\"itemID\") %>'");
                    if (isChild && surfaceGridOptions != null && surfaceGridOptions.surfaceGridEditTypeId == 2)
                        markup.AppendLine(" OnClientClick=\"unFocusElement(this);\" ");
                    markup.AppendLine(" CssClass=\"actionButton noShow\" Text=\"<i class='fa fa-undo'></i> Cancel\" OnClick=\"lnkCancel" + childFix + "_Click\">");
                    markup.AppendLine("</asp:LinkButton>");
                    markup.AppendLine("</td>");
                    #endregion
                }
                else
                {
                    #region actions as images
                    // Image mode keeps the same cells, IDs, visibility rules and handlers as text
                    // mode; only the button rendering changes to glyph CSS classes.
                    markup.AppendLine("<td id=\"tdView\" runat=\"server\" class=\"optionCol <%--{ViewButton}--%>\" visible='<%#(bool)DataBinder.Eval(Container, \"DataItem.allowView\") && ((User.userType >= (int)DataBinder.Eval(Container, \"DataItem.viewAccessType\") && User.userType != 5) || (User.userType == 5 && User.mimicUserType >= (int)DataBinder.Eval(Container, \"DataItem.viewAccessType\"))) %>' >");
                    markup.AppendLine("<asp:LinkButton ID=\"lnkView\" runat=\"server\" CommandArgument='<%# Bind(\"itemID\") %>'");
                    // The View glyph comes from the caller's viewIcon class, so callers control
                    // which icon appears.
                    markup.AppendLine(" CssClass=\"glyphicon " + viewIcon + " palette-add\" OnClick=\"lnkView" + childFix + "_Click\">");
                    markup.AppendLine("</asp:LinkButton>");
                    markup.AppendLine("</td>");

                    markup.AppendLine("<td id=\"tdEdit\" runat=\"server\" class=\"optionCol <%--{EditButton}--%>\" visible='<%#(bool)DataBinder.Eval(Container, \"DataItem.allowEdit\") && ((User.userType >= (int)DataBinder.Eval(Container, \"DataItem.editAccessType\") && User.userType != 5) || (User.userType == 5 && User.mimicUserType >= (int)DataBinder.Eval(Container, \"DataItem.editAccessType\")))%>'>");

                    markup.AppendLine("<asp:LinkButton ID=\"lnkEdit\" runat=\"server\" CommandArgument='<%# Bind(\"itemID\") %>'   ");
                    if (isChild && surfaceGridOptions != null && surfaceGridOptions.surfaceGridEditTypeId == 2)
                        markup.AppendLine("  OnClientClick=\"resetTabCookiesChild('" + _surface.name + "'); focusElement(this);\"  ");
                    else if (isChild && surfaceGridOptions != null && surfaceGridOptions.surfaceGridEditTypeId != 2)
                        markup.AppendLine("  OnClientClick=\"resetTabCookiesChild('" + _surface.name + "');\"  ");
                    else
                        markup.AppendLine("  OnClientClick=\"resetTabCookies();\"  ");

                    // editIcon "profile" gives a user glyph and "results" a list glyph; anything
                    // else gives the standard edit glyph.
                    if (editIcon == "profile")
                        markup.AppendLine(" CssClass=\"glyphicon glyphicon-user palette-edit\" OnClick=\"lnkEdit" + childFix + "_Click\">");
                    else if (editIcon == "results")
                        markup.AppendLine(" CssClass=\"glyphicon glyphicon-list-alt palette-edit\" OnClick=\"lnkEdit" + childFix + "_Click\">");
                    else
                        markup.AppendLine(" CssClass=\"glyphicon glyphicon-edit palette-edit\" OnClick=\"lnkEdit" + childFix + "_Click\">");
                    markup.AppendLine("</asp:LinkButton>");
                    markup.AppendLine("<asp:LinkButton ID=\"lnkSaveRow\" runat=\"server\" CommandArgument='<%# Bind(\"itemID\") %>'");
                    if (isChild && surfaceGridOptions != null && surfaceGridOptions.surfaceGridEditTypeId == 2)
                        markup.AppendLine(" OnClientClick=\"unFocusElement(this);\" ");
                    // In image mode too, the Save glyph starts hidden through noShow, like Cancel
                    // below.
                    markup.AppendLine(" CssClass=\"glyphicon glyphicon-floppy-disk palette-add noShow\" OnClick=\"lnkSaveRow" + childFix + "_Click\">");
                    markup.AppendLine("</asp:LinkButton>");
                    markup.AppendLine("</td>");

                    markup.AppendLine("<td id=\"tdClone\" runat=\"server\" class=\"optionCol <%--{CloneButton}--%>\" visible='<%#(bool)DataBinder.Eval(Container, \"DataItem.allowClone\") && ((User.userType >= (int)DataBinder.Eval(Container, \"DataItem.cloneAccessType\") && User.userType != 5) || (User.userType == 5 && User.mimicUserType >= (int)DataBinder.Eval(Container, \"DataItem.cloneAccessType\")))%>'>");
                    markup.AppendLine("<asp:LinkButton ID=\"lnkClone\" runat=\"server\" CommandArgument='<%# Bind(\"itemID\") %>'");
                    markup.AppendLine(" CssClass=\"glyphicon glyphicon-copy palette-back\" OnClick=\"lnkClone" + childFix + "_Click\">");
                    markup.AppendLine("</asp:LinkButton>");
                    markup.AppendLine("</td>");

                    markup.AppendLine("<td id=\"tdRemove\" runat=\"server\" class=\"optionCol <%--{RemoveButton}--%>\" visible='<%#(bool)DataBinder.Eval(Container, \"DataItem.allowRemove\") && ((User.userType >= (int)DataBinder.Eval(Container, \"DataItem.removeAccessType\") && User.userType != 5) || (User.userType == 5 && User.mimicUserType >= (int)DataBinder.Eval(Container, \"DataItem.removeAccessType\")))%>'>");
                    markup.AppendLine("<asp:LinkButton ID=\"lnkRemove\" runat=\"server\" CommandArgument='<%# Bind(\"itemID\")%>'");
                    markup.AppendLine(" CssClass=\"glyphicon glyphicon-remove palette-remove\" OnClick=\"lnkRemove" + childFix + "_Click\"");
                    markup.AppendLine(" OnClientClick=\"return window.confirm('Are you sure wish to delete this item?');\">");
                    markup.AppendLine("</asp:LinkButton>");
                    markup.AppendLine("<asp:LinkButton ID=\"lnkCancel\" runat=\"server\" CommandArgument='<%# Bind(\"itemID\") %>'");
                    if (isChild && surfaceGridOptions != null && surfaceGridOptions.surfaceGridEditTypeId == 2)
                        markup.AppendLine(" OnClientClick=\"unFocusElement(this);\" ");
                    markup.AppendLine(" CssClass=\"glyphicon glyphicon-ban-circle palette-back noShow\" OnClick=\"lnkCancel" + childFix + "_Click\">");
                    markup.AppendLine("</asp:LinkButton>");
                    markup.AppendLine("</td>");
                    #endregion
                }

                markup.AppendLine("</tr>");
                markup.AppendLine("</ItemTemplate>");

                #endregion

                #region Grid Footer
                // The footer template emits the aggregate footer, if any, and then closes tbody
                // and table; the tfoot therefore sits inside the table after the body rows.
                markup.AppendLine("<FooterTemplate>");
                //custom aggregate data - if any
                markup.AppendLine("<%--{Footer}--%>");
                
                markup.AppendLine("</tbody>");
                markup.AppendLine("</table>");
                markup.AppendLine("</FooterTemplate>");
                #endregion

                #region Grid final
                markup.AppendLine("</asp:Repeater>");
                //for formulation of table
                markup.AppendLine("</div>");
                #endregion


                #region complete Grid

                // Placeholders are swapped only after the whole skeleton is built. string.Replace
                // changes every occurrence, and each builder runs once per call.
                tableClasses = markup.ToString();

                // Header fields and data fields are built from the same field list, so header
                // cells and row cells match in count and order.
                tableClasses = tableClasses.Replace("<%--{GridHeader}--%>"
                    , BuildSurfaceGridHeaderFields(fields));
                tableClasses = tableClasses.Replace("<%--{GroupedHeader}--%>"
                    , BuildSurfaceGridGroupedHeader(groupedFields));
                // The surface's isCapitalizeInput flag is passed down so that editable row inputs
                // can apply it.
                tableClasses = tableClasses.Replace("<%--{GridItem}--%>"
                    , BuildSurfaceGridDataFields(fields, isChild, _surface.isCapitalizeInput));
                tableClasses = tableClasses.Replace("<%--{GroupedItems}--%>"
                    , BuildSurfaceGridGroupedItems(groupedFields, isChild));
                // The footer builder reloads the grid options itself, so it only needs the surface
                // and the same field list.
                tableClasses = tableClasses.Replace("<%--{Footer}--%>"
                   , BuildSurfaceGridFooter(_surface, fields));
                #endregion

            }
            catch (Exception e)
            {
                // Logs under the current session's user; execution then continues to the return
                // below.
                exception.HandleException("handler:", MethodBase.GetCurrentMethod().Name, e, HttpContext.Current.Session["user"], true);
            }
            // Returns an empty string when the options lookup failed or the build threw before the
            // substitutions started.
            return tableClasses;
        }


        // surfaceHandler
        private static string BuildSurfaceGridGroupedHeader(ArrayList groupedFields)
        {
            // An empty list yields an empty string, so the {GroupedHeader} placeholder simply
            // vanishes and no extra column is added.
            string header = string.Empty;
            //build html for header.
            if (groupedFields.Count > 0)
            {
                string grpdHdr = "";
                // Labels are joined with single spaces; controlText is preferred and
                // surfaceFieldDisplay is the fallback, so fields labelled "Region" and "Branch"
                // give "Region Branch".
                foreach (oSurfaceField groupedField in groupedFields)
                {
                    if (grpdHdr != "")
                        grpdHdr += " ";
                    //  Make sure to use the controlText first, with this value not being used it will be blank.
                    grpdHdr += (groupedField.controlText != "" ? groupedField.controlText : groupedField.surfaceFieldDisplay);
                }
                //markup type to output data to html page.
                StringBuilder markup = new StringBuilder();
                // The header cell is marked noShow, so it keeps the column slot while staying
                // hidden.
                markup.AppendLine("<th id=\"thGroupedHeader\" class=\"noShow\" runat=\"server\">" + grpdHdr + "</th>");
                header = markup.ToString();
            }
            return header;
        }

        // surfaceHandler
        private static string BuildSurfaceGridGroupedItems(ArrayList groupedFields, bool isChild)
        {
            // As with the header, an empty group list returns an empty string, and the
            // {GroupedItems} placeholder disappears.
            string markup = string.Empty;
            //Build html for items to output to html page.
            StringBuilder html = new StringBuilder();
            // The item cell is emitted only when grouped fields exist, keeping it in step with the
            // grouped header cell.
            if (groupedFields.Count > 0)
            {
                html.AppendLine("<td id=\"tdGroupedItems\" class=\"noShow\" runat=\"server\">");
                string grpdItm = "";
                string vals = "";
                // cols sets how many copies of the grouped label are laid out side by side; it
                // starts at 1.
                int cols = 1;
                //Determine columns to display on, and value to display.  Output to markup type will be delimited text.
                foreach (oSurfaceField _surfaceField in groupedFields)
                {
                    // This builds one data-binding expression that joins the fields with a space.
                    // For Region and Branch it becomes DataBinder.Eval(Container,
                    // "DataItem.Region") +" "+ DataBinder.Eval(Container, "DataItem.Branch").
                    if (grpdItm != "")
                        grpdItm += " +\" \"+ ";
                    grpdItm += "DataBinder.Eval(Container, \"DataItem." + _surfaceField.surfaceFieldName + "\") ";
                    // Only a positive groupedDisplayCount overrides cols, so the last grouped
                    // field that sets one wins; otherwise cols keeps its current value.
                    cols = (_surfaceField.groupedDisplayCount > 0 ? _surfaceField.groupedDisplayCount : cols);
                }
                //The html has been built, but needs to be stored file, thus markup variable.
                vals = "<asp:Label Text='<%#" + grpdItm + "%>' runat=\"server\" />";
                // A hidden copy of the joined value carries the toExport class, apart from the
                // visible layout spans.
                html.AppendLine("<asp:Label Text='<%#" + grpdItm + "%>' CssClass=\"toExport noShow\" runat=\"server\" />");
                html.AppendLine("<div style=\"width:100%\">");
                // Values 1, 2 and 3 produce one, two or three spans holding the same label; any
                // other count leaves the inner div empty.
                switch (cols)
                {
                    case 1:
                        html.AppendLine("<span style=\"width:100%;text-align:center\">" + vals + "</span>");
                        break;
                    case 2:
                        html.AppendLine("<span style=\"width:50%;float:left\">" + vals + "</span>");
                        html.AppendLine("<span style=\"width:50%;float:right\">" + vals + "</span>");
                        break;
                    case 3:
                        html.AppendLine("<span style=\"width:33%;float:left\">" + vals + "</span>");
                        html.AppendLine("<span style=\"width:34%;text-align:center\">" + vals + "</span>");
                        html.AppendLine("<span style=\"width:33%;float:right\">" + vals + "</span>");
                        break;
                }
                html.AppendLine("</div>");
                html.AppendLine("</td>");
            }
            //ToString used to transform StringBuilder object type to text.
            markup = html.ToString();
            return markup;
        }


        // surfaceHandler
        private static string BuildSurfaceGridFooter(oSurface _surface, ArrayList _fields)
        {
            // Stays empty unless an options row has showAggregate set; the {Footer} placeholder
            // then vanishes and the footer template only closes tbody and table.
            string footer = string.Empty;
            try
            {
                StringBuilder html = new StringBuilder();
                // This is the same options query BuildRepeater runs, made again here because only
                // the surface is passed in.
                ArrayList surfaceGridOptions = xData.GetTypedByCriteriaSpecific("redId", typeof(oSurfaceGridOptions), "surfaceId", _surface.recId.ToString(), string.Empty, "pal_", false);
                foreach (oSurfaceGridOptions _surfaceGridOption in surfaceGridOptions)
                {
                    // The tfoot mirrors the header's status and linked-user columns and reuses the
                    // same button placeholder tokens for class and visibility.
                    if (_surfaceGridOption.showAggregate)
                    {
                        html.AppendLine("<tfoot><tr>");
                        html.AppendLine("<th id=\"tfStatus\" runat=\"server\" class=\"<%--{StatusButton}--%>\" visible='<%--{StatusVisible}--%>'></th>");
                        html.AppendLine("<th id=\"tfUserLink\" runat=\"server\" class=\"<%--{UserLinkButton}--%>\" visible='<%--{UserLinkVisible}--%>'></th>");
                        // The summary title cell fills the slot of the first qualifying grid-field
                        // column, which is why the footer-fields builder skips that field.
                        html.AppendLine("<th id=\"tfSummaryTitle\" runat=\"server\" style='text-align:center;'>" + _surfaceGridOption.aggregateTitle + "</th>");
                        html.AppendLine("<%--{FooterItem}--%>");
                        html.AppendLine("<th id=\"tfView\" runat=\"server\" class=\"<%--{ViewButton}--%>\" visible='<%--{ViewVisible}--%>'></th>");
                        html.AppendLine("<th id=\"tfEdit\" runat=\"server\" class=\"<%--{EditButton}--%>\" visible='<%--{EditVisible}--%>'></th>");
                        html.AppendLine("<th id=\"tfClone\" runat=\"server\" class=\"<%--{CloneButton}--%>\" visible='<%--{CloneVisible}--%>'></th>");
                        html.AppendLine("<th id=\"tfRemove\" runat=\"server\" class=\"<%--{RemoveButton}--%>\" visible='<%--{RemoveVisible}--%>'></th>");
                        html.AppendLine("</tr></tfoot>");
                        // footer is taken from the accumulated StringBuilder content before the
                        // field cells are substituted in.
                        footer = html.ToString();
                        // The field-level aggregate cells replace {FooterItem}, between the title
                        // cell and the action-column cells.
                        footer = footer.Replace("<%--{FooterItem}--%>", BuildSurfaceGridFooterFields(_fields));
                    }
                }
            }
            catch (Exception e)
            {
                exception.HandleException("handler:", MethodBase.GetCurrentMethod().Name, e, HttpContext.Current.Session["user"], true);
            }
            return footer;
        }


        // surfaceHandler
        private static string BuildSurfaceGridFooterFields(ArrayList _fields)
        {
            // footer is assigned only after the loop finishes, so an exception mid-loop returns an
            // empty string rather than partial cells.
            string footer = string.Empty;
            StringBuilder html = new StringBuilder();
            try
            {
                // cnt counts the qualifying fields seen so far; it is used to leave out the first
                // one.
                int cnt = 0;
                foreach (oSurfaceField _field in _fields)
                {
                    // Only grid fields that are neither Tab nor Group type produce a footer cell,
                    // the same kinds of fields that appear as data columns.
                    if (_field.isGrid && !(_field.surfaceFieldTypeId == pNums.FieldType.Tab.GetHashCode() || _field.surfaceFieldTypeId == pNums.FieldType.Group.GetHashCode()))
                    {
                        if (_field.isHidden && !_field.isGrid)
                        {
                            html.AppendLine("<th id=\"tf" + _field.surfaceFieldName + "\" runat=\"server\" class=\"noShow\"></th>");
                        }
                        else
                        {
                            string aggr = "";
                            // One aggregate query runs per qualifying field; a field with no
                            // aggregate rows ends up with an empty aggr and an empty centered
                            // cell.
                            ArrayList aggregatesDefined = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceGridAggregate), "surfaceFieldId", _field.recId.ToString(), string.Empty, "pal_", false);
                            // Each matching aggregate row overwrites aggr, so when a field has
                            // several definitions the last sum or average row returned decides the
                            // cell.
                            foreach (oSurfaceGridAggregate _item in aggregatesDefined)
                            {
                                if (_field.surfaceFieldTypeId != pNums.FieldType.Number.GetHashCode())
                                {
                                    // Sum and average emit page-level getTotalFor and
                                    // getAverageFor calls with the field name and the "N2" format,
                                    // meaning two decimal places; other aggregate types leave aggr
                                    // unchanged.
                                    if (_item.aggregateTypeId == pNums.AggregateType.sum.GetHashCode())
                                        aggr = "<%# getTotalFor(\"" + _field.surfaceFieldName + "\",\"N2\") %>";
                                    else if (_item.aggregateTypeId == pNums.AggregateType.average.GetHashCode())
                                        aggr = "<%# getAverageFor(\"" + _field.surfaceFieldName + "\",\"N2\") %>";
                                    // when currency is set as true change display to formated value
                                    if (_field.isCurrency)
                                    {
                                        // For currency fields, the aggregate expression becomes
                                        // the Text of a disabled label inside an input group that
                                        // has a fixed "R" addon.
                                        string cur = "R";
                                        aggr = "<div class=\"input-group \" runat=\"server\">" +
                                                "<span class=\"input-group-addon\" id=\"currency-addon\">" + cur + "</span>" +
                                                "<asp:Label ID=\"tflbl" + _field.surfaceFieldName + "\" disabled  CssClass=\"form-control\"  aria-describedby=\"currency-addon\" runat=\"server\" Text='" + aggr + "'></asp:Label>" +
                                                "</div>";
                                    }
                                }
                                else if (_field.surfaceFieldTypeId != pNums.FieldType.Decimal.GetHashCode())
                                {
                                    // This branch builds the same sum, average and currency markup
                                    // as the branch above.
                                    if (_item.aggregateTypeId == pNums.AggregateType.sum.GetHashCode())
                                        aggr = "<%# getTotalFor(\"" + _field.surfaceFieldName + "\",\"N2\") %>";
                                    else if (_item.aggregateTypeId == pNums.AggregateType.average.GetHashCode())
                                        aggr = "<%# getAverageFor(\"" + _field.surfaceFieldName + "\",\"N2\") %>";
                                    // when currency is set as true change display to formated value
                                    if (_field.isCurrency)
                                    {
                                        string cur = "R";
                                        aggr = "<div class=\"input-group \" runat=\"server\">" +
                                                "<span class=\"input-group-addon\" id=\"currency-addon\">" + cur + "</span>" +
                                                "<asp:Label ID=\"tflbl" + _field.surfaceFieldName + "\" disabled  CssClass=\"form-control\"  aria-describedby=\"currency-addon\" runat=\"server\" Text='" + aggr + "'></asp:Label>" +
                                                "</div>";
                                    }
                                }

                            }
                            // The first qualifying field gets no cell, because the summary title
                            // already occupies its column; every later field gets a centered cell,
                            // empty when no aggregate applies.
                            if (cnt > 0) html.AppendLine("<th id=\"tf" + _field.surfaceFieldName + "\" runat=\"server\" style='text-align:center;'>" + aggr + "</th>");
                            cnt++;
                        }
                    }
                }
                // The collected cells are returned as one string to replace the {FooterItem}
                // placeholder.
                footer = html.ToString();
            }
            catch (Exception e)
            {
                // Errors are logged with the session user, and the empty footer string is
                // returned.
                exception.HandleException("handler:", MethodBase.GetCurrentMethod().Name, e, HttpContext.Current.Session["user"], true);
            }
            return footer;
        }
    }
}
