/*
 * Gives derived user controls two values kept in ViewState across postbacks: a composite canvas,
 * which reads null until set, and a surface item id, which reads 0 until set.
 */
using System.Web.UI;
using framework_library;

namespace framework_business
{
    public abstract class ICompositeBase : UserControl
    {
        public oComposite CompositeCanvas
        {
            get
            {
                if (ViewState["compositeCanvas"] == null)
                    return null;
                else
                    return (oComposite) ViewState["compositeCanvas"];
            }
            set { ViewState["compositeCanvas"] = value; }
        }
        /// <summary>
        /// Reads 0 when never set. The stored value is unboxed directly, so only a boxed int may
        /// sit under this key; the int setter ensures that.
        /// </summary>
        public int SurfaceAppItemId
        {
            get
            {
                if (ViewState["surfaceAppItemId"] == null)
                    return 0;
                else
                    return (int)ViewState["surfaceAppItemId"];
            }
            set { ViewState["surfaceAppItemId"] = value; }
        }
    }
}
