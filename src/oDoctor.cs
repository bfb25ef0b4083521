/*
 * Carries the scalar values of one doctor record between other parts of the program, with no
 * behaviour of its own. Each property reads and writes its own private field directly, with no
 * checks, so null or any string can be stored and read back unchanged. A new instance starts with
 * every string empty, every int at 0 and both flags false. Being [Serializable], it can be copied
 * by .NET serialization, which works from these private fields.
 */
using System;
using System.Web;

/// <summary>
/// oDoctor is a plain data class which
/// contains all the scalar values associated with a Doctor
/// record.
/// </summary>
[Serializable]
public class oDoctor
{

    /// <summary>
    /// Left at 0 until a caller assigns it; nothing here generates or checks it.
    /// </summary>
    public int recId
    {
        set { this._recId = value; }
        get { return this._recId; }
    }
    private int _recId;

    public int practiceId
    {
        set { this._practiceId = value; }
        get { return this._practiceId; }
    }
    private int _practiceId;

    /// <summary>
    /// Any int is accepted; nothing in this class limits its range or relates it to isAssistant.
    /// </summary>
    public int assistantType
    {
        set { this._assistantType = value; }
        get { return this._assistantType; }
    }
    private int _assistantType;

    /// <summary>
    /// Independent of isAssistant: both, either or neither flag may be true, since no code here
    /// links them.
    /// </summary>
    public bool isMember
    {
        set { this._isMember = value; }
        get { return this._isMember; }
    }
    private bool _isMember;

    public bool isAssistant
    {
        set { this._isAssistant = value; }
        get { return this._isAssistant; }
    }
    private bool _isAssistant;

    public string title
    {
        get { return this._title; }
        set { this._title = value; }
    }
    private string _title = string.Empty;

    public string initials
    {
        get { return this._initials; }
        set { this._initials = value; }
    }
    private string _initials = string.Empty;

    public string name
    {
        get { return this._name; }
        set { this._name = value; }
    }
    private string _name = string.Empty;

    public string surname
    {
        get { return this._surname; }
        set { this._surname = value; }
    }
    private string _surname = string.Empty;

    public string address1
    {
        get { return this._address1; }
        set { this._address1 = value; }
    }
    private string _address1 = string.Empty;

    public string address2
    {
        get { return this._address2; }
        set { this._address2 = value; }
    }
    private string _address2 = string.Empty;


    public string mobile
    {
        get { return this._mobile; }
        set { this._mobile = value; }
    }
    private string _mobile = string.Empty;


    public string fax
    {
        get { return this._fax; }
        set { this._fax = value; }
    }
    private string _fax = string.Empty;

    public string details
    {
        get { return this._details; }
        set { this._details = value; }
    }
    private string _details = string.Empty;

    public string address3
    {
        get { return this._address3; }
        set { this._address3 = value; }
    }
    private string _address3 = string.Empty;

    public string postalCode
    {
        get { return this._postalCode; }
        set { this._postalCode = value; }
    }
    private string _postalCode = string.Empty;

    /// <summary>
    /// Kept as a string, so leading zeros and non-digit characters survive exactly as typed.
    /// </summary>
    public string BHFRegNo
    {
        get { return this._BHFRegNo; }
        set { this._BHFRegNo = value; }
    }
    private string _BHFRegNo = string.Empty;

    public string HPCSARegNo
    {
        get { return this._HPCSARegNo; }
        set { this._HPCSARegNo = value; }
    }
    private string _HPCSARegNo = string.Empty;

    public string email
    {
        get { return this._email; }
        set { this._email = value; }
    }
    private string _email = string.Empty;

    public string tel
    {
        get { return this._tel; }
        set { this._tel = value; }
    }
    private string _tel = string.Empty;

    /// <summary>
    /// Empty; the defaults come from the field initializers above, which run before this body.
    /// </summary>
    public oDoctor()
    {
    }
}
