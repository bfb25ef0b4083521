/*
 * Generates ASP.NET Web Forms control markup, as one string, for the group panels of a surface.
 * Each group field in the supplied list becomes a Bootstrap collapsible panel inside a conditional
 * UpdatePanel, and the active child fields whose parentId is that group are read through xData and
 * written out one after another. Each child's surfaceFieldTypeId picks a switch case that writes
 * its label, input control and grid column classes. Hidden children get a bare control marked
 * noShow, while visible ones also get designer buttons and required or pattern validators bound to
 * one validation group. Grid, relational and control fields call other surfaceHandler builders
 * (BuildSurfaceForm, BuildSurfaceGrid, BuildSurfaceCompare, GetUserControl, SetActionButton) and
 * splice their output in; because the text holds asp: and telerik: tags with runat="server", it is
 * template source for the page parser rather than final browser HTML.
 */
using System;
using System.Collections;
using System.Text;
using System.Reflection;
using framework_library;
using Framework.Business.Frontend;
using static framework_business.pNums;
using System.Linq;
using System.Web;
using System.Data.SqlClient;
using System.IO;

namespace framework_business
{
    public partial class surfaceHandler
    {
        /// <summary>
        /// Takes group-type surface fields together with the surface they belong to. Every
        /// ArrayList item is cast to oSurfaceField, so an item of any other type throws and is
        /// handled by the catch. tabName matters only on wizard surfaces, where it becomes the
        /// validation group. isSubGroup only removes the expand/collapse icon from each heading. An
        /// empty GroupList returns an empty string without any data call, because all the work
        /// happens inside the outer loop.
        /// </summary>
        private static string BuildSurfaceGroupControls(ArrayList GroupList, oSurface _surface, string tabName, bool isSubGroup = false)
        {
            // Stays empty unless the whole loop completes. A failure on any group discards
            // everything built so far, so the caller receives either the markup for every group or
            // an empty string, never a partial panel.
            string returnValue = string.Empty;
            StringBuilder sb = new StringBuilder();
            // Every validator and validating button below uses this name. On ordinary surfaces all
            // fields share "surface". On wizard surfaces the group name is the tab name instead,
            // so a tab called "Step2" puts its validators in group "Step2", and validating one tab
            // does not check the fields of another.
            string validationGroup = "surface";
            try
            {
                if (_surface.isWizzard) validationGroup = tabName;
                // One pass per group. Each iteration emits a fully closed block (optional sizing
                // column, grp-item div, UpdatePanel and panel), so groups do not depend on one
                // another and appear in GroupList order.
                foreach (oSurfaceField sf in GroupList)
                {
                    // The sizing column is added only when the group has a positive size and
                    // isGroupSized is set; for example, size 4 gives col-sm-4, so three such
                    // groups share one 12-column row. The closing tag at the end of the loop
                    // repeats exactly this test, and the two conditions must stay identical or the
                    // markup becomes unbalanced.
                    if (sf.surfaceFieldSize > 0 && sf.isGroupSized)
                    {
                        sb.AppendLine("<div class=\"col-sm-" + sf.surfaceFieldSize + "\">");
                    }
                    // Every ID in the group block is a fixed prefix plus surfaceFieldName (gsrt,
                    // up, divf, tog, lnkInDel, lnkInEd, lnkInAd, lnkInMove). The name therefore
                    // has to be unique among the groups and fields of a surface, or duplicate
                    // control IDs are emitted.
                    sb.AppendLine("<div class=\"grp-item\" id=\"gsrt" + sf.surfaceFieldName + "\">");
                    // In Conditional mode the panel re-renders on a partial postback only when a
                    // control inside it triggers the postback or server code calls Update on it.
                    // This keeps the other groups out of each async response.
                    sb.AppendLine("<asp:UpdatePanel ID=\"up" + sf.surfaceFieldName + "\" runat=\"server\" UpdateMode=\"Conditional\" ><ContentTemplate>");
                    // runat=server makes this div a server control whose visibility comes from
                    // isHidden. bool.ToString gives "True" or "False", so isHidden=true writes
                    // visible="False", and the whole panel with all its children is left out of
                    // the rendered page.
                    sb.AppendLine("<div class=\"panel panel-success\" runat=\"server\" id=\"divf" + sf.surfaceFieldName + "\" visible=\"" + (!sf.isHidden).ToString() + "\" > ");
                    // The heading is the Bootstrap collapse trigger. Its data-target and
                    // aria-controls point at "#tog" plus the name, which must equal the id of the
                    // collapse div written after the heading; otherwise clicking the heading
                    // toggles nothing.
                    sb.AppendLine("<div class=\"panel-heading\" style=\"cursor: pointer;\" data-toggle=\"collapse\" aria-expanded=\"true\" aria-controls=\"tog" + sf.surfaceFieldName + "\" data-target=\"#tog" + sf.surfaceFieldName + "\" >");
                    // Sub-groups get no expand/collapse indicator. Their heading still toggles the
                    // body, because the data-toggle attributes above are written in both cases.
                    if (!isSubGroup)
                    {
                        if (sf.isControlled)
                            sb.AppendLine("<span class=\"more-less palette-group-expand\"></span>"); //used a custom class here. couldn't get the normal collapse one to work
                        else
                            sb.AppendLine("<span class=\"more-less palette-group-collapse\"></span>"); //used a custom class here. couldn't get the normal expand one to work
                    }
                    // The heading text is controlText when it is set and the display name
                    // otherwise. Only an exactly empty controlText selects the fallback. The text
                    // is written as it stands, so any markup it contains becomes part of the
                    // heading.
                    sb.AppendLine(sf.controlText != "" ? sf.controlText : sf.surfaceFieldDisplay);
                    // The delete, edit, add and move controls for the group itself all start with
                    // Visible=false, so they render nothing until server code makes them visible.
                    // Delete first asks for browser confirmation. Returning the confirm result
                    // from OnClientClick means a cancel stops the postback to
                    // lnkRemoveField_Click.
                    sb.AppendLine("<asp:LinkButton ID=\"lnkInDel" + sf.surfaceFieldName + "\" Visible=\"false\" runat=\"server\" OnClientClick=\"return window.confirm('Are you sure wish to remove this field?'); \" CssClass=\"pull-right\" OnClick=\"lnkRemoveField_Click\">");
                    sb.AppendLine("<span class=\"glyphicon glyphicon glyphicon-remove palette-remove palette-group-item\" aria-hidden=\"true\"></span>");
                    sb.AppendLine("</asp:LinkButton>");
                    // The edit button posts to lnkEditField_Click, the same handler used by the
                    // per-field edit buttons further down. Only the ID prefix and the group name
                    // set it apart from those.
                    sb.AppendLine("<asp:LinkButton ID=\"lnkInEd" + sf.surfaceFieldName + "\" Visible=\"false\" runat=\"server\" CssClass=\"pull-right\" OnClick=\"lnkEditField_Click\">");
                    sb.AppendLine("<span class=\"glyphicon glyphicon-pencil palette-edit palette-group-item \" aria-hidden=\"true\"></span>");
                    sb.AppendLine("</asp:LinkButton>");
                    // The add button posts to btnNewGroupField_Click. Its ID, lnkInAd plus the
                    // group name, is the only thing in this markup that ties the click to this
                    // particular group.
                    sb.AppendLine("<asp:LinkButton ID=\"lnkInAd" + sf.surfaceFieldName + "\" Visible=\"false\" runat=\"server\" CssClass=\"pull-right\" OnClick=\"btnNewGroupField_Click\">");
                    sb.AppendLine("<span class=\"glyphicon glyphicon-plus palette-add palette-group-item \" aria-hidden=\"true\"></span>");
                    sb.AppendLine("</asp:LinkButton>");
                    // The move handle is a plain anchor made into a server control so its
                    // visibility can be switched. It has no click handler in this markup; only its
                    // classes, palette-handle among them, identify it.
                    sb.AppendLine("<a class=\"pull-right\" id=\"lnkInMove" + sf.surfaceFieldName + "\" visible=\"false\" runat=\"server\"><span class=\"palette-handle glyphicon glyphicon-move palette-back palette-group-item palette-group-item\" aria-hidden=\"true\"></span></a>");
                    sb.AppendLine("</div>");
                    // Controlled groups start collapsed (no "in" class) and carry
                    // disableAccordianState, while other groups start open through "collapse in".
                    // This matches the icon choice above, so a controlled group shows the expand
                    // icon while it is closed.
                    if (sf.isControlled)
                        sb.AppendLine("<div id=\"tog" + sf.surfaceFieldName + "\" class=\"panel-collapse collapse disableAccordianState\" role=\"tabpanel\" aria-labelledby=\"headingOne\">");
                    else
                        sb.AppendLine("<div id=\"tog" + sf.surfaceFieldName + "\" class=\"panel-collapse collapse in\" role=\"tabpanel\" aria-labelledby=\"headingOne\">");

                    // Five nested wrappers open here. The five commented closing divs after the
                    // field loop close them in reverse order. palette-sortable marks the row that
                    // holds the field columns.
                    sb.AppendLine("<div class=\"panel-body\">");
                    sb.AppendLine("<div class=\"row\">");
                    sb.AppendLine("<div class=\"col-md-12\">");
                    sb.AppendLine("<div class=\"form-horizontal\">");
                    sb.AppendLine("<div class=\"row palette-sortable\">");
                    ArrayList gFields = new ArrayList();
                    // Child fields come from one query on three columns, given as parallel
                    // comma-separated lists: surfaceId, isActive and parentId. For a surface with
                    // recId 12 and a group with recId 40 the values are "12,1,40", meaning the
                    // active fields of surface 12 whose parent is group 40. The call also passes
                    // "sequence", and fields are written in the order the list comes back. A group
                    // with no matching children still gets an empty panel.
                    gFields = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,isActive,parentId", _surface.recId + ",1," + sf.recId, "sequence", "pal_", false);

                    // fieldSize, labelSize and fieldInlineSize are Bootstrap column widths out of
                    // 12. They are recomputed for every child before use, so these initial values
                    // only serve as declarations.
                    int nFields = 0, fieldSize = 6, labelSize = 4, fieldInlineSize = 8;
                    string hasBorder = "";
                    string capitalizeInput = "";
                    // Computed once per group from the surface flag. It is pasted into the Text,
                    // Number, Decimal, Caption and Address inputs, where onchange passes the input
                    // element to the client-side capitalize function.
                    if (_surface.isCapitalizeInput) capitalizeInput = " onchange=\"capitalize(this)\" ";

                    foreach (oSurfaceField gField in gFields)
                    {

                        // Zero means unset: a field size of 0 becomes 6 (half a row) and a label
                        // size of 0 becomes 4. The input column takes the rest of a 12-column row,
                        // so labelSize 4 gives fieldInlineSize 8 and labelSize 3 gives 9. Any
                        // labelSize of 12 or more gives 12, which makes the input wrap under a
                        // full-width label instead of getting a zero or negative width.
                        fieldSize = gField.surfaceFieldSize == 0 ? 6 : gField.surfaceFieldSize;
                        labelSize = gField.labelSize == 0 ? 4 : gField.labelSize;
                        if (labelSize < 12) fieldInlineSize = 12 - labelSize;
                        else fieldInlineSize = 12;

                        // Reset for each field so that borders do not carry over from the previous
                        // child. Both flags may be set, giving " surfaceFieldBorder
                        // surfaceFieldBorderBottom". The leading spaces keep the classes separate
                        // when the string is joined into the column's class list.
                        hasBorder = "";
                        if (gField.hasFullBorder) hasBorder += " surfaceFieldBorder";
                        if (gField.hasBottomBorder) hasBorder += " surfaceFieldBorderBottom";


                        // Hidden children are still emitted as server controls with the same ID
                        // plus a noShow class, so server code can still find them by name. They
                        // get no label, column wrapper, designer panel or validators, because all
                        // of those are written only in the else-if branch below.
                        if (gField.isHidden)
                        {
                            // Enum.ToObject does not check that the integer is a defined member.
                            // An id with no matching case falls through the switch, and that
                            // hidden field produces no markup at all.
                            FieldType ft = (FieldType)Enum.ToObject(typeof(FieldType), gField.surfaceFieldTypeId);
                            switch (ft)
                            {
                                case FieldType.Text:
                                    sb.AppendLine("<asp:TextBox ID=\"" + gField.surfaceFieldName + "\" MaxLength=\"" + gField.length.ToString() + "\" CssClass=\"form-control noShow\" runat=\"server\"></asp:TextBox>");
                                    break;
                                case FieldType.Number:
                                    sb.AppendLine("<asp:TextBox ID=\"" + gField.surfaceFieldName + "\" MaxLength=\"" + gField.length.ToString() + "\" CssClass=\"form-control noShow\" runat=\"server\"></asp:TextBox>");
                                    break;
                                case FieldType.Decimal:
                                    sb.AppendLine("<asp:TextBox ID=\"" + gField.surfaceFieldName + "\" MaxLength=\"" + gField.length.ToString() + "\" CssClass=\"form-control noShow\" runat=\"server\"></asp:TextBox>");
                                    break;
                                case FieldType.Picklist:
                                    // Hidden picklists load their options with "display" as the
                                    // ordering argument, while the visible picklist passes
                                    // "sequence". The query runs even for custom-source lists,
                                    // whose options are not written here. Non-custom lists start
                                    // with a pre-selected "select.." item of value 0, so an
                                    // untouched field reads as 0.
                                    ArrayList gLookups = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceLookup), "categoryId", gField.lookupCategory.ToString(), "display", "pal_", false);
                                    sb.AppendLine("<asp:DropDownList ID=\"" + gField.surfaceFieldName + "\" runat=\"server\" CssClass=\"form-control noShow\">");
                                    if (!gField.isCustomSource)
                                    {
                                        sb.AppendLine("<asp:ListItem Value=\"0\" Selected=\"True\">select..</asp:ListItem>");
                                        foreach (oSurfaceLookup gLookup in gLookups)
                                        {
                                            // Option text is HTML-encoded before it goes between
                                            // the ListItem tags, so characters such as < or & in a
                                            // lookup display cannot break the surrounding markup.
                                            sb.AppendLine("<asp:ListItem Value=\"" + gLookup.recId + "\">" + HttpUtility.HtmlEncode(gLookup.display) + "</asp:ListItem>");

                                        }
                                    }
                                    sb.AppendLine("</asp:DropDownList>");
                                    break;
                                // Hidden dates always use the general display date format. The
                                // Year and MonthYear variants and the date pattern validator exist
                                // only in the visible branch.
                                case FieldType.Date:
                                    sb.AppendLine("<div class=\"input-group date noShow\" >");
                                    sb.AppendLine("<asp:TextBox CssClass=\"form-control palette-datepicker noShow\" ID =\"" + gField.surfaceFieldName + "\" runat=\"server\" data-date-format=\"" + utils.displayDateFormat() + "\"></asp:TextBox>");
                                    sb.AppendLine("<div class=\"input-group-addon\">");
                                    sb.AppendLine("<span class=\"glyphicon glyphicon-th\"></span>");
                                    sb.AppendLine("</div>");
                                    sb.AppendLine("</div>");
                                    break;
                                case FieldType.Time:
                                    sb.AppendLine("<div class=\"input-group clockpicker\" >");
                                    sb.AppendLine("<asp:TextBox CssClass=\"form-control palette-clockpicker noShow\" ID =\"" + gField.surfaceFieldName + "\" runat=\"server\" ></asp:TextBox>");
                                    sb.AppendLine("<div class=\"input-group-addon\">");
                                    sb.AppendLine("<span class=\"glyphicon glyphicon-time\"></span>");
                                    sb.AppendLine("</div>");
                                    sb.AppendLine("</div>");
                                    break;
                                case FieldType.Checkbox:
                                    sb.AppendLine("<asp:CheckBox ID=\"" + gField.surfaceFieldName + "\" CssClass=\"noShow\" runat=\"server\" Text=\"" + gField.controlText + "\" />");
                                    break;
                                // Grid fields, and Sales fields further down, write nothing when
                                // hidden, so in that case no control with their name exists on the
                                // page.
                                case FieldType.Grid:
                                    break;
                                case FieldType.Content:
                                    sb.AppendLine("<asp:Label ID=\"" + gField.surfaceFieldName + "\" CssClass=\"noShow\" runat=\"server\"></asp:Label>");
                                    break;
                                case FieldType.RadioButtonList:
                                    // Custom-source radio lists are emitted with no items.
                                    // Otherwise the options come from the lookup category:
                                    // alternateView selects a flow layout styled as a button
                                    // toolbar with the option text in the Text attribute, and the
                                    // default is a horizontal table whose option text is
                                    // HTML-encoded.
                                    if (gField.isCustomSource)
                                    {
                                        sb.AppendLine("<asp:RadioButtonList ID=\"" + gField.surfaceFieldName + "\" runat=\"server\" CssClass=\"rbl noShow\" RepeatLayout=\"Table\" RepeatDirection=\"Horizontal\" >");
                                        sb.AppendLine("</asp:RadioButtonList>");
                                    }
                                    else
                                    {
                                        ArrayList gRadioLookups = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceLookup), "categoryId", gField.lookupCategory.ToString(), "display", "pal_", false);
                                        if (gField.alternateView)
                                        {
                                            sb.AppendLine("<asp:RadioButtonList ID=\"" + gField.surfaceFieldName + "\" runat=\"server\" RepeatLayout=\"Flow\" RepeatDirection=\"Horizontal\" CssClass=\"btn-toolbar radio-group noShow\" >");
                                            foreach (oSurfaceLookup gRadioLookup in gRadioLookups)
                                            {
                                                sb.AppendLine("<asp:ListItem class=\"btn btn-default radio-group-item\"  Value=\"" + gRadioLookup.recId + "\" Text=\"" + gRadioLookup.display + "\" />");
                                            }
                                            sb.AppendLine("</asp:RadioButtonList>");
                                        }
                                        else
                                        {
                                            sb.AppendLine("<asp:RadioButtonList ID=\"" + gField.surfaceFieldName + "\" runat=\"server\" CssClass=\"rbl noShow\" RepeatLayout=\"Table\" RepeatDirection=\"Horizontal\" >");
                                            foreach (oSurfaceLookup gRadioLookup in gRadioLookups)
                                            {
                                                sb.AppendLine("<asp:ListItem  Value=\"" + gRadioLookup.recId + "\" >" + HttpUtility.HtmlEncode(gRadioLookup.display) + "</asp:ListItem>");
                                            }
                                            sb.AppendLine("</asp:RadioButtonList>");
                                        }
                                    }
                                    break;
                                case FieldType.Button:
                                    // Hidden buttons are styled btn-info, while the visible branch
                                    // styles buttons btn-danger. Both post to surfaceButton_Click.
                                    sb.AppendLine("<asp:Button  ID=\"" + gField.surfaceFieldName + "\" CssClass=\"form-control btn btn-info noShow\" runat=\"server\" Text=\"" + gField.controlText + "\" OnClick=\"surfaceButton_Click\" ></asp:Button>");
                                    break;
                                case FieldType.RelationalField:
                                    sb.AppendLine("<asp:TextBox ID=\"" + gField.surfaceFieldName + "\" CssClass=\"form-control noShow\" Enabled=\"false\" runat=\"server\"></asp:TextBox>");
                                    break;
                                case FieldType.Placeholder:
                                    sb.AppendLine("<asp:PlaceHolder ID=\"" + gField.surfaceFieldName + "\" runat=\"server\" CssClass=\"noShow\"></asp:PlaceHolder>");
                                    break;
                                case FieldType.Attachment:
                                    // The Attachment, Note and Debtors link buttons take a <%#
                                    // Bind("itemID") %> expression as CommandArgument. The page
                                    // parser evaluates such an expression only when data binding
                                    // runs on the container, so the argument is set only in a
                                    // data-bound context.
                                    sb.AppendLine("<asp:LinkButton ID=\"" + gField.surfaceFieldName + "\" CssClass=\"glyphicon glyphicon-paperclip palette-back noShow\" data-toggle=\"tooltip\" title=\"Attachments\" runat=\"server\" OnClick=\"btnNotes_Click\"  CommandArgument='<%# Bind(\"itemID\") %>'/>");
                                    break;
                                case FieldType.Note:
                                    sb.AppendLine("<asp:LinkButton ID=\"" + gField.surfaceFieldName + "\" CssClass=\"glyphicon glyphicon-briefcase palette-back noShow\" data-toggle=\"tooltip\" title=\"Notes\" runat=\"server\" OnClick=\"btnNotes_Click\" CommandArgument='<%# Bind(\"itemID\") %>'/>");
                                    break;
                                case FieldType.Caption:
                                    sb.AppendLine("<asp:TextBox ID=\"" + gField.surfaceFieldName + "\" MaxLength=\"" + gField.length.ToString() + "\" CssClass=\"form-control noShow\" runat=\"server\" TextMode=\"MultiLine\" Rows=\"4\"></asp:TextBox>");
                                    break;
                                case FieldType.Debtors:
                                    sb.AppendLine("<asp:LinkButton ID=\"" + gField.surfaceFieldName + "\" CssClass=\"palette-edit noShow\" data-toggle=\"tooltip\" title=\"Billing\" runat=\"server\" OnClick=\"btnDebtors_Click\" CommandArgument='<%# Bind(\"itemID\") %>'><i class=\"fa fa-money\" aria-hidden=\"true\"></i></asp:LinkButton>");
                                    break;
                                case FieldType.FormulaField:
                                    sb.AppendLine("<asp:TextBox ID=\"" + gField.surfaceFieldName + "\" CssClass=\"form-control noShow\" Enabled=\"false\" runat=\"server\"></asp:TextBox>");
                                    break;
                                case FieldType.CheckboxList:
                                    ArrayList checkboxListLookups = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceLookup), "categoryId", gField.lookupCategory.ToString(), "display", "pal_", false);
                                    // Alternate checkbox lists size each option button from the
                                    // longest display text. The three ifs are not chained, so
                                    // later tests override earlier ones. A longest length of 3
                                    // gives col-md-2, 7 keeps the col-md-4 default and 12 gives
                                    // col-md-6. A length of 20 first becomes col-md-8 and then
                                    // col-md-6, because it is also over 10.
                                    if (gField.alternateView)
                                    {
                                        //get longest string
                                        int longestStringLength = 0;
                                        foreach (oSurfaceLookup cLookup in checkboxListLookups)
                                        {
                                            if (cLookup.display.Length > longestStringLength) longestStringLength = cLookup.display.Length;
                                        }

                                        string fieldSizing = "col-md-4";// default

                                        if (longestStringLength > 15)
                                            fieldSizing = "col-md-8";
                                        if (longestStringLength > 10)
                                            fieldSizing = "col-md-6";
                                        if (longestStringLength < 5)
                                            fieldSizing = "col-md-2";

                                        sb.AppendLine("<asp:CheckBoxList ID=\"" + gField.surfaceFieldName + "\" runat=\"server\" RepeatLayout=\"flow\" RepeatDirection=\"Horizontal\" CssClass=\"btn-toolbar checkBox-group noShow\" data-toggle=\"buttons\" >");
                                        foreach (oSurfaceLookup cLookup in checkboxListLookups)
                                        {
                                            // Every option's text goes through utils.PadString
                                            // with the longest length found above, so every option
                                            // in the list is handled with the same target length.
                                            // Unlike the table layouts, the text sits in the Text
                                            // attribute without encoding.
                                            sb.AppendLine("<asp:ListItem class=\"btn btn-default " + fieldSizing + " checkBox-group-item\"  Value=\"" + cLookup.recId + "\" Text=\"" + utils.PadString(cLookup.display, longestStringLength) + "\" />");
                                        }
                                        sb.AppendLine("</asp:CheckBoxList>");
                                    }
                                    else
                                    {
                                        // The default layout is a Panel of individual CheckBox
                                        // controls rather than a CheckBoxList. Each box has the ID
                                        // name_recId, so field Reasons with lookup 7 gives
                                        // Reasons_7. Options with wantsReason also get a disabled
                                        // "Specify" TextBox whose ID is name_recIdText, here
                                        // Reasons_7Text.
                                        sb.AppendLine("<asp:Panel ID=\"" + gField.surfaceFieldName + "\" runat=\"server\" CssClass=\"RequiredCheckBoxList noShow\"   >");
                                        foreach (oSurfaceLookup cbLookup in checkboxListLookups)
                                        {
                                            if (cbLookup.wantsReason)
                                            {
                                                sb.AppendLine("<div class=\"row\"><asp:CheckBox ID=\"" + gField.surfaceFieldName + "_" + cbLookup.recId + "\" runat=\"server\" CssClass=\"col-sm-6\" Text=\"" + cbLookup.display + "\" /><div class=\"col-sm-6\"><asp:TextBox CssClass=\"form-control input-sm\" ID=\"" + gField.surfaceFieldName + "_" + cbLookup.recId + "Text\" runat=\"server\" Enabled=\"false\" placeholder=\"Specify\"></asp:TextBox></div></div>");
                                            }
                                            else
                                            {
                                                sb.AppendLine("<div class=\"row\"><asp:CheckBox ID=\"" + gField.surfaceFieldName + "_" + cbLookup.recId + "\" runat=\"server\" CssClass=\"col-sm-12\" Text=\"" + cbLookup.display + "\" /></div>");
                                            }
                                        }
                                        sb.AppendLine("</asp:Panel>");
                                    }
                                    break;
                                case FieldType.MultiPicklist:
                                    ArrayList listBoxLookups = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceLookup), "categoryId", gField.lookupCategory.ToString(), "display", "pal_", false);
                                    // The hidden multi-select list writes every lookup option,
                                    // HTML-encoded, with "display" passed as the ordering
                                    // argument, just as the visible variant does.
                                    sb.AppendLine("<asp:ListBox SelectionMode=\"Multiple\" ID=\"" + gField.surfaceFieldName + "\" CssClass=\"palette-multiselect noShow\" runat=\"server\">");
                                    foreach (oSurfaceLookup llookup in listBoxLookups)
                                    {
                                        sb.AppendLine("<asp:ListItem Value=\"" + llookup.recId + "\" >" + HttpUtility.HtmlEncode(llookup.display) + "</asp:ListItem>");

                                    }
                                    sb.AppendLine("</asp:ListBox>");
                                    break;
                                case FieldType.Sales:
                                    break;
                                case FieldType.Image:
                                    // Hidden images use a Telerik RadAsyncUpload limited to a
                                    // single jpg, png, gif or jpeg file. The extension list is
                                    // given both as AllowedFileExtensions and as a FileFilter for
                                    // the file dialog.
                                    sb.AppendLine("<telerik:RadAsyncUpload runat=\"server\" ID=\"" + gField.surfaceFieldName + "\" CssClass=\"radUploadClass\" MultipleFileSelection=\"Disabled\" MaxFileInputsCount=\"1\" AllowedFileExtensions=\".jpg,.png,.gif,.jpeg\" EnableInlineProgress=true><FileFilters><telerik:FileFilter Description=\"Images\" Extensions=\".jpg,.png,.gif,.jpeg\" /></FileFilters></telerik:RadAsyncUpload><telerik:RadProgressManager ID=\"RadProgressManager1\" runat=\"server\" /> ");
                                    break;
                                case FieldType.Control:
                                    string cFolder = string.Empty;
                                    string cpath = string.Empty;
                                    string cfile = string.Empty;
                                    foreach (oModule mResults in xData.GetTypedByCriteriaSpecific("recId", typeof(oModule), "recId", gField.controlledValue, "", "pal_", false))
                                    {
                                        cFolder = mResults.module;
                                        cpath = mResults.control;
                                        cfile = mResults.objectName;
                                    }
                                    break;
                                case FieldType.BarcodeScanner:
                                    sb.AppendLine("<asp:TextBox ID=\"" + gField.surfaceFieldName + "\" MaxLength=\"" + gField.length.ToString() + "\" CssClass=\"form-control noShow\" runat=\"server\"></asp:TextBox>");
                                    break;
                            }
                        }
                        else if (gField.surfaceFieldTypeId != FieldType.Tab.GetHashCode() && gField.surfaceFieldTypeId != FieldType.Group.GetHashCode())
                        {

                            nFields++;
                            // Text-style inputs post back on change only when isAutoPostback is
                            // set, and the postback goes to surfaceTextBox_TextChanged. Otherwise
                            // the string is a single space, so concatenation still separates
                            // attributes. Picklist, Checkbox, RadioButtonList and CheckboxList
                            // build their own variants with the matching change event.
                            string autoPostback = gField.isAutoPostback ? " AutoPostback=\"true\" OnTextChanged=\"surfaceTextBox_TextChanged\"" : " ";
                            string toggleViewStart = "", toggleViewEnd = "";
                            // Fields whose actionType is ToggleView are wrapped in a server-side
                            // div (divToggleView plus name) that starts invisible, so the field is
                            // left out of the output until server code shows it. Other fields get
                            // empty strings, which append blank lines but no tags. The closing
                            // half is written after the rest of the field's markup.
                            if (gField.actionType == ActionType.ToggleView.GetHashCode())
                            {
                                toggleViewStart = "<div id=\"divToggleView" + gField.surfaceFieldName + "\" runat=\"server\" visible=\"false\">";
                                toggleViewEnd = "</div>";

                            }
                            // An empty row div breaks the Bootstrap grid so that this field starts
                            // on a new line even when the previous columns left room. For example,
                            // without it a col-sm-6 field would sit beside a preceding col-sm-4
                            // field.
                            if (gField.isOnNewLine) sb.AppendLine("<div class=\"row\"></div>");
                            // This value is the label text and also the name shown in the
                            // "Missing:" and "Invalid:" validator messages. When the field has no
                            // controlText, the display name is used instead.
                            string controlText = gField.controlText != "" ? gField.controlText : gField.surfaceFieldDisplay;
                            // The cases follow one pattern. They open a column div with id srt
                            // plus name (runat=server, carrying fieldSize and the border classes),
                            // then a form-group, then an inner column for the control, and they
                            // leave all three open. The shared tail after the switch closes them,
                            // so a new case must open exactly these three containers or the rest
                            // of the group nests wrongly.
                            FieldType ft = (FieldType)Enum.ToObject(typeof(FieldType), gField.surfaceFieldTypeId);
                            switch (ft)
                            {
                                case FieldType.Text:
                                    string textCapitalizeInput = capitalizeInput;
                                    sb.AppendLine(toggleViewStart);
                                    sb.AppendLine("<div class=\"col-sm-" + fieldSize + " srt-item " + hasBorder + "\" id=\"srt" + gField.surfaceFieldName + "\" runat=\"server\">");
                                    sb.AppendLine("<div class=\"form-group\">");
                                    // With the label hidden, the input spans all 12 columns.
                                    // Otherwise the label column holds the label row plus whatever
                                    // SetActionButton returns for this field, and the input gets
                                    // the remaining fieldInlineSize columns.
                                    if (gField.isLabelHidden)
                                    {
                                        sb.AppendLine("<div class=\"col-sm-12\">");
                                        sb.AppendLine("<asp:TextBox ID=\"" + gField.surfaceFieldName + "\" MaxLength=\"" + gField.length.ToString() + "\" CssClass=\"form-control\" runat=\"server\" " + autoPostback + " placeholder=\"" + gField.placeholder + "\" " + textCapitalizeInput + " ></asp:TextBox>");
                                    }
                                    else
                                    {
                                        sb.AppendLine("<div class=\"col-sm-" + labelSize + "\"><div class=\"row\"><div class=\"col-sm-12\">");
                                        sb.AppendLine("<label for=\"" + gField.surfaceFieldName + "\" class=\"control-label\">" + controlText + "</label></div></div>");
                                        // The action-button markup goes under the label inside the
                                        // label column. Text, Number, Decimal, Date, Time,
                                        // Caption, Address, Image and BarcodeScanner call
                                        // SetActionButton; Picklist and the cases that write a
                                        // bare label element do not.
                                        sb.AppendLine(SetActionButton(gField));
                                        sb.AppendLine("</div>");
                                        sb.AppendLine("<div class=\"col-sm-" + fieldInlineSize + "\">");
                                        sb.AppendLine("<asp:TextBox ID=\"" + gField.surfaceFieldName + "\" MaxLength=\"" + gField.length.ToString() + "\" CssClass=\"form-control\" runat=\"server\" " + autoPostback + " placeholder=\"" + gField.placeholder + "\" " + textCapitalizeInput + " ></asp:TextBox>");
                                    }

                                    break;
                                case FieldType.Number:
                                    sb.AppendLine(toggleViewStart);
                                    sb.AppendLine("<div class=\"col-sm-" + fieldSize + " srt-item " + hasBorder + "\" id=\"srt" + gField.surfaceFieldName + "\" runat=\"server\">");
                                    sb.AppendLine("<div class=\"form-group\">");

                                    if (!gField.isLabelHidden)
                                    {

                                        sb.AppendLine("<div class=\"col-sm-" + labelSize + "\"><div class=\"row\"><div class=\"col-sm-12\">");
                                        sb.AppendLine("<label for=\"" + gField.surfaceFieldName + "\" class=\"control-label\">" + controlText + "</label></div></div>");
                                        sb.AppendLine(SetActionButton(gField));
                                        sb.AppendLine("</div>");
                                        sb.AppendLine("<div class=\"col-sm-" + fieldInlineSize + "\">");


                                    }
                                    else
                                    {
                                        sb.AppendLine("<div class=\"col-sm-12\">");
                                    }
                                    // Keystrokes go through the client isNumberKey function.
                                    // Because its result is returned from onkeypress, a false
                                    // result cancels the key. onFocus selects the existing text,
                                    // so typing replaces it. Number boxes get no placeholder
                                    // attribute.
                                    sb.AppendLine("<asp:TextBox ID=\"" + gField.surfaceFieldName + "\" MaxLength=\"" + gField.length.ToString() + "\" CssClass=\"form-control\" onkeypress=\"return isNumberKey(event)\" onFocus=\"this.select()\" runat=\"server\" " + autoPostback + " " + capitalizeInput + "></asp:TextBox>");
                                    break;
                                case FieldType.Decimal:
                                    sb.AppendLine(toggleViewStart);
                                    sb.AppendLine("<div class=\"col-sm-" + fieldSize + " srt-item " + hasBorder + "\" id=\"srt" + gField.surfaceFieldName + "\" runat=\"server\">");
                                    sb.AppendLine("<div class=\"form-group\">");
                                    if (!gField.isLabelHidden)
                                    {
                                        sb.AppendLine("<div class=\"col-sm-" + labelSize + "\"><div class=\"row\"><div class=\"col-sm-12\">");
                                        sb.AppendLine("<label for=\"" + gField.surfaceFieldName + "\" class=\"control-label\">" + controlText + "</label></div></div>");
                                        sb.AppendLine(SetActionButton(gField));
                                        sb.AppendLine("</div>");
                                        sb.AppendLine("<div class=\"col-sm-" + fieldInlineSize + "\">");
                                    }
                                    else
                                    {
                                        sb.AppendLine("<div class=\"col-sm-12\">");
                                    }

                                    // Currency decimals wrap the box in an input group with a
                                    // fixed "R" addon, which aria-describedby points to.
                                    // Non-currency decimals get the same box without the addon.
                                    // Both use isDecimalKey rather than isNumberKey.
                                    if (gField.isCurrency)
                                    {
                                        sb.AppendLine("<div class=\"input-group\">");
                                        string currency = "R";
                                        sb.AppendLine("<span class=\"input-group-addon\" id=\"currency-addon\">" + currency + "</span>");
                                        sb.AppendLine("<asp:TextBox ID=\"" + gField.surfaceFieldName + "\" MaxLength=\"" + gField.length.ToString() + "\" CssClass=\"form-control  \" onkeypress=\"return isDecimalKey(event)\" onFocus=\"this.select()\" aria-describedby=\"currency-addon\" runat=\"server\" " + autoPostback + " " + capitalizeInput + "></asp:TextBox>");
                                        sb.AppendLine("</div>");
                                    }
                                    else
                                        sb.AppendLine("<asp:TextBox ID=\"" + gField.surfaceFieldName + "\" MaxLength=\"" + gField.length.ToString() + "\" CssClass=\"form-control  \" onkeypress=\"return isDecimalKey(event)\" onFocus=\"this.select()\" runat=\"server\" " + autoPostback + " " + capitalizeInput + "></asp:TextBox>");
                                    break;
                                case FieldType.Picklist:
                                    // select2 carries its own trailing space, so the class list
                                    // reads "form-control select2 Name" when searchable and
                                    // "form-control Name" when not. The field name is always added
                                    // as a class as well.
                                    string isSearchable = gField.isSearchable ? "select2 " : "";
                                    string picklistAutoPostback = gField.isAutoPostback ? " AutoPostback=\"true\" OnSelectedIndexChanged=\"surfaceDropDownList_SelectedIndexChanged\"" : " ";
                                    sb.AppendLine(toggleViewStart);
                                    sb.AppendLine("<div class=\"col-sm-" + fieldSize + " srt-item " + hasBorder + "\" id=\"srt" + gField.surfaceFieldName + "\" runat=\"server\">");
                                    sb.AppendLine("<div class=\"form-group\">");
                                    if (!gField.isLabelHidden)
                                    {
                                        sb.AppendLine("<div class=\"col-sm-" + labelSize + "\"><div class=\"row\"><div class=\"col-sm-12\">");
                                        sb.AppendLine("<label for=\"" + gField.surfaceFieldName + "\" class=\"control-label\">" + controlText + "</label></div></div>");
                                        sb.AppendLine("</div>");
                                        sb.AppendLine("<div class=\"col-sm-" + fieldInlineSize + "\">");
                                    }
                                    else
                                    {
                                        sb.AppendLine("<div class=\"col-sm-12\">");
                                    }


                                    // Visible picklists pass "sequence" as the ordering argument,
                                    // unlike the hidden variant. The query runs before the
                                    // isCustomSource test, so custom-source lists still issue it.
                                    ArrayList pickListLookups = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceLookup), "categoryId", gField.lookupCategory.ToString(), "sequence", "pal_", false);
                                    if (!gField.isCustomSource)
                                    {
                                        // Options go into a separate builder first, because the
                                        // DropDownList start tag written before them depends on
                                        // whether any option wants a reason. The ids of those
                                        // options are collected as space-separated tokens: options
                                        // 5 and 8 needing a reason give " 5 8", which become extra
                                        // CSS classes on the list.
                                        StringBuilder sbPicklist = new StringBuilder();
                                        string picklistAutoPostbackPath = string.Empty;
                                        foreach (oSurfaceLookup pLookup in pickListLookups)
                                        {
                                            sbPicklist.AppendLine("<asp:ListItem Value=\"" + pLookup.recId + "\">" + HttpUtility.HtmlEncode(pLookup.display) + "</asp:ListItem>");
                                            if (pLookup.wantsReason)
                                            {
                                                picklistAutoPostbackPath += " " + pLookup.recId;
                                            }
                                        }

                                        string pickListReasonFunction = "";
                                        // When at least one option wants a reason, onchange calls
                                        // PicklistEnableReason with the field name. The list is
                                        // then placed in a half-width column of a new row, and the
                                        // other half holds a disabled, invisible reason TextBox
                                        // whose ID and class are reason plus the field name.
                                        if (picklistAutoPostbackPath != string.Empty)
                                        {
                                            pickListReasonFunction = " onchange=\"PicklistEnableReason('" + gField.surfaceFieldName + "');\" ";
                                            sb.AppendLine("<div class=\"row\"><div class=\"col-sm-6\">");
                                        }
                                        sb.AppendLine("<asp:DropDownList ID=\"" + gField.surfaceFieldName + "\" " + pickListReasonFunction + " runat=\"server\" CssClass=\"form-control " + isSearchable + gField.surfaceFieldName + picklistAutoPostbackPath + " \" " + picklistAutoPostback + ">");

                                        // The placeholder item has value 0 and starts selected.
                                        // The required validator for picklists uses InitialValue
                                        // 0, so leaving this item chosen fails validation.
                                        sb.AppendLine("<asp:ListItem Value=\"0\" Selected=\"True\">select..</asp:ListItem>");
                                        sb.AppendLine(sbPicklist.ToString());
                                        sb.AppendLine("</asp:DropDownList>");
                                        if (picklistAutoPostbackPath != string.Empty)
                                            sb.AppendLine("</div><div class=\"col-sm-6\"><asp:TextBox ID=\"reason" + gField.surfaceFieldName + "\" CssClass=\"form-control reason" + gField.surfaceFieldName + "\" runat=\"server\" Enabled=\"false\" visible=\"false\" Placeholder=\"Specify\"></asp:TextBox></div></div>");

                                    }
                                    else
                                    {
                                        // Custom-source picklists are emitted with no items at
                                        // all, not even the "select.." entry, so this markup gives
                                        // them neither options nor a 0 value.
                                        sb.AppendLine("<asp:DropDownList ID=\"" + gField.surfaceFieldName + "\" runat=\"server\" CssClass=\"form-control " + isSearchable + gField.surfaceFieldName + " \" " + picklistAutoPostback + ">");
                                        sb.AppendLine("</asp:DropDownList>");
                                    }

                                    break;
                                case FieldType.Date:
                                    sb.AppendLine(toggleViewStart);
                                    sb.AppendLine("<div class=\"col-sm-" + fieldSize + " srt-item " + hasBorder + "\" id=\"srt" + gField.surfaceFieldName + "\" runat=\"server\">");
                                    sb.AppendLine("<div class=\"form-group\">");
                                    if (!gField.isLabelHidden)
                                    {
                                        sb.AppendLine("<div class=\"col-sm-" + labelSize + "\"><div class=\"row\"><div class=\"col-sm-12\">");
                                        sb.AppendLine("<label for=\"" + gField.surfaceFieldName + "\" class=\"control-label\">" + controlText + "</label></div></div>");
                                        sb.AppendLine(SetActionButton(gField));
                                        sb.AppendLine("</div>");
                                        sb.AppendLine("<div class=\"col-sm-" + fieldInlineSize + "\">");
                                    }
                                    else
                                    {
                                        sb.AppendLine("<div class=\"col-sm-12\">");
                                    }
                                    // The date type picks the picker variant. Year uses
                                    // data-date-format "yyyy" and MonthYear uses "MM yyyy", each
                                    // with its own class suffix. Any other type uses the site's
                                    // display date format, and only that variant gets a pattern
                                    // validator.
                                    if (gField.surfaceDateTypeId == SurfaceDateType.Year.GetHashCode())
                                    {
                                        sb.AppendLine("<div class=\"input-group date\" >");
                                        sb.AppendLine("<asp:TextBox CssClass=\"form-control palette-datepicker-y\" ID=\"" + gField.surfaceFieldName + "\" runat=\"server\" data-date-format=\"yyyy\"></asp:TextBox>");
                                        sb.AppendLine("<div class=\"input-group-addon-y\">");
                                        sb.AppendLine("<span class=\"glyphicon glyphicon-th\"></span>");
                                        sb.AppendLine("</div>");
                                        sb.AppendLine("</div>");
                                    }
                                    else if (gField.surfaceDateTypeId == SurfaceDateType.MonthYear.GetHashCode())
                                    {
                                        sb.AppendLine("<div class=\"input-group date\" >");
                                        sb.AppendLine("<asp:TextBox CssClass=\"form-control palette-datepicker-ym\" ID=\"" + gField.surfaceFieldName + "\" runat=\"server\" data-date-format=\"MM yyyy\"></asp:TextBox>");
                                        sb.AppendLine("<div class=\"input-group-addon-ym\">");
                                        sb.AppendLine("<span class=\"glyphicon glyphicon-th\"></span>");
                                        sb.AppendLine("</div>");
                                        sb.AppendLine("</div>");
                                    }
                                    else
                                    {
                                        sb.AppendLine("<div class=\"input-group date\" >");
                                        sb.AppendLine("<asp:TextBox CssClass=\"form-control palette-datepicker\" ID=\"" + gField.surfaceFieldName + "\" runat=\"server\" data-date-format=\"" + utils.displayDateFormat() + "\"></asp:TextBox>");
                                        sb.AppendLine("<div class=\"input-group-addon\">");
                                        sb.AppendLine("<span class=\"glyphicon glyphicon-th\"></span>");
                                        sb.AppendLine("</div>");
                                        sb.AppendLine("</div>");

                                        // The default pattern expects day/month/year separated by
                                        // slashes, with years from 1900 to 2099. It allows day 31
                                        // only in months that have it, and 29 February only for
                                        // leap-year endings, so 29/02/2024 matches and 29/02/2023
                                        // does not. When the display format is exactly
                                        // "yyyy/MM/dd", the same rules are used in year-first
                                        // order; every other format keeps the day-first pattern.
                                        string regularExpStringRSA = @"^(((((0[1-9])|(1\d)|(2[0-8]))\/((0[1-9])|(1[0-2])))|((31\/((0[13578])|(1[02])))|((29|30)\/((0[1,3-9])|(1[0-2])))))\/((20[0-9][0-9])|(19[0-9][0-9])))|((29\/02\/(19|20)(([02468][048])|([13579][26]))))$";
                                        if (utils.displayDateFormat() == "yyyy/MM/dd")
                                            regularExpStringRSA = @"^(((20[0-9][0-9])|(19[0-9][0-9]))\/((((0[1-9])|(1[0-2]))\/((0[1-9])|(1\d)|(2[0-8])))|((((0[13578])|(1[02]))\/31)|(((0[1,3-9])|(1[0-2]))\/(29|30)))))|(((19|20)(([02468][048])|([13579][26]))\/02\/29))$";
                                        // The validator belongs to the group's validation group
                                        // and uses Display=None. It shows no inline text, so its
                                        // "Invalid: Date" message appears only where the page
                                        // summarises validation errors.
                                        sb.AppendLine("<asp:RegularExpressionValidator ID=\"reg" + gField.surfaceFieldName + "\" ValidationGroup=\"" + validationGroup + "\" runat=\"server\" ErrorMessage=\"Invalid: Date\"");
                                        sb.AppendLine(" ControlToValidate=\"" + gField.surfaceFieldName + "\" CssClass=\"alert alert-warning\" Display=\"None\" SetFocusOnError=\"true\"");
                                        sb.AppendLine(" ValidationExpression=\"" + regularExpStringRSA + "\"></asp:RegularExpressionValidator>");
                                    }
                                    break;
                                case FieldType.Time:
                                    sb.AppendLine(toggleViewStart);
                                    sb.AppendLine("<div class=\"col-sm-" + fieldSize + " srt-item " + hasBorder + "\" id=\"srt" + gField.surfaceFieldName + "\" runat=\"server\">");
                                    sb.AppendLine("<div class=\"form-group\">");
                                    if (!gField.isLabelHidden)
                                    {
                                        sb.AppendLine("<div class=\"col-sm-" + labelSize + "\"><div class=\"row\"><div class=\"col-sm-12\">");
                                        sb.AppendLine("<label for=\"" + gField.surfaceFieldName + "\" class=\"control-label\">" + controlText + "</label></div></div>");
                                        sb.AppendLine(SetActionButton(gField));
                                        sb.AppendLine("</div>");
                                        sb.AppendLine("<div class=\"col-sm-" + fieldInlineSize + "\">");
                                    }
                                    else
                                    {
                                        sb.AppendLine("<div class=\"col-sm-12\">");
                                    }
                                    // Time fields use a clockpicker input group with a clock
                                    // addon. They get no pattern validator, only the generic
                                    // required check if the field is required.
                                    sb.AppendLine("<div class=\"input-group clockpicker\" >");
                                    sb.AppendLine("<asp:TextBox CssClass=\"form-control palette-clockpicker\" ID=\"" + gField.surfaceFieldName + "\" runat=\"server\" ></asp:TextBox>");
                                    sb.AppendLine("<div class=\"input-group-addon\">");
                                    sb.AppendLine("<span class=\"glyphicon glyphicon-time\"></span>");
                                    sb.AppendLine("</div>");
                                    sb.AppendLine("</div>");
                                    break;
                                case FieldType.Checkbox:
                                    // Checkboxes post back through
                                    // surfaceCheckbox_OnCheckedChanged only when isAutoPostback is
                                    // set. Here the label element itself is sized by labelSize,
                                    // and the checkbox's own Text uses gField.controlText
                                    // directly, without the display-name fallback.
                                    string checkBoxAutoPostBack = gField.isAutoPostback ? " AutoPostback=\"true\" OnCheckedChanged=\"surfaceCheckbox_OnCheckedChanged\" " : " ";
                                    sb.AppendLine(toggleViewStart);
                                    sb.AppendLine("<div class=\"col-sm-" + fieldSize + " srt-item " + hasBorder + "\" id=\"srt" + gField.surfaceFieldName + "\" runat=\"server\">");
                                    sb.AppendLine("<div class=\"form-group\">");
                                    if (!gField.isLabelHidden)
                                    {
                                        sb.AppendLine("<label for=\"" + gField.surfaceFieldName + "\" class=\"col-sm-" + labelSize + " control-label\">" + controlText + "</label>");
                                        sb.AppendLine("<div class=\"col-sm-" + fieldInlineSize + "\">");
                                    }
                                    else
                                    {
                                        sb.AppendLine("<div class=\"col-sm-12\">");
                                    }
                                    // The RequiredCheckBox class is on every visible checkbox,
                                    // whether or not the field is required. Requiredness is
                                    // enforced only by the CustomValidator written after the
                                    // switch.
                                    sb.AppendLine("<asp:CheckBox ID=\"" + gField.surfaceFieldName + "\" CssClass=\"RequiredCheckBox\" runat=\"server\" Text=\"" + gField.controlText + "\" " + checkBoxAutoPostBack + "/>");
                                    break;
                                case FieldType.Grid:
                                    sb.AppendLine(toggleViewStart);
                                    sb.AppendLine("<div class=\"col-sm-" + fieldSize + " srt-item " + hasBorder + "\" id=\"srt" + gField.surfaceFieldName + "\" runat=\"server\">");
                                    sb.AppendLine("<div class=\"form-group\">");

                                    if (!gField.isLabelHidden)
                                    {
                                        sb.AppendLine("<label for=\"" + gField.surfaceFieldName + "\" class=\"col-sm-12 control-label\">" + controlText + "</label>");
                                        // The grid container is a server div (div plus name). With
                                        // a visible label it also gets the moveUp class, and the
                                        // label spans the full 12 columns above it.
                                        sb.AppendLine("<div runat=\"server\" id=\"div" + gField.surfaceFieldName + "\" class=\"col-sm-12 moveUp\">");
                                    }
                                    else
                                    {
                                        sb.AppendLine("<div runat=\"server\" id=\"div" + gField.surfaceFieldName + "\" class=\"col-sm-12\">");
                                    }
                                    // The related surface is looked up by the name stored in
                                    // relationalSurface. When ~/controls/surface/<name>.ascx does
                                    // not exist on disk, BuildSurfaceAppTemplate is called with
                                    // surface.ascx and that folder before any markup is built.
                                    // Comparable fields first get compare markup. A
                                    // relationalValues of exactly "1" embeds the surface as a
                                    // form; any other value embeds a grid with this group's
                                    // validation group and gField.length. The break inside the
                                    // loop means only the first surface with that name is used.
                                    foreach (oSurface gSurface in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurface), "name", gField.relationalSurface, "", "pal_", false))
                                    {
                                        if (!File.Exists(HttpContext.Current.Server.MapPath("~/controls/surface/" + gSurface.name + ".ascx")))
                                        {
                                            BuildSurfaceAppTemplate(gSurface, "~/controls/surface/surface.ascx", "~/controls/surface/", true);
                                        }
                                        if (gField.isComparable) sb.AppendLine(BuildSurfaceCompare(gSurface, true, gField.surfaceFieldName, gField.surfaceId));

                                        if (gField.relationalValues == "1")
                                        {
                                            string loadScripts = "";
                                            sb.AppendLine(BuildSurfaceForm(gSurface, true, ref loadScripts, true, gField.surfaceFieldName, gField.surfaceId));
                                        }
                                        else
                                            sb.AppendLine(BuildSurfaceGrid(gSurface, true, false, validationGroup, gField.surfaceFieldName, gField.surfaceId, gField.isComparable, gField.length));
                                        break;
                                    }
                                    break;
                                // Content fields write only an empty server Label, with no
                                // caption, inside the standard containers. Its text is not set in
                                // this markup.
                                case FieldType.Content:
                                    sb.AppendLine(toggleViewStart);
                                    sb.AppendLine("<div class=\"col-sm-" + fieldSize + " srt-item " + hasBorder + "\" id=\"srt" + gField.surfaceFieldName + "\" runat=\"server\">");
                                    sb.AppendLine("<div class=\"form-group\">");
                                    sb.AppendLine("<div class=\"col-sm-12\">");
                                    sb.AppendLine("<asp:Label ID=\"" + gField.surfaceFieldName + "\" runat=\"server\"></asp:Label>");
                                    break;
                                case FieldType.RadioButtonList:
                                    // Radio lists choose their change handler once. With
                                    // isAutoPostback set they get AutoPostback and
                                    // surfaceRadioButtonList_SelectedIndexChanged; otherwise the
                                    // string is a single space. The trimmed-empty test further
                                    // down reads this string as the autopostback flag.
                                    string autoPostbackPath = gField.isAutoPostback ? " AutoPostback=\"true\" OnSelectedIndexChanged=\"surfaceRadioButtonList_SelectedIndexChanged\"" : " ";
                                    sb.AppendLine(toggleViewStart);
                                    sb.AppendLine("<div class=\"col-sm-" + fieldSize + " srt-item " + hasBorder + "\" id=\"srt" + gField.surfaceFieldName + "\" runat=\"server\">");
                                    sb.AppendLine("<div class=\"form-group\">");
                                    if (!gField.isLabelHidden)
                                    {
                                        sb.AppendLine("<label for=\"" + gField.surfaceFieldName + "\" class=\"col-sm-" + labelSize + " control-label\">" + controlText + "</label>");
                                        sb.AppendLine("<div class=\"col-sm-" + fieldInlineSize + "\">");
                                    }
                                    else
                                    {
                                        sb.AppendLine("<div class=\"col-sm-12\">");
                                    }
                                    if (gField.isCustomSource)
                                    {
                                        // Custom-source radio lists are written empty, with the
                                        // field name as a class and the chosen autopostback
                                        // attributes. They get no reason TextBox.
                                        sb.AppendLine("<asp:RadioButtonList ID=\"" + gField.surfaceFieldName + "\" runat=\"server\" CssClass=\"rbl " + gField.surfaceFieldName + "\"  " + autoPostbackPath + " >");
                                        sb.AppendLine("</asp:RadioButtonList>");
                                    }
                                    else
                                    {
                                        ArrayList radioButtonListLookups = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceLookup), "categoryId", gField.lookupCategory.ToString(), "sequence", "pal_", false);
                                        if (gField.alternateView)
                                        {
                                            //get longest string
                                            int longestStringLength = 0;
                                            foreach (oSurfaceLookup rLookup in radioButtonListLookups)
                                            {
                                                if (rLookup.display.Length > longestStringLength) longestStringLength = rLookup.display.Length;
                                            }

                                            string fieldSizing = "col-md-4";// default

                                            // These tests are chained, so exactly one applies. A
                                            // longest text of 2 gives col-md-2, 5 gives col-md-3,
                                            // 7 gives col-md-4, 12 gives col-md-6, and 15 or more
                                            // gives col-md-8.
                                            if (longestStringLength < 3)
                                                fieldSizing = "col-md-2";
                                            else if (longestStringLength < 6)
                                                fieldSizing = "col-md-3";
                                            else if (longestStringLength < 10)
                                                fieldSizing = "col-md-4";
                                            else if (longestStringLength < 15)
                                                fieldSizing = "col-md-6";
                                            else
                                                fieldSizing = "col-md-8";

                                            // Without autopostback the list carries
                                            // data-toggle="buttons", so Bootstrap handles the
                                            // button-style selection in the browser. With
                                            // autopostback that attribute is dropped, and each
                                            // item gets the extra alternateView class instead.
                                            if (autoPostbackPath.Trim() == string.Empty)
                                            {
                                                sb.AppendLine("<asp:RadioButtonList ID=\"" + gField.surfaceFieldName + "\" runat=\"server\" RepeatLayout=\"Flow\" RepeatDirection=\"Horizontal\" CssClass=\"btn-toolbar radio-group\" data-toggle=\"buttons\" " + autoPostbackPath + " >");
                                                foreach (oSurfaceLookup rLookup in radioButtonListLookups)
                                                {
                                                    sb.AppendLine("<asp:ListItem class=\"btn btn-default " + fieldSizing + " radio-group-item\"  Value=\"" + rLookup.recId + "\" Text=\"" + utils.PadString(rLookup.display, longestStringLength) + "\" />");
                                                }
                                            }
                                            else
                                            {
                                                sb.AppendLine("<asp:RadioButtonList ID=\"" + gField.surfaceFieldName + "\" runat=\"server\" RepeatLayout=\"Flow\" RepeatDirection=\"Horizontal\" CssClass=\"btn-toolbar radio-group\"  " + autoPostbackPath + " >");
                                                foreach (oSurfaceLookup rLookup in radioButtonListLookups)
                                                {
                                                    sb.AppendLine("<asp:ListItem class=\"btn btn-default " + fieldSizing + " radio-group-item alternateView\"  Value=\"" + rLookup.recId + "\" Text=\"" + utils.PadString(rLookup.display, longestStringLength) + "\" />");
                                                }
                                            }
                                            sb.AppendLine("</asp:RadioButtonList>");
                                        }
                                        else
                                        {
                                            // Default radio lists use the same two-pass approach
                                            // as picklists. Items are collected first while the
                                            // ids of options with wantsReason are gathered, for
                                            // example " 3 9". Those ids become classes on the list
                                            // next to the field name, and if any exist, onclick
                                            // calls RadioButtonListEnableReason with the field
                                            // name.
                                            StringBuilder sbRAdioButtonList = new StringBuilder();
                                            string picklistAutoPostbackPath = string.Empty;
                                            foreach (oSurfaceLookup rLookup in radioButtonListLookups)
                                            {
                                                sbRAdioButtonList.AppendLine("<asp:ListItem Value=\"" + rLookup.recId + "\" >" + HttpUtility.HtmlEncode(rLookup.display) + "</asp:ListItem>");
                                                if (rLookup.wantsReason)
                                                {
                                                    picklistAutoPostbackPath += " " + rLookup.recId;
                                                }
                                            }
                                            string radioButtonListReasonFunction = "";
                                            if (picklistAutoPostbackPath != string.Empty)
                                                radioButtonListReasonFunction = " onclick=\"RadioButtonListEnableReason('" + gField.surfaceFieldName + "');\" ";
                                            sb.AppendLine("<asp:RadioButtonList ID=\"" + gField.surfaceFieldName + "\" runat=\"server\" CssClass=\"rbl " + gField.surfaceFieldName + picklistAutoPostbackPath + "\" " + autoPostbackPath + " " + radioButtonListReasonFunction + " >");
                                            sb.AppendLine(sbRAdioButtonList.ToString());
                                            sb.AppendLine("</asp:RadioButtonList>");
                                        }
                                        // Every non-custom radio list, the alternate view
                                        // included, is followed by a disabled, invisible reason
                                        // TextBox (reason plus name). This happens whether or not
                                        // any option wants a reason.
                                        sb.AppendLine("<asp:TextBox ID=\"reason" + gField.surfaceFieldName + "\" CssClass=\"form-control reason" + gField.surfaceFieldName + "\" runat=\"server\" Enabled=\"false\" visible=\"false\" Placeholder=\"Specify\"></asp:TextBox>");
                                    }
                                    break;
                                // Visible buttons show controlText as their caption and post to
                                // surfaceButton_Click. With the label visible they keep an empty
                                // label column, so the button lines up with labelled inputs.
                                case FieldType.Button:
                                    sb.AppendLine(toggleViewStart);
                                    sb.AppendLine("<div class=\"col-sm-" + fieldSize + " srt-item " + hasBorder + "\" id=\"srt" + gField.surfaceFieldName + "\" runat=\"server\">");
                                    sb.AppendLine("<div class=\"form-group\">");
                                    if (!gField.isLabelHidden)
                                    {
                                        sb.AppendLine("<label for=\"" + gField.surfaceFieldName + "\" class=\"col-md-" + labelSize + " control-label\"></label>");
                                        sb.AppendLine("<div class=\"col-md-" + fieldInlineSize + " btn-group\">");
                                    }
                                    else
                                    {
                                        sb.AppendLine("<div class=\"col-md-12 btn-group\">");
                                    }

                                    sb.AppendLine("<asp:Button ID=\"" + gField.surfaceFieldName + "\" CssClass=\"form-control btn btn-danger\" runat=\"server\" Text=\"" + controlText + "\" OnClick=\"surfaceButton_Click\" ></asp:Button>");
                                    break;
                                case FieldType.RelationalField:
                                    sb.AppendLine(toggleViewStart);
                                    sb.AppendLine("<div class=\"col-sm-" + fieldSize + " srt-item " + hasBorder + "\" id=\"srt" + gField.surfaceFieldName + "\" runat=\"server\">");
                                    sb.AppendLine("<div class=\"form-group\">");
                                    if (!gField.isLabelHidden)
                                    {
                                        sb.AppendLine("<label for=\"" + gField.surfaceFieldName + "\" class=\"col-sm-" + labelSize + " control-label\">" + controlText + "</label>");
                                        sb.AppendLine("<div class=\"col-sm-" + fieldInlineSize + "\">");
                                    }
                                    else
                                    {
                                        sb.AppendLine("<div class=\"col-sm-12\">");
                                    }
                                    // The field whose recId equals relationalFields decides what
                                    // is rendered. If it is a Control field, its module row
                                    // (looked up by controlledValue) supplies folder, control and
                                    // object name for GetUserControl; the last row wins if several
                                    // come back, and all three stay empty if none do. Otherwise a
                                    // disabled TextBox with this field's name is written. If no
                                    // field matches, the containers stay empty.
                                    foreach (oSurfaceField gSurfaceField in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "recId", gField.relationalFields.ToString(), "", "pal_", false))
                                    {

                                        if (gSurfaceField.surfaceFieldTypeId == FieldType.Control.GetHashCode())
                                        {


                                            string cFolder = string.Empty;
                                            string cpath = string.Empty;
                                            string cfile = string.Empty;
                                            foreach (oModule mResults in xData.GetTypedByCriteriaSpecific("recId", typeof(oModule), "recId", gSurfaceField.controlledValue, "", "pal_", false))
                                            {
                                                cFolder = mResults.module;
                                                cpath = mResults.control;
                                                cfile = mResults.objectName;
                                            }
                                            sb.AppendLine(GetUserControl(_surface, cFolder, cpath, cfile, false, gField.surfaceFieldName, ""));
                                        }
                                        else
                                        {
                                            sb.AppendLine("<asp:TextBox ID=\"" + gField.surfaceFieldName + "\" CssClass=\"form-control\" Enabled=\"false\" runat=\"server\" " + autoPostback + "></asp:TextBox>");
                                        }
                                    }
                                    break;
                                case FieldType.Placeholder:
                                    sb.AppendLine(toggleViewStart);
                                    sb.AppendLine("<div class=\"col-sm-" + fieldSize + " srt-item " + hasBorder + "\" id=\"srt" + gField.surfaceFieldName + "\" runat=\"server\">");
                                    sb.AppendLine("<div class=\"form-group\">");
                                    // A Placeholder field is a server div (div plus name) styled
                                    // like a form control. It holds an empty PlaceHolder, so
                                    // controls can be added to it at run time.
                                    sb.AppendLine("<div runat=\"server\" id=\"div" + gField.surfaceFieldName + "\" class=\"col-sm-12 form-control placeholder\">");
                                    sb.AppendLine("<asp:PlaceHolder ID=\"" + gField.surfaceFieldName + "\" runat=\"server\"></asp:PlaceHolder>");
                                    break;
                                case FieldType.Attachment:
                                    sb.AppendLine(toggleViewStart);
                                    sb.AppendLine("<div class=\"col-sm-" + fieldSize + " srt-item " + hasBorder + "\" id=\"srt" + gField.surfaceFieldName + "\" runat=\"server\">");
                                    sb.AppendLine("<div class=\"form-group\">");
                                    if (!gField.isLabelHidden)
                                    {
                                        sb.AppendLine("<label for=\"" + gField.surfaceFieldName + "\" class=\"col-md-" + labelSize + " control-label\">" + controlText + "</label>");
                                        sb.AppendLine("<div class=\"col-md-" + fieldInlineSize + " btn-group\">");
                                    }
                                    else
                                    {
                                        sb.AppendLine("<div class=\"col-md-12 btn-group\">");
                                    }
                                    // Attachment buttons join the validation group only when the
                                    // field is required, so only then does clicking one validate
                                    // that group. Note buttons below always join it. The
                                    // attachment list goes in the fAttachments container written
                                    // after the field's inner columns close.
                                    string svalidationGroup = "";
                                    if (gField.required) svalidationGroup = "ValidationGroup=\"" + validationGroup + "\" ";
                                    sb.AppendLine("<asp:LinkButton ID=\"" + gField.surfaceFieldName + "\" " + svalidationGroup + "CssClass=\"glyphicon glyphicon-paperclip palette-back\" data-toggle=\"tooltip\" title=\"Add File(s)\" runat=\"server\" OnClick=\"btnfAddFile_Click\" />");
                                    break;
                                case FieldType.Note:
                                    sb.AppendLine(toggleViewStart);
                                    sb.AppendLine("<div class=\"col-sm-" + fieldSize + " srt-item " + hasBorder + "\" id=\"srt" + gField.surfaceFieldName + "\" runat=\"server\">");
                                    sb.AppendLine("<div class=\"form-group\">");
                                    if (!gField.isLabelHidden)
                                    {
                                        sb.AppendLine("<label for=\"" + gField.surfaceFieldName + "\" class=\"col-md-" + labelSize + " control-label\">" + controlText + "</label>");
                                        sb.AppendLine("<div class=\"col-md-" + fieldInlineSize + " btn-group\">");
                                    }
                                    else
                                    {
                                        sb.AppendLine("<div class=\"col-md-12 btn-group\">");
                                    }
                                    sb.AppendLine("<asp:LinkButton ID=\"" + gField.surfaceFieldName + "\" ValidationGroup=\"" + validationGroup + "\" CssClass=\"glyphicon glyphicon-briefcase palette-back\" data-toggle=\"tooltip\" title=\"Notes\" runat=\"server\" OnClick=\"btnfAddNotes_Click\" />");
                                    break;
                                case FieldType.Caption:
                                    sb.AppendLine(toggleViewStart);
                                    sb.AppendLine("<div class=\"col-sm-" + fieldSize + " srt-item " + hasBorder + "\" id=\"srt" + gField.surfaceFieldName + "\" runat=\"server\">");
                                    sb.AppendLine("<div class=\"form-group\">");
                                    if (!gField.isLabelHidden)
                                    {
                                        sb.AppendLine("<div class=\"col-sm-" + labelSize + "\"><div class=\"row\"><div class=\"col-sm-12\">");
                                        sb.AppendLine("<label for=\"" + gField.surfaceFieldName + "\" class=\"control-label\">" + controlText + "</label></div></div>");
                                        sb.AppendLine(SetActionButton(gField));
                                        sb.AppendLine("</div>");
                                        sb.AppendLine("<div class=\"col-sm-" + fieldInlineSize + "\">");
                                    }
                                    else
                                    {
                                        sb.AppendLine("<div class=\"col-sm-12\">");
                                    }
                                    // Caption is the multiline form of Text: it has the same label
                                    // and action-button layout and attributes, plus TextMode
                                    // MultiLine with four rows. MaxLength still comes from
                                    // gField.length.
                                    sb.AppendLine("<asp:TextBox ID=\"" + gField.surfaceFieldName + "\" MaxLength=\"" + gField.length.ToString() + "\" CssClass=\"form-control\" runat=\"server\" " + autoPostback + " placeholder=\"" + gField.placeholder + "\" " + capitalizeInput + " TextMode=\"MultiLine\"  Rows=\"4\"></asp:TextBox>");
                                    break;
                                case FieldType.Debtors:
                                    sb.AppendLine(toggleViewStart);
                                    sb.AppendLine("<div class=\"col-sm-" + fieldSize + " srt-item " + hasBorder + "\" id=\"srt" + gField.surfaceFieldName + "\" runat=\"server\">");
                                    sb.AppendLine("<div class=\"form-group\">");
                                    if (!gField.isLabelHidden)
                                    {
                                        sb.AppendLine("<label for=\"" + gField.surfaceFieldName + "\" class=\"col-md-" + labelSize + " control-label\">" + controlText + "</label>");
                                        sb.AppendLine("<div class=\"col-md-" + fieldInlineSize + " btn-group\">");
                                    }
                                    else
                                    {
                                        sb.AppendLine("<div class=\"col-md-12 btn-group\">");
                                    }
                                    // The Debtors link shows only an icon, with "Billing" as its
                                    // tooltip. It posts to btnDebtors_Click and carries the same
                                    // Bind("itemID") argument as the hidden variant.
                                    sb.AppendLine("<asp:LinkButton ID=\"" + gField.surfaceFieldName + "\" CssClass=\"palette-edit\" data-toggle=\"tooltip\" title=\"Billing\" runat=\"server\" OnClick=\"btnDebtors_Click\" CommandArgument='<%# Bind(\"itemID\") %>'><i class=\"fa fa-money\" aria-hidden=\"true\"></i></asp:LinkButton>");
                                    break;
                                case FieldType.Mediswitch:
                                    sb.AppendLine(toggleViewStart);
                                    sb.AppendLine("<div class=\"col-sm-" + fieldSize + " srt-item " + hasBorder + "\" id=\"srt" + gField.surfaceFieldName + "\" runat=\"server\">");
                                    sb.AppendLine("<div class=\"form-group\">");
                                    if (!gField.isLabelHidden)
                                    {
                                        sb.AppendLine("<label for=\"" + gField.surfaceFieldName + "\" class=\"col-md-" + labelSize + " control-label\"></label>");
                                        sb.AppendLine("<div class=\"col-md-" + fieldInlineSize + " btn-group\">");
                                    }
                                    else
                                    {
                                        sb.AppendLine("<div class=\"col-md-12 btn-group\">");
                                    }

                                    sb.AppendLine("<asp:Button ID=\"" + gField.surfaceFieldName + "\" CssClass=\"form-control btn btn-danger\" runat=\"server\" Text=\"" + controlText + "\" OnClick=\"btnMediswitch_Click\" ></asp:Button>");
                                    break;
                                case FieldType.FormulaField:
                                    sb.AppendLine(toggleViewStart);
                                    sb.AppendLine("<div class=\"col-sm-" + fieldSize + " srt-item " + hasBorder + "\" id=\"srt" + gField.surfaceFieldName + "\" runat=\"server\">");
                                    sb.AppendLine("<div class=\"form-group\">");
                                    if (!gField.isLabelHidden)
                                    {
                                        sb.AppendLine("<label for=\"" + gField.surfaceFieldName + "\" class=\"col-sm-" + labelSize + " control-label\">" + controlText + "</label>");
                                        sb.AppendLine("<div class=\"col-sm-" + fieldInlineSize + "\">");
                                    }
                                    else
                                    {
                                        sb.AppendLine("<div class=\"col-sm-12\">");
                                    }
                                    // Formula fields are disabled text boxes. They display a value
                                    // but are not edited here, and the text-changed autopostback
                                    // attributes are not applied to them.
                                    sb.AppendLine("<asp:TextBox ID=\"" + gField.surfaceFieldName + "\" MaxLength=\"" + gField.length.ToString() + "\" CssClass=\"form-control\" runat=\"server\" Enabled=\"false\" ></asp:TextBox>");
                                    break;
                                case FieldType.Address:
                                    sb.AppendLine(toggleViewStart);
                                    sb.AppendLine("<div class=\"col-sm-" + fieldSize + " srt-item " + hasBorder + "\" id=\"srt" + gField.surfaceFieldName + "\" runat=\"server\">");
                                    sb.AppendLine("<div class=\"form-group\">");
                                    if (!gField.isLabelHidden)
                                    {
                                        sb.AppendLine("<div class=\"col-sm-" + labelSize + "\"><div class=\"row\"><div class=\"col-sm-12\">");
                                        sb.AppendLine("<label for=\"" + gField.surfaceFieldName + "\" class=\"control-label\">" + controlText + "</label></div></div>");
                                        sb.AppendLine(SetActionButton(gField));
                                        sb.AppendLine("</div>");
                                        sb.AppendLine("<div class=\"col-sm-" + fieldInlineSize + "\"><div class=\"addressBlock\">");
                                    }
                                    else
                                    {
                                        sb.AppendLine("<div class=\"col-sm-12\"><div class=\"addressBlock\">");
                                    }
                                    sb.AppendLine("<div class=\"row\">");
                                    sb.AppendLine("<div class=\"col-sm-12\">");
                                    // An address field is six inputs whose IDs are the field name
                                    // plus a digit: 1 Street, 2 Suburb, 3 City, 4 Province\State,
                                    // 5 Country and 6 Postal Code. No control carries the bare
                                    // field name, so code that reads an address must use these
                                    // suffixes. All six share gField.length as MaxLength.
                                    sb.AppendLine("<asp:TextBox ID=\"" + gField.surfaceFieldName + "1\" MaxLength=\"" + gField.length.ToString() + "\" CssClass=\"form-control\" runat=\"server\" placeholder=\"Street\"  " + capitalizeInput + "></asp:TextBox>");
                                    sb.AppendLine("</div></div>");
                                    sb.AppendLine("<div class=\"row\">");
                                    sb.AppendLine("<div class=\"col-sm-12\">");

                                    // When the setup code returned by handler.ReturnSetup(false)
                                    // is one of the two codes tested here, the suburb becomes an
                                    // empty DropDownList with ID name plus "2dd" instead of the
                                    // TextBox name plus "2". Which control holds the suburb
                                    // therefore depends on that same setup check.
                                    if (handler.ReturnSetup(false).code == "STUD-1" || handler.ReturnSetup(false).code == "DISA-1") //address must be suburb dropdown
                                    {
                                        sb.AppendLine("<asp:DropDownList runat=\"server\" ID=\"" + gField.surfaceFieldName + "2dd\" CssClass=\"form-control\"></asp:DropDownList>");
                                    }
                                    else
                                    {
                                        sb.AppendLine("<asp:TextBox ID=\"" + gField.surfaceFieldName + "2\" MaxLength=\"" + gField.length.ToString() + "\" CssClass=\"form-control\" runat=\"server\" placeholder=\"Suburb\"  " + capitalizeInput + "></asp:TextBox>");
                                    }

                                    sb.AppendLine("</div></div>");
                                    sb.AppendLine("<div class=\"row\">");
                                    sb.AppendLine("<div class=\"col-sm-12\">");
                                    sb.AppendLine("<asp:TextBox ID=\"" + gField.surfaceFieldName + "3\" MaxLength=\"" + gField.length.ToString() + "\" CssClass=\"form-control\" runat=\"server\" placeholder=\"City\"  " + capitalizeInput + "></asp:TextBox>");
                                    sb.AppendLine("</div></div>");
                                    sb.AppendLine("<div class=\"row\">");
                                    sb.AppendLine("<div class=\"col-sm-12\">");
                                    sb.AppendLine("<asp:TextBox ID=\"" + gField.surfaceFieldName + "4\" MaxLength=\"" + gField.length.ToString() + "\" CssClass=\"form-control\" runat=\"server\" placeholder=\"Province\\State\"  " + capitalizeInput + "></asp:TextBox>");
                                    sb.AppendLine("</div></div>");
                                    // The country row carries noShow, the same class that hidden
                                    // fields use, so the Country box is in the markup but marked
                                    // like a hidden field.
                                    sb.AppendLine("<div class=\"row noShow\">");
                                    sb.AppendLine("<div class=\"col-sm-12\">");
                                    sb.AppendLine("<asp:TextBox ID=\"" + gField.surfaceFieldName + "5\" MaxLength=\"" + gField.length.ToString() + "\" CssClass=\"form-control\" runat=\"server\" placeholder=\"Country\"  " + capitalizeInput + "></asp:TextBox>");
                                    sb.AppendLine("</div></div>");
                                    sb.AppendLine("<div class=\"row\">");
                                    sb.AppendLine("<div class=\"col-sm-6\">");
                                    sb.AppendLine("<asp:TextBox ID=\"" + gField.surfaceFieldName + "6\" MaxLength=\"" + gField.length.ToString() + "\" CssClass=\"form-control\" runat=\"server\" placeholder=\"Postal Code\"  " + capitalizeInput + "></asp:TextBox>");
                                    // The third closing div ends the addressBlock that was opened
                                    // together with the inner column. This leaves the usual three
                                    // containers for the shared tail to close.
                                    sb.AppendLine("</div></div></div>");
                                    break;
                                case FieldType.CheckboxList:
                                    // There are two autopostback strings because the two layouts
                                    // use different controls. cAutoPostback hooks OnCheckedChanged
                                    // on the individual CheckBoxes of the panel layout, and
                                    // listAutoPostback hooks OnSelectedIndexChanged on the
                                    // CheckBoxList of the alternate layout. Both route to
                                    // surfaceCheckboxList_OnCheckedChanged.
                                    string cAutoPostback = gField.isAutoPostback ? " AutoPostback=\"true\" OnCheckedChanged=\"surfaceCheckboxList_OnCheckedChanged\" " : " ";
                                    sb.AppendLine(toggleViewStart);
                                    sb.AppendLine("<div class=\"col-sm-" + fieldSize + " srt-item " + hasBorder + "\" id=\"srt" + gField.surfaceFieldName + "\" runat=\"server\">");
                                    sb.AppendLine("<div class=\"form-group\">");
                                    if (!gField.isLabelHidden)
                                    {
                                        sb.AppendLine("<label for=\"" + gField.surfaceFieldName + "\" class=\"col-sm-" + labelSize + " control-label\">" + controlText + "</label>");
                                        sb.AppendLine("<div class=\"col-sm-" + fieldInlineSize + "\">");
                                    }
                                    else
                                    {
                                        sb.AppendLine("<div class=\"col-sm-12\">");
                                    }

                                    ArrayList checkboxListLookups = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceLookup), "categoryId", gField.lookupCategory.ToString(), "sequence", "pal_", false);
                                    if (gField.alternateView)
                                    {
                                        string listAutoPostback = gField.isAutoPostback ? " AutoPostback=\"true\" OnSelectedIndexChanged=\"surfaceCheckboxList_OnCheckedChanged\" " : " ";
                                        //get longest string
                                        int longestStringLength = 0;
                                        foreach (oSurfaceLookup cLookup in checkboxListLookups)
                                        {
                                            if (cLookup.display.Length > longestStringLength) longestStringLength = cLookup.display.Length;
                                        }

                                        string fieldSizing = "col-md-4";// default

                                        if (longestStringLength < 3)
                                            fieldSizing = "col-md-2";
                                        else if (longestStringLength < 6)
                                            fieldSizing = "col-md-3";
                                        else if (longestStringLength < 10)
                                            fieldSizing = "col-md-4";
                                        else if (longestStringLength < 15)
                                            fieldSizing = "col-md-6";
                                        else
                                            fieldSizing = "col-md-8";


                                        // Without autopostback the alternate list uses
                                        // data-toggle="buttons" for toggling in the browser. With
                                        // autopostback it posts back through the list-level
                                        // handler, and its items get the extra alternateView
                                        // class.
                                        if (!gField.isAutoPostback)
                                        {
                                            sb.AppendLine("<asp:CheckBoxList ID=\"" + gField.surfaceFieldName + "\" runat=\"server\"  RepeatLayout=\"flow\" RepeatDirection=\"Horizontal\" CssClass=\"btn-toolbar checkBox-group\" data-toggle=\"buttons\" >");
                                            foreach (oSurfaceLookup cLookup in checkboxListLookups)
                                            {
                                                sb.AppendLine("<asp:ListItem class=\"btn btn-default " + fieldSizing + " checkBox-group-item\"  Value=\"" + cLookup.recId + "\" Text=\"" + utils.PadString(cLookup.display, longestStringLength) + "\" />");
                                            }
                                        }
                                        else
                                        {
                                            sb.AppendLine("<asp:CheckBoxList ID=\"" + gField.surfaceFieldName + "\" runat=\"server\" " + listAutoPostback + " RepeatLayout=\"flow\" RepeatDirection=\"Horizontal\" CssClass=\"btn-toolbar checkBox-group\"  >");
                                            foreach (oSurfaceLookup cLookup in checkboxListLookups)
                                            {
                                                sb.AppendLine("<asp:ListItem class=\"btn btn-default " + fieldSizing + " checkBox-group-item alternateView \"  Value=\"" + cLookup.recId + "\" Text=\"" + utils.PadString(cLookup.display, longestStringLength) + "\" />");
                                            }
                                        }
                                        sb.AppendLine("</asp:CheckBoxList>");
                                    }
                                    else
                                    {
                                        // The panel's class list includes the field name, which is
                                        // also the CssClass of the CustomValidator written for
                                        // required checkbox lists, so both carry the same class.
                                        // Child CheckBox IDs follow name_recId and reason boxes
                                        // follow name_recIdText. Each reason box's class equals
                                        // its ID so that the jQuery selector in the onclick can
                                        // reach it.
                                        sb.AppendLine("<asp:Panel ID=\"" + gField.surfaceFieldName + "\" runat=\"server\" CssClass=\"RequiredCheckBoxList " + gField.surfaceFieldName + "\"  >");
                                        foreach (oSurfaceLookup cbLookup in checkboxListLookups)
                                        {
                                            if (cbLookup.wantsReason)
                                            {
                                                sb.AppendLine("<asp:CheckBox ID=\"" + gField.surfaceFieldName + "_" + cbLookup.recId + "\" text=\"" + cbLookup.display + "\" runat=\"server\" " + cAutoPostback + " onclick=\"$('." + gField.surfaceFieldName + "_" + cbLookup.recId + "Text').prop('disabled', (this.checked ? '' : 'disabled'))\" />"); //the onclick function disables the input based on check box
                                                sb.AppendLine("<div><asp:TextBox CssClass=\"form-control input-sm " + gField.surfaceFieldName + "_" + cbLookup.recId + "Text\" ID=\"" + gField.surfaceFieldName + "_" + cbLookup.recId + "Text\" runat=\"server\" Enabled=\"false\" placeholder=\"Specify\"></asp:TextBox></div>");  //disabled by default. the 'onclick' function should take care of enabling it
                                            }
                                            else
                                            {
                                                sb.AppendLine("<div><asp:CheckBox ID=\"" + gField.surfaceFieldName + "_" + cbLookup.recId + "\" text=\"" + cbLookup.display + "\" runat=\"server\" " + cAutoPostback + " /></div>"); //don't add the onclick function
                                            }
                                        }
                                        sb.AppendLine("</asp:Panel>");
                                    }
                                    break;

                                case FieldType.MultiPicklist:
                                    sb.AppendLine(toggleViewStart);
                                    sb.AppendLine("<div class=\"col-sm-" + fieldSize + " srt-item " + hasBorder + "\" id=\"srt" + gField.surfaceFieldName + "\" runat=\"server\">");
                                    sb.AppendLine("<div class=\"form-group\">");
                                    if (!gField.isLabelHidden)
                                    {
                                        sb.AppendLine("<label for=\"" + gField.surfaceFieldName + "\" class=\"col-sm-" + labelSize + " control-label\">" + controlText + "</label>");
                                        sb.AppendLine("<div class=\"col-sm-" + fieldInlineSize + "\">");
                                    }
                                    else
                                    {
                                        sb.AppendLine("<div class=\"col-sm-12\">");
                                    }
                                    // Multi-select lists pass "display" as the ordering argument
                                    // and HTML-encode their option text. The required check for
                                    // this type reuses CheckBoxListRequired_ClientValidate.
                                    ArrayList multiPicklistLookups = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceLookup), "categoryId", gField.lookupCategory.ToString(), "display", "pal_", false);
                                    sb.AppendLine("<asp:ListBox SelectionMode=\"Multiple\" ID=\"" + gField.surfaceFieldName + "\" CssClass=\"palette-multiselect\" runat=\"server\">");
                                    foreach (oSurfaceLookup multipicklistLookup in multiPicklistLookups)
                                    {
                                        sb.AppendLine("<asp:ListItem  Value=\"" + multipicklistLookup.recId + "\" >" + HttpUtility.HtmlEncode(multipicklistLookup.display) + "</asp:ListItem>");

                                    }
                                    sb.AppendLine("</asp:ListBox>");

                                    break;
                                case FieldType.Sales:
                                    // Sales fields produce only the three standard containers,
                                    // with nothing inside them.
                                    sb.AppendLine(toggleViewStart);
                                    sb.AppendLine("<div class=\"col-sm-" + fieldSize + " srt-item " + hasBorder + "\" id=\"srt" + gField.surfaceFieldName + "\" runat=\"server\">");
                                    sb.AppendLine("<div class=\"form-group\">");
                                    sb.AppendLine("<div class=\"col-sm-12\">");
                                    break;

                                case FieldType.Image:
                                    sb.AppendLine(toggleViewStart);
                                    sb.AppendLine("<div class=\"col-sm-" + fieldSize + " srt-item " + hasBorder + "\" id=\"srt" + gField.surfaceFieldName + "\" runat=\"server\">");
                                    sb.AppendLine("<div class=\"form-group\">");
                                    if (!gField.isLabelHidden)
                                    {
                                        sb.AppendLine("<div class=\"col-sm-" + labelSize + "\"><div class=\"row\"><div class=\"col-sm-12\">");
                                        sb.AppendLine("<label for=\"" + gField.surfaceFieldName + "\" class=\"control-label\">" + controlText + "</label></div></div>");
                                        sb.AppendLine(SetActionButton(gField));
                                        sb.AppendLine("</div>");
                                        sb.AppendLine("<div class=\"col-sm-" + fieldInlineSize + "\">");
                                    }
                                    else
                                    {
                                        sb.AppendLine("<div class=\"col-sm-12\">");
                                    }
                                    // The preview div (name plus "Div") reserves a height in
                                    // pixels from gField.length, or 300 when the length is 0; a
                                    // length of 450 gives height:450px. The uploader accepts one
                                    // jpg, png, gif or jpeg file, calls the client PendingImage
                                    // function when an upload finishes, and gets its own progress
                                    // manager with ID RPM plus the name.
                                    sb.AppendLine("<div id=\"" + gField.surfaceFieldName + "Div\" runat=\"server\" class=\"surfaceImageDiv img-responsive\"><div style=\"height:" + (gField.length == 0 ? 300 : gField.length) + "px;\"></div></div>");
                                    sb.AppendLine("<telerik:RadAsyncUpload Skin=\"Metro\" runat=\"server\" ID=\"" + gField.surfaceFieldName + "\" CssClass=\"radUploadClass\" MultipleFileSelection=\"Disabled\" OnClientFileUploaded=\"PendingImage\" MaxFileInputsCount=\"1\" AllowedFileExtensions=\".jpg,.png,.gif,.jpeg\" EnableInlineProgress=true><FileFilters><telerik:FileFilter Description=\"Images\" Extensions=\".jpg,.png,.gif,.jpeg\" /></FileFilters></telerik:RadAsyncUpload><telerik:RadProgressManager ID=\"RPM" + gField.surfaceFieldName + "\" runat=\"server\" /> ");
                                    break;
                                case FieldType.Control:
                                    sb.AppendLine(toggleViewStart);
                                    string controlFolder = string.Empty;
                                    string controlPath = string.Empty;
                                    string controlFile = string.Empty;
                                    // The module row chosen by controlledValue supplies the
                                    // folder, control path and object name. If several rows come
                                    // back, the last one wins; if none come back, all three stay
                                    // empty.
                                    foreach (oModule mResults in xData.GetTypedByCriteriaSpecific("recId", typeof(oModule), "recId", gField.controlledValue, "", "pal_", false))
                                    {
                                        controlFolder = mResults.module;
                                        controlPath = mResults.control;
                                        controlFile = mResults.objectName;
                                    }
                                    sb.AppendLine("<div class=\"col-sm-" + fieldSize + " srt-item " + hasBorder + "\" id=\"srt" + gField.surfaceFieldName + "\" runat=\"server\">");
                                    sb.AppendLine("<div class=\"form-group\">");
                                    if (!gField.isLabelHidden)
                                    {
                                        sb.AppendLine("<label for=\"" + gField.surfaceFieldName + "\" class=\"col-sm-12 control-label\">" + controlText + "</label>");
                                    }
                                    sb.AppendLine("<div class=\"col-md-12\">");
                                    // Unlike the relational-field path, which passes an empty
                                    // string, this call passes the parent group's name to
                                    // GetUserControl together with the field name.
                                    sb.AppendLine(GetUserControl(_surface, controlFolder, controlPath, controlFile, false, gField.surfaceFieldName, sf.surfaceFieldName));
                                    break;
                                case FieldType.Label:

                                    sb.AppendLine(toggleViewStart);
                                    sb.AppendLine("<div class=\"col-sm-" + fieldSize + " srt-item " + hasBorder + "\" id=\"srt" + gField.surfaceFieldName + "\" runat=\"server\">");
                                    sb.AppendLine("<div class=\"form-group\">");
                                    if (!gField.isLabelHidden)
                                    {
                                        sb.AppendLine("<div class=\"col-sm-" + labelSize + "\"><div class=\"row\"><div class=\"col-sm-12\">");
                                        // The caption is a server Label (lbl plus name plus Label)
                                        // nested inside the label element, so server code can
                                        // change the caption text, which a plain label element
                                        // would not allow.
                                        sb.AppendLine("<label for=\"" + gField.surfaceFieldName + "\" class=\"control-label\"><asp:Label ID=\"lbl" + gField.surfaceFieldName + "Label\" Text=\"" + controlText + "\" runat=\"server\"></asp:Label></label></div></div>");
                                        sb.AppendLine("</div>");
                                        sb.AppendLine("<div class=\"col-sm-" + fieldInlineSize + "\">");
                                    }
                                    else
                                    {
                                        sb.AppendLine("<div class=\"col-sm-12\">");
                                    }
                                    // The value markup depends on the field this label mirrors.
                                    // Unless relationalSurface is one of the literals date, user
                                    // or static, the field with that surfaceId and with recId
                                    // equal to relationalFields is fetched. An Image source gets
                                    // an image div, Attachment and Note sources get their list
                                    // containers, and any other type gets a value Label with ID
                                    // lbl plus name plus Value.
                                    string lFF = "";
                                    if (gField.relationalSurface.ToString() != "date" && gField.relationalSurface.ToString() != "user" && gField.relationalSurface.ToString() != "static")
                                    {
                                        foreach (oSurfaceField gSurfaceField in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,recId", gField.relationalSurface.ToString() + "," + gField.relationalFields.ToString(), "", "pal_", false))
                                        {
                                            FieldType gFieldType = (FieldType)Enum.ToObject(typeof(FieldType), gSurfaceField.surfaceFieldTypeId);
                                            switch (gFieldType)
                                            {
                                                case FieldType.Image:
                                                    lFF = "<div id=\"" + gField.surfaceFieldName + "Div\" runat=\"server\" class=\"surfaceImageDiv img-responsive\"><div style=\"height:" + (gField.length == 0 ? 300 : gField.length) + "px;\"></div></div>";
                                                    break;
                                                case FieldType.Attachment:
                                                    lFF = "<div class=\"row\"><div class=\"col-sm-10 col-sm-1-offset-1\"><div runat=\"server\" id=\"" + gField.surfaceFieldName + "LabelfAttachments\"></div></div></div>";
                                                    break;
                                                case FieldType.Note:
                                                    lFF = "<div class=\"row\"><div class=\"col-sm-10 col-sm-1-offset-1\"><div runat=\"server\" id=\"" + gField.surfaceFieldName + "LabelfNotes\"></div></div></div>";
                                                    break;
                                                default:
                                                    lFF = "<asp:Label ID=\"lbl" + gField.surfaceFieldName + "Value\" CssClass=\"form-label control-label\" runat =\"server\"></asp:Label>";
                                                    break;
                                            }
                                        }

                                    }

                                    // If nothing was found, or relationalSurface is one of the
                                    // three literals, the same value Label is used. That way a
                                    // Label field always has a value control.
                                    if (lFF == "") lFF = "<asp:Label ID=\"lbl" + gField.surfaceFieldName + "Value\" CssClass=\"form-label control-label\" runat =\"server\"></asp:Label>";

                                    sb.AppendLine(lFF);
                                    break;
                                case FieldType.ChildGridFilter:
                                    sb.AppendLine(toggleViewStart);
                                    sb.AppendLine("<div class=\"col-sm-" + fieldSize + " srt-item " + hasBorder + "\" id=\"srt" + gField.surfaceFieldName + "\" runat=\"server\">");
                                    sb.AppendLine("<div class=\"form-group\">");
                                    // Here relationalFields holds serialised filter settings
                                    // rather than a field id, and FiltrationInfo.Deserialize turns
                                    // them into a target surface id and a list of filter field
                                    // ids. The panel ID combines surfaceId and the field name. The
                                    // target surface and relationalObject are exposed as the
                                    // search-surface-id and search-field-id attributes.
                                    var filtrationInfo = FiltrationInfo.Deserialize(gField.relationalFields);
                                    sb.AppendLine("<div class=\"col-sm-12\">");
                                    sb.AppendLine("<div class=\"row\"><br/></div>");
                                    sb.AppendLine($@"<asp:Panel ID=""pnlSurfaceGrid_{gField.surfaceId}_{gField.surfaceFieldName}"" search-surface-id=""{filtrationInfo.TargetSurfaceId}"" search-field-id=""{gField.relationalObject}"" runat=""server"">");

                                    sb.AppendLine("<div class=\"childGridFilter-container\">");
                                    sb.AppendLine("<div class=\"childGridFilter-container-header\">");
                                    sb.AppendLine($@"<label class=""control-label"">{gField.surfaceFieldDisplay}</label>");
                                    sb.AppendLine("</div>");

                                    sb.AppendLine("<div class=\"childGridFilter-container-body\">");
                                    sb.AppendLine("<div>");
                                    // One labelled DropDownList is written per filter field id,
                                    // with ID dd_ plus relationalObject plus the field id;
                                    // relationalObject 55 and field 301 give dd_55_301. The lists
                                    // have no items in this markup. An id that matches no field
                                    // leaves an empty div.
                                    foreach (var eachFieldId in filtrationInfo.FilterFieldIds)
                                    {
                                        sb.AppendLine("<div>");

                                        var targetTextBoxControlIdThatHasInfoToFilterTheChildGridInformation = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "recId", eachFieldId.ToString(), "", "pal_", false).OfType<oSurfaceField>().FirstOrDefault();
                                        if (targetTextBoxControlIdThatHasInfoToFilterTheChildGridInformation != null)
                                        {
                                            sb.AppendLine($@"<div class=""childGridFilter-container-body-item-head"">{targetTextBoxControlIdThatHasInfoToFilterTheChildGridInformation.surfaceFieldDisplay}</div>");
                                            sb.AppendLine($@"<asp:DropDownList ID=""dd_{gField.relationalObject}_{eachFieldId}""  runat=""server"" CssClass=""form-control selectpicker"" data-live-search=""true""/>");
                                        }
                                        sb.AppendLine("</div>");
                                    }

                                    sb.AppendLine("</div>");
                                    sb.AppendLine("<div class=\"childGridFilter-container-body-search\">");
                                    sb.AppendLine("<div class=\"childGridFilter-container-body-item-head\">Search All Items</div>");
                                    // The free-text search box and the clear and search buttons
                                    // take their IDs from relationalObject rather than the field
                                    // name, for example txtChildGrid55_Search and btn55_Search.
                                    // The buttons post to lnkRemoveFilterChildSurfaceGrid_Click
                                    // and btnChildGridSearch_Click.
                                    sb.AppendLine($@"<asp:TextBox runat=""server"" ID=""txtChildGrid{gField.relationalObject}_Search"" CssClass=""form-control palette-enter-child"" Placeholder=""search description or variant""></asp:TextBox>");

                                    sb.AppendLine("<div class=\"childGridFilter-container-body-filter\">");
                                    sb.AppendLine($@"<asp:LinkButton ID=""lnk{gField.relationalObject}_RemoveFilterChildSurfaceGrid"" CssClass=""glyphicon glyphicon-ban-circle palette-remove panelButton childGridFilter-container-body-clearFilters"" runat=""server"" data-toggle=""tooltip"" OnClick=""lnkRemoveFilterChildSurfaceGrid_Click"" title=""Clear Filters""/> ");
                                    sb.AppendLine($@"<asp:Button ID=""btn{gField.relationalObject}_Search"" CssClass=""btn btn-default palette-target-child"" Text=""Search"" OnClick=""btnChildGridSearch_Click"" runat=""server""></asp:Button>");
                                    sb.AppendLine("</div>");

                                    sb.AppendLine("</div>");
                                    sb.AppendLine("</div>");

                                    sb.AppendLine("</asp:Panel>");
                                    sb.AppendLine("</div>");
                                    break;
                                case FieldType.BarcodeScanner:
                                    sb.AppendLine(toggleViewStart);
                                    sb.AppendLine("<div class=\"col-sm-" + fieldSize + " srt-item " + hasBorder + "\" id=\"srt" + gField.surfaceFieldName + "\" runat=\"server\">");
                                    sb.AppendLine("<div class=\"form-group\">");
                                    if (gField.isLabelHidden)
                                    {
                                        sb.AppendLine("<div class=\"col-sm-" + fieldInlineSize + " scandit-barcode-div\">");
                                        sb.AppendLine("<asp:TextBox ID=\"" + gField.surfaceFieldName + "\" MaxLength=\"" + gField.length.ToString() + "\" CssClass=\"form-control\" runat=\"server\" placeholder=\"" + gField.placeholder + "\" ></asp:TextBox>");
                                        // The scan button is a plain HTML button that opens the
                                        // modBarcodeScanner Bootstrap modal through jQuery. It
                                        // returns false, so it never submits the form.
                                        sb.AppendLine("<button type=\"button\" class=\"btn btn-default\" id=\"btn" + gField.surfaceFieldName + "\" onclick=\"$('#modBarcodeScanner').modal('show'); return false;\"><i class=\"fa fa-barcode\"></i></button>");
                                    }
                                    else
                                    {
                                        sb.AppendLine("<div class=\"col-sm-" + labelSize + "\"><div class=\"row\"><div class=\"col-sm-12\">");
                                        sb.AppendLine("<label for=\"" + gField.surfaceFieldName + "\" class=\"control-label\">" + controlText + "</label></div></div>");
                                        sb.AppendLine(SetActionButton(gField));
                                        sb.AppendLine("</div>");
                                        sb.AppendLine("<div class=\"col-sm-" + fieldInlineSize + " scandit-barcode-div\">");
                                        sb.AppendLine("<asp:TextBox ID=\"" + gField.surfaceFieldName + "\" MaxLength=\"" + gField.length.ToString() + "\" CssClass=\"form-control\" runat=\"server\" placeholder=\"" + gField.placeholder + "\" ></asp:TextBox>");
                                        sb.AppendLine("<button type=\"button\" class=\"btn btn-default\" id=\"btn" + gField.surfaceFieldName + "\" onclick=\"$('#modBarcodeScanner').modal('show'); return false;\"><i class=\"fa fa-barcode\"></i></button>");
                                    }
                                    break;

                            }
                            // Every visible field gets its own hidden designer panel (pnlInline
                            // plus name) holding a move handle and the delete and edit buttons.
                            // The buttons have no Visible attribute of their own, so showing the
                            // panel shows all three. Delete posts back only after browser
                            // confirmation.
                            sb.AppendLine("<asp:Panel ID=\"pnlInline" + gField.surfaceFieldName + "\" Visible=\"false\" runat=\"server\">");
                            sb.AppendLine("<span class=\"palette-handle glyphicon glyphicon-move palette-back\" aria-hidden=\"true\"></span>");
                            sb.AppendLine("<asp:LinkButton ID=\"lnkInDel" + gField.surfaceFieldName + "\"  runat=\"server\" OnClientClick=\"return window.confirm('Are you sure wish to remove this field?'); \" CssClass=\"pull-right\" OnClick=\"lnkRemoveField_Click\">");
                            sb.AppendLine("<span class=\"glyphicon glyphicon glyphicon-remove palette-remove\" aria-hidden=\"true\"></span>");
                            sb.AppendLine("</asp:LinkButton>");
                            sb.AppendLine("<asp:LinkButton ID=\"lnkInEd" + gField.surfaceFieldName + "\" runat=\"server\" CssClass=\"pull-right\" OnClick=\"lnkEditField_Click\">");
                            sb.AppendLine("<span class=\"glyphicon glyphicon-pencil palette-edit\" aria-hidden=\"true\"></span>");
                            sb.AppendLine("</asp:LinkButton>");
                            sb.AppendLine("</asp:Panel>");
                            // Required checks are skipped entirely when the surface sets
                            // isDisableRequired. Each validator has ID req plus name, belongs to
                            // the group's validation group and uses Display=None, so its message
                            // appears only in a validation summary.
                            if (gField.required && !_surface.isDisableRequired)
                            {
                                if (gField.surfaceFieldTypeId == FieldType.Picklist.GetHashCode())
                                {
                                    // InitialValue 0 makes the pre-selected "select.." entry count
                                    // as empty.
                                    sb.AppendLine("<asp:RequiredFieldValidator ID=\"req" + gField.surfaceFieldName + "\" InitialValue=\"0\"  runat=\"server\" SetFocusOnError=\"true\"");
                                    sb.AppendLine(" ControlToValidate=\"" + gField.surfaceFieldName + "\" ValidationGroup=\"" + validationGroup + "\" Display=\"None\"");
                                    sb.AppendLine(" ErrorMessage=\"Missing: " + controlText + "\" ></asp:RequiredFieldValidator>");
                                }
                                else if (gField.surfaceFieldTypeId == FieldType.RadioButtonList.GetHashCode())
                                {
                                    // RadioButtonList can be validated directly: with no item
                                    // selected its value is empty, which fails the required check.
                                    sb.AppendLine("<asp:RequiredFieldValidator ID=\"req" + gField.surfaceFieldName + "\" runat=\"server\" SetFocusOnError=\"true\"");
                                    sb.AppendLine(" ControlToValidate=\"" + gField.surfaceFieldName + "\" ValidationGroup=\"" + validationGroup + "\" Display=\"None\"");
                                    sb.AppendLine(" ErrorMessage=\"Missing: " + controlText + "\" ></asp:RequiredFieldValidator>");
                                }
                                else if (gField.surfaceFieldTypeId == FieldType.Checkbox.GetHashCode())
                                {
                                    // CheckBox controls cannot be the ControlToValidate of a
                                    // RequiredFieldValidator. Checkboxes, checkbox lists and
                                    // multi-select lists therefore use CustomValidators with no
                                    // ControlToValidate and a client validation function.
                                    // EnableClientScript is on, and no server-side handler is
                                    // attached here.
                                    sb.AppendLine("<asp:CustomValidator runat=\"server\" ID=\"req" + gField.surfaceFieldName + "\" EnableClientScript=\"true\" ValidationGroup=\"" + validationGroup + "\" ClientValidationFunction=\"CheckBoxRequired_ClientValidate\" ErrorMessage=\"Missing: " + controlText + "\" Display=\"None\"></asp:CustomValidator>");
                                }
                                else if (gField.surfaceFieldTypeId == FieldType.CheckboxList.GetHashCode())
                                {
                                    sb.AppendLine("<asp:CustomValidator runat=\"server\" ID=\"req" + gField.surfaceFieldName + "\" CssClass=\"" + gField.surfaceFieldName + "\" EnableClientScript=\"true\" ValidationGroup=\"" + validationGroup + "\" ClientValidationFunction=\"CheckBoxListRequired_ClientValidate\" ErrorMessage=\"Missing: " + controlText + "\" Display=\"None\"></asp:CustomValidator>");
                                }
                                else if (gField.surfaceFieldTypeId == FieldType.MultiPicklist.GetHashCode())
                                {
                                    sb.AppendLine("<asp:CustomValidator runat=\"server\" ID=\"req" + gField.surfaceFieldName + "\" EnableClientScript=\"true\" ValidationGroup=\"" + validationGroup + "\" ClientValidationFunction=\"CheckBoxListRequired_ClientValidate\" ErrorMessage=\"Missing: " + controlText + "\" Display=\"None\"></asp:CustomValidator>");

                                }
                                else if (gField.surfaceFieldTypeId == FieldType.Address.GetHashCode())
                                {
                                    sb.AppendLine("<asp:RequiredFieldValidator ID=\"req" + gField.surfaceFieldName + "\"  runat=\"server\" SetFocusOnError=\"true\"");
                                    // Address validation checks only the Street box (name plus 1),
                                    // so an address counts as present once Street has a value.
                                    sb.AppendLine(" ControlToValidate=\"" + gField.surfaceFieldName + "1\" ValidationGroup=\"" + validationGroup + "\" Display=\"None\"");
                                    sb.AppendLine(" ErrorMessage=\"Missing: " + controlText + "\" ></asp:RequiredFieldValidator>");

                                }
                                else
                                {

                                    // All other types validate the control whose ID is the bare
                                    // field name.
                                    sb.AppendLine("<asp:RequiredFieldValidator ID=\"req" + gField.surfaceFieldName + "\"  runat=\"server\" SetFocusOnError=\"true\"");
                                    sb.AppendLine(" ControlToValidate=\"" + gField.surfaceFieldName + "\" ValidationGroup=\"" + validationGroup + "\" Display=\"None\"");
                                    sb.AppendLine(" ErrorMessage=\"Missing: " + controlText + "\" ></asp:RequiredFieldValidator>");
                                }
                            }
                            // Pattern validation applies only to Text fields with a non-zero
                            // validationType, and ValidationType selects the expression.
                            if (gField.validationType != 0 && gField.surfaceFieldTypeId == FieldType.Text.GetHashCode())
                            {
                                string regularExpString = string.Empty;
                                ValidationType vType = (ValidationType)Enum.ToObject(typeof(ValidationType), gField.validationType);
                                switch (vType)
                                {
                                    case ValidationType.Email:
                                        // RegularExpressionValidator requires the whole value to
                                        // match, so these patterns check the full value even where
                                        // they have no ^ and $ anchors.
                                        regularExpString = @"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*";
                                        break;
                                    case ValidationType.IdNumber:
                                        // Expects a six-digit year-month-day date (YYMMDD) with
                                        // month-length checks and 0229 only for leap two-digit
                                        // years. That is followed either by seven more digits or
                                        // by groups of 4 and 3 digits, each preceded by a space or
                                        // a hyphen.
                                        regularExpString = @"(((\d{2}((0[13578]|1[02])(0[1-9]|[12]\d|3[01])|(0[13456789]|1[012])(0[1-9]|[12]\d|30)|02(0[1-9]|1\d|2[0-8])))|([02468][048]|[13579][26])0229))(( |-)(\d{4})( |-)(\d{3})|(\d{7}))";//sa id
                                        break;
                                    case ValidationType.ContactNumber:
                                        // Accepts a leading 0, 27 or +27, then groups of 2, 3 and
                                        // 4 digits with optional hyphens between them. 0821234567,
                                        // 082-123-4567 and +27821234567 all match; a space
                                        // anywhere does not.
                                        regularExpString = @"^((?:\+27|27)|0)(\d{2})-?(\d{3})-?(\d{4})$";//sa contact number
                                        break;

                                }
                                // The pattern validator's ID is regEx plus the name, distinct from
                                // the req prefix, so a required Text field with a validation type
                                // carries both validators side by side.
                                sb.AppendLine("<asp:RegularExpressionValidator ID=\"regEx" + gField.surfaceFieldName + "\"  runat=\"server\" SetFocusOnError=\"true\"");
                                sb.AppendLine(" ControlToValidate=\"" + gField.surfaceFieldName + "\" ValidationGroup=\"" + validationGroup + "\" Display=\"None\"");
                                sb.AppendLine(" ErrorMessage=\"Invalid: " + controlText + "\" ValidationExpression=\"" + regularExpString + "\"></asp:RegularExpressionValidator>");
                            }


                            // These two closing divs end the inner control column and the
                            // form-group opened by the case.
                            sb.AppendLine("</div>");
                            sb.AppendLine("</div>");
                            // Attachment and Note fields get a server container (name plus
                            // fAttachments or fNotes) placed inside the field's srt column, after
                            // its form-group.
                            if (gField.surfaceFieldTypeId == FieldType.Attachment.GetHashCode())
                            {
                                sb.AppendLine("<div class=\"row\"><div class=\"col-sm-10 col-sm-1-offset-1\"><div runat=\"server\" id=\"" + gField.surfaceFieldName + "fAttachments\"></div></div></div>");
                            }
                            else if (gField.surfaceFieldTypeId == FieldType.Note.GetHashCode())
                            {
                                sb.AppendLine("<div class=\"row\"><div class=\"col-sm-10 col-sm-1-offset-1\"><div runat=\"server\" id=\"" + gField.surfaceFieldName + "fNotes\"></div></div></div>");
                            }

                            // Closes the srt column. toggleViewEnd then closes the ToggleView
                            // wrapper when one was opened.
                            sb.AppendLine("</div>");
                            sb.AppendLine(toggleViewEnd);
                        }
                    }
                    sb.AppendLine("</div>");  //row palette-sortable
                    sb.AppendLine("</div>");  //form horizontal
                    sb.AppendLine("</div>");  // col-md-12
                    sb.AppendLine("</div>");  //row
                    sb.AppendLine("</div>");  //panel body
                    sb.AppendLine("</div>");  //panel collapse
                    sb.AppendLine("</div>");  // panel panel success

                    // Closes the UpdatePanel template and the grp-item div opened at the start of
                    // the group. The optional sizing column is closed last, under the same
                    // condition that opened it.
                    sb.AppendLine("</ContentTemplate></asp:UpdatePanel>");
                    sb.AppendLine("</div>");
                    if (sf.surfaceFieldSize > 0 && sf.isGroupSized)
                    {
                        sb.AppendLine("</div>");
                    }
                }
                // Reached only when every group has been rendered, and the builder is converted to
                // a string once, here.
                returnValue = sb.ToString();
            }
            catch (Exception ex)
            {

                // Failures go to exception.HandleException with the "handler:" prefix, the method
                // name obtained by reflection and the session's user object. returnValue is still
                // empty at this point, so the method returns an empty string.
                exception.HandleException("handler:", MethodBase.GetCurrentMethod().Name, ex, HttpContext.Current.Session["user"], true);
            }

            return returnValue;
        }

    }
}
