/*
 * Holds one traumatic-event text with an Int32 patientType and an isActive flag as a serializable
 * record that matches oMedicalSymptom field for field, apart from the name of the text field.
 */
using System;

[Serializable()]
public class oMedicalTraumaticEvent
{
	#region Variables

	private Int32 _recId = 0;
	private Int32 _patientType = 0;
	/// <summary>
	/// isActive starts false, so new instances read as inactive.
	/// </summary>
	private Boolean _isActive = false;
	private String _traumaticEvent = String.Empty;

	#endregion Variables

	#region Constructor

	public oMedicalTraumaticEvent ()
	{ }

	#endregion Constructor

	#region Properties

	public Int32 recId { get { return this._recId; } set { this._recId = value; } }
	public Int32 patientType { get { return this._patientType; } set { this._patientType = value; } }
	public Boolean isActive { get { return this._isActive; } set { this._isActive = value; } }
	public String traumaticEvent { get { return this._traumaticEvent; } set { this._traumaticEvent = value; } }

	#endregion Properties
}
