/*
 * Stores one claim line's treatment date, claimed and paid amounts, result code and item codes as
 * serializable fields exposed through pass-through properties with no validation.
 */
using System;

[Serializable()]
public class oMSEraClaimItem
{
	#region Variables

	private Int32 _recId = 0;
	/// <summary>
	/// eraMemberId is an Int32 key, while claimAccountId below is a String, so any join that uses
	/// both kinds of id needs a conversion.
	/// </summary>
	private Int32 _eraMemberId = 0;
	private DateTime _treatmentStartDate = DateTime.MinValue;
	/// <summary>
	/// Both Decimal amounts start at 0 and are kept as assigned; totalItemPaidAmount is not worked
	/// out from itemClaimAmount here.
	/// </summary>
	private Decimal _itemClaimAmount = 0;
	private Decimal _totalItemPaidAmount = 0;
	private String _claimAccountId = String.Empty;
	private String _claimResponseResultCode = String.Empty;
	private String _procedureCode = String.Empty;
	private String _nappiCode = String.Empty;

	#endregion Variables

	#region Constructor

	public oMSEraClaimItem ()
	{ }

	#endregion Constructor

	#region Properties

	public Int32 recId { get { return this._recId; } set { this._recId = value; } }
	public Int32 eraMemberId { get { return this._eraMemberId; } set { this._eraMemberId = value; } }
	public DateTime treatmentStartDate { get { return this._treatmentStartDate; } set { this._treatmentStartDate = value; } }
	public Decimal itemClaimAmount { get { return this._itemClaimAmount; } set { this._itemClaimAmount = value; } }
	public Decimal totalItemPaidAmount { get { return this._totalItemPaidAmount; } set { this._totalItemPaidAmount = value; } }
	public String claimAccountId { get { return this._claimAccountId; } set { this._claimAccountId = value; } }
	public String claimResponseResultCode { get { return this._claimResponseResultCode; } set { this._claimResponseResultCode = value; } }
	public String procedureCode { get { return this._procedureCode; } set { this._procedureCode = value; } }
	public String nappiCode { get { return this._nappiCode; } set { this._nappiCode = value; } }
	#endregion Properties
}
