/*
 * Holds one doctor's record: the practice it belongs to by int id, member and assistant flags with
 * an int assistantType, name parts, three address lines and a postal code, phone, fax and email,
 * free-text details, and two registration numbers. Every property stores and returns its field
 * unchanged, so no format, length or null check happens here.
 */
using System;

[Serializable]
public class oMedicalDoctor
{
    private int _recId = 0;
    private int _practiceId = 0;
    /// <summary>
    /// assistantType is an int stored apart from isAssistant; the class does not tie the two, so a
    /// value can be set while isAssistant is false.
    /// </summary>
    private int _assistantType = 0;
    private bool _isMember = false;
    /// <summary>
    /// isMember and isAssistant are separate flags, and both may be true or false at once.
    /// </summary>
    private bool _isAssistant = false;
    private string _title = string.Empty;
    private string _initials = string.Empty;
    private string _name = string.Empty;
    private string _surname = string.Empty;
    private string _address1 = string.Empty;
    private string _address2 = string.Empty;
    private string _mobile = string.Empty;
    private string _fax = string.Empty;
    private string _details = string.Empty;
    private string _address3 = string.Empty;
    private string _postalCode = string.Empty;
    /// <summary>
    /// The registration numbers are strings, so leading zeros and separators are kept exactly as
    /// entered.
    /// </summary>
    private string _BHFRegNo = string.Empty;
    private string _HPCSARegNo = string.Empty;
    private string _email = string.Empty;
    /// <summary>
    /// Each string field starts as string.Empty; assigning null through a setter stores null.
    /// </summary>
    private string _tel = string.Empty;

    public oMedicalDoctor() { }

    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    public int practiceId
    {
        get { return _practiceId; }
        set { _practiceId = value; }
    }

    public int assistantType
    {
        get { return _assistantType; }
        set { _assistantType = value; }
    }

    public bool isMember
    {
        get { return _isMember; }
        set { _isMember = value; }
    }

    public bool isAssistant
    {
        get { return _isAssistant; }
        set { _isAssistant = value; }
    }

    public string title
    {
        get { return _title; }
        set { _title = value; }
    }

    public string initials
    {
        get { return _initials; }
        set { _initials = value; }
    }

    public string name
    {
        get { return _name; }
        set { _name = value; }
    }

    public string surname
    {
        get { return _surname; }
        set { _surname = value; }
    }

    public string address1
    {
        get { return _address1; }
        set { _address1 = value; }
    }

    public string address2
    {
        get { return _address2; }
        set { _address2 = value; }
    }

    public string mobile
    {
        get { return _mobile; }
        set { _mobile = value; }
    }

    public string fax
    {
        get { return _fax; }
        set { _fax = value; }
    }

    public string details
    {
        get { return _details; }
        set { _details = value; }
    }

    public string address3
    {
        get { return _address3; }
        set { _address3 = value; }
    }

    public string postalCode
    {
        get { return _postalCode; }
        set { _postalCode = value; }
    }

    public string BHFRegNo
    {
        get { return _BHFRegNo; }
        set { _BHFRegNo = value; }
    }

    public string HPCSARegNo
    {
        get { return _HPCSARegNo; }
        set { _HPCSARegNo = value; }
    }

    public string email
    {
        get { return _email; }
        set { _email = value; }
    }

    public string tel
    {
        get { return _tel; }
        set { _tel = value; }
    }
}
