/*
 * Carries one deposit record's payment date, amount, method and destination account details as a
 * serializable value holder whose properties only read and write private fields.
 */
using System;

[Serializable()]
public class oMSEraBankDeposit
{
	#region Variables

	private Int32 _recId = 0;
	/// <summary>
	/// eraId is a plain Int32 with no check that any matching record exists, and 0, its default, is
	/// also what an unassigned instance reports.
	/// </summary>
	private Int32 _eraId = 0;
	/// <summary>
	/// paymentDate keeps DateTime.MinValue until set, so code reading it has to treat that value as
	/// no date.
	/// </summary>
	private DateTime _paymentDate = DateTime.MinValue;
	private Decimal _paymentAmount = 0;
	/// <summary>
	/// Account number, branch code and reference are strings, so leading zeros are kept as given; a
	/// setter can still store null over the empty default.
	/// </summary>
	private String _paidToAccountNumber = String.Empty;
	private String _paidToBranchCode = String.Empty;
	private String _paidToBankName = String.Empty;
	private String _paymentMethod = String.Empty;
	private String _paymentReferenceNumber = String.Empty;

	#endregion Variables

	#region Constructor

	public oMSEraBankDeposit ()
	{ }

	#endregion Constructor

	#region Properties

	public Int32 recId { get { return this._recId; } set { this._recId = value; } }
	public Int32 eraId { get { return this._eraId; } set { this._eraId = value; } }
	public DateTime paymentDate { get { return this._paymentDate; } set { this._paymentDate = value; } }
	public Decimal paymentAmount { get { return this._paymentAmount; } set { this._paymentAmount = value; } }
	public String paidToAccountNumber { get { return this._paidToAccountNumber; } set { this._paidToAccountNumber = value; } }
	public String paidToBranchCode { get { return this._paidToBranchCode; } set { this._paidToBranchCode = value; } }
	public String paidToBankName { get { return this._paidToBankName; } set { this._paidToBankName = value; } }
	public String paymentMethod { get { return this._paymentMethod; } set { this._paymentMethod = value; } }
	public String paymentReferenceNumber { get { return this._paymentReferenceNumber; } set { this._paymentReferenceNumber = value; } }
	#endregion Properties
}
