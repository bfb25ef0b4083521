/*
 * Describes one procedure code with flags, a Decimal modifier, a nappi code and suffix, five ICD
 * slots, notes and comments, as serializable fields with pass-through properties. Its members
 * match oMedicalProcedure except that it lacks useMacroRate, procedureAbbreviation and
 * macroProcedures, so copying from oMedicalProcedure drops those three.
 */
using System;

[Serializable()]
public class oProcedure
{
	#region Variables

	private String _notes = String.Empty;
	private Int32 _recId = 0;
	/// <summary>
	/// codeType and stockType are Int32 values defaulting to 0, and this type fixes no meaning for
	/// any number.
	/// </summary>
	private Int32 _codeType = 0;
	private Int32 _stockType = 0;
	/// <summary>
	/// The four flags all default to false and are independent: setting one never changes another.
	/// </summary>
	private Boolean _claimActive = false;
	private Boolean _modifierRule = false;
	private Boolean _nonSurgical = false;
	private Boolean _additionalDescription = false;
	/// <summary>
	/// modifier is a Decimal stored as given and never applied to any amount by this type.
	/// </summary>
	private Decimal _modifier = 0;
	private String _code = String.Empty;
	private String _description = String.Empty;
	private String _comments = String.Empty;
	private String _nappi = String.Empty;
	private String _nappiSuffix = String.Empty;
	/// <summary>
	/// icd1 to icd5 are separate strings defaulting to empty, so callers must check each slot on
	/// its own.
	/// </summary>
	private String _icd1 = String.Empty;
	private String _icd2 = String.Empty;
	private String _icd3 = String.Empty;
	private String _icd4 = String.Empty;
	private String _icd5 = String.Empty;
	private String _consumableCode = String.Empty;
	/// <summary>
	/// additionalDescriptionOptions is one string that the type never splits or checks, even when
	/// additionalDescription is false.
	/// </summary>
	private String _additionalDescriptionOptions = String.Empty;

	#endregion Variables

	#region Constructor

	public oProcedure ()
	{ }

	#endregion Constructor

	#region Properties

	public String notes { get { return this._notes; } set { this._notes = value; } }
	public Int32 recId { get { return this._recId; } set { this._recId = value; } }
	public Int32 codeType { get { return this._codeType; } set { this._codeType = value; } }
	public Int32 stockType { get { return this._stockType; } set { this._stockType = value; } }
	public Boolean claimActive { get { return this._claimActive; } set { this._claimActive = value; } }
	public Boolean modifierRule { get { return this._modifierRule; } set { this._modifierRule = value; } }
	public Boolean nonSurgical { get { return this._nonSurgical; } set { this._nonSurgical = value; } }
	public Boolean additionalDescription { get { return this._additionalDescription; } set { this._additionalDescription = value; } }
	public Decimal modifier { get { return this._modifier; } set { this._modifier = value; } }
	public String code { get { return this._code; } set { this._code = value; } }
	public String description { get { return this._description; } set { this._description = value; } }
	public String comments { get { return this._comments; } set { this._comments = value; } }
	public String nappi { get { return this._nappi; } set { this._nappi = value; } }
	public String nappiSuffix { get { return this._nappiSuffix; } set { this._nappiSuffix = value; } }
	public String icd1 { get { return this._icd1; } set { this._icd1 = value; } }
	public String icd2 { get { return this._icd2; } set { this._icd2 = value; } }
	public String icd3 { get { return this._icd3; } set { this._icd3 = value; } }
	public String icd4 { get { return this._icd4; } set { this._icd4 = value; } }
	public String icd5 { get { return this._icd5; } set { this._icd5 = value; } }
	public String consumableCode { get { return this._consumableCode; } set { this._consumableCode = value; } }
	public string additionalDescriptionOptions { get { return this._additionalDescriptionOptions; } set { this._additionalDescriptionOptions = value; } }
	#endregion Properties
}
