/*
 * Generates ASP.NET page markup as text for a surface's data-entry or read-only form, plus the
 * modal wrapper that can enclose it. BuildSurfaceForm reads the surface's field rows through xData
 * in layers: header groups, then main tabs, then the groups under each tab, then any sub-tabs
 * under a group and the groups under those sub-tabs. Each group set goes to
 * BuildSurfaceGroupControls (edit) or BuildSurfaceGroupView (view), and the returned text is
 * spliced into the nesting here. BuildSurfaceModalStart and BuildSurfaceModalEnd open and close
 * the same number of divs, so callers must emit Start, then the form, then End. The output holds
 * asp: server-control tags, which only become controls if the text is parsed as ASP.NET markup.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using framework_library;
using System.Text;
using System.Collections;
using System.Net.Mail;

namespace framework_business
{
    public partial class surfaceHandler
    {
        #region Private Methods

        //###############################################
        private static string BuildSurfaceForm(oSurface _surface, bool isView, ref string valSummaryTabs,bool isChild = false, string fieldName = "", int parentSurfaceId = 0)
        {
            // Stays empty until the last step of the try block, so any exception makes the method
            // return an empty string.
            string strSurfaceForm = string.Empty;
            // Prefix for every generated element id and hidden-label class. It starts as "f" for
            // the edit form and is replaced before the tabs are built when isView is set.
            string prelTabs = "f";
            // Collects the form markup. Validation summaries go to the separate sbVal builder so
            // the caller can place them outside the tab structure.
            StringBuilder sb = new StringBuilder();
            // Filled only for wizard surfaces and handed back through the valSummaryTabs ref
            // parameter.
            StringBuilder sbVal = new StringBuilder();

            try
            {
                //Heading fields
                ArrayList alSurface = new ArrayList();

                // A child form is wrapped in a server Panel that starts hidden; its id combines
                // the parent surface id and the field name, so the same child surface can appear
                // under several parent fields without id clashes.
                if(isChild)
                {
                    //For child table with add button if applicable
                    ArrayList alSurfaceGrid = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceGridOptions), "surfaceId", _surface.recId.ToString(), "", "pal_", false, null);
                    // With no stored options this default object is used as is, so the add button
                    // depends on whatever allowAdd defaults to.
                    oSurfaceGridOptions oSurfaceGO = new oSurfaceGridOptions();
                    // The null check covers a lookup that returns nothing at all, as well as an
                    // empty list.
                    if (alSurfaceGrid != null && alSurfaceGrid.Count > 0) { oSurfaceGO = (oSurfaceGridOptions)alSurfaceGrid[0]; } 

                    // Example: parent surface 4 and field "Lines" give the panel id
                    // "pnlSurfaceForm_4_Lines". The closing tag is written near the end under the
                    // same isChild test.
                    sb.AppendLine("<asp:Panel ID=\"pnlSurfaceForm_" + parentSurfaceId.ToString() + "_" + fieldName + "\" runat=\"server\" visible=\"false\">");
                    // The add button is emitted only when the grid options allow adding. Its id
                    // joins this child surface's recId and the field name, and its client click
                    // resets the child's tab cookies before the server-side btnNewChild_Click
                    // runs.
                    if (oSurfaceGO.allowAdd) {
                        sb.AppendLine("<div class=\"row\">");
                        sb.AppendLine("<div class=\"col-md-12\">");
                        sb.AppendLine("<asp:LinkButton ID=\"btnNewChild_Form" + _surface.recId.ToString() + "_" + fieldName + "\" CssClass=\"glyphicon glyphicon-plus palette-add panelButton pull-right\" runat=\"server\"  OnClientClick=\"resetTabCookiesChild('" + _surface.name + "');\"  OnClick=\"btnNewChild_Click\" data-toggle=\"tooltip\" title=\"Add\"></asp:LinkButton>");
                        sb.AppendLine("</div>");
                        sb.AppendLine("</div>");
                        sb.AppendLine("<div class=\"row\"><br/>");
                        sb.AppendLine("</div>");
                    }
                }

                // Header-group fields are active fields of the HeaderGroup type, ordered by
                // sequence. The criteria values are one comma-joined string that matches the
                // comma-joined column list position by position, so surface 12 gives
                // "12,1,<HeaderGroup code>".
                alSurface = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,isActive,surfaceFieldTypeId", _surface.recId.ToString() + ",1," + pNums.FieldType.HeaderGroup.GetHashCode().ToString(), "sequence", "pal_", false, null);

                //Buid heading items
                if (alSurface.Count > 0)
                {
                    // The header is built before prelTabs is changed for view mode, so in edit
                    // mode its prefix is "fHeaderGroup".
                    if (isView)
                    {
                        // Both flags are false for the header group, whether or not this is a
                        // child form.
                        sb.AppendLine(BuildSurfaceGroupView(alSurface,_surface,false,false));
                    }
                    else
                    {
                        // The prefix passed is "f" plus "HeaderGroup", i.e. "fHeaderGroup".
                        sb.AppendLine(BuildSurfaceGroupControls(alSurface, _surface, prelTabs + "HeaderGroup", false));
                    }
                }

                //Main tab fields. If has a child with only one parent use that one instead
                ArrayList alTabs = new ArrayList();
                // The prefix is chosen before any tab markup is written, because every tab, label
                // and panel id below is built from it.
                if (isView)
                {
                    //For view, does not have IsReadOnly field, will have extra fields
                    if (isChild)
                        prelTabs = "v_"+_surface.recId.ToString()+"_";
                    else
                        prelTabs = "v";

                    // View mode selects top-level tabs (parentId 0) without filtering on
                    // isReadOnly, so read-only tabs are shown. A child view's prefix includes its
                    // recId; surface 7 gives "v_7_", which keeps its ids apart from the parent's
                    // "v" ids on the same page.
                    alTabs = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,isActive,parentId,surfaceFieldTypeId", _surface.recId.ToString() + ",1,0," + pNums.FieldType.Tab.GetHashCode().ToString(), "sequence", "pal_", false, null);
                }
                else
                {
                    // The edit form also requires isReadOnly to be 0, so read-only top-level tabs
                    // never show in the form. Five columns take five values: "12,1,0,0,<Tab
                    // code>".
                    alTabs = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,isActive,isReadOnly,parentId,surfaceFieldTypeId", _surface.recId.ToString() + ",1,0,0," + pNums.FieldType.Tab.GetHashCode().ToString(), "sequence", "pal_", false, null);
                }

                //Start of surface tab creation
                if (alTabs.Count > 1)
                {
                    // Only two or more top-level tabs produce a tab strip. With exactly one tab
                    // the else-if branch lists its groups with no strip, and with none only the
                    // header (and child panel) is written.
                    sb.AppendLine("<div role=\"tabpanel\" class=\"surfaceTabPanel noShowSurfaceTabPanel\" >");

                    // navAsPills switches only the Bootstrap nav class; the ul id stays
                    // "fsurfaceTabs" either way.
                    if (_surface.navAsPills)
                    {
                        sb.AppendLine("<ul id=\"fsurfaceTabs\" class=\"nav nav-pills \" role=\"tablist\">");
                    }
                    else
                    {
                        sb.AppendLine("<ul id=\"fsurfaceTabs\" class=\"nav nav-tabs \" role=\"tablist\">");
                    }
                    // A 1-based counter. The first tab is made active, and tabCount - 1 gives the
                    // zero-based index passed to the client script, so the third tab calls
                    // setCurrentTab(2, ...).
                    int tabCount = 0;
                    foreach (oSurfaceField oSF in alTabs)
                    {
                        tabCount++;
                        // An empty controlText falls back to the field's display name for the tab
                        // caption.
                        string lableText = oSF.controlText != "" ? oSF.controlText : oSF.surfaceFieldDisplay;

                        // Wizard tabs call setCurrentTab with a numeric index. Non-wizard tabs
                        // call setCurrentTabNoWizard with the selector of the tab's hidden index
                        // label.
                        if (_surface.isWizzard)
                        {
                            // The first tab is active and always visible.
                            if (tabCount == 1)
                                sb.AppendLine("<li role = \"presentation\" class=\"active tb-item\" id=\"li_" + prelTabs + oSF.surfaceFieldName + "\" runat=\"server\"><a href = \"#" + prelTabs + oSF.surfaceFieldName + "\" aria-controls=\"home\" role=\"tab\" data-toggle=\"tab\" onclick=\"setCurrentTab(" + (tabCount - 1).ToString() + ",'fsurfaceTabs" + _surface.name + "')\"><asp:Label ID=\"lbl_" + prelTabs + oSF.surfaceFieldName + "\" Text=\"" + lableText + "\" runat=\"server\" /></a></li>");
                            else
                            {
                                // In an edit wizard every tab after the first starts hidden with
                                // display:none, so these tabs are initially invisible. In view
                                // mode every tab is shown.
                                if (!isView)
                                    sb.AppendLine("<li role = \"presentation\"  class=\"tb-item\" id=\"li_" + prelTabs + oSF.surfaceFieldName + "\" style=\"display: none\" runat=\"server\"><a href=\"#" + prelTabs + oSF.surfaceFieldName + "\" aria-controls=\"home\" role=\"tab\" data-toggle=\"tab\" onclick=\"setCurrentTab(" + (tabCount - 1).ToString() + ",'fsurfaceTabs" + _surface.name + "')\"><asp:Label ID=\"lbl_" + prelTabs + oSF.surfaceFieldName + "\" Text=\"" + lableText + "\" runat=\"server\" /></a></li>");
                                else
                                    sb.AppendLine("<li role = \"presentation\" class=\"tb-item\" id=\"li_" + prelTabs + oSF.surfaceFieldName + "\" runat=\"server\"><a href=\"#" + prelTabs + oSF.surfaceFieldName + "\" aria-controls=\"home\" role=\"tab\" data-toggle=\"tab\" onclick=\"setCurrentTab(" + (tabCount - 1).ToString() + ",'fsurfaceTabs" + _surface.name + "')\"><asp:Label ID=\"lbl_" + prelTabs + oSF.surfaceFieldName + "\" Text=\"" + lableText + "\" runat=\"server\" /></a></li>");
                            }
                        }
                        else
                        {
                            // Example: prefix "f", tab "Details" with recId 30 passes the class
                            // selector ".fDetailsHidden30", which matches the hidden label written
                            // into that tab's pane below.
                            if (tabCount == 1)
                                sb.AppendLine("<li role = \"presentation\" class=\"active tb-item\" id=\"li_" + prelTabs + oSF.surfaceFieldName + "\" runat=\"server\"><a href = \"#" + prelTabs + oSF.surfaceFieldName + "\" aria-controls=\"home\" role=\"tab\" onclick=\"setCurrentTabNoWizard('." + prelTabs + oSF.surfaceFieldName + "Hidden" + oSF.recId.ToString() + "', 'fsurfaceTabs" + _surface.name + "');\" data-toggle=\"tab\" ><asp:Label ID=\"lbl_" + prelTabs + oSF.surfaceFieldName + "\" Text=\"" + lableText + "\" runat=\"server\" /></a></li>");
                            else
                                sb.AppendLine("<li role = \"presentation\" class=\"tb-item\" id=\"li_" + prelTabs + oSF.surfaceFieldName + "\" runat=\"server\"><a href=\"#" + prelTabs + oSF.surfaceFieldName + "\" aria-controls=\"home\" role=\"tab\" onclick=\"setCurrentTabNoWizard('." + prelTabs + oSF.surfaceFieldName + "Hidden" + oSF.recId.ToString() + "', 'fsurfaceTabs" + _surface.name + "');\" data-toggle=\"tab\" ><asp:Label ID=\"lbl_" + prelTabs + oSF.surfaceFieldName + "\" Text=\"" + lableText + "\" runat=\"server\" /></a></li>");

                        }
                    }
                    // Closes the tab strip. The panes follow in a separate loop over the same
                    // list, so strip entries and panes stay in the same order.
                    sb.AppendLine("</ul>");

                    //display the tabs and its content - 4. display the main Tabs
                    sb.AppendLine("<div class=\"tab-content\">");

                    //Get all SubSurfaces for the current tab
                    int tabContentCount = 0;
                    // Every main pane gets the "tab-freeze" class.
                    string tabFreeze = "tab-freeze";
                    // The pane id equals the prefix plus the field name, the same target the
                    // matching strip anchor's href points to.
                    foreach (oSurfaceField oSF in alTabs)
                    {
                        tabContentCount++;
                        if (tabContentCount == 1)
                            sb.AppendLine("<div role=\"tabpanel\" class=\"tab-pane " + tabFreeze + " fade in active palette-sortableParent\" id=\"" + prelTabs + oSF.surfaceFieldName + "\">");
                        else
                        {
                            sb.AppendLine("<div role=\"tabpanel\" class=\"tab-pane " + tabFreeze + " fade in palette-sortableParent\" id=\"" + prelTabs + oSF.surfaceFieldName + "\">");
                            //Hidden fields for tab highlights
                        }
                        // Non-wizard panes hold a hidden label whose text is the tab's zero-based
                        // position. The second tab, "Notes" with recId 31, gets class and id
                        // "fNotesHidden31" and text "1"; the strip and navigation scripts look it
                        // up by that class.
                        if (!_surface.isWizzard)
                            sb.AppendLine("<label runat=\"server\" class=\"" + prelTabs + oSF.surfaceFieldName + "Hidden" + oSF.recId.ToString() + "\" style=\"display:none;\" id=\"" + prelTabs + oSF.surfaceFieldName + "Hidden" + oSF.recId.ToString() + "\">" + (tabContentCount - 1).ToString() + "</label>");

                        // Groups whose parentId is this tab, in sequence order, one query per tab.
                        ArrayList alGroups = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,isActive,surfaceFieldTypeId,parentId", _surface.recId.ToString() + ",1," + pNums.FieldType.Group.GetHashCode().ToString() + "," + oSF.recId.ToString(), "sequence", "pal_", false, null);
                        //Tabs or groups within current tab
                        foreach (oSurfaceField oSFGroup in alGroups)
                        {
                            // A group can own its own tabs. If any exist, the group is drawn as a
                            // collapsible panel holding a sub-tab strip; otherwise it goes to the
                            // group builder on its own.
                            ArrayList alGroupTabs = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,isActive,surfaceFieldTypeId,parentId", _surface.recId.ToString() + ",1," + pNums.FieldType.Tab.GetHashCode().ToString() + "," + oSFGroup.recId.ToString(), "sequence", "pal_", false, null);
                            if(alGroupTabs.Count>0)
                            {
                                //We need to handle them as Sub Tabs. Get Parent and place as panel header
                                oSurfaceField parentField = (oSurfaceField)xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "recId,isActive,surfaceFieldTypeId", oSFGroup.parentId.ToString() + ",1," + pNums.FieldType.Tab.GetHashCode().ToString(), "", "pal_", false, null)[0];

                                // parentField is the Tab-type field whose recId equals the group's
                                // parentId, i.e. the main tab holding this group. Its hidden-label
                                // selector goes into each sub-tab's click handler so the script
                                // can also see the main tab. If no such row exists, the [0] index
                                // throws and the catch logs it. The panel's "divv" id is a server
                                // element built from the prefix and group name.
                                sb.AppendLine("<div class=\"panel panel-success\" runat=\"server\" id=\"divv" + prelTabs + oSFGroup.surfaceFieldName + "\" > ");
                                sb.AppendLine("<div class=\"panel-heading\" style=\"cursor: pointer;\" data-toggle=\"collapse\" aria-expanded=\"true\" aria-controls=\"view" + prelTabs + oSFGroup.surfaceFieldName + "\" data-target=\"#view" + prelTabs + oSFGroup.surfaceFieldName + "\" >");
                                // isControlled only chooses the expand or collapse icon class. The
                                // body is opened with "collapse in" either way.
                                if (oSFGroup.isControlled)
                                    sb.AppendLine("<span class=\"more-less palette-group-expand\"></span>");
                                else
                                    sb.AppendLine("<span class=\"more-less palette-group-collapse\"></span>");
                                // The caption uses controlText when present, else the display
                                // name, like the tabs.
                                sb.AppendLine(oSFGroup.controlText != "" ? oSFGroup.controlText : oSFGroup.surfaceFieldDisplay);
                                sb.AppendLine("</div>");
                                // This id matches the data-target of the heading above, so
                                // clicking the heading toggles this body.
                                sb.AppendLine("<div id=\"view" + prelTabs + oSFGroup.surfaceFieldName + "\" class=\"panel-collapse collapse in\" role=\"tabpanel\" aria-labelledby=\"headingOne\">");
                                sb.AppendLine("<div>");
                                sb.AppendLine("<div role=\"tabpanel\">");

                                // The sub-tab ul has the id "fsurfaceSubTabs" however many groups
                                // carry sub-tabs.
                                if (_surface.navAsPills)
                                {
                                    sb.AppendLine("<ul id=\"fsurfaceSubTabs\" class=\"nav nav-pills \" role=\"tablist\">");
                                }
                                else
                                {
                                    sb.AppendLine("<ul id=\"fsurfaceSubTabs\" class=\"nav nav-tabs \" role=\"tablist\">");
                                }
                                // Numbered the same way as the main tabs. The first sub-tab is
                                // active, and the hidden-label selector comes from the sub-tab's
                                // own name and recId.
                                int subTabCount = 0;
                                foreach (oSurfaceField oSFSub in alGroupTabs)
                                {
                                    subTabCount++;
                                    string lableText = oSFSub.controlText != "" ? oSFSub.controlText : oSFSub.surfaceFieldDisplay;
                                    // The click handler gets the sub-tab's label selector, the
                                    // sub-tab strip name, the parent main tab's label selector and
                                    // the main strip name, in that order.
                                    if (subTabCount == 1)
                                        sb.AppendLine("<li role = \"presentation\" class=\"active tb-item\" id=\"li_" + prelTabs + oSFSub.surfaceFieldName + "\" runat=\"server\"><a href = \"#" + prelTabs + oSFSub.surfaceFieldName + "\" aria-controls=\"home\" role=\"tab\" data-toggle=\"tab\" onclick=\"setCurrentSubTabNoWizard('." + prelTabs + oSFSub.surfaceFieldName + "Hidden" + oSFSub.recId.ToString() + "', 'fsurfaceSubTabs" + _surface.name + "','." + prelTabs + parentField.surfaceFieldName + "Hidden" + parentField.recId.ToString() + "', 'fsurfaceTabs" + _surface.name + "');\" ><asp:Label ID=\"lbl_" + prelTabs + oSFSub.surfaceFieldName + "\" Text=\"" + lableText + "\" runat=\"server\" /></a></li>");
                                    else
                                        sb.AppendLine("<li role = \"presentation\" class=\"tb-item\" id=\"li_" + prelTabs + oSFSub.surfaceFieldName + "\" runat=\"server\"><a href=\"#" + prelTabs + oSFSub.surfaceFieldName + "\" aria-controls=\"home\" role=\"tab\" data-toggle=\"tab\" onclick=\"setCurrentSubTabNoWizard('." + prelTabs + oSFSub.surfaceFieldName + "Hidden" + oSFSub.recId.ToString() + "', 'fsurfaceSubTabs" + _surface.name + "','." + prelTabs + parentField.surfaceFieldName + "Hidden" + parentField.recId.ToString() + "', 'fsurfaceTabs" + _surface.name + "');\" ><asp:Label ID=\"lbl_" + prelTabs + oSFSub.surfaceFieldName + "\" Text=\"" + lableText + "\" runat=\"server\" /></a></li>");
                                }
                                sb.AppendLine("</ul>");

                                // Sub-tab panes are written in a second pass over alGroupTabs, in
                                // the same order as the strip.
                                sb.AppendLine("<div class=\"tab-content\">");

                                //Get all SubSurfaces for the current tab
                                int subTabContentCount = 0;
                                // Each sub-tab pane always gets a hidden index label, even on
                                // wizard surfaces, unlike main-tab panes.
                                foreach (oSurfaceField oSFSub in alGroupTabs)
                                {
                                    subTabContentCount++;
                                    if (subTabContentCount == 1)
                                        sb.AppendLine("<div role=\"tabpanel\" class=\"tab-pane fade in active palette-sortableParent\" id=\"" + prelTabs + oSFSub.surfaceFieldName + "\">");
                                    else
                                    {
                                        sb.AppendLine("<div role=\"tabpanel\" class=\"tab-pane fade in palette-sortableParent\" id=\"" + prelTabs + oSFSub.surfaceFieldName + "\">");
                                        //Hidden fields for tab highlights
                                    }
                                    // Text is the zero-based position within this group's
                                    // sub-tabs, restarting at 0 for each group.
                                    sb.AppendLine("<label runat=\"server\" class=\"" + prelTabs + oSFSub.surfaceFieldName + "Hidden" + oSFSub.recId.ToString() + "\" style=\"display:none;\" id=\"" + prelTabs + oSFSub.surfaceFieldName + "Hidden" + oSFSub.recId.ToString() + "\">" + (subTabContentCount - 1).ToString() + "</label>");
                                    // Loads the groups under this sub-tab. They are rendered
                                    // together inside the pane.
                                    ArrayList alSubGroups = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,isActive,surfaceFieldTypeId,parentId", _surface.recId.ToString() + ",1," + pNums.FieldType.Group.GetHashCode().ToString() + "," + oSFSub.recId.ToString(), "sequence", "pal_", false, null);

                                    // In view mode the last flag is true here, while the other
                                    // view calls in this method pass false.
                                    if (isView)
                                    {
                                        sb.AppendLine(BuildSurfaceGroupView(alSubGroups, _surface, isChild, true));
                                    }
                                    else
                                    {
                                        // The sub-tab's prefixed name becomes the prefix for the
                                        // controls built inside it.
                                        sb.AppendLine(BuildSurfaceGroupControls(alSubGroups, _surface, prelTabs + oSFSub.surfaceFieldName, true));
                                    }

                                    sb.AppendLine("</div>");
                                }
                                // Five closes: tab-content, the tabpanel wrapper, the inner div,
                                // the collapse body and the panel opened above.
                                sb.AppendLine("</div>");
                                sb.AppendLine("</div>");
                                sb.AppendLine("</div>");
                                sb.AppendLine("</div>");
                                sb.AppendLine("</div>");
                            }
                            else
                            {
                                // A group with no sub-tabs is wrapped in a one-item list, since
                                // both group builders take a list.
                                ArrayList alSubGroups = new ArrayList();
                                alSubGroups.Add(oSFGroup);

                                if (isView)
                                {
                                    sb.AppendLine(BuildSurfaceGroupView(alSubGroups, _surface, isChild, false));
                                }
                                else
                                {
                                    // The main tab's prefixed name is the prefix, so groups
                                    // directly under a tab share their tab's prefix.
                                    sb.AppendLine(BuildSurfaceGroupControls(alSubGroups, _surface, prelTabs + oSF.surfaceFieldName, false));
                                }
                            }
                        }
                        //Create Validation summary for each main tab
                        if (_surface.isWizzard)
                            sbVal.AppendLine("<asp:ValidationSummary  ID=\"valSum_" + prelTabs + oSF.surfaceFieldName + "\" CssClass=\"alert alert-danger alert-dismissible\" ShowMessageBox=\"false\" runat=\"server\" DisplayMode=\"BulletList\" Visible=\"true\" ValidationGroup=\"" + prelTabs + oSF.surfaceFieldName + "\" />");

                        // Previous/next links appear only in the non-wizard edit form. They pass
                        // the tab's hidden-label selector and a step of -1 or 1 to
                        // NoWizardChangeTab.
                        if (!_surface.isWizzard && !isView)
                        {
                            sb.AppendLine("<div class=\"form-group\">");
                            sb.AppendLine("\t<div class=\"col-sm-12\">");
                            // The link ids use the bare field name without the prefix, e.g.
                            // "btnDetailsLeft".
                            sb.AppendLine("\t\t<a id=\"btn" + oSF.surfaceFieldName + "Left\" runat=\"server\" class=\"glyphicon glyphicon-chevron-left palette-default panelButton pull-left\" data-toggle=\"tooltip\" title=\"\"  href=\"javascript:void(0);\" onclick=\"NoWizardChangeTab('." + prelTabs + oSF.surfaceFieldName + "Hidden" + oSF.recId.ToString() + "', '-1', 'fsurfaceTabs" + _surface.name + "');\"  data-original-title=\"Previous\"></a>");
                            sb.AppendLine("\t\t<a id=\"btn" + oSF.surfaceFieldName + "Right\" runat=\"server\" class=\"glyphicon glyphicon-chevron-right palette-default panelButton pull-right\" data-toggle=\"tooltip\" title=\"\"  href=\"javascript:void(0);\" onclick=\"NoWizardChangeTab('." + prelTabs + oSF.surfaceFieldName + "Hidden" + oSF.recId.ToString() + "', '1', 'fsurfaceTabs" + _surface.name + "');\"  data-original-title=\"Next\"></a>");
                            sb.AppendLine("\t</div>");
                            sb.AppendLine("</div>");
                        }

                        // Closes this main tab's pane, which was opened before the group loop.
                        sb.AppendLine("</div>");
                    }

                    // The first close ends tab-content; the next ends the tabpanel wrapper opened
                    // at the start of this branch.
                    sb.AppendLine("</div>");
                    //###END TABS###

                    sb.AppendLine("</div>");
                }
                else if (alTabs.Count == 1)
                {
                    //Has one tab only, don't go through main tabs but go straight to the group level (without the main group tabs)
                    sb.AppendLine("<div class=\"palette-sortableParent\">");
                    // With a single top-level tab its groups are read directly, and neither a tab
                    // strip nor a pane for that tab is written.
                    ArrayList alGroups = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,isActive,surfaceFieldTypeId,parentId", _surface.recId.ToString() + ",1," + pNums.FieldType.Group.GetHashCode().ToString() + "," + ((oSurfaceField)alTabs[0]).recId.ToString(), "sequence", "pal_", false, null);
                    foreach (oSurfaceField oSFGroup in alGroups)
                    {
                        // Same sub-tab test as the multi-tab branch.
                        ArrayList alGroupTabs = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,isActive,surfaceFieldTypeId,parentId", _surface.recId.ToString() + ",1," + pNums.FieldType.Tab.GetHashCode().ToString() + "," + oSFGroup.recId.ToString(), "sequence", "pal_", false, null);
                        if (alGroupTabs.Count > 0)
                        {
                            //We need to handle them as Sub Tabs. Get Parent and place as panel header
                            oSurfaceField parentField = (oSurfaceField)xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "recId,isActive,surfaceFieldTypeId", oSFGroup.parentId.ToString() + ",1," + pNums.FieldType.Tab.GetHashCode().ToString(), "", "pal_", false, null)[0];
                            // From here the panel differs from the multi-tab branch: the heading
                            // is plain and a separate resize icon toggles the collapse.
                            sb.AppendLine("<div class=\"panel panel-success\" runat=\"server\" id=\"divv" + prelTabs + oSFGroup.surfaceFieldName + "\" > ");

                            // The heading itself has no collapse toggle. Only the anchor below,
                            // whose href targets the body id, toggles it.
                            sb.AppendLine("<div class=\"panel-heading\">");
                            sb.AppendLine(oSFGroup.controlText != "" ? oSFGroup.controlText : oSFGroup.surfaceFieldDisplay);

                            // data-parent points to "#accordion".
                            sb.AppendLine("<a role=\"button\" data-toggle=\"collapse\" class=\"pull-right\" data-parent=\"#accordion\" ");
                            sb.AppendLine(" href=\"#view" + prelTabs + oSFGroup.surfaceFieldName + "\" aria-expanded=\"true\" aria-controls=\"view" + prelTabs + oSFGroup.surfaceFieldName + "\">");
                            sb.AppendLine("<span class=\"glyphicon glyphicon-resize-vertical\" aria-hidden=\"true\"></span>");
                            sb.AppendLine("</a>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("<div id=\"view" + prelTabs + oSFGroup.surfaceFieldName + "\" class=\"panel-collapse collapse in\" role=\"tabpanel\" aria-labelledby=\"headingOne\">");
                            sb.AppendLine("<div>");
                            sb.AppendLine("<div role=\"tabpanel\">");
                            if (_surface.navAsPills)
                            {
                                sb.AppendLine("<ul id=\"fsurfaceSubTabs\" class=\"nav nav-pills \" role=\"tablist\">");
                            }
                            else
                            {
                                sb.AppendLine("<ul id=\"fsurfaceSubTabs\" class=\"nav nav-tabs \" role=\"tablist\">");
                            }

                            // Sub-tab strip entries are built as in the multi-tab branch,
                            // including the parent-tab selector from parentField.
                            int subTabCount = 0;
                            foreach (oSurfaceField oSFSub in alGroupTabs)
                            {
                                subTabCount++;
                                string lableText = oSFSub.controlText != "" ? oSFSub.controlText : oSFSub.surfaceFieldDisplay;
                                if (subTabCount == 1)
                                    sb.AppendLine("<li role = \"presentation\" class=\"active tb-item\" id=\"li_" + prelTabs + oSFSub.surfaceFieldName + "\" runat=\"server\"><a href = \"#" + prelTabs + oSFSub.surfaceFieldName + "\" aria-controls=\"home\" role=\"tab\" data-toggle=\"tab\" onclick=\"setCurrentSubTabNoWizard('." + prelTabs + oSFSub.surfaceFieldName + "Hidden" + oSFSub.recId.ToString() + "', 'fsurfaceSubTabs" + _surface.name + "','." + prelTabs + parentField.surfaceFieldName + "Hidden" + parentField.recId.ToString() + "', 'fsurfaceTabs" + _surface.name + "');\" ><asp:Label ID=\"lbl_" + prelTabs + oSFSub.surfaceFieldName + "\" Text=\"" + lableText + "\" runat=\"server\" /></a></li>");
                                else
                                    sb.AppendLine("<li role = \"presentation\" class=\"tb-item\" id=\"li_" + prelTabs + oSFSub.surfaceFieldName + "\" runat=\"server\"><a href=\"#" + prelTabs + oSFSub.surfaceFieldName + "\" aria-controls=\"home\" role=\"tab\" data-toggle=\"tab\" onclick=\"setCurrentSubTabNoWizard('." + prelTabs + oSFSub.surfaceFieldName + "Hidden" + oSFSub.recId.ToString() + "', 'fsurfaceSubTabs" + _surface.name + "','." + prelTabs + parentField.surfaceFieldName + "Hidden" + parentField.recId.ToString() + "', 'fsurfaceTabs" + _surface.name + "');\" ><asp:Label ID=\"lbl_" + prelTabs + oSFSub.surfaceFieldName + "\" Text=\"" + lableText + "\" runat=\"server\" /></a></li>");
                            }
                            sb.AppendLine("</ul>");

                            sb.AppendLine("<div class=\"tab-content\">");

                            //Get all SubSurfaces for the current tab
                            int subTabContentCount = 0;
                            int indexTabs = -1;
                            foreach (oSurfaceField oSFSub in alGroupTabs)
                            {
                                indexTabs++;
                                subTabContentCount++;
                                if (subTabContentCount == 1)
                                    sb.AppendLine("<div role=\"tabpanel\" class=\"tab-pane fade in active palette-sortableParent\" id=\"" + prelTabs + oSFSub.surfaceFieldName + "\">");
                                else
                                {
                                    sb.AppendLine("<div role=\"tabpanel\" class=\"tab-pane fade in palette-sortableParent\" id=\"" + prelTabs + oSFSub.surfaceFieldName + "\">");
                                    //Hidden fields for tab highlights
                                }
                                // The hidden label index restarts at 0 for each group, as in the
                                // multi-tab branch.
                                sb.AppendLine("<label runat=\"server\" class=\"" + prelTabs + oSFSub.surfaceFieldName + "Hidden" + oSFSub.recId.ToString() + "\" style=\"display:none;\" id=\"" + prelTabs + oSFSub.surfaceFieldName + "Hidden" + oSFSub.recId.ToString() + "\">" + (subTabContentCount - 1).ToString() + "</label>");
                                // Groups under this sub-tab, in sequence order.
                                ArrayList alSubGroups = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,isActive,surfaceFieldTypeId,parentId", _surface.recId.ToString() + ",1," + pNums.FieldType.Group.GetHashCode().ToString() + "," + oSFSub.recId.ToString(), "sequence", "pal_", false, null);

                                // Here the view call passes false as its last flag, unlike the
                                // sub-tab view call in the multi-tab branch.
                                if (isView)
                                {
                                    sb.AppendLine(BuildSurfaceGroupView(alSubGroups, _surface, isChild, false));
                                }
                                else
                                {
                                    sb.AppendLine(BuildSurfaceGroupControls(alSubGroups, _surface, prelTabs + oSFSub.surfaceFieldName, false));
                                }
                                sb.AppendLine("</div>");
                            }
                            sb.AppendLine("</div>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("</div>");
                            sb.AppendLine("</div>");
                        }
                        else
                        {
                            // A group without sub-tabs is wrapped in a one-item list for the
                            // builder.
                            ArrayList alSubGroups = new ArrayList();
                            alSubGroups.Add(oSFGroup);

                            if (isView)
                            {
                                sb.AppendLine(BuildSurfaceGroupView(alSubGroups, _surface, isChild, false));
                            }
                            else
                            {
                                // In this single-tab case the fixed prefix "surface" is used
                                // instead of a tab-based prefix.
                                sb.AppendLine(BuildSurfaceGroupControls(alSubGroups, _surface, "surface",false));
                            }
                        }
                    }
                    // Closes the palette-sortableParent wrapper opened for the single-tab layout.
                    sb.AppendLine("</div>");
                }

                // Matches the Panel opened for child forms at the top.
                if (isChild)
                {
                    sb.AppendLine("</asp:Panel>");
                }

                // The ref output is set only on success, so after an exception the caller's
                // valSummaryTabs value stays unchanged.
                valSummaryTabs = sbVal.ToString();
                strSurfaceForm = sb.ToString();
            }
            catch (Exception ex)
            {
                // Logs the failure with the method name and the session's "user" entry. The error
                // is not rethrown, and the caller gets an empty string.
                exception.HandleException("handler:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, System.Web.HttpContext.Current.Session["user"], true);
            }
            
            // Empty either on failure or when there were no header groups and no tabs and this is
            // not a child form.
            return strSurfaceForm;

        }
        //###############################################

        /// <summary>
        /// Build page for creation of the modal modal
        /// </summary>
        /// <param name="_surface"></param>
        /// <param name="isView"></param>
        /// <returns></returns>
        private static string BuildSurfaceModalStart(oSurface _surface,bool isView)
        {
            // Stays empty for non-modal surfaces, so callers can always concatenate the result.
            string strSurfaceModalStart = "";
            StringBuilder sb = new StringBuilder();

            try
            {
                // Only modal surfaces get a wrapper; otherwise the method returns an empty string.
                if(_surface.isModal)
                {
                    //Modal
                    sb.AppendLine("<div class=\"modal fade\" id=\"modSurface" + (isView ? "View" : "Form") + _surface.name + "\" tabindex=\"-1\" role=\"dialog\" aria-labelledby=\"surface" + (isView ? "View" : "Form") + "Title\" aria-hidden=\"true\">");
                    // The outer id is "modSurfaceView" or "modSurfaceForm" plus the surface name,
                    // e.g. "modSurfaceFormOrders", so a view and a form modal for the same surface
                    // can share a page.
                    sb.AppendLine("<div class=\"modal-dialog modal-lg\">");
                    sb.AppendLine("<div class=\"modal-content\">");
                    sb.AppendLine("<div class=\"modal-header\">");
                    sb.AppendLine("<button type=\"button\" class=\"close\" data-dismiss=\"modal\" aria-label=\"Close\"><span aria-hidden=\"true\">&times;</span></button>");
                    sb.AppendLine("<h4 class=\"modal-title\" id=\"surface" + (isView ? "View" : "Form") + "Title\">");
                    // The title label shows the surface's caption field and its id follows the
                    // same View/Form choice.
                    sb.AppendLine("<asp:Label  ID=\"lblSurface" + (isView ? "View" : "Form") + "Title\" runat=\"server\">" + _surface.surface + "</asp:Label></h4>");
                    sb.AppendLine("</div>");
                    // Leaves four divs open (modal, dialog, content, body); BuildSurfaceModalEnd
                    // closes exactly four.
                    sb.AppendLine("<div class=\"modal-body\">");
                }

                // Assigned only after all appends succeed; on an exception the empty initial value
                // is returned.
                strSurfaceModalStart = sb.ToString();
            }
            catch (Exception ex)
            {
                // Logged with the current method name and session user, and not rethrown.
                exception.HandleException("handler:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, System.Web.HttpContext.Current.Session["user"], true);
            }

            return strSurfaceModalStart;

        }
        /// <summary>
        /// Closing off modal
        /// </summary>
        /// <param name="_surface"></param>
        /// <returns></returns>
        private static string BuildSurfaceModalEnd(oSurface _surface)
        {
            // Empty for non-modal surfaces, mirroring BuildSurfaceModalStart.
            string strSurfaceModalEnd = "";
            StringBuilder sb = new StringBuilder();

            try
            {
                // Uses the same isModal test as the start method, so a surface gets both halves of
                // the wrapper or neither.
                if (_surface.isModal)
                {
                    // Closes, in order, the body, content, dialog and outer modal divs opened by
                    // BuildSurfaceModalStart.
                    sb.AppendLine("</div>");
                    sb.AppendLine("</div>");
                    sb.AppendLine("</div>");
                    sb.AppendLine("</div>");
                }

                // Set only when the appends complete without an exception.
                strSurfaceModalEnd = sb.ToString();
            }
            catch (Exception ex)
            {
                exception.HandleException("handler:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, System.Web.HttpContext.Current.Session["user"], true);
            }

            // Returns the closing tags or an empty string.
            return strSurfaceModalEnd;

        }
        #endregion
    }
}
