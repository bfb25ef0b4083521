/*
 * Builds markup text for a surface field whose action type is Button. It loads the field's action
 * records and, for each Copy action, loads the source field to label an asp:Button tag wired to
 * surfaceActionButton_Click.
 */
using framework_library;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Web;
using System.Web.SessionState;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Newtonsoft.Json;
using ISheetsService = Google.Apis.Sheets.v4.SpreadsheetsResource;
using ISheetsServices = Google.Apis.Sheets.v4.SheetsService;

namespace framework_business
{
    public partial class surfaceHandler
    {
        private static string SetActionButton(oSurfaceField ctrl)
        {
            string r = string.Empty;
            // Fields of any other action type get an empty string.
            if (ctrl.actionType == pNums.ActionType.Button.GetHashCode())
            {
                // Each matching action record adds its own row wrapper, even when it produces no
                // button.
                foreach (oSurfaceAction sAction in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceAction), "recId", ctrl.action.ToString(), "", "pal_", false, null))
                {
                    r += "<div class=\"row\"><div class=\"col-sm-12\">";
                    if (sAction.action == "Copy")
                    {
                        foreach (oSurfaceField sf in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "recId", ctrl.actionSource.ToString(), "", "pal_", false, null))
                        {
                            // Example: an empty controlText and a surfaceFieldDisplay of "Billing
                            // Address" give "Same as Billing Address"; a non-empty actionValue
                            // replaces this label.
                            string lblText = "Same as " + (sf.controlText != "" ? sf.controlText : sf.surfaceFieldDisplay);
                            if (ctrl.actionValue != "") lblText = ctrl.actionValue;
                            // The button ID is "btn" plus the field name.
                            r += "<div class=\"row\"><div class=\"col-sm-12\">" +
                                "<asp:Button ID=\"btn" + ctrl.surfaceFieldName + "\" CssClass=\"btn btn-danger\" runat=\"server\" Text=\"" + lblText + "\" OnClick=\"surfaceActionButton_Click\" >" +
                                "</asp:Button></div></div>";
                        }
                    }

                    r += "</div></div>";
                }
            }
            return r;
        }
    }
}
