/*
 * Holds one member and patient entry (identity strings, a date of birth and four Decimal totals)
 * as serializable fields behind pass-through properties. A new instance has 0 for its ids and
 * totals, DateTime.MinValue for the birth date and empty strings. Nothing here relates the totals
 * to each other or to any item records.
 */
using System;

[Serializable()]
public class oMSEraMember
{
	#region Variables

	private Int32 _recId = 0;
	private Int32 _eraId = 0;
	/// <summary>
	/// patientDOB stays DateTime.MinValue until assigned, so age or date display code has to check
	/// for that value first.
	/// </summary>
	private DateTime _patientDOB = DateTime.MinValue;
	/// <summary>
	/// The four totals are stored as assigned and none is computed from the others, so a caller
	/// that changes one must set the related ones itself.
	/// </summary>
	private Decimal _totalClaimedAmount = 0;
	private Decimal _totalItemPaidAmount = 0;
	private Decimal _totalPaidToMember = 0;
	private Decimal _totalPatientLiablePortion = 0;
	private String _memberSurname = String.Empty;
	private String _memberFullName = String.Empty;
	/// <summary>
	/// Membership number, dependant code, ID number and account number are strings, so leading
	/// zeros and any letters survive exactly as given.
	/// </summary>
	private String _membershipNo = String.Empty;
	private String _dependantCode = String.Empty;
	private String _patientSurname = String.Empty;
	private String _patientInitials = String.Empty;
	private String _patientFullName = String.Empty;
	private String _patientIdNumber = String.Empty;
	private String _patientAccountNo = String.Empty;

	#endregion Variables

	#region Constructor

	public oMSEraMember ()
	{ }

	#endregion Constructor

	#region Properties

	public Int32 recId { get { return this._recId; } set { this._recId = value; } }
	public Int32 eraId { get { return this._eraId; } set { this._eraId = value; } }
	public DateTime patientDOB { get { return this._patientDOB; } set { this._patientDOB = value; } }
	public Decimal totalClaimedAmount { get { return this._totalClaimedAmount; } set { this._totalClaimedAmount = value; } }
	public Decimal totalItemPaidAmount { get { return this._totalItemPaidAmount; } set { this._totalItemPaidAmount = value; } }
	public Decimal totalPaidToMember { get { return this._totalPaidToMember; } set { this._totalPaidToMember = value; } }
	public Decimal totalPatientLiablePortion { get { return this._totalPatientLiablePortion; } set { this._totalPatientLiablePortion = value; } }
	public String memberSurname { get { return this._memberSurname; } set { this._memberSurname = value; } }
	public String memberFullName { get { return this._memberFullName; } set { this._memberFullName = value; } }
	public String membershipNo { get { return this._membershipNo; } set { this._membershipNo = value; } }
	public String dependantCode { get { return this._dependantCode; } set { this._dependantCode = value; } }
	public String patientSurname { get { return this._patientSurname; } set { this._patientSurname = value; } }
	public String patientInitials { get { return this._patientInitials; } set { this._patientInitials = value; } }
	public String patientFullName { get { return this._patientFullName; } set { this._patientFullName = value; } }
	public String patientIdNumber { get { return this._patientIdNumber; } set { this._patientIdNumber = value; } }
	public String patientAccountNo { get { return this._patientAccountNo; } set { this._patientAccountNo = value; } }
	#endregion Properties
}
