/*
 * Holds a user's profile and account state: addresses, identity details, contact data,
 * credentials, login and lifecycle dates, and several status flags. Each property reads or writes
 * its private field directly, with no validation and no link between related members. Defaults are
 * 0, false, DateTime.MinValue and empty strings, so a freshly built instance describes an
 * inactive, unset user until a caller fills it.
 */
using System;


/// <summary>
/// Runtime serialization stores every private field, _password and _resetCode included, so
/// serialized copies carry those values too.
/// </summary>
[Serializable]
public class ovUserShared
{



    /// <summary>
    /// The three address fields are independent strings, and nothing combines them or checks them
    /// against each other.
    /// </summary>
    private string _addressPhysical = string.Empty;
    public string addressPhysical
    {
        get { return this._addressPhysical; }
        set { this._addressPhysical = value; }
    }
    private string _addressPostal = string.Empty;
    public string addressPostal
    {
        get { return this._addressPostal; }
        set { this._addressPostal = value; }
    }

    private string _addressCompany = string.Empty;
    public string addressCompany
    {
        get { return this._addressCompany; }
        set { this._addressCompany = value; }
    }


    private int _recId = 0;
    public int recId
    {
        get { return this._recId; }
        set { this._recId = value; }
    }
    /// <summary>
    /// Any int is accepted, and the range of user types is not checked here.
    /// </summary>
    private int _userType = 0;
    public int userType
    {
        get { return this._userType; }
        set { this._userType = value; }
    }
    /// <summary>
    /// birthDate defaults to DateTime.MinValue, so an unknown birth date reads as year 1, and the
    /// same holds for the other dates.
    /// </summary>
    private DateTime _birthDate = DateTime.MinValue;
    public DateTime birthDate
    {
        get { return this._birthDate; }
        set { this._birthDate = value; }
    }
    private DateTime _dateCreated = DateTime.MinValue;
    public DateTime dateCreated
    {
        get { return this._dateCreated; }
        set { this._dateCreated = value; }
    }

    private DateTime _dateUpdated = DateTime.MinValue;
    public DateTime dateUpdated
    {
        get { return this._dateUpdated; }
        set { this._dateUpdated = value; }
    }
    private DateTime _dateLoggedOn = DateTime.MinValue;
    public DateTime dateLoggedOn
    {
        get { return this._dateLoggedOn; }
        set { this._dateLoggedOn = value; }
    }
    /// <summary>
    /// All flags start false, so an instance reads as not active, not accepted and not set up until
    /// they are set.
    /// </summary>
    private bool _isTermsAccepted = false;
    public bool isTermsAccepted
    {
        get { return this._isTermsAccepted; }
        set { this._isTermsAccepted = value; }
    }
    /// <summary>
    /// isActive and isDeactivated are separate fields that are not kept opposite to each other, so
    /// both can be true at once.
    /// </summary>
    private bool _isActive = false;
    public bool isActive
    {
        get { return this._isActive; }
        set { this._isActive = value; }
    }
    private bool _isDeactivated = false;
    public bool isDeactivated
    {
        get { return this._isDeactivated; }
        set { this._isDeactivated = value; }
    }
    /// <summary>
    /// Setting isDeactivated does not stamp this date, so the caller has to assign both.
    /// </summary>
    private DateTime _dateDeactivated = DateTime.MinValue;
    public DateTime dateDeactivated
    {
        get { return this._dateDeactivated; }
        set { this._dateDeactivated = value; }
    }
    private bool _isReset = false;
    public bool isReset
    {
        get { return this._isReset; }
        set { this._isReset = value; }
    }
    private bool _isSetup = false;
    public bool isSetup
    {
        get { return this._isSetup; }
        set { this._isSetup = value; }
    }
    private string _customerCode = string.Empty;
    public string customerCode
    {
        get { return this._customerCode; }
        set { this._customerCode = value; }
    }
    private string _cookieId = string.Empty;
    public string cookieId
    {
        get { return this._cookieId; }
        set { this._cookieId = value; }
    }
    private string _title = string.Empty;
    public string title
    {
        get { return this._title; }
        set { this._title = value; }
    }
    private string _name = string.Empty;
    public string name
    {
        get { return this._name; }
        set { this._name = value; }
    }
    private string _surname = string.Empty;
    public string surname
    {
        get { return this._surname; }
        set { this._surname = value; }
    }
    private string _idNumber = string.Empty;
    public string idNumber
    {
        get { return this._idNumber; }
        set { this._idNumber = value; }
    }
    /// <summary>
    /// This is a plain string with no parsing here, and whatever format it uses is set and read by
    /// other code.
    /// </summary>
    private string _modules = string.Empty;
    public string modules
    {
        get { return this._modules; }
        set { this._modules = value; }
    }
    private string _userDisplay = string.Empty;
    public string userDisplay
    {
        get { return this._userDisplay; }
        set { this._userDisplay = value; }
    }
    private string _company = string.Empty;
    public string company
    {
        get { return this._company; }
        set { this._company = value; }
    }
    private string _email = string.Empty;
    public string email
    {
        get { return this._email; }
        set { this._email = value; }
    }
    /// <summary>
    /// The setter stores the value exactly as assigned, and no hashing or encoding happens in this
    /// class.
    /// </summary>
    private string _password = string.Empty;
    public string password
    {
        get { return this._password; }
        set { this._password = value; }
    }
    private string _tel = string.Empty;
    public string tel
    {
        get { return this._tel; }
        set { this._tel = value; }
    }
    private string _vatNum = string.Empty;
    public string vatNum
    {
        get { return this._vatNum; }
        set { this._vatNum = value; }
    }
    /// <summary>
    /// resetCode and isReset are independent, so clearing one leaves the other unchanged.
    /// </summary>
    private string _resetCode = string.Empty;
    public string resetCode
    {
        get { return this._resetCode; }
        set { this._resetCode = value; }
    }



}
