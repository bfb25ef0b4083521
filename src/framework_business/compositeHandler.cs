/*
 * Generates an ASP.NET user control (.ascx) for a composite. It reads a template file, replaces
 * three server-side comment markers with the composite's heading, a row of tab headers and a
 * matching set of tab panels, and writes the result under a destination folder. The headers and
 * panels each come from a separate query for the child canvases of the composite's canvas, ordered
 * by sequence. Each canvas name links a header's href to its panel's id. The static methods catch
 * their own exceptions, log them with the session user, and return false or an empty string
 * instead of throwing.
 */
using System;
using System.Collections;
using System.Web;
using System.Text;
using System.Reflection;
using System.Xml.Serialization;
using framework_library;


namespace framework_business
{
    public class compositeHandler
    {

        public compositeHandler()
        {
        }
        /// <summary>
        /// Both paths are application-relative and resolved with Server.MapPath, so a live
        /// HttpContext is required. The output file is destinationPath + composite.name + ".ascx";
        /// for example "~/controls/" and "orders" give "~/controls/orders.ascx". Returns what the
        /// file write reports, or false if any step throws.
        /// </summary>
        public static bool BuildCompositeTemplate(oComposite composite, string sourceTemplateControl, string destinationPath, bool reCreate = false)
        {
            bool ret = false; ;

            try
            {
                utils.validateFolder(System.Web.HttpContext.Current.Server.MapPath(destinationPath));

                string content = utils.ConvertHTMLFiletoString(System.Web.HttpContext.Current.Server.MapPath(sourceTemplateControl));
                // The markers are ASP.NET server comments, so any marker the template lacks is
                // simply skipped, and any left in the output renders nothing. Replace substitutes
                // every occurrence.
                content = content.Replace("<%--{Heading}--%>", composite.composite);
                content = content.Replace("<%--{TabList}--%>", BuildCompositeTabList(composite));
                // The headers and panels are built by two separate queries. The nth header matches
                // the nth panel only while both calls see the same canvases in the same order.
                content = content.Replace("<%--{TabContent}--%>", BuildCompositeTabContent(composite, false));
                ret = utils.ConvertStringtoHTMLFile(content, System.Web.HttpContext.Current.Server.MapPath(destinationPath + composite.name + ".ascx"));


            }
            catch (Exception err)
            {
                exception.HandleException("handler:", MethodBase.GetCurrentMethod().Name, err, System.Web.HttpContext.Current.Session["user"]);
            }

            return ret;
        }
        /// <summary>
        /// Emits one list item per child canvas of composite.canvasId, in sequence order. Only the
        /// first item gets class active, so that tab is selected on load. Its href "#name" points
        /// at the pane id written by BuildCompositeTabContent. No canvases, or an error, gives an
        /// empty string.
        /// </summary>
        static string BuildCompositeTabList(oComposite composite)
        {
            string ret = string.Empty;
            StringBuilder sb = new StringBuilder();
            try
            {
                ArrayList _listing = xData.GetTypedByCriteriaSpecific("recId", typeof(oCanvas), "parentId", composite.canvasId.ToString(), "sequence");

                bool first = true;
                foreach (oCanvas item in _listing)
                {
                    // The tag is left open so the optional class attribute can follow. AppendLine
                    // puts line breaks between attributes, which HTML reads as whitespace.
                    sb.AppendLine("<li role=\"presentation\"");
                    if (first)
                    {
                        sb.AppendLine(" class=\"active\" ");
                        first = false;
                    }

                    sb.AppendLine("id =\"li_" + item.name + "\">");
                    sb.AppendLine("<a href=\"#" + item.name + "\" aria-controls=\"" + item.name + "\" role=\"tab\" data-toggle=\"tab\">");
                    sb.AppendLine(item.display);
                    sb.AppendLine("</a>");
                    sb.AppendLine("</li>");

                }
                ret = sb.ToString();
            }
            catch (Exception err)
            {
                exception.HandleException("handler:", MethodBase.GetCurrentMethod().Name, err, System.Web.HttpContext.Current.Session["user"]);
            }

            return ret;
        }
        /// <summary>
        /// Builds one tab pane per child canvas, in the same order as the tab list. Only the first
        /// pane gets "in active", so it shows on load. Each pane holds a collapsible panel whose
        /// body contains an asp:PlaceHolder with ID "plc" + canvas name, giving the generated
        /// control one placeholder per canvas. Canvas names go straight into HTML ids and server
        /// control IDs, so they must be valid as both.
        /// </summary>
        static string BuildCompositeTabContent(oComposite composite, bool v)
        {
            string ret = string.Empty;
            StringBuilder sb = new StringBuilder();

            try
            {
                ArrayList _listing = xData.GetTypedByCriteriaSpecific("recId", typeof(oCanvas), "parentId", composite.canvasId.ToString(), "sequence");

                bool first = true;
                foreach (oCanvas item in _listing)
                {
                    if (first)
                    {
                        sb.AppendLine("<div role=\"tabpanel\" class=\"tab-pane fade in active\" ");
                        first = false;
                    }
                    else
                        sb.AppendLine("<div role=\"tabpanel\" class=\"tab-pane fade in\" ");
                    sb.AppendLine("id =\"" + item.name + "\">");
                    sb.AppendLine("<div class=\"panel panel-success\" id=\"th" + item.name + "\">");
                    sb.AppendLine("<div class=\"panel-heading\">");
                    sb.AppendLine(item.display);
                    // The toggle targets "#tabBody" + name, the collapse div written below. Its
                    // glyph icon lets the user fold the panel body.
                    sb.AppendLine("<a role=\"button\" data-toggle=\"collapse\" class=\"pull-right\" data-parent=\"#accordion\" href=\"#tabBody" + item.name + "\" aria-expanded=\"true\" aria-controls=\"tabBody" + item.name + "\">");
                    sb.AppendLine("<span class=\"glyphicon glyphicon-resize-vertical\" aria-hidden=\"true\">");
                    sb.AppendLine("</span>");
                    sb.AppendLine(" </a>");
                    sb.AppendLine("</div>");

                    // "collapse in" makes each panel body start expanded.
                    sb.AppendLine("<div id=\"tabBody" + item.name + "\" class=\"panel-collapse collapse in\" role=\"tabpanel\" aria-labelledby=\"headingOne\">");

                    sb.AppendLine("<div class=\"panel-body\">");

                    sb.AppendLine("<div class=\"row\">");
                    sb.AppendLine("<div class=\"col-md-12\">");

                    sb.AppendLine("<asp:PlaceHolder runat=\"server\" ID=\"plc" + item.name + "\" />");

                    // Six closing tags unwind the nesting innermost first: column, row, panel
                    // body, collapse body, panel, then tab pane.
                    sb.AppendLine("</div>");
                    sb.AppendLine("</div>");

                    sb.AppendLine("</div>");
                    sb.AppendLine("</div>");

                    sb.AppendLine("</div>");
                    sb.AppendLine("</div>");
                }

                ret = sb.ToString();
            }
            catch (Exception err)
            {
                exception.HandleException("handler:", MethodBase.GetCurrentMethod().Name, err, System.Web.HttpContext.Current.Session["user"]);
            }

            return ret;
        }


    }
}
