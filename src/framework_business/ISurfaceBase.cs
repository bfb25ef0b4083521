/*
 * Defines the base for surface user controls. Derived controls must implement reloading from a
 * surface item and saving, and they inherit a set of state properties that round-trip through
 * ViewState across postbacks. Each property reads and writes its own ViewState key and reports a
 * default when the key is absent: null for objects, 0 for ids and counts, false for flags, and an
 * empty string for the tab panel. Because these values live in ViewState, anything stored here
 * must be serializable. A value has to be set before the page saves its state to be available on
 * the next postback.
 */
using System;
using System.Web.UI;
using framework_library;

namespace framework_business
{
    [Serializable]
    public abstract class ISurfaceBase : UserControl
    {
        /// <summary>
        /// Derived controls repopulate themselves from item. The three flags are passed straight to
        /// the implementation, and isPersisting defaults to false for callers that omit it.
        /// </summary>
        public abstract void ReloadControl(oSurfaceItem item, bool isView, bool isNew,bool isPersisting=false);
        /// <summary>
        /// Derived controls implement the save step. All three flags are required, and their
        /// meaning is left to each implementation.
        /// </summary>
        public abstract void SaveControl(bool finish, bool draft,Boolean closing);

        /// <summary>
        /// Holds any object without a cast, so callers must cast the result themselves. It reads
        /// null until set.
        /// </summary>
        public object Entity
        {
            get
            {
                if (ViewState["entity"] == null)
                    return null;
                else
                    return ViewState["entity"];
            }
            set { ViewState["entity"] = value; }
        }

        /// <summary>
        /// Reads null when unset; otherwise the stored value is cast back to oSurface.
        /// </summary>
        public oSurface SurfaceApp
        {
            get
            {
                if (ViewState["surfaceApp"] == null)
                    return null;
                else
                    return (oSurface)ViewState["surfaceApp"];
            }
            set { ViewState["surfaceApp"] = value; }
        }

        /// <summary>
        /// Reads 0 when unset. Like every int property here, the stored value is unboxed straight
        /// to int.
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

        /// <summary>
        /// Stored under the key surfaceTabPanel rather than a key matching the property name. A
        /// read returns the stored value's ToString, or an empty string when unset.
        /// </summary>
        public string ActiveTabPanel
        {
            get
            {
                if (ViewState["surfaceTabPanel"] == null)
                    return string.Empty;
                else
                    return ViewState["surfaceTabPanel"].ToString();
            }
            set { ViewState["surfaceTabPanel"] = value; }
        }
        public oSurfaceItem SurfaceAppItem
        {
            get
            {
                if (ViewState["surfaceAppItem"] == null)
                    return null;
                else
                    return (oSurfaceItem)ViewState["surfaceAppItem"];
            }
            set { ViewState["surfaceAppItem"] = value; }
        }
        public int SurfaceAppGridEditTypeId
        {
            get
            {
                if (ViewState["surfaceAppGridEditTypeId"] == null)
                    return 0;
                else
                    return (int)ViewState["surfaceAppGridEditTypeId"];
            }
            set { ViewState["surfaceAppGridEditTypeId"] = value; }
        }
        /// <summary>
        /// The parent ids and the child-parent ids below use four separate ViewState keys. Each
        /// reads 0 until set, and none is derived from another.
        /// </summary>
        public int ParentSurfaceId
        {
            get
            {
                if (ViewState["parentSurfaceId"] == null)
                    return 0;
                else
                    return (int)ViewState["parentSurfaceId"];
            }
            set { ViewState["parentSurfaceId"] = value; }
        }
        public int ParentSurfaceItemId
        {
            get
            {
                if (ViewState["parentSurfaceItemId"] == null)
                    return 0;
                else
                    return (int)ViewState["parentSurfaceItemId"];
            }
            set { ViewState["parentSurfaceItemId"] = value; }
        }
        public int ChildParentSurfaceId
        {
            get
            {
                if (ViewState["childparentSurfaceId"] == null)
                    return 0;
                else
                    return (int)ViewState["childparentSurfaceId"];
            }
            set { ViewState["childparentSurfaceId"] = value; }
        }
        public int ChildParentSurfaceItemId
        {
            get
            {
                if (ViewState["childparentSurfaceItemId"] == null)
                    return 0;
                else
                    return (int)ViewState["childparentSurfaceItemId"];
            }
            set { ViewState["childparentSurfaceItemId"] = value; }
        }
        /// <summary>
        /// IsChildSurface and IsSubChildSurface are independent flags. Both read false until set,
        /// and nothing here keeps them consistent with each other.
        /// </summary>
        public bool IsChildSurface
        {
            get
            {
                if (ViewState["isChildSurface"] == null)
                    return false;
                else
                    return (bool)ViewState["isChildSurface"];
            }
            set
            {
                ViewState["isChildSurface"] = value;
            }
        }

        public bool IsSubChildSurface
        {
            get
            {
                if (ViewState["isSubChildSurface"] == null)
                    return false;
                else
                    return (bool)ViewState["isSubChildSurface"];
            }
            set
            {
                ViewState["isSubChildSurface"] = value;
            }
        }
        /// <summary>
        /// Reads 0 until set. No range is enforced, so any int, including a negative one, is stored
        /// as given.
        /// </summary>
        public int RowLimit
        {
            get
            {
                if (ViewState["rowLimit"] == null)
                    return 0;
                else
                    return (int)ViewState["rowLimit"];
            }
            set
            {
                ViewState["rowLimit"] = value;
            }
        }
        /// <summary>
        /// Together with ChildIsView, ChildIsNew and ChildIsClone, this holds a second item and
        /// flag set alongside SurfaceAppItem and IsClone, each under its own key.
        /// </summary>
        public oSurfaceItem ChildAppItem
        {
            get
            {
                if (ViewState["childAppItem"] == null)
                    return null;
                else
                    return (oSurfaceItem)ViewState["childAppItem"];
            }
            set { ViewState["childAppItem"] = value; }
        }
        public bool ChildIsView
        {
            get
            {
                if (ViewState["childIsView"] == null)
                    return false;
                else
                    return (bool)ViewState["childIsView"];
            }
            set
            {
                ViewState["childIsView"] = value;
            }
        }
        public bool ChildIsNew
        {
            get
            {
                if (ViewState["childIsNew"] == null)
                    return false;
                else
                    return (bool)ViewState["childIsNew"];
            }
            set
            {
                ViewState["childIsNew"] = value;
            }
        }
        public bool ChildIsClone
        {
            get
            {
                if (ViewState["childIsClone"] == null)
                    return false;
                else
                    return (bool)ViewState["childIsClone"];
            }
            set
            {
                ViewState["childIsClone"] = value;
            }
        }
        /// <summary>
        /// Reads false until set. It is kept apart from ChildIsClone, which uses the key
        /// childIsClone.
        /// </summary>
        public bool IsClone
        {
            get
            {
                if (ViewState["isClone"] == null)
                    return false;
                else
                    return (bool)ViewState["isClone"];
            }
            set
            {
                ViewState["isClone"] = value;
            }
        }
    }
}
