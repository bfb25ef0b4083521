/*
 * Gives derived user controls a CanvasContent value kept in ViewState, so it survives postbacks;
 * it reads as null until set.
 */
using System.Web.UI;
using framework_library;

namespace framework_business
{
    public abstract class ICanvasBase : UserControl
    {
        public oCanvas CanvasContent
        {
            get
            {
                if (ViewState["canvasContent"] == null)
                    return null;
                else
                    return (oCanvas) ViewState["canvasContent"];
            }
            set { ViewState["canvasContent"] = value; }
        }
    }
}
