/*
 * Holds one sales line as a serializable object whose public get/set properties read and write
 * private backing fields directly. Defaults are 0, DateTime.MinValue, false, 0.0M and
 * string.Empty, so nothing is null until a caller assigns it. No property derives from another and
 * none validates input, so totals, dates and flags stay exactly as set, in whatever order callers
 * write them.
 */
using System;

/// <summary>
/// [Serializable] makes field-based formatters such as BinaryFormatter persist the private field
/// names below, so renaming a field alters the stored shape.
/// </summary>
[Serializable()]

public class oSales
{

    int _recId = 0;
    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    int _surfaceItemId = 0;
    public int surfaceItemId
    {
        get { return _surfaceItemId; }
        set { _surfaceItemId = value; }
    }

    /// <summary>
    /// invoiceNo and receiptNo are independent ints that both default to 0.
    /// </summary>
    int _invoiceNo = 0;
    public int invoiceNo
    {
        get { return _invoiceNo; }
        set { _invoiceNo = value; }
    }

    int _receiptNo = 0;
    public int receiptNo
    {
        get { return _receiptNo; }
        set { _receiptNo = value; }
    }

    int _userId = 0;
    public int userId
    {
        get { return _userId; }
        set { _userId = value; }
    }

    int _sequence = 0;
    public int sequence
    {
        get { return _sequence; }
        set { _sequence = value; }
    }

    /// <summary>
    /// statusId is a bare int; the class holds no status text and does not check the value against
    /// any list.
    /// </summary>
    int _statusId = 0;
    public int statusId
    {
        get { return _statusId; }
        set { _statusId = value; }
    }


    /// <summary>
    /// updateUserId and updateDate are not filled automatically when other properties change. They
    /// stay at 0 and MinValue unless a caller sets them.
    /// </summary>
    int _updateUserId = 0;
    public int updateUserId
    {
        get { return _updateUserId; }
        set { _updateUserId = value; }
    }

    DateTime _dateOfService = DateTime.MinValue;
    public DateTime dateOfService
    {
        get { return _dateOfService; }
        set { _dateOfService = value; }
    }

    DateTime _dateOfCapture = DateTime.MinValue;
    public DateTime dateOfCapture
    {
        get { return _dateOfCapture; }
        set { _dateOfCapture = value; }
    }

    /// <summary>
    /// dateDue is not derived from dateOfService or dateOfCapture and stays at DateTime.MinValue
    /// until set.
    /// </summary>
    DateTime _dateDue = DateTime.MinValue;
    public DateTime dateDue
    {
        get { return _dateDue; }
        set { _dateDue = value; }
    }

    DateTime _updateDate = DateTime.MinValue;
    public DateTime updateDate
    {
        get { return _updateDate; }
        set { _updateDate = value; }
    }

    bool _isVisible = false;
    public bool isVisible
    {
        get { return _isVisible; }
        set { _isVisible = value; }
    }

    /// <summary>
    /// isDraft and emailSent are independent flags that both start false.
    /// </summary>
    bool _isDraft = false;
    public bool isDraft
    {
        get { return _isDraft; }
        set { _isDraft = value; }
    }

    bool _emailSent = false;
    public bool emailSent
    {
        get { return _emailSent; }
        set { _emailSent = value; }
    }

    /// <summary>
    /// amount is stored, not computed from qty and unitFee. For example, qty 3 and unitFee 10.00
    /// leave amount at 0.0M until 30.00 is assigned.
    /// </summary>
    decimal _qty = 0.0M;
    public decimal qty
    {
        get { return _qty; }
        set { _qty = value; }
    }

    decimal _unitFee = 0.0M;
    public decimal unitFee
    {
        get { return _unitFee; }
        set { _unitFee = value; }
    }

    decimal _amount = 0.0M;
    public decimal amount
    {
        get { return _amount; }
        set { _amount = value; }
    }

    decimal _allocated = 0.0M;
    public decimal allocated
    {
        get { return _allocated; }
        set { _allocated = value; }
    }

    /// <summary>
    /// runningBal is a stored value that no setter here recalculates when amount or allocated
    /// change.
    /// </summary>
    decimal _runningBal = 0.0M;
    public decimal runningBal
    {
        get { return _runningBal; }
        set { _runningBal = value; }
    }

    /// <summary>
    /// vatRate is only stored; the class never applies it to amount or unitFee.
    /// </summary>
    decimal _vatRate = 0.0M;
    public decimal vatRate
    {
        get { return _vatRate; }
        set { _vatRate = value; }
    }

    string _name = string.Empty;
    public string name
    {
        get { return _name; }
        set { _name = value; }
    }

    string _surname = string.Empty;
    public string surname
    {
        get { return _surname; }
        set { _surname = value; }
    }

    string _title = string.Empty;
    public string title
    {
        get { return _title; }
        set { _title = value; }
    }

    string _initials = string.Empty;
    public string initials
    {
        get { return _initials; }
        set { _initials = value; }
    }


    string _itemCode = string.Empty;
    public string itemCode
    {
        get { return _itemCode; }
        set { _itemCode = value; }
    }

    string _itemDescription = string.Empty;
    public string itemDescription
    {
        get { return _itemDescription; }
        set { _itemDescription = value; }
    }

    /// <summary>
    /// vatNum is text, so any formatting or leading zeros are kept as given.
    /// </summary>
    string _vatNum = string.Empty;
    public string vatNum
    {
        get { return _vatNum; }
        set { _vatNum = value; }
    }

    string _accountNo = string.Empty;
    public string accountNo
    {
        get { return _accountNo; }
        set { _accountNo = value; }
    }

    /// <summary>
    /// emailCC is a single string beside email. The class does not split, join or validate
    /// addresses in either field.
    /// </summary>
    string _emailCC = string.Empty;
    public string emailCC
    {
        get { return _emailCC; }
        set { _emailCC = value; }
    }

    /// <summary>
    /// itemType is a string here, whereas oSalesItem.itemType is an int.
    /// </summary>
    string _itemType = string.Empty;
    public string itemType
    {
        get { return _itemType; }
        set { _itemType = value; }
    }

    string _reference = string.Empty;
    public string reference
    {
        get { return _reference; }
        set { _reference = value; }
    }

    string _comments = string.Empty;
    public string comments
    {
        get { return _comments; }
        set { _comments = value; }
    }

    /// <summary>
    /// allocatedReference is independent of allocated, so a reference can be set with a zero
    /// allocation or the reverse.
    /// </summary>
    string _allocatedReference = string.Empty;
    public string allocatedReference
    {
        get { return _allocatedReference; }
        set { _allocatedReference = value; }
    }

    string _postalAddress = string.Empty;
    public string postalAddress
    {
        get { return _postalAddress; }
        set { _postalAddress = value; }
    }

    string _email = string.Empty;
    public string email
    {
        get { return _email; }
        set { _email = value; }
    }

}
