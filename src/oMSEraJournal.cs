/*
 * Stores one journal entry's date, amount and description plus an Int32 eraId, as serializable
 * fields with plain get/set access and no checks.
 */
using System;

[Serializable()]
public class oMSEraJournal
{
	#region Variables

	private Int32 _recId = 0;
	private Int32 _eraId = 0;
	private DateTime _journalDate = DateTime.MinValue;
	/// <summary>
	/// journalAmount keeps whatever sign it is given, because this type enforces neither positive
	/// nor negative values.
	/// </summary>
	private Decimal _journalAmount = 0;
	private String _journalDescription = String.Empty;

	#endregion Variables

	#region Constructor

	public oMSEraJournal ()
	{ }

	#endregion Constructor

	#region Properties

	public Int32 recId { get { return this._recId; } set { this._recId = value; } }
	public Int32 eraId { get { return this._eraId; } set { this._eraId = value; } }
	public DateTime journalDate { get { return this._journalDate; } set { this._journalDate = value; } }
	public Decimal journalAmount { get { return this._journalAmount; } set { this._journalAmount = value; } }
	public String journalDescription { get { return this._journalDescription; } set { this._journalDescription = value; } }
	#endregion Properties
}
