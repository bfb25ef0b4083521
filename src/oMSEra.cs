/*
 * Holds the header values of one era record (issue date, opening and closing balances, three
 * totals, scheme details, a reference number and a disclaimer) as plain fields behind get/set
 * properties, with no logic, checks or computed members. A new instance starts with zero numbers,
 * DateTime.MinValue for the issue date and empty strings, so callers fill it field by field after
 * the parameterless constructor.
 */
using System;

/// <summary>
/// Serializable makes serializers that honour this attribute, such as BinaryFormatter, write the
/// private backing fields, so renaming or retyping a field changes the serialized form.
/// </summary>
[Serializable()]
public class oMSEra
{
	#region Variables

	private Int32 _recId = 0;
	private Int32 _fetchResponseId = 0;
	/// <summary>
	/// DateTime.MinValue stands for an issue date not yet set, and a real date equal to it can't be
	/// told apart from that.
	/// </summary>
	private DateTime _eraIssueDate = DateTime.MinValue;
	/// <summary>
	/// The five Decimal amounts are stored exactly as assigned: nothing here sums, rounds or checks
	/// one against another, so closingBalance is never worked out from openingBalance.
	/// </summary>
	private Decimal _openingBalance = 0;
	private Decimal _closingBalance = 0;
	private Decimal _totalEraClaimedAmount = 0;
	private Decimal _totalEraPaidAmount = 0;
	private Decimal _totalEraJournalAmount = 0;
	private String _medicalSchemeName = String.Empty;
	private String _medicalSchemeAdministrator = String.Empty;
	private String _medicalSchemeRegistrationNumber = String.Empty;
	private String _eraReferenceNumber = String.Empty;
	private String _disclaimer = String.Empty;

	#endregion Variables

	#region Constructor

	public oMSEra ()
	{ }

	#endregion Constructor

	#region Properties

	public Int32 recId { get { return this._recId; } set { this._recId = value; } }
	public Int32 fetchResponseId { get { return this._fetchResponseId; } set { this._fetchResponseId = value; } }
	public DateTime eraIssueDate { get { return this._eraIssueDate; } set { this._eraIssueDate = value; } }
	public Decimal openingBalance { get { return this._openingBalance; } set { this._openingBalance = value; } }
	public Decimal closingBalance { get { return this._closingBalance; } set { this._closingBalance = value; } }
	public Decimal totalEraClaimedAmount { get { return this._totalEraClaimedAmount; } set { this._totalEraClaimedAmount = value; } }
	public Decimal totalEraPaidAmount { get { return this._totalEraPaidAmount; } set { this._totalEraPaidAmount = value; } }
	public Decimal totalEraJournalAmount { get { return this._totalEraJournalAmount; } set { this._totalEraJournalAmount = value; } }
	public String medicalSchemeName { get { return this._medicalSchemeName; } set { this._medicalSchemeName = value; } }
	public String medicalSchemeAdministrator { get { return this._medicalSchemeAdministrator; } set { this._medicalSchemeAdministrator = value; } }
	public String medicalSchemeRegistrationNumber { get { return this._medicalSchemeRegistrationNumber; } set { this._medicalSchemeRegistrationNumber = value; } }
	public String eraReferenceNumber { get { return this._eraReferenceNumber; } set { this._eraReferenceNumber = value; } }
	public String disclaimer { get { return this._disclaimer; } set { this._disclaimer = value; } }
	#endregion Properties
}
