/*
 * Holds the settings of one canvas as a serializable set of properties: text and SEO strings, ids
 * for ordering and a parent, timestamps and many independent flags. Each property only reads or
 * writes its own backing field, so assigning one value never changes another.
 */
using System;

[Serializable]
public class oCanvas
{
    /// <summary>
    /// All string fields start as string.Empty rather than null; a setter given null stores it,
    /// after which the getter returns null.
    /// </summary>
    private string _description = string.Empty;
    private string _seoDescription = string.Empty;
    private string _seoKeywords = string.Empty;
    private string _seoAnalyticsCode = string.Empty;
    private int _recId = 0;
    /// <summary>
    /// parentId is a bare int; nothing here checks that it points to an existing canvas or differs
    /// from recId, so a canvas can be stored as its own parent.
    /// </summary>
    private int _parentId = 0;
    private int _sequence = 0;
    /// <summary>
    /// dateCreated and dateUpdated remain DateTime.MinValue until assigned and are never set
    /// automatically, not even by the constructor.
    /// </summary>
    private DateTime _dateCreated = DateTime.MinValue;
    private DateTime _dateUpdated = DateTime.MinValue;
    /// <summary>
    /// The thirteen flags default to false and are not tied together: for example isExternal can be
    /// true while externalPath is empty, and isRestricted can be true while userTypes and
    /// customUsers are both empty.
    /// </summary>
    private bool _isActive = false;
    private bool _isVisible = false;
    private bool _isExternal = false;
    private bool _isVisibleFooter = false;
    private bool _isRestricted = false;
    private bool _isRightAligned = false;
    private bool _isSummary = false;
    private bool _isDefaultToForm = false;
    private bool _isComposite = false;
    private bool _isAccessible = false;
    private bool _isPanelShown = false;
    private bool _isSecureLandingPage = false;
    private bool _hideNavigation = false;
	private string _display = string.Empty;
	private string _name = string.Empty;
    private string _seoTitle = string.Empty;
    private string _externalPath = string.Empty;
    /// <summary>
    /// userTypes and customUsers each hold a single string that this class never splits or
    /// validates.
    /// </summary>
    private string _userTypes = string.Empty;
    private string _summary = string.Empty;
    private string _customUsers = string.Empty;

	public string description { get { return _description; } set { _description = value; } }
    public string seoDescription { get { return _seoDescription; } set { _seoDescription = value; } }
    public string seoKeywords { get { return _seoKeywords; } set { _seoKeywords = value; } }
    public string seoAnalyticsCode { get { return _seoAnalyticsCode; } set { _seoAnalyticsCode = value; } }
    public int recId { get { return _recId; } set { _recId = value; } }
    public int parentId { get { return _parentId; } set { _parentId = value; } }
    public int sequence { get { return _sequence; } set { _sequence = value; } }
    public DateTime dateCreated { get { return _dateCreated; } set { _dateCreated = value; } }
    public DateTime dateUpdated { get { return _dateUpdated; } set { _dateUpdated = value; } }
    public bool isActive { get { return _isActive; } set { _isActive = value; } }
    public bool isVisible { get { return _isVisible; } set { _isVisible = value; } }
    public bool isExternal { get { return _isExternal; } set { _isExternal = value; } }
    public bool isVisibleFooter { get { return _isVisibleFooter; } set { _isVisibleFooter = value; } }
    public bool isRestricted { get { return _isRestricted; } set { _isRestricted = value; } }
    public bool isRightAligned { get { return _isRightAligned; } set { _isRightAligned = value; } }
    public bool isSummary { get { return _isSummary; } set { _isSummary = value; } }
    public bool isDefaultToForm { get { return _isDefaultToForm; } set { _isDefaultToForm = value; } }
    public bool isComposite { get { return _isComposite; } set { _isComposite = value; } }
    public bool isAccessible { get { return _isAccessible; } set { _isAccessible = value; } }
    public bool isPanelShown { get { return _isPanelShown; } set { _isPanelShown = value; } }
    public bool isSecureLandingPage { get { return _isSecureLandingPage; } set { _isSecureLandingPage = value; } }
    public bool hideNavigation { get { return _hideNavigation; } set { _hideNavigation = value; } }
    public string display { get { return _display; } set { _display = value; } }
    public string name { get { return _name; } set { _name = value; } }
    public string seoTitle { get { return _seoTitle; } set { _seoTitle = value; } }
    public string externalPath { get { return _externalPath; } set { _externalPath = value; } }
    public string userTypes { get { return _userTypes; } set { _userTypes = value; } }
    public string summary { get { return _summary; } set { _summary = value; } }
    public string customUsers{ get { return _customUsers; } set { _customUsers= value; } }

	/// <summary>
	/// The constructor body is empty; every default comes from the field initializers above.
	/// </summary>
	public oCanvas()
	{
	}
}
