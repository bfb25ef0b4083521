/*
 * Plain serializable data holders for the workbench admin area. They cover zip and trim colour
 * rows, zip, trim and fabric detail rows, and lookup rows such as banks, campaign types, intervals
 * and business types. They also hold calendar statuses, file explorer settings and file entries, a
 * Google account record, billing instructions, campaign recipients, messages and parcels, and
 * download submissions. The classes have no methods beyond property accessors, so there is no call
 * order and no shared state. Each property stores exactly what is assigned, with no validation or
 * conversion. Explicit fields start at 0, false, String.Empty or DateTime.MinValue;
 * auto-implemented properties start at 0 or null.
 */
using System;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Net.Mail;
using System.Runtime.CompilerServices;


using System.Data.SqlClient;


using System.Drawing.Imaging;

using System.Runtime.Serialization.Json;



using Newtonsoft.Json;
using BCrypt.Net;

namespace framework_library.businessLogic.workbench
{
    // -- ZIP Colours Admin

    ///  Class that represents a metadata row - serializable
    /// <summary>
    ///  Class that represents a metadata row - serializable
    /// </summary>
    [Serializable()]
    public class oAdminZipColours
    {
        // derived
        public int itemID
        {
            // One zip colour row. It carries identity numbers, user-link data, status flags, four
            // permission pairs and two colour strings. Each accessor reads or writes its backing
            // field directly, so a value set is the value read back, unchanged.
            get { return _itemID; }
            set { _itemID = value; }
        }

        /// <summary>
        /// itemID and recId are separate integers that both default to 0. No code here keeps them
        /// in step, and an unassigned 0 cannot be told apart from an assigned 0.
        /// </summary>
        public int recId
        {
            get { return _recId; }
            set { _recId = value; }
        }

        /// <summary>
        /// userType and surfaceId are plain integers with no range check, so negative or unknown
        /// values are stored as given.
        /// </summary>
        public int userType
        {
            get { return _userType; }
            set { _userType = value; }
        }

        public int surfaceId
        {
            get { return _surfaceId; }
            set { _surfaceId = value; }
        }

        /// <summary>
        /// linkUser, userLinkId and userLinkEmail are set independently. linkUser can be true while
        /// userLinkId is still 0 or userLinkEmail is empty, so readers must check each value they
        /// rely on.
        /// </summary>
        public bool linkUser
        {
            get { return _linkUser; }
            set { _linkUser = value; }
        }

        /// <summary>
        /// isActive and isComplete are independent flags that both start false. Setting one never
        /// changes the other.
        /// </summary>
        public bool isActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        public bool isComplete
        {
            get { return _isComplete; }
            set { _isComplete = value; }
        }

        public int userLinkId
        {
            get { return _userLinkId; }
            set { _userLinkId = value; }
        }

        /// <summary>
        /// showWizardStatus, isComplete and isWizardCompleted are three distinct flags, and none of
        /// them is derived from another.
        /// </summary>
        public bool showWizardStatus
        {
            get { return _showWizardStatus; }
            set { _showWizardStatus = value; }
        }

        /// <summary>
        /// Permissions come in pairs: a bool allow flag plus an int access type, for edit, view,
        /// remove and clone. The pairs are stored separately, so allowEdit can be false while
        /// editAccessType is nonzero, and the reader decides which one governs.
        /// </summary>
        public bool allowEdit
        {
            get { return _allowEdit; }
            set { _allowEdit = value; }
        }

        public int editAccessType
        {
            get { return _editAccessType; }
            set { _editAccessType = value; }
        }

        public bool allowView
        {
            get { return _allowView; }
            set { _allowView = value; }
        }

        public int viewAccessType
        {
            get { return _viewAccessType; }
            set { _viewAccessType = value; }
        }

        public bool allowRemove
        {
            get { return _allowRemove; }
            set { _allowRemove = value; }
        }

        public int removeAccessType
        {
            get { return _removeAccessType; }
            set { _removeAccessType = value; }
        }

        public bool allowClone
        {
            get { return _allowClone; }
            set { _allowClone = value; }
        }

        public int cloneAccessType
        {
            get { return _cloneAccessType; }
            set { _cloneAccessType = value; }
        }

        public bool isWizardCompleted
        {
            get { return _isWizardCompleted; }
            set { _isWizardCompleted = value; }
        }

        /// <summary>
        /// surfaceLinkItems is opaque text to this class. Any list format it carries is built and
        /// parsed elsewhere, and it starts as an empty string.
        /// </summary>
        public string surfaceLinkItems
        {
            get { return _surfaceLinkItems; }
            set { _surfaceLinkItems = value; }
        }

        #region ZipColours

        /// <summary>
        /// The colour is held as text, not as a colour type, and no format is checked. Any string
        /// is accepted, including an empty one or null.
        /// </summary>
        public string ZipColours_ZipColours_ZipColour
        {
            get { return _ZipColours_ZipColours_ZipColour; }
            set { _ZipColours_ZipColours_ZipColour = value; }
        }

        public string ZipColours_ZipColours_MasterColour
        {
            get { return _ZipColours_ZipColours_MasterColour; }
            set { _ZipColours_ZipColours_MasterColour = value; }
        }

        /// <summary>
        /// userLinkEmail sits in this region but belongs with the user-link members above. It is
        /// stored without any address validation.
        /// </summary>
        public string userLinkEmail
        {
            get { return _userLinkEmail; }
            set { _userLinkEmail = value; }
        }

        #endregion

        #region privates

        /// <summary>
        /// These initializers run when the object is constructed with new. Binary deserialization
        /// of a [Serializable] type does not run them, so a field missing from the stream is left
        /// at its type default, which is null for strings, not String.Empty.
        /// </summary>
        private int _itemID = 0;
        private int _recId = 0;
        private int _userType = 0;
        private int _surfaceId = 0;
        private bool _linkUser = false;
        private bool _isActive = false;
        private bool _isComplete = false;
        private int _userLinkId = 0;
        private bool _showWizardStatus = false;

        /// <summary>
        /// All eight permission fields start closed, with allow flags false and access types 0. A
        /// fresh instance therefore grants nothing until a caller sets values.
        /// </summary>
        private bool _allowEdit = false;
        private int _editAccessType = 0;
        private bool _allowView = false;
        private int _viewAccessType = 0;
        private bool _allowRemove = false;
        private int _removeAccessType = 0;
        private bool _allowClone = false;
        private int _cloneAccessType = 0;
        private bool _isWizardCompleted = false;
        private string _surfaceLinkItems = String.Empty;

        /// <summary>
        /// Both colour texts and the link email start empty rather than null. A freshly constructed
        /// row can have .Length read without a null check.
        /// </summary>
        private string _ZipColours_ZipColours_ZipColour = String.Empty;
        private string _ZipColours_ZipColours_MasterColour = String.Empty;
        private string _userLinkEmail = String.Empty;

        #endregion

    }



    // -- Trim Colours Admin

    ///  Class that represents a metadata row - serializable
    /// <summary>
    ///  Class that represents a metadata row - serializable
    /// </summary>
    [Serializable()]
    public class oAdminTrimColours
    {
        // derived

        public int itemID
        {
            // One trim colour row, matching oAdminZipColours member for member except for the two
            // TrimColours_ properties. The two classes share no base type or interface, so code
            // that handles both has to treat them as separate types.
            get { return _itemID; }
            set { _itemID = value; }
        }

        public int recId
        {
            get { return _recId; }
            set { _recId = value; }
        }

        public int userType
        {
            get { return _userType; }
            set { _userType = value; }
        }

        public int surfaceId
        {
            get { return _surfaceId; }
            set { _surfaceId = value; }
        }

        public bool linkUser
        {
            get { return _linkUser; }
            set { _linkUser = value; }
        }

        public bool isActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        public bool isComplete
        {
            get { return _isComplete; }
            set { _isComplete = value; }
        }

        public int userLinkId
        {
            get { return _userLinkId; }
            set { _userLinkId = value; }
        }

        public bool showWizardStatus
        {
            get { return _showWizardStatus; }
            set { _showWizardStatus = value; }
        }

        /// <summary>
        /// As in the zip colour row, each allow flag and its access type are set and read
        /// independently.
        /// </summary>
        public bool allowEdit
        {
            get { return _allowEdit; }
            set { _allowEdit = value; }
        }

        public int editAccessType
        {
            get { return _editAccessType; }
            set { _editAccessType = value; }
        }

        public bool allowView
        {
            get { return _allowView; }
            set { _allowView = value; }
        }

        public int viewAccessType
        {
            get { return _viewAccessType; }
            set { _viewAccessType = value; }
        }

        public bool allowRemove
        {
            get { return _allowRemove; }
            set { _allowRemove = value; }
        }

        public int removeAccessType
        {
            get { return _removeAccessType; }
            set { _removeAccessType = value; }
        }

        public bool allowClone
        {
            get { return _allowClone; }
            set { _allowClone = value; }
        }

        public int cloneAccessType
        {
            get { return _cloneAccessType; }
            set { _cloneAccessType = value; }
        }

        public bool isWizardCompleted
        {
            get { return _isWizardCompleted; }
            set { _isWizardCompleted = value; }
        }

        public string surfaceLinkItems
        {
            get { return _surfaceLinkItems; }
            set { _surfaceLinkItems = value; }
        }

        #region TrimColours

        /// <summary>
        /// The trim colour and master colour are free text with no format check, and both start as
        /// empty strings.
        /// </summary>
        public string TrimColours_TrimColours_TrimColour
        {
            get { return _TrimColours_TrimColours_TrimColour; }
            set { _TrimColours_TrimColours_TrimColour = value; }
        }

        public string TrimColours_TrimColours_MasterColour
        {
            get { return _TrimColours_TrimColours_MasterColour; }
            set { _TrimColours_TrimColours_MasterColour = value; }
        }

        public string userLinkEmail
        {
            get { return _userLinkEmail; }
            set { _userLinkEmail = value; }
        }

        #endregion

        #region privates

        /// <summary>
        /// These initial values apply only on construction with new. Binary deserialization leaves
        /// a missing field at its type default instead.
        /// </summary>
        private int _itemID = 0;
        private int _recId = 0;
        private int _userType = 0;
        private int _surfaceId = 0;
        private bool _linkUser = false;
        private bool _isActive = false;
        private bool _isComplete = false;
        private int _userLinkId = 0;
        private bool _showWizardStatus = false;

        private bool _allowEdit = false;
        private int _editAccessType = 0;
        private bool _allowView = false;
        private int _viewAccessType = 0;
        private bool _allowRemove = false;
        private int _removeAccessType = 0;
        private bool _allowClone = false;
        private int _cloneAccessType = 0;
        private bool _isWizardCompleted = false;
        private string _surfaceLinkItems = String.Empty;

        private string _TrimColours_TrimColours_TrimColour = String.Empty;
        private string _TrimColours_TrimColours_MasterColour = String.Empty;
        private string _userLinkEmail = String.Empty;

        #endregion

    }



    // -- zip Details Admin

    ///  Class that represents a metadata row - serializable
    /// <summary>
    ///  Class that represents a metadata row - serializable
    /// </summary>
    [Serializable()]
    public class oAdminZipDetails
    {
        /// <summary>
        /// One zip detail row. It has an isActive flag of its own plus a separate
        /// ZipDetails_ZipDetails_Active flag; both start false, and neither follows the other.
        /// </summary>
        public bool isActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        /// <summary>
        /// itemID, recId and surfaceId default to 0 and are independent of
        /// ZipDetails_ZipDetails_ZipID below.
        /// </summary>
        public int itemID
        {
            get { return _itemID; }
            set { _itemID = value; }
        }

        public int recId
        {
            get { return _recId; }
            set { _recId = value; }
        }

        public int surfaceId
        {
            get { return _surfaceId; }
            set { _surfaceId = value; }
        }

        #region ZipDetails

        public bool ZipDetails_ZipDetails_Active
        {
            get { return _ZipDetails_ZipDetails_Active; }
            set { _ZipDetails_ZipDetails_Active = value; }
        }

        /// <summary>
        /// Category, description, quality reference and type are unvalidated strings that start
        /// empty.
        /// </summary>
        public string ZipDetails_ZipDetails_Category
        {
            get { return _ZipDetails_ZipDetails_Category; }
            set { _ZipDetails_ZipDetails_Category = value; }
        }

        public string ZipDetails_ZipDetails_Description
        {
            get { return _ZipDetails_ZipDetails_Description; }
            set { _ZipDetails_ZipDetails_Description = value; }
        }

        public string ZipDetails_ZipDetails_QualityReference
        {
            get { return _ZipDetails_ZipDetails_QualityReference; }
            set { _ZipDetails_ZipDetails_QualityReference = value; }
        }

        public string ZipDetails_ZipDetails_Type
        {
            get { return _ZipDetails_ZipDetails_Type; }
            set { _ZipDetails_ZipDetails_Type = value; }
        }

        /// <summary>
        /// ZipDetails_ZipDetails_ZipID is a separate integer from itemID and recId, and no code
        /// here links them.
        /// </summary>
        public int ZipDetails_ZipDetails_ZipID
        {
            get { return _ZipDetails_ZipDetails_ZipID; }
            set { _ZipDetails_ZipDetails_ZipID = value; }
        }

        #endregion

        #region privates

        private bool _isActive = false;

        private int _itemID = 0;
        private int _recId = 0;
        private int _surfaceId = 0;

        /// <summary>
        /// Detail text fields start as String.Empty and the detail id starts at 0.
        /// </summary>
        private bool _ZipDetails_ZipDetails_Active = false;
        private string _ZipDetails_ZipDetails_Category = String.Empty;
        private string _ZipDetails_ZipDetails_Description = String.Empty;
        private string _ZipDetails_ZipDetails_QualityReference = String.Empty;
        private string _ZipDetails_ZipDetails_Type = String.Empty;
        private int _ZipDetails_ZipDetails_ZipID = 0;

        #endregion

    }



    // -- trim Details Admin

    ///  Class that represents a metadata row - serializable
    /// <summary>
    ///  Class that represents a metadata row - serializable
    /// </summary>
    [Serializable()]
    public class oAdminTrimDetails
    {
        /// <summary>
        /// One trim detail row, with the same members as the zip detail row apart from names, and
        /// TrimID declared before Type. Its two active flags are independent.
        /// </summary>
        public bool isActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        public int itemID
        {
            get { return _itemID; }
            set { _itemID = value; }
        }

        public int recId
        {
            get { return _recId; }
            set { _recId = value; }
        }

        public int surfaceId
        {
            get { return _surfaceId; }
            set { _surfaceId = value; }
        }

        #region TrimDetails

        public bool TrimDetails_TrimDetails_Active
        {
            get { return _TrimDetails_TrimDetails_Active; }
            set { _TrimDetails_TrimDetails_Active = value; }
        }

        public string TrimDetails_TrimDetails_Category
        {
            get { return _TrimDetails_TrimDetails_Category; }
            set { _TrimDetails_TrimDetails_Category = value; }
        }

        public string TrimDetails_TrimDetails_Description
        {
            get { return _TrimDetails_TrimDetails_Description; }
            set { _TrimDetails_TrimDetails_Description = value; }
        }

        public string TrimDetails_TrimDetails_QualityReference
        {
            get { return _TrimDetails_TrimDetails_QualityReference; }
            set { _TrimDetails_TrimDetails_QualityReference = value; }
        }

        /// <summary>
        /// TrimDetails_TrimDetails_TrimID is held separately from itemID and recId and starts at 0.
        /// </summary>
        public int TrimDetails_TrimDetails_TrimID
        {
            get { return _TrimDetails_TrimDetails_TrimID; }
            set { _TrimDetails_TrimDetails_TrimID = value; }
        }

        public string TrimDetails_TrimDetails_Type
        {
            get { return _TrimDetails_TrimDetails_Type; }
            set { _TrimDetails_TrimDetails_Type = value; }
        }

        #endregion

        #region privates

        private bool _isActive = false;

        private int _itemID = 0;
        private int _recId = 0;
        private int _surfaceId = 0;

        /// <summary>
        /// Defaults match the zip detail row: false, empty strings and 0.
        /// </summary>
        private bool _TrimDetails_TrimDetails_Active = false;
        private string _TrimDetails_TrimDetails_Category = String.Empty;
        private string _TrimDetails_TrimDetails_Description = String.Empty;
        private string _TrimDetails_TrimDetails_QualityReference = String.Empty;
        private int _TrimDetails_TrimDetails_TrimID = 0;
        private string _TrimDetails_TrimDetails_Type = String.Empty;

        #endregion

    }



    // -- fabric Details Admin

    ///  Class that represents a metadata row - serializable
    /// <summary>
    ///  Class that represents a metadata row - serializable
    /// </summary>
    [Serializable()]
    public class oAdminFabricDetails
    {
        /// <summary>
        /// One fabric detail row. It holds the same kind of data as the zip and trim detail rows,
        /// but declares its detail properties before the identity ones and uses no regions.
        /// </summary>
        public bool FabricDetails_FabricDetails_Active
        {
            get { return _FabricDetails_FabricDetails_Active; }
            set { _FabricDetails_FabricDetails_Active = value; }
        }

        public string FabricDetails_FabricDetails_Category
        {
            get { return _FabricDetails_FabricDetails_Category; }
            set { _FabricDetails_FabricDetails_Category = value; }
        }

        public string FabricDetails_FabricDetails_Description
        {
            get { return _FabricDetails_FabricDetails_Description; }
            set { _FabricDetails_FabricDetails_Description = value; }
        }

        /// <summary>
        /// FabricDetails_FabricDetails_FabricID is its own integer, unrelated in code to itemID or
        /// recId.
        /// </summary>
        public int FabricDetails_FabricDetails_FabricID
        {
            get { return _FabricDetails_FabricDetails_FabricID; }
            set { _FabricDetails_FabricDetails_FabricID = value; }
        }

        public string FabricDetails_FabricDetails_QualityReference
        {
            get { return _FabricDetails_FabricDetails_QualityReference; }
            set { _FabricDetails_FabricDetails_QualityReference = value; }
        }

        public string FabricDetails_FabricDetails_Type
        {
            get { return _FabricDetails_FabricDetails_Type; }
            set { _FabricDetails_FabricDetails_Type = value; }
        }

        /// <summary>
        /// isActive is separate from FabricDetails_FabricDetails_Active. Both start false, and
        /// setting one leaves the other as it was.
        /// </summary>
        public bool isActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        public int itemID
        {
            get { return _itemID; }
            set { _itemID = value; }
        }

        public int recId
        {
            get { return _recId; }
            set { _recId = value; }
        }

        public int surfaceId
        {
            get { return _surfaceId; }
            set { _surfaceId = value; }
        }

        /// <summary>
        /// Detail strings start empty and the fabric id starts at 0.
        /// </summary>
        private bool _FabricDetails_FabricDetails_Active = false;
        private string _FabricDetails_FabricDetails_Category = String.Empty;
        private string _FabricDetails_FabricDetails_Description = String.Empty;
        private int _FabricDetails_FabricDetails_FabricID = 0;
        private string _FabricDetails_FabricDetails_QualityReference = String.Empty;
        private string _FabricDetails_FabricDetails_Type = String.Empty;

        /// <summary>
        /// Identity fields start at 0 and the row-level active flag starts false.
        /// </summary>
        private bool _isActive = false;

        private int _itemID = 0;
        private int _recId = 0;
        private int _surfaceId = 0;

    }



    // -- bank

    ///  Class that represents a metadata row - serializable
    /// <summary>
    ///  Class that represents a metadata row - serializable
    /// </summary>
    [Serializable()]
    public class oBank
    {
        /// <summary>
        /// A two-value lookup row, an id and a bank name. The name is unchecked text that starts
        /// empty.
        /// </summary>
        public int recId
        {
            get { return _recId; }
            set { _recId = value; }
        }

        public string BankName
        {
            get { return _BankName; }
            set { _BankName = value; }
        }

        private int _recId = 0;
        private string _BankName = String.Empty;
    }



    // -- campaign type

    ///  Class that represents a metadata row - serializable
    /// <summary>
    ///  Class that represents a metadata row - serializable
    /// </summary>
    [Serializable()]
    public class oCampaignType
    {
        /// <summary>
        /// A campaign type lookup row with an id, an active flag and a name.
        /// </summary>
        public int recId
        {
            get { return _recId; }
            set { _recId = value; }
        }

        /// <summary>
        /// Starts false, so a new instance reads as inactive until a caller sets it true.
        /// </summary>
        public bool isActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        public string campaignType
        {
            get { return _campaignType; }
            set { _campaignType = value; }
        }

        private int _recId = 0;
        private bool _isActive = false;
        private string _campaignType = String.Empty;
    }



    // -- campaign interval

    ///  Class that represents a metadata row - serializable
    /// <summary>
    ///  Class that represents a metadata row - serializable
    /// </summary>
    [Serializable()]
    public class oCampaignInterval
    {
        /// <summary>
        /// A campaign interval lookup row with the same shape as the campaign type row.
        /// </summary>
        public int recId
        {
            get { return _recId; }
            set { _recId = value; }
        }

        public bool isActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        /// <summary>
        /// The interval is text, not a number or TimeSpan. No parsing happens here, so any unit or
        /// format it uses lives with its callers.
        /// </summary>
        public string interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        private int _recId = 0;
        private bool _isActive = false;
        private string _interval = String.Empty;
    }



    // -- calendar status

    ///  Class that represents a metadata row - serializable
    /// <summary>
    ///  Class that represents a metadata row - serializable
    /// </summary>
    [Serializable()]
    public class oCalendarStatus
    {
        /// <summary>
        /// A calendar status row, tied by calendarId to a calendar.
        /// </summary>
        public int recId
        {
            get { return _recId; }
            set { _recId = value; }
        }

        /// <summary>
        /// calendarId defaults to 0 and is not checked against any calendar.
        /// </summary>
        public int calendarId
        {
            get { return _calendarId; }
            set { _calendarId = value; }
        }

        public bool isActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        public string status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// icon is stored as plain text with no format imposed, and it starts empty.
        /// </summary>
        public string icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        private int _recId = 0;
        private int _calendarId = 0;
        private bool _isActive = false;
        private string _status = String.Empty;
        private string _icon = String.Empty;
    }



    // -- file explorer config

    ///  Class that represents a metadata row - serializable
    /// <summary>
    ///  Class that represents a metadata row - serializable
    /// </summary>
    [Serializable()]
    public class oFileExplorerConfig
    {
        /// <summary>
        /// File explorer settings for one canvas: three role numbers, a size limit and paging
        /// values.
        /// </summary>
        public int recId
        {
            get { return _recId; }
            set { _recId = value; }
        }

        /// <summary>
        /// roleView, roleAdd and roleDelete are plain integers, each set independently, and all
        /// start at 0.
        /// </summary>
        public int roleView
        {
            get { return _roleView; }
            set { _roleView = value; }
        }

        public int roleAdd
        {
            get { return _roleAdd; }
            set { _roleAdd = value; }
        }

        public int roleDelete
        {
            get { return _roleDelete; }
            set { _roleDelete = value; }
        }

        public int canvasId
        {
            get { return _canvasId; }
            set { _canvasId = value; }
        }

        /// <summary>
        /// maxFileSize is an integer with no unit fixed by this class and a default of 0. Callers
        /// must agree on the unit and on what 0 means.
        /// </summary>
        public int maxFileSize
        {
            get { return _maxFileSize; }
            set { _maxFileSize = value; }
        }

        /// <summary>
        /// pageSize and allowPaging are stored independently. allowPaging can be true with pageSize
        /// still 0, so any code dividing by pageSize has to handle 0.
        /// </summary>
        public int pageSize
        {
            get { return _pageSize; }
            set { _pageSize = value; }
        }

        public bool allowPaging
        {
            get { return _allowPaging; }
            set { _allowPaging = value; }
        }

        private int _recId = 0;
        private int _roleView = 0;
        private int _roleAdd = 0;
        private int _roleDelete = 0;
        private int _canvasId = 0;
        private int _maxFileSize = 0;
        private int _pageSize = 0;
        private bool _allowPaging = false;
    }



    // -- file explorer metadata

    ///  Class that represents a metadata row - serializable
    /// <summary>
    ///  Class that represents a metadata row - serializable
    /// </summary>
    [Serializable()]
    public class oFileExplorerMetaData
    {
        /// <summary>
        /// Describes one file entry seen by the file explorer: where it is, what it is and who
        /// added it.
        /// </summary>
        public int recId
        {
            get { return _recId; }
            set { _recId = value; }
        }

        public int canvasId
        {
            get { return _canvasId; }
            set { _canvasId = value; }
        }

        /// <summary>
        /// explorerType is an integer with no checked range, and it defaults to 0.
        /// </summary>
        public int explorerType
        {
            get { return _explorerType; }
            set { _explorerType = value; }
        }

        /// <summary>
        /// The default DateTime.MinValue stands in for no date until one is assigned, and it sorts
        /// before every real date.
        /// </summary>
        public DateTime date
        {
            get { return _date; }
            set { _date = value; }
        }

        /// <summary>
        /// fileSize is text, not a number, so ordering by it is textual. With ordinal comparison,
        /// "900" sorts after "1000" because '9' &gt; '1'.
        /// </summary>
        public string fileSize
        {
            get { return _fileSize; }
            set { _fileSize = value; }
        }

        public string fileType
        {
            get { return _fileType; }
            set { _fileType = value; }
        }

        /// <summary>
        /// path and name are kept apart, and neither is combined with the other here.
        /// </summary>
        public string path
        {
            get { return _path; }
            set { _path = value; }
        }

        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// uploadedBy and origin are free text with no checks, and both start empty.
        /// </summary>
        public string uploadedBy
        {
            get { return _uploadedBy; }
            set { _uploadedBy = value; }
        }

        public string origin
        {
            get { return _origin; }
            set { _origin = value; }
        }

        private int _recId = 0;
        private int _canvasId = 0;
        private int _explorerType = 0;
        private DateTime _date = DateTime.MinValue;
        private string _fileSize = String.Empty;
        private string _fileType = String.Empty;
        private string _path = String.Empty;
        private string _name = String.Empty;
        private string _uploadedBy = String.Empty;
        private string _origin = String.Empty;
    }


    // -- google user

    ///  Class that represents a data document to extend user records with google account details - serializable
    /// <summary>
    ///  Class that represents a data document to extend user records with google account details - serializable
    /// </summary>
    [Serializable()]
    public class oGoogleUser
    {
        /// <summary>
        /// Extends a user record with Google account details, joined to it through userId.
        /// </summary>
        public int recId
        {
            get { return _recId; }
            set { _recId = value; }
        }

        /// <summary>
        /// userId is separate from recId. Both default to 0, and this class does not check that the
        /// user exists.
        /// </summary>
        public int userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string email
        {
            get { return _email; }
            set { _email = value; }
        }

        public string givenName
        {
            get { return _givenName; }
            set { _givenName = value; }
        }

        public string familyName
        {
            get { return _familyName; }
            set { _familyName = value; }
        }

        /// <summary>
        /// imageURL is kept as a string and is not parsed or validated as a URI.
        /// </summary>
        public string imageURL
        {
            get { return _imageURL; }
            set { _imageURL = value; }
        }

        /// <summary>
        /// profileId is text, so it is compared as a string rather than numerically.
        /// </summary>
        public string profileId
        {
            get { return _profileId; }
            set { _profileId = value; }
        }

        /// <summary>
        /// All text fields start empty and both ids start at 0.
        /// </summary>
        private int _recId = 0;
        private int _userId = 0;
        private string _name = String.Empty;
        private string _email =String.Empty;
        private string _givenName = String.Empty;
        private string _familyName = String.Empty;
        private string _imageURL = String.Empty;
        private string _profileId = String.Empty;
    }


    // -- admin billing instructions

    ///  Class that represents a metadata row - serializable
    /// <summary>
    ///  Class that represents a metadata row - serializable
    /// </summary>
    [Serializable()]
    public class oBillingInstructions
    {
        /// <summary>
        /// Auto-implemented properties. recId and entityId start at 0, but billingInstructions
        /// starts as null, unlike the String.Empty defaults used by the other classes here.
        /// </summary>
        public int recId
        {
            get;
            set;
        }

        /// <summary>
        /// entityId is a plain integer with no check against the entity it names.
        /// </summary>
        public int entityId
        {
            get;
            set;
        }

        /// <summary>
        /// Readers should allow for null here, since no initializer sets a value.
        /// </summary>
        public string billingInstructions
        {
            get;
            set;
        }
    }



    // -- calendar event contact

    ///  Class that represents a metadata row - serializable
    /// <summary>
    ///  Class that represents a metadata row - serializable
    /// </summary>
    [Serializable()]
    public class oCalendarEventContact
    {
        /// <summary>
        /// One contact attached to a calendar event. It names the event, the contact's source item,
        /// and whether the contact takes part.
        /// </summary>
        public int recId
        {
            get { return _recId; }
            set { _recId = value; }
        }

        public int calendarEventId
        {
            get { return _calendarEventId; }
            set { _calendarEventId = value; }
        }

        /// <summary>
        /// contactSurfaceItemId refers to the contact's source item by number only and defaults to
        /// 0.
        /// </summary>
        public int contactSurfaceItemId
        {
            get { return _contactSurfaceItemId; }
            set { _contactSurfaceItemId = value; }
        }

        /// <summary>
        /// Starts false, so a new contact is excluded until a caller sets it true.
        /// </summary>
        public bool isIncluded
        {
            get { return _isIncluded; }
            set { _isIncluded = value; }
        }

        public string recipientName
        {
            get { return _recipientName; }
            set { _recipientName = value; }
        }

        /// <summary>
        /// The number is stored as text, which keeps leading zeros and a leading '+' that an
        /// integer would drop. It is not validated.
        /// </summary>
        public string recipientNumber
        {
            get { return _recipientNumber; }
            set { _recipientNumber = value; }
        }

        private int _recId = 0;
        private int _calendarEventId = 0;
        private int _contactSurfaceItemId = 0;
        private bool _isIncluded = false;
        private string _recipientName = String.Empty;
        private string _recipientNumber = String.Empty;
    }



    // -- campaign recipient object

    ///  Class that represents a metadata row - serializable
    /// <summary>
    ///  Class that represents a metadata row - serializable
    /// </summary>
    [Serializable()]
    public class oCampaignRecipient
    {
        /// <summary>
        /// One campaign recipient, with the same shape as the calendar event contact but keyed by
        /// campaignId and surfaceItemId.
        /// </summary>
        public int recId
        {
            get { return _recId; }
            set { _recId = value; }
        }

        public int campaignId
        {
            get { return _campaignId; }
            set { _campaignId = value; }
        }

        public int surfaceItemId
        {
            get { return _surfaceItemId; }
            set { _surfaceItemId = value; }
        }

        /// <summary>
        /// Like the event contact, a new recipient starts excluded.
        /// </summary>
        public bool isIncluded
        {
            get { return _isIncluded; }
            set { _isIncluded = value; }
        }

        public string recipientName
        {
            get { return _recipientName; }
            set { _recipientName = value; }
        }

        /// <summary>
        /// The recipient number is kept as unvalidated text, so its formatting survives as given.
        /// </summary>
        public string recipientNumber
        {
            get { return _recipientNumber; }
            set { _recipientNumber = value; }
        }

        private int _recId = 0;
        private int _campaignId = 0;
        private int _surfaceItemId = 0;
        private bool _isIncluded = false;
        private string _recipientName = String.Empty;
        private string _recipientNumber = String.Empty;
    }



    // -- campaign message

    ///  Class that represents a metadata row - serializable
    /// <summary>
    ///  Class that represents a metadata row - serializable
    /// </summary>
    [Serializable()]
    public class oCampaignMessage
    {
        /// <summary>
        /// One campaign message with its content, target address or number, and send status.
        /// </summary>
        public string message
        {
            get { return _message; }
            set { _message = value; }
        }

        public string mobile
        {
            get { return _mobile; }
            set { _mobile = value; }
        }

        public int recId
        {
            get { return _recId; }
            set { _recId = value; }
        }

        public int campaignId
        {
            get { return _campaignId; }
            set { _campaignId = value; }
        }

        /// <summary>
        /// messageType is an integer with no checked range, and it defaults to 0.
        /// </summary>
        public int messageType
        {
            get { return _messageType; }
            set { _messageType = value; }
        }

        /// <summary>
        /// status, statusCode and statusDisplay are three independent values. Setting the numeric
        /// status does not update statusDisplay.
        /// </summary>
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        public int statusCode
        {
            get { return _statusCode; }
            set { _statusCode = value; }
        }

        /// <summary>
        /// dateSent stays DateTime.MinValue until assigned, so MinValue reads as not yet sent.
        /// </summary>
        public DateTime dateSent
        {
            get { return _dateSent; }
            set { _dateSent = value; }
        }

        public string email
        {
            get { return _email; }
            set { _email = value; }
        }

        public string statusDisplay
        {
            get { return _statusDisplay; }
            set { _statusDisplay = value; }
        }

        /// <summary>
        /// String and string name the same type, so these fields behave exactly like the lowercase
        /// string fields.
        /// </summary>
        private String _message = String.Empty;
        private String _mobile = String.Empty;
        private int _recId = 0;
        private int _campaignId = 0;
        private int _messageType = 0;
        private int _status = 0;
        private int _statusCode = 0;
        private DateTime _dateSent = DateTime.MinValue;
        private string _email = String.Empty;
        private string _statusDisplay = String.Empty;
    }



    // -- campaign parcel

    ///  Class that represents a message to be sent as part of a campaign - serializable
    /// <summary>
    ///  Class that represents a message to be sent as part of a campaign - serializable
    /// </summary>
    [Serializable()]
    public class oCampaignParcel
    {
        /// <summary>
        /// A message to be sent as part of a campaign. It carries the recipient details and the
        /// item it came from.
        /// </summary>
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string mobile
        {
            get { return _mobile; }
            set { _mobile = value; }
        }

        /// <summary>
        /// itemId and campaignId default to 0 and are not checked against stored items or
        /// campaigns.
        /// </summary>
        public int itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }

        public int campaignId
        {
            get { return _campaignId; }
            set { _campaignId = value; }
        }

        public int messageType
        {
            get { return _messageType; }
            set { _messageType = value; }
        }

        public string email
        {
            get { return _email; }
            set { _email = value; }
        }

        /// <summary>
        /// contactSourceSurface is an integer defaulting to 0. The two field-name strings that
        /// follow are held as text and not interpreted by this class.
        /// </summary>
        public int contactSourceSurface
        {
            get { return _contactSourceSurface; }
            set { _contactSourceSurface = value; }
        }

        public string contactNumberField
        {
            get { return _contactNumberField; }
            set { _contactNumberField = value; }
        }

        public string contactNameField
        {
            get { return _contactNameField; }
            set { _contactNameField = value; }
        }

        // privates
        private string _name = String.Empty;
        /// <summary>
        /// Text fields start empty and numeric fields start at 0.
        /// </summary>
        private string _mobile = String.Empty;
        private int _itemId = 0;
        private int _campaignId = 0;
        private int _messageType = 0;
        private string _email = String.Empty;
        private int _contactSourceSurface = 0;
        private string _contactNumberField = String.Empty;
        private string _contactNameField = String.Empty;
    }



    // -- business type
    ///  Class that represents a metadata row - serializable
    /// <summary>
    ///  Class that represents a metadata row - serializable
    /// </summary>
    [Serializable()]
    public class oBusinessType
    {
        /// <summary>
        /// A business type lookup row mixing explicit and auto-implemented properties.
        /// </summary>
        public int recId
        {
            get { return _recId; }
            set { _recId = value; }
        }

        /// <summary>
        /// businessType is auto-implemented with no initializer, so it starts as null rather than
        /// String.Empty.
        /// </summary>
        public string businessType
        {
            get; set;
        }

        public bool isActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        /// <summary>
        /// sequence starts at 0. Nothing here enforces uniqueness or order across rows.
        /// </summary>
        public int sequence
        {
            get; set;
        }

        /// <summary>
        /// Only recId and isActive have explicit fields, and they start at 0 and false.
        /// </summary>
        private int _recId = 0;
        private bool _isActive = false;
    }



    // -- download submission object
    ///  Class that represents a metadata row - serializable
    /// <summary>
    ///  Class that represents a metadata row - serializable
    /// </summary>
    [Serializable()]
    public class oDownloadSubmission
    {
        /// <summary>
        /// One download submission: contact details plus when it was submitted. tel is text, so its
        /// formatting is kept as given.
        /// </summary>
        public string tel
        {
            get { return _tel; }
            set { _tel = value; }
        }

        public int recId
        {
            get { return _recId; }
            set { _recId = value; }
        }

        /// <summary>
        /// dateSubmitted is DateTime.MinValue until assigned, which marks a submission with no
        /// recorded time.
        /// </summary>
        public DateTime dateSubmitted
        {
            get { return _dateSubmitted; }
            set { _dateSubmitted = value; }
        }

        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string email
        {
            get { return _email; }
            set { _email = value; }
        }

        // privates

        private string _tel = String.Empty;
        /// <summary>
        /// All text fields start empty and the id starts at 0.
        /// </summary>
        private int _recId = 0;
        private DateTime _dateSubmitted = DateTime.MinValue;
        private string _name = String.Empty;
        private string _email = String.Empty;
    }

}
