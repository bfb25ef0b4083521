/*
 * Holds one medical practice's profile: name, description and qualifications, registration and
 * practice numbers, postal and physical addresses, phone, fax, mobile and email, bank account
 * details, and VAT settings. Every property passes its value straight to a private field, so no
 * format, length or null check happens here. A new instance starts with 0, false and empty
 * strings.
 */
using System;

[Serializable]
public class oMedicalPractice
{
    private int _recId = 0;
    /// <summary>
    /// vatRate is an int, so it holds whole numbers only; a rate of 15 can be stored but 15.5
    /// cannot.
    /// </summary>
    private int _vatRate = 0;
    /// <summary>
    /// isAstPaymentExVat is a plain flag with no tie to vatRate; the class computes nothing from
    /// either, so any VAT arithmetic is done by callers.
    /// </summary>
    private bool _isAstPaymentExVat = false;
    private string _name = string.Empty;
    private string _description = string.Empty;
    private string _qualifications = string.Empty;
    /// <summary>
    /// postal1 to postal3 with postalCode form one address, and physical1 to physical3 with
    /// physicalCode another; they are stored separately, so filling one does not copy into the
    /// other.
    /// </summary>
    private string _postal1 = string.Empty;
    private string _postal2 = string.Empty;
    private string _postal3 = string.Empty;
    private string _incNum = string.Empty;
    private string _branchCode = string.Empty;
    /// <summary>
    /// Bank fields, including accountNo and branchCode, are strings, so leading zeros are kept
    /// exactly as given.
    /// </summary>
    private string _accountNo = string.Empty;
    private string _accountType = string.Empty;
    private string _reference = string.Empty;
    private string _practiceNo = string.Empty;
    /// <summary>
    /// HPCSANo and practiceNo are text, kept as entered with no format check.
    /// </summary>
    private string _HPCSANo = string.Empty;
    private string _tel = string.Empty;
    private string _fax = string.Empty;
    private string _mobile = string.Empty;
    private string _email = string.Empty;
    private string _bank = string.Empty;
    private string _branch = string.Empty;
    private string _postalCode = string.Empty;
    private string _physical1 = string.Empty;
    private string _physical2 = string.Empty;
    private string _physical3 = string.Empty;
    private string _physicalCode = string.Empty;
    /// <summary>
    /// vatNum is a string separate from the int vatRate, and nothing here links them.
    /// </summary>
    private string _vatNum = string.Empty;

    /// <summary>
    /// The constructor sets nothing beyond the field initialisers.
    /// </summary>
    public oMedicalPractice() { }

    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    public string name
    {
        get { return _name; }
        set { _name = value; }
    }

    public string description
    {
        get { return _description; }
        set { _description = value; }
    }

    public string qualifications
    {
        get { return _qualifications; }
        set { _qualifications = value; }
    }

    public string postal1
    {
        get { return _postal1; }
        set { _postal1 = value; }
    }

    public string postal2
    {
        get { return _postal2; }
        set { _postal2 = value; }
    }

    public string postal3
    {
        get { return _postal3; }
        set { _postal3 = value; }
    }

    public string incNum
    {
        get { return _incNum; }
        set { _incNum = value; }
    }

    public string branchCode
    {
        get { return _branchCode; }
        set { _branchCode = value; }
    }

    public string accountNo
    {
        get { return _accountNo; }
        set { _accountNo = value; }
    }

    public string accountType
    {
        get { return _accountType; }
        set { _accountType = value; }
    }

    public string reference
    {
        get { return _reference; }
        set { _reference = value; }
    }

    public string practiceNo
    {
        get { return _practiceNo; }
        set { _practiceNo = value; }
    }

    public string HPCSANo
    {
        get { return _HPCSANo; }
        set { _HPCSANo = value; }
    }

    public string tel
    {
        get { return _tel; }
        set { _tel = value; }
    }

    public string fax
    {
        get { return _fax; }
        set { _fax = value; }
    }

    public string mobile
    {
        get { return _mobile; }
        set { _mobile = value; }
    }

    public string email
    {
        get { return _email; }
        set { _email = value; }
    }

    public string bank
    {
        get { return _bank; }
        set { _bank = value; }
    }

    public string branch
    {
        get { return _branch; }
        set { _branch = value; }
    }

    public string postalCode
    {
        get { return _postalCode; }
        set { _postalCode = value; }
    }

    public string physical1
    {
        get { return _physical1; }
        set { _physical1 = value; }
    }

    public string physical2
    {
        get { return _physical2; }
        set { _physical2 = value; }
    }

    public string physical3
    {
        get { return _physical3; }
        set { _physical3 = value; }
    }

    public string physicalCode
    {
        get { return _physicalCode; }
        set { _physicalCode = value; }
    }

    public string vatNum
    {
        get { return _vatNum; }
        set { _vatNum = value; }
    }

    public int vatRate
    {
        get { return _vatRate; }
        set { _vatRate = value; }
    }

    public bool isAstPaymentExVat
    {
        get { return _isAstPaymentExVat; }
        set { _isAstPaymentExVat = value; }
    }
}
