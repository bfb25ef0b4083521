/*
 * Builds the ASP.NET Web Forms markup, as text, for the read-only view of a surface's field
 * groups. For each group record in GroupList it opens an UpdatePanel around a Bootstrap
 * collapsible panel. It then loads that group's active child fields from the data layer in
 * sequence order and appends one column block per field, shaped by the field's type. Control IDs
 * are built from a prefix ("lblv", "divv", "view", "btnv", "v"), the optional uid and the field
 * name, so any lookup of these controls must rebuild exactly the same strings. Grid, Control,
 * relational and Image fields call GetUserControl, BuildSurfaceGrid, BuildSurfaceAppTemplate and
 * SetActionButton from the same partial class. The method returns the joined markup, or an empty
 * string after the error is logged if anything throws.
 */
using framework_library;
using Framework.Business.Frontend;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;

namespace framework_business
{
    public partial class surfaceHandler
    {
        /// <summary>
        /// Renders every group in GroupList (each an oSurfaceField group record) for _surface and
        /// returns the markup as one string. _surface.recId is used to look up each group's child
        /// fields and, when isChild is true, as the ID prefix. isSubGroup only removes the
        /// expand/collapse icon from each group heading. The markup holds server tags such as
        /// asp:UpdatePanel and asp:Label, so it only works once parsed as a page or user control.
        /// </summary>
        private static string BuildSurfaceGroupView(ArrayList GroupList, oSurface _surface, bool isChild = false, bool isSubGroup = false)
  
        {
            // Never assigned after this line, so it only serves as the empty-string return value
            // when the catch block runs.
            string CurrentUID = String.Empty;
            // Stays empty for top-level surfaces, so their IDs are just prefix plus field name,
            // for example "lblvAddress".
            string uid = "";
            // Every branch below appends to this single builder; nothing is written anywhere else
            // until the final ToString.
            StringBuilder tabContents = new StringBuilder();

            // The whole build is one try, so one failing lookup or null value discards all groups
            // built so far, not just the current one.
            try
            {
                // For a child surface the recId becomes part of every generated ID. With recId 57
                // and field "Address" the value label becomes "lblv57Address" instead of
                // "lblvAddress", so it differs from the parent surface's control with the same
                // field name.
                if (isChild)
                    uid = _surface.recId.ToString();

                // Each item is treated as one group; its name, display text, hidden flag and
                // controlled flag shape the panel wrapper, and its recId selects the child fields.
                foreach (oSurfaceField Fields in GroupList)
                {
                    // Conditional update mode means this panel refreshes on partial postbacks only
                    // when it is triggered or updated explicitly, not on every async postback of
                    // the page.
                    tabContents.AppendLine("<asp:UpdatePanel ID=\"upv" + uid + Fields.surfaceFieldName + "\" runat=\"server\" UpdateMode=\"Conditional\" ><ContentTemplate>");
                    // Because the div is a server control, visible="False" for a hidden group
                    // removes the whole panel from the rendered output. A field's own isHidden
                    // flag works differently and only adds a CSS class.
                    tabContents.AppendLine("<div class=\"panel panel-success\" runat=\"server\" id=\"divv" + uid + Fields.surfaceFieldName + "\" visible=\"" + (!Fields.isHidden).ToString() + "\" > ");
                    // The heading toggles the body through Bootstrap's collapse plugin:
                    // data-target and aria-controls both point at the "view" + uid + name div
                    // opened just below, so the two strings must stay identical.
                    tabContents.AppendLine("<div class=\"panel-heading\" style=\"cursor: pointer;\" data-toggle=\"collapse\" aria-expanded=\"true\" aria-controls=\"view" + uid + Fields.surfaceFieldName + "\" data-target=\"#view" + uid + Fields.surfaceFieldName + "\" >");
                    // Sub-groups get no expand/collapse icon; the heading text and toggle
                    // behaviour are still emitted.
                    if (!isSubGroup)
                    {
                        // The icon matches the body's starting state set further down: controlled
                        // groups start closed and show the expand icon, others start open and show
                        // the collapse icon.
                        if (Fields.isControlled)
                            tabContents.AppendLine("<span class=\"more-less palette-group-expand\"></span>");
                        else
                            tabContents.AppendLine("<span class=\"more-less palette-group-collapse\"></span>");
                    }
                    // The group's controlText wins as heading text; surfaceFieldDisplay is used
                    // only when controlText is exactly the empty string.
                    tabContents.AppendLine(Fields.controlText != "" ? Fields.controlText : Fields.surfaceFieldDisplay);
                    tabContents.AppendLine("</div>");

                    // "collapse" alone renders the body closed, while "collapse in" in the other
                    // branch renders it open, in Bootstrap 3 style. Controlled groups also get the
                    // disableAccordianState class.
                    if (Fields.isControlled)
                        tabContents.AppendLine("<div id=\"view" + uid + Fields.surfaceFieldName + "\" class=\"panel-collapse collapse disableAccordianState\" role=\"tabpanel\" aria-labelledby=\"headingOne\">");
                    else
                        tabContents.AppendLine("<div id=\"view" + uid + Fields.surfaceFieldName + "\" class=\"panel-collapse collapse in\" role=\"tabpanel\" aria-labelledby=\"headingOne\">");

                    // The body, row and full-width column opened here stay open across the field
                    // loop and are closed after it.
                    tabContents.AppendLine("<div class=\"panel-body\">");
                    tabContents.AppendLine("<div class=\"row\">");
                    tabContents.AppendLine("<div class=\"col-md-12\">");

                    // This inner form-horizontal row is the container that every field column
                    // below is appended into.
                    tabContents.AppendLine("<div class=\"form-horizontal\">");
                    tabContents.AppendLine("<div class=\"row\">");
                    // Child fields are requested by matching the comma lists positionally:
                    // "surfaceId,isActive,parentId" against, for surface 12 and group 40, the
                    // value "12,1,40". The results are ordered by "sequence", which sets the order
                    // the fields appear in.
                    ArrayList surfacefields = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,isActive,parentId", _surface.recId.ToString() + ",1," + Fields.recId.ToString(), "sequence", "pal_", false);
                    // Only incremented below; nothing in this method reads it.
                    int fieldCounter = 0;
                

                    // These starting values are replaced for every field in the loop, so they only
                    // matter as declarations.
                    int colSize = 6; int labelSize = 4; int contentSize = 8;

                    // If the group has no active child fields, the loop is skipped and the panel
                    // is emitted with an empty body.
                    foreach (oSurfaceField surfaceField in surfacefields)
                    {
                        // A stored size of 0 means "not set" and falls back to 6, half of
                        // Bootstrap's 12-column row; a size of 4 gives a "col-sm-4" column.
                        colSize = surfaceField.surfaceFieldSize == 0 ? 6 : surfaceField.surfaceFieldSize;
                        labelSize = surfaceField.labelSize == 0 ? 4 : surfaceField.labelSize;
                        // The label and value columns split the field's inner 12 columns.
                        // labelSize 3 gives contentSize 9, and an unset labelSize 0 becomes 4,
                        // giving 8.
                        contentSize = 12 - labelSize;

                        // Tab and Group records under this group produce no markup here, so nested
                        // groups or tabs are not rendered by this pass.
                        if (surfaceField.surfaceFieldTypeId != (int)pNums.FieldType.Tab && surfaceField.surfaceFieldTypeId != (int)pNums.FieldType.Group)
                        {
                            fieldCounter++;

                            // An empty row div placed before the field makes Bootstrap start this
                            // field's column on a new line instead of floating it beside the
                            // previous one.
                            if (surfaceField.isOnNewLine)
                                tabContents.AppendLine("<div class=\"row\"></div>");

                            // Enum.ToObject does not check that the id is a defined member. An
                            // unknown id matches no case below, and since the switch has no
                            // default, that field produces no markup at all.
                            pNums.FieldType sType = (pNums.FieldType)Enum.ToObject(typeof(pNums.FieldType), surfaceField.surfaceFieldTypeId);
                            // Unlike a hidden group, a hidden field is still rendered with its
                            // server controls; the "noShow" class only hides it in the browser.
                            string isHidden = surfaceField.isHidden ? "noShow" : "";
                            // Same rule as the group heading: controlText overrides
                            // surfaceFieldDisplay unless it is the empty string. The result is
                            // written into Text attributes of the label controls below.
                            string controlText = surfaceField.controlText != "" ? surfaceField.controlText : surfaceField.surfaceFieldDisplay;

                            // Most cases share one layout: an outer column sized by colSize, a
                            // form-group, then either a label column plus a value column or one
                            // full-width value column. Cases differ mainly in the control placed
                            // in the value column.
                            switch (sType)
                            {
                                // Text fields are shown as a read-only asp:Label. Its ID "lblv" +
                                // uid + name has no suffix, while the caption label gets the
                                // "Display" suffix, so the two never collide.
                                case pNums.FieldType.Text:
                                    tabContents.AppendLine("<div class=\"col-sm-" + colSize.ToString() + " " + isHidden + "\">");
                                    tabContents.AppendLine("<div class=\"form-group\">");

                                    // When the label is hidden, the value takes the full width
                                    // (col-sm-12) instead of contentSize, so the value lines up
                                    // with the edge of the field's column.
                                    if (!surfaceField.isLabelHidden)
                                    {
                                        // The caption is a server Label inside an HTML label
                                        // element, so it can be changed server-side through its
                                        // "Display" ID.
                                        tabContents.AppendLine("<label for=\"" + uid + surfaceField.surfaceFieldName + "\" class=\"col-sm-" + labelSize.ToString() + " control-label\"><asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "Display\" CssClass=\"form-label\" runat =\"server\" Text=\"" + controlText + "\"></asp:Label></label>");
                                        tabContents.AppendLine("<div class=\"col-sm-" + contentSize.ToString() + " control-label\">");
                                    }
                                    else
                                    {
                                        tabContents.AppendLine("<div class=\"col-sm-12 control-label\">");
                                    }

                                    // This empty label is the slot for the field's value; nothing
                                    // here fills it, so its Text must be assigned once the page
                                    // has been built.
                                    tabContents.AppendLine("<asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    break;
                                // Number fields use exactly the Text layout: caption, then an
                                // empty value label.
                                case pNums.FieldType.Number:
                                    tabContents.AppendLine("<div class=\"col-sm-" + colSize.ToString() + " " + isHidden + "\">");
                                    tabContents.AppendLine("<div class=\"form-group\">");
                                    if (!surfaceField.isLabelHidden)
                                    {
                                        tabContents.AppendLine("<label for=\"" + uid + surfaceField.surfaceFieldName + "\" class=\"col-sm-" + labelSize.ToString() + " control-label\"><asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "Display\" CssClass=\"form-label\" runat =\"server\" Text=\"" + controlText + "\"></asp:Label></label>");
                                        tabContents.AppendLine("<div class=\"col-sm-" + contentSize.ToString() + " control-label\">");
                                    }
                                    else
                                    {
                                        tabContents.AppendLine("<div class=\"col-sm-12 control-label\">");
                                    }
                                    tabContents.AppendLine("<asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    break;
                                // Decimal fields use the same caption and column layout, but the
                                // value control depends on isCurrency.
                                case pNums.FieldType.Decimal:
                                    tabContents.AppendLine("<div class=\"col-sm-" + colSize.ToString() + " " + isHidden + "\">");
                                    tabContents.AppendLine("<div class=\"form-group\">");
                                    if (!surfaceField.isLabelHidden)
                                    {
                                        tabContents.AppendLine("<label for=\"" + uid + surfaceField.surfaceFieldName + "\" class=\"col-sm-" + labelSize.ToString() + " control-label\"><asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "Display\" CssClass=\"form-label\" runat =\"server\" Text=\"" + controlText + "\"></asp:Label></label>");
                                        tabContents.AppendLine("<div class=\"col-sm-" + contentSize.ToString() + " control-label\">");
                                    }
                                    else
                                    {
                                        tabContents.AppendLine("<div class=\"col-sm-12 control-label\">");
                                    }                                   
                                    // Currency decimals become a Bootstrap input group with a
                                    // symbol addon in front of the value; non-currency decimals
                                    // fall back to the plain empty label.
                                    if (surfaceField.isCurrency)
                                    {
                                        string currencySymbol = string.Empty;
                                        // The symbol is the fixed literal "R" for every currency
                                        // field; it does not depend on the record or the surface.
                                        currencySymbol = "R";

                                        // The addon span always has id "currency-addon", and the
                                        // value label below points its aria-describedby at that
                                        // same id.
                                        tabContents.AppendLine("<div class=\"input-group \" runat=\"server\">");
                                        tabContents.AppendLine("<span class=\"input-group-addon\" id=\"currency-addon\">"
                                                                                                              + currencySymbol + "</span>");

                                        // Unlike the other value labels, this one gets its Text
                                        // from a data-binding expression. It shows nothing until
                                        // DataBind runs in a container whose DataItem has a member
                                        // named like the field, and then formats it with N2, so
                                        // 1234.5 renders as "1,234.50" under a culture using comma
                                        // grouping and a dot decimal.
                                        tabContents.AppendLine("<asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "\" disabled " +
                                                " CssClass=\"form-control\"  aria-describedby=\"currency-addon\" runat=\"server\" Text='<%#string.Format(\"{0:N2}\",DataBinder.Eval(Container, \"DataItem." + surfaceField.surfaceFieldName + "\"))%>'></asp:Label>");
                                        tabContents.AppendLine("</div>");
                                    } else {
                                        tabContents.AppendLine("<asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                                    }
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    break;
                                // Picklist fields are displayed, not edited, so they reuse the
                                // Text layout with an empty value label.
                                case pNums.FieldType.Picklist:
                                    tabContents.AppendLine("<div class=\"col-sm-" + colSize.ToString() + " " + isHidden + "\">");
                                    tabContents.AppendLine("<div class=\"form-group\">");
                                    if (!surfaceField.isLabelHidden)
                                    {
                                        tabContents.AppendLine("<label for=\"" + uid + surfaceField.surfaceFieldName + "\" class=\"col-sm-" + labelSize.ToString() + " control-label\"><asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "Display\" CssClass=\"form-label\" runat =\"server\" Text=\"" + controlText + "\"></asp:Label></label>");
                                        tabContents.AppendLine("<div class=\"col-sm-" + contentSize.ToString() + " control-label\">");
                                    }
                                    else
                                    {
                                        tabContents.AppendLine("<div class=\"col-sm-12 control-label\">");
                                    }
                                    tabContents.AppendLine("<asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    break;
                                // Date fields reuse the Text layout; the value label gets no
                                // formatting here, so any date formatting depends on the text
                                // assigned to it.
                                case pNums.FieldType.Date:
                                    tabContents.AppendLine("<div class=\"col-sm-" + colSize.ToString() + " " + isHidden + "\">");
                                    tabContents.AppendLine("<div class=\"form-group\">");
                                    if (!surfaceField.isLabelHidden)
                                    {
                                        tabContents.AppendLine("<label for=\"" + uid + surfaceField.surfaceFieldName + "\" class=\"col-sm-" + labelSize.ToString() + " control-label\"><asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "Display\" CssClass=\"form-label\" runat =\"server\" Text=\"" + controlText + "\"></asp:Label></label>");
                                        tabContents.AppendLine("<div class=\"col-sm-" + contentSize.ToString() + " control-label control-label\">");
                                    }
                                    else
                                    {
                                        tabContents.AppendLine("<div class=\"col-sm-12 control-label control-label\">");
                                    }
                                    tabContents.AppendLine("<asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    break;
                                // Time fields reuse the Text layout with an empty value label.
                                case pNums.FieldType.Time:
                                    tabContents.AppendLine("<div class=\"col-sm-" + colSize.ToString() + " " + isHidden + "\">");
                                    tabContents.AppendLine("<div class=\"form-group\">");
                                    if (!surfaceField.isLabelHidden)
                                    {
                                        tabContents.AppendLine("<label for=\"" + uid + surfaceField.surfaceFieldName + "\" class=\"col-sm-" + labelSize.ToString() + " control-label\"><asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "Display\" CssClass=\"form-label\" runat =\"server\" Text=\"" + controlText + "\"></asp:Label></label>");
                                        tabContents.AppendLine("<div class=\"col-sm-" + contentSize.ToString() + " control-label\">");
                                    }
                                    else
                                    {
                                        tabContents.AppendLine("<div class=\"col-sm-12 control-label\">");
                                    }

                                    tabContents.AppendLine("<asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    break;
                                // Checkbox fields are rendered as a label too, so the value shown
                                // is whatever text is later assigned to it rather than a tick box.
                                case pNums.FieldType.Checkbox:
                                    tabContents.AppendLine("<div class=\"col-sm-" + colSize.ToString() + " " + isHidden + "\">");
                                    tabContents.AppendLine("<div class=\"form-group\">");
                                    if (!surfaceField.isLabelHidden)
                                    {
                                        tabContents.AppendLine("<label for=\"" + uid + surfaceField.surfaceFieldName + "\" class=\"col-sm-" + labelSize.ToString() + " control-label\"><asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "Display\" CssClass=\"form-label\" runat =\"server\" Text=\"" + controlText + "\"></asp:Label></label>");
                                        tabContents.AppendLine("<div class=\"col-sm-" + contentSize.ToString() + " control-label\" > ");
                                    }
                                    else
                                    {
                                        tabContents.AppendLine("<div class=\"col-sm-12 control-label\">");
                                    }
                                    tabContents.AppendLine("<asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    break;
                                // Radio button lists are shown as one value label, the same as
                                // Text.
                                case pNums.FieldType.RadioButtonList:
                                    tabContents.AppendLine("<div class=\"col-sm-" + colSize.ToString() + " " + isHidden + "\">");
                                    tabContents.AppendLine("<div class=\"form-group\">");
                                    if (!surfaceField.isLabelHidden)
                                    {
                                        tabContents.AppendLine("<label for=\"" + uid + surfaceField.surfaceFieldName + "\" class=\"col-sm-" + labelSize.ToString() + " control-label\"><asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "Display\" CssClass=\"form-label\" runat =\"server\" Text=\"" + controlText + "\"></asp:Label></label>");
                                        tabContents.AppendLine("<div class=\"col-sm-" + contentSize.ToString() + " control-label\">");
                                    }
                                    else
                                    {
                                        tabContents.AppendLine("<div class=\"col-sm-12 control-label\">");
                                    }
                                    tabContents.AppendLine("<asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    break;
                                // Relational fields show the field(s) named by relationalFields. A
                                // referenced Control field becomes an embedded user control; any
                                // other referenced field becomes a value label.
                                case pNums.FieldType.RelationalField:
                                    tabContents.AppendLine("<div class=\"col-sm-" + colSize.ToString() + " " + isHidden + "\">");
                                    tabContents.AppendLine("<div class=\"form-group\">");
                                    if (!surfaceField.isLabelHidden)
                                    {
                                        tabContents.AppendLine("<label for=\"" + uid + surfaceField.surfaceFieldName + "\" class=\"col-sm-" + labelSize.ToString() + " control-label\"><asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "Display\" CssClass=\"form-label\" runat =\"server\" Text=\"" + controlText + "\"></asp:Label></label>");
                                        tabContents.AppendLine("<div class=\"col-sm-" + contentSize.ToString() + " control-label\">");
                                    }
                                    else
                                    {
                                        tabContents.AppendLine("<div class=\"col-sm-12 control-label\">");
                                    }

                                    // relationalFields is converted to a string and matched
                                    // against recId with no ordering. If nothing matches, the
                                    // value column is left empty.
                                    ArrayList relationalfields = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "recId", surfaceField.relationalFields.ToString(), "", "pal_", false);

                                    foreach (oSurfaceField relField in relationalfields)
                                    {
                                        // Each referenced field is handled separately, so a
                                        // Control reference embeds a control while other types
                                        // each add one label with the same "lblv" ID.
                                        if (relField.surfaceFieldTypeId == (int)pNums.FieldType.Control)
                                        {

                                            string CtlModule = string.Empty;
                                            string CtlControl = string.Empty;
                                            string CtlTable = string.Empty;


                                            // controlledValue holds the module record id. If
                                            // several modules match, the loop keeps the last one's
                                            // values; if none match, all three strings stay empty
                                            // and are still passed on.
                                            ArrayList cModules = xData.GetTypedByCriteriaSpecific("recId", typeof(oModule), "recId", relField.controlledValue, "", "pal_", false);
                                            foreach (oModule cModule in cModules)
                                            {
                                                CtlModule = cModule.module;
                                                CtlControl = cModule.control;
                                                CtlTable = cModule.objectName;
                                            }
                                            // The module name, control name and object name are
                                            // handed to GetUserControl together with this
                                            // relational field's name. The group name argument is
                                            // left as "", whereas the Control case further down
                                            // passes the group's name.
                                            tabContents.AppendLine(GetUserControl(_surface, CtlModule, CtlControl, CtlTable, true, surfaceField.surfaceFieldName, ""));
                                        }
                                        else
                                            tabContents.AppendLine("<asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                                    }

                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    break;

                                // Attachment fields show a value label plus a separate row for the
                                // attachment list.
                                case pNums.FieldType.Attachment:
                                    tabContents.AppendLine("<div class=\"col-sm-" + colSize.ToString() + " " + isHidden + "\">");
                                    tabContents.AppendLine("<div class=\"form-group\">");
                                    if (!surfaceField.isLabelHidden)
                                    {
                                        tabContents.AppendLine("<label for=\"" + uid + surfaceField.surfaceFieldName + "\" class=\"col-sm-" + labelSize.ToString() + " control-label\"><asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "Display\" CssClass=\"form-label\" runat =\"server\" Text=\"" + controlText + "\"></asp:Label></label>");
                                        tabContents.AppendLine("<div class=\"col-sm-" + contentSize.ToString() + " control-label\">");
                                    }
                                    else
                                    {
                                        tabContents.AppendLine("<div class=\"col-sm-12 control-label\">");
                                    }
                                    tabContents.AppendLine("<asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    // This row sits inside the field's column but after its
                                    // form-group closes. The container ID is field name +
                                    // "vAttachments" with no "lblv" prefix and no uid, so it is
                                    // the same for parent and child surfaces.
                                    tabContents.AppendLine("<div class=\"row\"><div class=\"col-sm-10 col-sm-1-offset-1\"><div runat=\"server\" id=\"" + surfaceField.surfaceFieldName + "vAttachments\"></div></div></div>");
                                    tabContents.AppendLine("</div>");
                                    break;
                                // Captions render a multi-line textarea instead of a label. It is
                                // disabled so it can only show text, and its placeholder comes
                                // from the field.
                                case pNums.FieldType.Caption:
                                    tabContents.AppendLine("<div class=\"col-sm-" + colSize.ToString() + " " + isHidden + "\">");
                                    tabContents.AppendLine("<div class=\"form-group\">");
                                    if (!surfaceField.isLabelHidden)
                                    {
                                        tabContents.AppendLine("<label for=\"" + uid + surfaceField.surfaceFieldName + "\" class=\"col-sm-" + labelSize.ToString() + " control-label\"><asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "Display\" CssClass=\"form-label\" runat =\"server\" Text=\"" + controlText + "\"></asp:Label></label>");
                                        tabContents.AppendLine("<div class=\"col-sm-" + contentSize.ToString() + " control-label\">");
                                    }
                                    else
                                    {
                                        tabContents.AppendLine("<div class=\"col-sm-12 control-label\">");
                                    }
                                    // A runat="server" textarea becomes an HtmlTextArea control,
                                    // so its content is set through the control's value rather
                                    // than a Label's Text; it is five rows high and spans the full
                                    // column width.
                                    tabContents.AppendLine("<textarea id=\"lblv" + uid + surfaceField.surfaceFieldName + "\" CssClass=\"form-control\" disabled=\"disabled\" style=\"min-width:100%\" runat=\"server\" rows=\"5\" placeholder=\"" + surfaceField.placeholder + "\"></textarea>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    break;
                                // Note fields follow the Attachment pattern: a value label and,
                                // below it, a full-row container for the notes list.
                                case pNums.FieldType.Note:
                                    tabContents.AppendLine("<div class=\"col-sm-" + colSize.ToString() + " " + isHidden + "\">");
                                    tabContents.AppendLine("<div class=\"form-group\">");
                                    if (!surfaceField.isLabelHidden)
                                    {
                                        tabContents.AppendLine("<label for=\"" + uid + surfaceField.surfaceFieldName + "\" class=\"col-sm-" + labelSize.ToString() + " control-label\"><asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "Display\" CssClass=\"form-label\" runat =\"server\" Text=\"" + controlText + "\"></asp:Label></label>");
                                        tabContents.AppendLine("<div class=\"col-sm-" + contentSize.ToString() + " control-label\">");
                                    }
                                    else
                                    {
                                        tabContents.AppendLine("<div class=\"col-sm-12 control-label\">");
                                    }
                                    tabContents.AppendLine("<asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    // Container ID is field name + "vNotes", again without the uid
                                    // prefix.
                                    tabContents.AppendLine("<div class=\"row\"><div class=\"col-sm-10 col-sm-1-offset-1\"><div runat=\"server\" id=\"" + surfaceField.surfaceFieldName + "vNotes\"></div></div></div>");
                                    tabContents.AppendLine("</div>");
                                    break;

                                // Debtors fields ignore colSize, labelSize and isLabelHidden and
                                // always take the full row width.
                                case pNums.FieldType.Debtors:
                                    tabContents.AppendLine("<div class=\"col-sm-12 " + isHidden + "\">");
                                    tabContents.AppendLine("<div class=\"form-group\">");
                                    tabContents.AppendLine("<div class=\"col-sm-12\">");
                                    // Embeds a user control through the "uc1" tag prefix with the
                                    // fixed ID "enquiryUC". The tag prefix must be registered
                                    // wherever this markup is parsed, or parsing fails.
                                    tabContents.AppendLine("<uc1:enquiry runat=\"server\" ID=\"enquiryUC\" />");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    break;
                                // Mediswitch fields use the plain Text layout with an empty value
                                // label.
                                case pNums.FieldType.Mediswitch:
                                    tabContents.AppendLine("<div class=\"col-sm-" + colSize.ToString() + " " + isHidden + "\">");
                                    tabContents.AppendLine("<div class=\"form-group\">");
                                    if (!surfaceField.isLabelHidden)
                                    {
                                        tabContents.AppendLine("<label for=\"" + uid + surfaceField.surfaceFieldName + "\" class=\"col-sm-" + labelSize.ToString() + " control-label\"><asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "Display\" CssClass=\"form-label\" runat =\"server\" Text=\"" + controlText + "\"></asp:Label></label>");
                                        tabContents.AppendLine("<div class=\"col-sm-" + contentSize.ToString() + " control-label\">");
                                    }
                                    else
                                    {
                                        tabContents.AppendLine("<div class=\"col-sm-12 control-label\">");
                                    }
                                    tabContents.AppendLine("<asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    break;

                                // Content fields are full width with no caption. The value label
                                // has no form-label class, so whatever text is set is shown
                                // without that styling.
                                case pNums.FieldType.Content:
                                    tabContents.AppendLine("<div class=\"col-sm-12 " + isHidden + "\">");
                                    tabContents.AppendLine("<div class=\"form-group\">");
                                    tabContents.AppendLine("<div class=\"col-sm-12 control-label\">");
                                    tabContents.AppendLine("<asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "\" runat=\"server\"></asp:Label>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    break;

                                // Checkbox lists are shown read-only as a single value label in
                                // the Text layout.
                                case pNums.FieldType.CheckboxList:
                                    tabContents.AppendLine("<div class=\"col-sm-" + colSize.ToString() + "\">");
                                    tabContents.AppendLine("<div class=\"form-group\">");
                                    if (!surfaceField.isLabelHidden)
                                    {
                                        tabContents.AppendLine("<label for=\"" + uid + surfaceField.surfaceFieldName + "\" class=\"col-sm-" + labelSize.ToString() + " control-label\"><asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "Display\" CssClass=\"form-label\" runat =\"server\" Text=\"" + controlText + "\"></asp:Label></label>");
                                        tabContents.AppendLine("<div class=\"col-sm-" + contentSize.ToString() + " control-label\">");
                                    }
                                    else
                                    {
                                        tabContents.AppendLine("<div class=\"col-sm-12 control-label\">");
                                    }
                                    tabContents.AppendLine("<asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    break;

                                // Multi-select picklists also show a single label; any joining of
                                // the chosen values into one string is left to whatever sets its
                                // Text.
                                case pNums.FieldType.MultiPicklist:
                                    tabContents.AppendLine("<div class=\"col-sm-" + colSize.ToString() + " " + isHidden + "\">");
                                    tabContents.AppendLine("<div class=\"form-group\">");
                                    if (!surfaceField.isLabelHidden)
                                    {
                                        tabContents.AppendLine("<label for=\"" + uid + surfaceField.surfaceFieldName + "\" class=\"col-sm-" + labelSize.ToString() + " control-label\"><asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "Display\" CssClass=\"form-label\" runat =\"server\" Text=\"" + controlText + "\"></asp:Label></label>");
                                        tabContents.AppendLine("<div class=\"col-sm-" + contentSize.ToString() + " control-label\">");
                                    }
                                    else
                                    {
                                        tabContents.AppendLine("<div class=\"col-sm-12 control-label\">");
                                    }
                                    tabContents.AppendLine("<asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    break;

                                // Grid fields embed the grid of another surface, found by name
                                // through relationalSurface.
                                case pNums.FieldType.Grid:
                                    // The extra "srt-item" class is added only to grid columns.
                                    tabContents.AppendLine("<div class=\"col-sm-" + colSize.ToString() + " srt-item " + isHidden + "\">");
                                    tabContents.AppendLine("<div class=\"form-group\">");
                                    if (!surfaceField.isLabelHidden)
                                    {
                                        // There is no else branch here: the grid container below
                                        // always spans col-sm-12, whether or not the caption is
                                        // shown.
                                        tabContents.AppendLine("<label for=\"" + uid + surfaceField.surfaceFieldName + "\" class=\"col-sm-" + labelSize.ToString() + " control-label\"><asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "Display\" CssClass=\"form-label\" runat =\"server\" Text=\"" + controlText + "\"></asp:Label></label>");
                                    }
                                    // The server div "divv" + uid + name holds the grid, so the
                                    // grid as a whole can be shown or hidden server-side.
                                    tabContents.AppendLine("<div runat=\"server\" id=\"divv" + uid + surfaceField.surfaceFieldName + "\" class=\"col-sm-12\">");

                                    // Looks up the child surface whose name equals
                                    // relationalSurface. If none matches, the grid container is
                                    // emitted empty.
                                    ArrayList fieldSurface = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurface), "name", surfaceField.relationalSurface, "", "pal_", false);
                                    foreach (oSurface childSurface in fieldSurface)
                                    {
                                        // Server.MapPath needs the current HTTP request, so this
                                        // branch can only run during a request. The check is for a
                                        // file named after the child surface under
                                        // ~/controls/surface/.
                                        if (!File.Exists(HttpContext.Current.Server.MapPath("~/controls/surface/" + childSurface.name + ".ascx")))
                                        {
                                            // When that .ascx file is missing it is generated
                                            // first from the generic surface.ascx template, so the
                                            // grid markup added next can refer to an existing
                                            // child control.
                                            BuildSurfaceAppTemplate(childSurface, "~/controls/surface/surface.ascx", "~/controls/surface/", true);
                                        }
                                        // The grid markup is built from the child surface with
                                        // this field's name passed along, so the grid can be tied
                                        // to this field.
                                        tabContents.AppendLine(BuildSurfaceGrid(childSurface, true, true, "", surfaceField.surfaceFieldName, 0));
                                        // Only the first matching child surface is used; any
                                        // further matches are ignored.
                                        break;
                                    }
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    break;
                                // Sales fields produce no markup at all, not even an empty column.
                                case pNums.FieldType.Sales:
                                    break;
                                // Image fields place the caption and an action button together in
                                // the label column, and a fixed-height image container in the
                                // content column.
                                case pNums.FieldType.Image:
                                    tabContents.AppendLine("<div class=\"col-sm-" + colSize.ToString() + " " + isHidden + "\">");
                                    tabContents.AppendLine("<div class=\"form-group\">");
                                    if (!surfaceField.isLabelHidden)
                                    {
                                        // The label column is split into its own row so the
                                        // caption sits above the button returned by
                                        // SetActionButton.
                                        tabContents.AppendLine("<div class=\"col-sm-" + labelSize.ToString() + "\"><div class=\"row\"><div class=\"col-sm-12\">");
                                        tabContents.AppendLine("<label for=\"" + uid + surfaceField.surfaceFieldName + "\" class=\"control-label\"><asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "Display\" CssClass=\"form-label\" runat =\"server\" Text=\"" + controlText + "\"></asp:Label></label></div></div>");
                                        tabContents.AppendLine(SetActionButton(surfaceField));
                                        tabContents.AppendLine("</div>");
                                        tabContents.AppendLine("<div class=\"col-sm-" + contentSize.ToString() + "\">");
                                    }
                                    else
                                    {
                                        tabContents.AppendLine("<div class=\"col-sm-12\">");
                                    }
                                    // The inner div reserves height before an image is present:
                                    // length 0 gives 300px, length 450 gives 450px. The outer
                                    // server div "v" + uid + name + "Div" is the container the
                                    // image goes into.
                                    tabContents.AppendLine("<div id=\"v" + uid + surfaceField.surfaceFieldName + "Div\" runat=\"server\" class=\"surfaceImageDiv img-responsive\"><div style=\"height:" + (surfaceField.length == 0 ? 300 : surfaceField.length).ToString() + "px;\"></div></div>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");

                                    break;
                                // Control fields embed a user control chosen by the module record
                                // whose recId is controlledValue, using the same last-match rule
                                // as the relational case.
                                case pNums.FieldType.Control:
                                    string CModule = string.Empty;
                                    string CControl = string.Empty;
                                    string CTable = string.Empty;

                                    ArrayList ccModules = xData.GetTypedByCriteriaSpecific("recId", typeof(oModule), "recId", surfaceField.controlledValue, "", "pal_", false);
                                    foreach (oModule cModule in ccModules)
                                    {
                                        CModule = cModule.module;
                                        CControl = cModule.control;
                                        CTable = cModule.objectName;
                                    }

                                    // The caption is appended before the column div rather than
                                    // inside it, so it becomes a separate column next to the
                                    // control's column, sized by labelSize.
                                    if (!surfaceField.isLabelHidden)
                                    {
                                        tabContents.AppendLine("<label for=\"" + uid + surfaceField.surfaceFieldName + "\" class=\"col-sm-" + labelSize.ToString() + " control-label\"><asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "Display\" CssClass=\"form-label\" runat =\"server\" Text=\"" + controlText + "\"></asp:Label></label>");
                                    }

                                    // The control's column uses colSize alone, not contentSize, so
                                    // caption plus control can be wider than the field's nominal
                                    // size.
                                    tabContents.AppendLine("<div class=\"col-sm-" + colSize.ToString() + " " + isHidden + "\">");
                                    tabContents.AppendLine("<div class=\"form-group\">");
                                    tabContents.AppendLine("<div class=\"col-sm-12\">");
                                    // Unlike the relational case, the enclosing group's name is
                                    // passed as the last argument alongside this field's name.
                                    tabContents.AppendLine(GetUserControl(_surface, CModule, CControl, CTable, true, surfaceField.surfaceFieldName, Fields.surfaceFieldName));
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    break;
                                // Label fields show a value taken from a field on another surface.
                                // They always emit a caption, whatever isLabelHidden says.
                                case pNums.FieldType.Label:
                                    tabContents.AppendLine("<div class=\"col-sm-" + colSize.ToString() + " " + isHidden + "\">");
                                    tabContents.AppendLine("<div class=\"form-group\">");

                                    // Records whether one of the related-field branches wrote the
                                    // caption and value column; if none did, the fallback further
                                    // down writes them.
                                    bool isProcessed = false;

                                    // The keywords "date", "user" and "static" skip the
                                    // related-field lookup and go straight to the fallback layout.
                                    if (surfaceField.relationalSurface.ToString() != "date" &&
                                                surfaceField.relationalSurface.ToString() != "user" &&
                                                surfaceField.relationalSurface.ToString() != "static")
                                    {
                                        // The related field is matched by both surfaceId
                                        // (relationalSurface) and recId (relationalFields), for
                                        // example "8,301" against "surfaceId,recId". A match on
                                        // the wrong surface therefore yields nothing and leads to
                                        // the fallback.
                                        ArrayList relatedFields = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,recId", surfaceField.relationalSurface.ToString() + "," + surfaceField.relationalFields.ToString(), "", "pal_", false);
                                        // If several related fields matched, each would append its
                                        // own caption and value column.
                                        foreach (oSurfaceField relatedField in relatedFields)
                                        {
                                            // The related field's type, not this field's, decides
                                            // how the value is shown.
                                            pNums.FieldType rfType = (pNums.FieldType)Enum.ToObject(typeof(pNums.FieldType), relatedField.surfaceFieldTypeId);

                                            switch (rfType)
                                            {
                                                // An Image-type related field gets an image
                                                // container with the same default 300px height rule
                                                // as Image fields. Its caption label has no Text, so
                                                // the caption has to be set server-side.
                                                case pNums.FieldType.Image:
                                                    // Captions in this case use "lblv" + name + "Label"
                                                    // with no uid, unlike the "Display" captions of
                                                    // other types.
                                                    tabContents.AppendLine("<label for=\"" + uid + surfaceField.surfaceFieldName + "\" class=\"col-sm-" + labelSize.ToString() + " control-label\"><asp:Label ID=\"lblv" + surfaceField.surfaceFieldName + "Label\" CssClass=\"form-label\" runat =\"server\"></asp:Label></label>");
                                                    tabContents.AppendLine("<div class=\"col-sm-" + contentSize.ToString() + " control-label\">");
                                                    tabContents.AppendLine("<div id=\"v" + uid + surfaceField.surfaceFieldName + "Div\" runat=\"server\" class=\"surfaceImageDiv img-responsive\"><div style=\"height:" + (surfaceField.length == 0 ? 300 : surfaceField.length).ToString() + "px;\"></div></div>");
                                                    isProcessed = true;
                                                    break;
                                                // Attachment and every other type fall through to
                                                // the same caption-plus-value layout; the value
                                                // label gets the "Value" suffix.
                                                case pNums.FieldType.Attachment:
                                                default:
                                                    tabContents.AppendLine("<label for=\"" + uid + surfaceField.surfaceFieldName + "\" class=\"col-sm-" + labelSize.ToString() + " control-label\"><asp:Label ID=\"lblv" + surfaceField.surfaceFieldName + "Label\" CssClass=\"form-label\" runat =\"server\" Text=\"" + controlText + "\"></asp:Label></label>");
                                                    tabContents.AppendLine("<div class=\"col-sm-" + contentSize.ToString() + " control-label\">");
                                                    tabContents.AppendLine("<asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "Value\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                                                    isProcessed = true;
                                                    break;
                                            }
                                        }
                                    }
                                    // The fallback produces the same markup as the default branch
                                    // above, so keyword and unmatched cases look the same as
                                    // text-valued related fields.
                                    if (!isProcessed)
                                    {
                                        tabContents.AppendLine("<label for=\"" + uid + surfaceField.surfaceFieldName + "\" class=\"col-sm-" + labelSize.ToString() + " control-label\"><asp:Label ID=\"lblv" + surfaceField.surfaceFieldName + "Label\" runat =\"server\" CssClass=\"form-label\" Text=\"" + controlText + "\"></asp:Label></label>");
                                        tabContents.AppendLine("<div class=\"col-sm-" + contentSize.ToString() + " control-label\">");
                                        tabContents.AppendLine("<asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "Value\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                                    }
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");

                                    break;
                                // Buttons are emitted disabled; they only work if something
                                // enables them later, and their click is routed to
                                // surfaceButton_Click.
                                case pNums.FieldType.Button:
                                    tabContents.AppendLine("<div class=\"col-sm-" + colSize.ToString() + " " + isHidden + "\">");
                                    tabContents.AppendLine("<div class=\"form-group\">");
                                    if (!surfaceField.isLabelHidden)
                                    {
                                        // The label element is empty and serves only to indent the
                                        // button by labelSize columns so it lines up with the
                                        // values of other fields.
                                        tabContents.AppendLine("<label for=\"" + uid + surfaceField.surfaceFieldName + "\" class=\"col-sm-" + labelSize.ToString() + " control-label\"></label>");
                                        tabContents.AppendLine("<div class=\"col-sm-" + contentSize.ToString() + "  btn-group\">");
                                    }
                                    else
                                    {
                                        tabContents.AppendLine("<div class=\"col-sm-12\">");
                                    }

                                    // OnClick names a handler method, so the page or control class
                                    // that parses this markup must define surfaceButton_Click, or
                                    // parsing fails.
                                    tabContents.AppendLine("<asp:Button ID=\"btnv" + uid + surfaceField.surfaceFieldName + "\" CssClass=\"form-control btn btn-danger\" runat=\"server\" Text=\"" + controlText + "\" OnClick=\"surfaceButton_Click\"  Enabled=\"false\"></asp:Button>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    break;

                                // Address fields are shown as a single value label in the Text
                                // layout, so any multi-line address formatting depends on the text
                                // assigned to it.
                                case pNums.FieldType.Address:
                                    tabContents.AppendLine("<div class=\"col-sm-" + colSize.ToString() + " " + isHidden + "\">");
                                    tabContents.AppendLine("<div class=\"form-group\">");
                                    if (!surfaceField.isLabelHidden)
                                    {
                                        tabContents.AppendLine("<label for=\"" + uid + surfaceField.surfaceFieldName + "\" class=\"col-sm-" + labelSize.ToString() + " control-label\"><asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "Display\" CssClass=\"form-label\" runat =\"server\" Text=\"" + controlText + "\"></asp:Label></label>");
                                        tabContents.AppendLine("<div class=\"col-sm-" + contentSize.ToString() + " control-label\">");
                                    }
                                    else
                                    {
                                        tabContents.AppendLine("<div class=\"col-sm-12 control-label\">");
                                    }
                                    tabContents.AppendLine("<asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    break;

                                // Placeholder fields emit an empty asp:PlaceHolder with ID "v" +
                                // name and no uid, so controls can be added into it at runtime.
                                case pNums.FieldType.Placeholder:
                                    tabContents.AppendLine("<div class=\"col-sm-" + colSize.ToString() + " " + isHidden + "\">");
                                    tabContents.AppendLine("<div class=\"form-group\">");
                                    if (!surfaceField.isLabelHidden)
                                    {
                                        tabContents.AppendLine("<label for=\"" + uid + surfaceField.surfaceFieldName + "\" class=\"col-sm-" + labelSize.ToString() + " control-label\"><asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "Display\" CssClass=\"form-label\" runat =\"server\" Text=\"" + controlText + "\"></asp:Label></label>");
                                        tabContents.AppendLine("<div class=\"col-sm-" + contentSize.ToString() + " control-label\">");
                                    }
                                    else
                                    {
                                        tabContents.AppendLine("<div class=\"col-sm-12\">");
                                    }
                                    // Parent and child surfaces with the same field name produce
                                    // the same placeholder ID because the uid is not included.
                                    tabContents.AppendLine("<asp:PlaceHolder ID=\"v" + surfaceField.surfaceFieldName + "\" runat=\"server\"></asp:PlaceHolder>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    break;

                                // Barcode scanner fields are shown only as their value label in
                                // this read-only view; no scanner control is emitted.
                                case pNums.FieldType.BarcodeScanner:
                                    tabContents.AppendLine("<div class=\"col-sm-" + colSize.ToString() + " " + isHidden + "\">");
                                    tabContents.AppendLine("<div class=\"form-group\">");
                                    if (!surfaceField.isLabelHidden)
                                    {
                                        tabContents.AppendLine("<label for=\"" + uid + surfaceField.surfaceFieldName + "\" class=\"col-sm-" + labelSize.ToString() + " control-label\"><asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "Display\" CssClass=\"form-label\" runat =\"server\" Text=\"" + controlText + "\"></asp:Label></label>");
                                        tabContents.AppendLine("<div class=\"col-sm-" + contentSize.ToString() + " control-label\">");
                                    }
                                    else
                                    {
                                        tabContents.AppendLine("<div class=\"col-sm-12 control-label\">");
                                    }
                                    tabContents.AppendLine("<asp:Label ID=\"lblv" + uid + surfaceField.surfaceFieldName + "\" CssClass=\"form-label\" runat =\"server\"></asp:Label>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    tabContents.AppendLine("</div>");
                                    break;
                            }
                        }
                    }

                    // These three closes end the form-horizontal block and its inner row, plus the
                    // full-width column, opened before the field loop.
                    tabContents.AppendLine("</div>");
                    tabContents.AppendLine("</div>");
                    tabContents.AppendLine("</div>");

                    
                    // These four closes end the body row, the panel body, the collapse div and the
                    // panel div, so each group's markup is balanced before the next group starts.
                    tabContents.AppendLine("</div>");
                    tabContents.AppendLine("</div>");
                    tabContents.AppendLine("</div>");
                    tabContents.AppendLine("</div>");
                    // Closes the UpdatePanel opened at the start of this group, ending one
                    // complete group block.
                    tabContents.AppendLine("</ContentTemplate></asp:UpdatePanel>");
                }

                // The normal return path: every group's markup joined in GroupList order.
                return tabContents.ToString();
            }
            catch (Exception Ex)
            {
                // The failure is passed on with the method's name and the session's "user" entry;
                // Session must be available, since the handler itself reads HttpContext.Current.
                exception.HandleException("handler:", MethodBase.GetCurrentMethod().Name, Ex, HttpContext.Current.Session["user"], true);
            }
            finally { }

            // Reached only after the catch block has run, and returns CurrentUID, which is still
            // the empty string, so callers get no partial markup.
            return CurrentUID;
        }
    }
}
