/*
 * Holds one purchase entry with its names, item, document numbers, dates, status, flags and
 * amounts as serializable fields behind pass-through properties. Every value is stored as
 * assigned: amount, allocated and runningBal aren't computed from qty, unitFee or vatRate here, so
 * a caller that changes one figure must update the related ones. A new instance has zero numbers,
 * DateTime.MinValue dates, false flags and empty strings.
 */
using System;

[Serializable()]
public class oPurchases
{
	#region Variables

	private Int32 _recId = 0;
	private Int32 _surfaceItemId = 0;
	/// <summary>
	/// invoiceNo and receiptNo default to 0, so a reader can't tell an unassigned number from a
	/// stored 0.
	/// </summary>
	private Int32 _invoiceNo = 0;
	private Int32 _receiptNo = 0;
	private Int32 _userId = 0;
	/// <summary>
	/// sequence and statusId are bare Int32 values whose meanings this type doesn't fix.
	/// </summary>
	private Int32 _sequence = 0;
	private Int32 _statusId = 0;
	private Int32 _updateUserId = 0;
	/// <summary>
	/// Each of the four dates stays DateTime.MinValue until set, and a MinValue dateDue compares
	/// earlier than any real date, so an overdue check on an unset instance returns true.
	/// </summary>
	private DateTime _dateOfService = DateTime.MinValue;
	private DateTime _dateOfCapture = DateTime.MinValue;
	private DateTime _dateDue = DateTime.MinValue;
	private DateTime _updateDate = DateTime.MinValue;
	/// <summary>
	/// isVisible, isDraft and emailSent are independent flags defaulting to false, and nothing here
	/// stops a draft from also being marked visible or emailed.
	/// </summary>
	private Boolean _isVisible = false;
	private Boolean _isDraft = false;
	private Boolean _emailSent = false;
	/// <summary>
	/// The figures relate only if callers keep them so: with qty 2 and unitFee 50, amount stays 0,
	/// not 100, until it is assigned.
	/// </summary>
	private Decimal _qty = 0;
	private Decimal _unitFee = 0;
	private Decimal _amount = 0;
	private Decimal _allocated = 0;
	private Decimal _runningBal = 0;
	/// <summary>
	/// vatRate is a plain Decimal, and this type doesn't fix whether it holds a fraction or a
	/// percentage.
	/// </summary>
	private Decimal _vatRate = 0;
	private String _name = String.Empty;
	private String _surname = String.Empty;
	private String _title = String.Empty;
	private String _initials = String.Empty;
	private String _itemCode = String.Empty;
	private String _itemDescription = String.Empty;
	/// <summary>
	/// vatNum and accountNo are strings, so leading zeros and letters are kept exactly as given.
	/// </summary>
	private String _vatNum = String.Empty;
	private String _accountNo = String.Empty;
	/// <summary>
	/// email and emailCC are separate strings with no format checks, and emailCC holds whatever
	/// text a caller assigns.
	/// </summary>
	private String _emailCC = String.Empty;
	private String _itemType = String.Empty;
	private String _reference = String.Empty;
	private String _comments = String.Empty;
	private String _allocatedReference = String.Empty;
	private String _postalAddress = String.Empty;
	private String _email = String.Empty;

	#endregion Variables

	#region Constructor

	public oPurchases ()
	{ }

	#endregion Constructor

	#region Properties

	public Int32 recId { get { return this._recId; } set { this._recId = value; } }
	public Int32 surfaceItemId { get { return this._surfaceItemId; } set { this._surfaceItemId = value; } }
	public Int32 invoiceNo { get { return this._invoiceNo; } set { this._invoiceNo = value; } }
	public Int32 receiptNo { get { return this._receiptNo; } set { this._receiptNo = value; } }
	public Int32 userId { get { return this._userId; } set { this._userId = value; } }
	public Int32 sequence { get { return this._sequence; } set { this._sequence = value; } }
	public Int32 statusId { get { return this._statusId; } set { this._statusId = value; } }
	public Int32 updateUserId { get { return this._updateUserId; } set { this._updateUserId = value; } }
	public DateTime dateOfService { get { return this._dateOfService; } set { this._dateOfService = value; } }
	public DateTime dateOfCapture { get { return this._dateOfCapture; } set { this._dateOfCapture = value; } }
	public DateTime dateDue { get { return this._dateDue; } set { this._dateDue = value; } }
	public DateTime updateDate { get { return this._updateDate; } set { this._updateDate = value; } }
	public Boolean isVisible { get { return this._isVisible; } set { this._isVisible = value; } }
	public Boolean isDraft { get { return this._isDraft; } set { this._isDraft = value; } }
	public Boolean emailSent { get { return this._emailSent; } set { this._emailSent = value; } }
	public Decimal qty { get { return this._qty; } set { this._qty = value; } }
	public Decimal unitFee { get { return this._unitFee; } set { this._unitFee = value; } }
	public Decimal amount { get { return this._amount; } set { this._amount = value; } }
	public Decimal allocated { get { return this._allocated; } set { this._allocated = value; } }
	public Decimal runningBal { get { return this._runningBal; } set { this._runningBal = value; } }
	public Decimal vatRate { get { return this._vatRate; } set { this._vatRate = value; } }
	public String name { get { return this._name; } set { this._name = value; } }
	public String surname { get { return this._surname; } set { this._surname = value; } }
	public String title { get { return this._title; } set { this._title = value; } }
	public String initials { get { return this._initials; } set { this._initials = value; } }
	public String itemCode { get { return this._itemCode; } set { this._itemCode = value; } }
	public String itemDescription { get { return this._itemDescription; } set { this._itemDescription = value; } }
	public String vatNum { get { return this._vatNum; } set { this._vatNum = value; } }
	public String accountNo { get { return this._accountNo; } set { this._accountNo = value; } }
	public String emailCC { get { return this._emailCC; } set { this._emailCC = value; } }
	public String itemType { get { return this._itemType; } set { this._itemType = value; } }
	public String reference { get { return this._reference; } set { this._reference = value; } }
	public String comments { get { return this._comments; } set { this._comments = value; } }
	public String allocatedReference { get { return this._allocatedReference; } set { this._allocatedReference = value; } }
	public String postalAddress { get { return this._postalAddress; } set { this._postalAddress = value; } }
	public String email { get { return this._email; } set { this._email = value; } }
	#endregion Properties
}
