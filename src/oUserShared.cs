/*
 * Holds one user's account and profile data: ids, a numeric user type, four status flags, three
 * addresses, and birth, creation, update and last log-on dates. It also has text fields for
 * identity, contact, company and account settings. Each property passes straight through to a
 * private field, so setting a member changes only that member; nothing is validated, formatted or
 * derived. Defaults are 0, false, DateTime.MinValue and empty strings. From AddressPhysical on,
 * each region opens with its field before the property, which changes layout only, not behaviour.
 */
using System;

/// <summary>
/// Serializable, so the private field names form part of the stored layout and renaming them
/// changes it.
/// </summary>
[System.Serializable]
public class oUserShared{    
    private int _recId;
    #region [RecId]
        
    public int recId
    {        
        get
        {
            return _recId;
        }
        set
        {
            _recId = value;
        }
    }
    #endregion
    
    /// <summary>
    /// userType is a bare integer; the class defines no named values for it and accepts any int,
    /// including negatives.
    /// </summary>
    private int _userType;
    #region [UserType]
        
    public int userType
    {        
        get
        {
            return _userType;
        }
        set
        {
            _userType = value;
        }
    }
    #endregion
    
    /// <summary>
    /// The four flags are independent and all start false: a new instance reads as terms not
    /// accepted, not active, not reset and not set up until each is set.
    /// </summary>
    private bool _isTermsAccepted;
    #region [IsTermsAccepted]
        
    public bool isTermsAccepted
    {        
        get
        {
            return _isTermsAccepted;
        }
        set
        {
            _isTermsAccepted = value;
        }
    }
    #endregion
    
    private bool _isActive;
    #region [IsActive]
        
    public bool isActive
    {        
        get
        {
            return _isActive;
        }
        set
        {
            _isActive = value;
        }
    }
    #endregion
    
    /// <summary>
    /// isReset and resetCode are stored separately; setting one does not set or clear the other.
    /// </summary>
    private bool _isReset;
    #region [IsReset]
        
    public bool isReset
    {        
        get
        {
            return _isReset;
        }
        set
        {
            _isReset = value;
        }
    }
    #endregion
    
    private bool _isSetup;
    #region [IsSetup]
        
    public bool isSetup
    {        
        get
        {
            return _isSetup;
        }
        set
        {
            _isSetup = value;
        }
    }
    #endregion

    #region [AddressPhysical]
    private string _addressPhysical = string.Empty;
        
    public string addressPhysical
    {        
        get
        {
            return _addressPhysical;
        }
        set
        {
            _addressPhysical = value;
        }
    }
    #endregion
    
    #region [AddressPostal]
    private string _addressPostal = string.Empty;
        
    public string addressPostal
    {        
        get
        {
            return _addressPostal;
        }
        set
        {
            _addressPostal = value;
        }
    }
    #endregion
    
    #region [AddressCompany]
    private string _addressCompany = string.Empty;
        
    public string addressCompany
    {        
        get
        {
            return _addressCompany;
        }
        set
        {
            _addressCompany = value;
        }
    }
    #endregion
    
    #region [BirthDate]
    /// <summary>
    /// A birth date that was never set reads as DateTime.MinValue, so age or range checks must rule
    /// that value out first.
    /// </summary>
    private DateTime _birthDate = DateTime.MinValue;
        
    public DateTime birthDate
    {        
        get
        {
            return _birthDate;
        }
        set
        {
            _birthDate = value;
        }
    }
    #endregion
    
    #region [DateCreated]
    private DateTime _dateCreated = DateTime.MinValue;
        
    public DateTime dateCreated
    {        
        get
        {
            return _dateCreated;
        }
        set
        {
            _dateCreated = value;
        }
    }
    #endregion
    
    #region [DateUpdated]
    private DateTime _dateUpdated = DateTime.MinValue;
        
    public DateTime dateUpdated
    {        
        get
        {
            return _dateUpdated;
        }
        set
        {
            _dateUpdated = value;
        }
    }
    #endregion
    
    #region [DateLoggedOn]
    /// <summary>
    /// The class never updates dateLoggedOn itself; it holds whatever a caller last assigned.
    /// </summary>
    private DateTime _dateLoggedOn = DateTime.MinValue;
        
    public DateTime dateLoggedOn
    {        
        get
        {
            return _dateLoggedOn;
        }
        set
        {
            _dateLoggedOn = value;
        }
    }
    #endregion
    
    #region [CustomerCode]
    private string _customerCode = string.Empty;
        
    public string customerCode
    {        
        get
        {
            return _customerCode;
        }
        set
        {
            _customerCode = value;
        }
    }
    #endregion
    
    #region [CookieId]
    /// <summary>
    /// cookieId is kept as a plain string, with no format or expiry of its own.
    /// </summary>
    private string _cookieId = string.Empty;
        
    public string cookieId
    {        
        get
        {
            return _cookieId;
        }
        set
        {
            _cookieId = value;
        }
    }
    #endregion
    
    #region [Title]
    private string _title = string.Empty;
        
    public string title
    {        
        get
        {
            return _title;
        }
        set
        {
            _title = value;
        }
    }
    #endregion
    
    #region [Name]
    private string _name = string.Empty;
        
    public string name
    {        
        get
        {
            return _name;
        }
        set
        {
            _name = value;
        }
    }
    #endregion
    
    #region [Surname]
    private string _surname = string.Empty;
        
    public string surname
    {        
        get
        {
            return _surname;
        }
        set
        {
            _surname = value;
        }
    }
    #endregion
    
    #region [IdNumber]
    private string _idNumber = string.Empty;
        
    public string idNumber
    {        
        get
        {
            return _idNumber;
        }
        set
        {
            _idNumber = value;
        }
    }
    #endregion
    
    #region [Modules]
    /// <summary>
    /// modules is a single string; any list of modules has to be packed into one value, and no
    /// splitting is done here.
    /// </summary>
    private string _modules = string.Empty;
        
    public string modules
    {        
        get
        {
            return _modules;
        }
        set
        {
            _modules = value;
        }
    }
    #endregion
    
    #region [UserDisplay]
    /// <summary>
    /// userDisplay is not built from title, name and surname; it is stored separately and can
    /// differ from them.
    /// </summary>
    private string _userDisplay = string.Empty;
        
    public string userDisplay
    {        
        get
        {
            return _userDisplay;
        }
        set
        {
            _userDisplay = value;
        }
    }
    #endregion
    
    #region [Company]
    private string _company = string.Empty;
        
    public string company
    {        
        get
        {
            return _company;
        }
        set
        {
            _company = value;
        }
    }
    #endregion
    
    #region [Email]
    private string _email = string.Empty;
        
    public string email
    {        
        get
        {
            return _email;
        }
        set
        {
            _email = value;
        }
    }
    #endregion
    
    #region [Password]
    private string _password = string.Empty;
        
    public string password
    {        
        get
        {
            return _password;
        }
        set
        {
            _password = value;
        }
    }
    #endregion
    
    #region [Tel]
    private string _tel = string.Empty;
        
    public string tel
    {        
        get
        {
            return _tel;
        }
        set
        {
            _tel = value;
        }
    }
    #endregion
    
    #region [VatNum]
    /// <summary>
    /// vatNum is text, like tel above, so leading zeros and separators are kept exactly as given.
    /// </summary>
    private string _vatNum = string.Empty;
        
    public string vatNum
    {        
        get
        {
            return _vatNum;
        }
        set
        {
            _vatNum = value;
        }
    }
    #endregion
    
    #region [ResetCode]
    private string _resetCode = string.Empty;
        
    public string resetCode
    {        
        get
        {
            return _resetCode;
        }
        set
        {
            _resetCode = value;
        }
    }
    #endregion
    
}
