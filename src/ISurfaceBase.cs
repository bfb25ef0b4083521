/*
 * Base for user controls that keep the current surface app, one of its items, the active tab panel
 * and a grid edit type id in the control's ViewState, so these values travel with the page across
 * postbacks instead of living in fields that reset on each request. Each getter returns a default
 * (null, 0 or an empty string) when its key has not been set, so derived controls can read them
 * before any assignment.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Security.Cryptography;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Security.Authentication;


public abstract class ISurfaceBase : UserControl
{
    public oSurface SurfaceApp
    {
        get
        {
            if (this.ViewState["surfaceApp"] == null)
            {
                return null;
            };
            return (oSurface)this.ViewState["surfaceApp"];
        }
        set
        {
            this.ViewState["surfaceApp"] = value;
        }
    }

    public int SurfaceAppItemId
    {
        get
        {
            // Unboxing a missing entry to int would throw, so a missing key maps to 0; callers
            // cannot tell an unset id from one set to 0.
            if (this.ViewState["surfaceAppItemId"] == null)
            {
                return 0;
            };
            return (int)this.ViewState["surfaceAppItemId"];
        }
        set
        {
            this.ViewState["surfaceAppItemId"] = value;
        }
    }


    public string ActiveTabPanel
    {
        get
        {
            // The value lives under the key "surfaceTabPanel", not the property name, so any code
            // reading ViewState directly must use that key.
            if (this.ViewState["surfaceTabPanel"] == null)
            {
                return string.Empty;
            };
            return this.ViewState["surfaceTabPanel"].ToString();
        }
        set
        {
            this.ViewState["surfaceTabPanel"] = value;
        }
    }

    public oSurfaceItem SurfaceAppItem
    {
        get
        {
            if (this.ViewState["surfaceAppItem"] == null)
            {
                return null;
            };
            return (oSurfaceItem)this.ViewState["surfaceAppItem"];
        }
        set
        {
            this.ViewState["surfaceAppItem"] = value;
        }
    }

    public int SurfaceAppGridEditTypeId
    {
        get
        {
            if (this.ViewState["surfaceAppGridEditTypeId"] == null)
            {
                return 0;
            };
            return (int)this.ViewState["surfaceAppGridEditTypeId"];
        }
        set
        {
            this.ViewState["surfaceAppGridEditTypeId"] = value;
        }
    }
}
