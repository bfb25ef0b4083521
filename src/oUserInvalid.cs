/*
 * Holds the same user fields as oUser minus verifyCode, verifyCodeWrongAttempts,
 * verifyCodeValidUntil, isDeactivated and dateDeactivated, each a plain get and set over a private
 * field. The two classes share no base type, so any code moving values between them must map each
 * property itself. The five oUser-only fields have nowhere to go here. Defaults match oUser: 0,
 * false, empty strings and DateTime.MinValue.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class oUserInvalid
{
	public string addressPhysical
	{
		get { return this._addressPhysical; }
		set { this._addressPhysical = value; }
	}

	public string addressPostal
	{
		get { return this._addressPostal; }
		set { this._addressPostal = value; }
	}

	public string addressCompany
	{
		get { return this._addressCompany; }
		set { this._addressCompany = value; }
	}

	/// <summary>
	/// recId starts at 0, so this field alone cannot tell an instance that was never filled from
	/// one holding record 0.
	/// </summary>
	public int recId
	{
		get { return this._recId; }
		set { this._recId = value; }
	}

	public int userType
	{
		get { return this._userType; }
		set { this._userType = value; }
	}

	public int mimicUserType
	{
		get { return this._mimicUserType; }
		set { this._mimicUserType = value; }
	}

	public DateTime birthDate
	{
		get { return this._birthDate; }
		set { this._birthDate = value; }
	}

	public DateTime dateCreated
	{
		get { return this._dateCreated; }
		set { this._dateCreated = value; }
	}

	public DateTime dateUpdated
	{
		get { return this._dateUpdated; }
		set { this._dateUpdated = value; }
	}

    /// <summary>
    /// dateLoggedOn keeps DateTime.MinValue until set, so comparing it with a real login time
    /// always ranks it as earlier.
    /// </summary>
    public DateTime dateLoggedOn
    {
        get { return this._dateLoggedOn; }
        set { this._dateLoggedOn = value; }
    }

    public bool isTermsAccepted
	{
		get { return this._isTermsAccepted; }
		set { this._isTermsAccepted = value; }
	}

	/// <summary>
	/// isActive and isSetup start false. With no isDeactivated field here, isActive is the only
	/// activity flag this class carries.
	/// </summary>
	public bool isActive
	{
		get { return this._isActive; }
		set { this._isActive = value; }
	}

	/// <summary>
	/// isReset and resetCode are separate, so setting one leaves the other unchanged.
	/// </summary>
	public bool isReset
	{
		get { return this._isReset; }
		set { this._isReset = value; }
	}

	public bool isSetup
	{
		get { return this._isSetup; }
		set { this._isSetup = value; }
	}

	/// <summary>
	/// customerCode is an unchecked string, and its empty default is not a sign of failure.
	/// </summary>
	public string customerCode
	{
		get { return this._customerCode; }
		set { this._customerCode = value; }
	}

	public string cookieId
	{
		get { return this._cookieId; }
		set { this._cookieId = value; }
	}

	public string title
	{
		get { return this._title; }
		set { this._title = value; }
	}

	public string name
	{
		get { return this._name; }
		set { this._name = value; }
	}

	public string surname
	{
		get { return this._surname; }
		set { this._surname = value; }
	}

	public string idNumber
	{
		get { return this._idNumber; }
		set { this._idNumber = value; }
	}

	/// <summary>
	/// modules holds one string, as in oUser, so splitting it is done by callers.
	/// </summary>
	public string modules
	{
		get { return this._modules; }
		set { this._modules = value; }
	}

	public string userDisplay
	{
		get { return this._userDisplay; }
		set { this._userDisplay = value; }
	}

	public string company
	{
		get { return this._company; }
		set { this._company = value; }
	}

	public string email
	{
		get { return this._email; }
		set { this._email = value; }
	}

	public string password
	{
		get { return this._password; }
		set { this._password = value; }
	}

	public string tel
	{
		get { return this._tel; }
		set { this._tel = value; }
	}

	public string vatNum
	{
		get { return this._vatNum; }
		set { this._vatNum = value; }
	}

	public string resetCode
	{
		get { return this._resetCode; }
		set { this._resetCode = value; }
	}
	
	private string _addressPhysical = string.Empty;
	private string _addressPostal = string.Empty;
	private string _addressCompany = string.Empty;
	private int _recId = 0;
	private int _userType = 0;
	private int _mimicUserType = 0;
	private DateTime _birthDate = DateTime.MinValue;
	private DateTime _dateCreated = DateTime.MinValue;
	private DateTime _dateUpdated = DateTime.MinValue;
    private DateTime _dateLoggedOn = DateTime.MinValue;
    private bool _isTermsAccepted = false;
	private bool _isActive = false;
	private bool _isReset = false;
	private bool _isSetup = false;
	private string _customerCode = string.Empty;
	private string _cookieId = string.Empty;
	private string _title = string.Empty;
	private string _name = string.Empty;
	private string _surname = string.Empty;
	private string _idNumber = string.Empty;
	private string _modules = string.Empty;
	private string _userDisplay = string.Empty;
	private string _company = string.Empty;
	private string _email = string.Empty;
	private string _password = string.Empty;
	private string _tel = string.Empty;
	private string _vatNum = string.Empty;
	private string _resetCode = string.Empty;
}
