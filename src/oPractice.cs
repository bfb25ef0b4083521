/*
 * Carries the scalar values of one practice record: identity, contact details, two separate
 * addresses, bank details and VAT data. As in oDoctor, every property passes straight through to a
 * private field with no validation, so values are stored exactly as assigned, null included.
 * Strings start empty, the two ints start at 0, and the [Serializable] attribute lets .NET
 * serialization copy the whole record.
 */
using System;
using System.Web;

/// <summary>
/// oPractice is a plain data class which
/// contains all the scalar values associated with a Practice
/// record.
/// </summary>
[Serializable]
public class oPractice
{
    public int recId
    {
        set { this._recId = value; }
        get { return this._recId; }
    }
    private int _recId;


    /// <summary>
    /// Declared as int, so only whole numbers fit: 15 can be stored, but 15.5 cannot, and any
    /// arithmetic with it starts from an integer value.
    /// </summary>
    public int vatRate
    {
        set { this._vatRate = value; }
        get { return this._vatRate; }
    }
    private int _vatRate;

    public string name
    {
        get { return this._name; }
        set { this._name = value; }
    }
    private string _name = string.Empty;

    public string description
    {
        get { return this._description; }
        set { this._description = value; }
    }
    private string _description = string.Empty;

    public string qualifications
    {
        get { return this._qualifications; }
        set { this._qualifications = value; }
    }
    private string _qualifications = string.Empty;

    /// <summary>
    /// First of three postal address lines. postalCode below completes this set, which is separate
    /// from the physical1 to physical3 and physicalCode set, so the two addresses must be filled
    /// and read independently.
    /// </summary>
    public string postal1
    {
        get { return this._postal1; }
        set { this._postal1 = value; }
    }
    private string _postal1 = string.Empty;

    public string postal2
    {
        get { return this._postal2; }
        set { this._postal2 = value; }
    }
    private string _postal2 = string.Empty;

    public string postal3
    {
        get { return this._postal3; }
        set { this._postal3 = value; }
    }
    private string _postal3 = string.Empty;

    public string incNum
    {
        get { return this._incNum; }
        set { this._incNum = value; }
    }
    private string _incNum = string.Empty;

    /// <summary>
    /// The bank fields (bank, branch, branchCode, accountNo, accountType, reference) are all
    /// strings, so a code such as "0012" keeps its leading zeros.
    /// </summary>
    public string branchCode
    {
        get { return this._branchCode; }
        set { this._branchCode = value; }
    }
    private string _branchCode = string.Empty;

    public string accountNo
    {
        get { return this._accountNo; }
        set { this._accountNo = value; }
    }
    private string _accountNo = string.Empty;

    public string accountType
    {
        get { return this._accountType; }
        set { this._accountType = value; }
    }
    private string _accountType = string.Empty;

    public string reference
    {
        get { return this._reference; }
        set { this._reference = value; }
    }
    private string _reference = string.Empty;

    public string practiceNo
    {
        get { return this._practiceNo; }
        set { this._practiceNo = value; }
    }
    private string _practiceNo = string.Empty;

    /// <summary>
    /// Named HPCSANo here but HPCSARegNo on oDoctor, so code mapping between the two classes has to
    /// use each name.
    /// </summary>
    public string HPCSANo
    {
        get { return this._HPCSANo; }
        set { this._HPCSANo = value; }
    }
    private string _HPCSANo = string.Empty;

    public string tel
    {
        get { return this._tel; }
        set { this._tel = value; }
    }
    private string _tel = string.Empty;

    public string fax
    {
        get { return this._fax; }
        set { this._fax = value; }
    }
    private string _fax = string.Empty;

    public string mobile
    {
        get { return this._mobile; }
        set { this._mobile = value; }
    }
    private string _mobile = string.Empty;

    public string email
    {
        get { return this._email; }
        set { this._email = value; }
    }
    private string _email = string.Empty;

    public string bank
    {
        get { return this._bank; }
        set { this._bank = value; }
    }
    private string _bank = string.Empty;

    public string branch
    {
        get { return this._branch; }
        set { this._branch = value; }
    }
    private string _branch = string.Empty;

    public string postalCode
    {
        get { return this._postalCode; }
        set { this._postalCode = value; }
    }
    private string _postalCode = string.Empty;

    public string physical1
    {
        get { return this._physical1; }
        set { this._physical1 = value; }
    }
    private string _physical1 = string.Empty;

    public string physical2
    {
        get { return this._physical2; }
        set { this._physical2 = value; }
    }
    private string _physical2 = string.Empty;

    public string physical3
    {
        get { return this._physical3; }
        set { this._physical3 = value; }
    }
    private string _physical3 = string.Empty;

    public string physicalCode
    {
        get { return this._physicalCode; }
        set { this._physicalCode = value; }
    }
    private string _physicalCode = string.Empty;

    /// <summary>
    /// Stored apart from vatRate; nothing here checks that a number is present when the rate is not
    /// 0.
    /// </summary>
    public string vatNum
    {
        get { return this._vatNum; }
        set { this._vatNum = value; }
    }
    private string _vatNum = string.Empty;

    /// <summary>
    /// Empty; the field initializers above have already set every default by the time this runs.
    /// </summary>
    public oPractice()
    {
    }
}
