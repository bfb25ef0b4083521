/*
 * Holds one symptom text with an Int32 patientType and an isActive flag as a serializable record
 * whose properties just read and write private fields.
 */
using System;

[Serializable()]
public class oMedicalSymptom
{
	#region Variables

	private Int32 _recId = 0;
	private Int32 _patientType = 0;
	/// <summary>
	/// isActive defaults to false, so a newly built symptom counts as inactive until it is set.
	/// </summary>
	private Boolean _isActive = false;
	private String _symptom = String.Empty;

	#endregion Variables

	#region Constructor

	public oMedicalSymptom ()
	{ }

	#endregion Constructor

	#region Properties

	public Int32 recId { get { return this._recId; } set { this._recId = value; } }
	public Int32 patientType { get { return this._patientType; } set { this._patientType = value; } }
	public Boolean isActive { get { return this._isActive; } set { this._isActive = value; } }
	public String symptom { get { return this._symptom; } set { this._symptom = value; } }

	#endregion Properties
}
