using System;

/// <summary>
/// class oMSMsvPatient extensions.
/// </summary>
[Serializable()]
public class oMSMsvPatient
{
    /// <summary>
    /// The record identifier
    /// </summary>
    private int _recId = 0;
    /// <summary>
    /// Gets or sets the record identifier.
    /// </summary>
    /// <value>The record identifier.</value>
    public int recId
    {
        // [Serializable]; keep private field names stable for stored data.
        get { return _recId; }
        set { _recId = value; }
    }

    /// <summary>
    /// The MSV identifier
    /// </summary>
    private int _msvId = 0;
    /// <summary>
    /// Gets or sets the MSV identifier.
    /// </summary>
    /// <value>The MSV identifier.</value>
    public int msvId
    {
        // Links this patient to an oMSMsv record by its recId; 0 means not yet linked.
        get { return _msvId; }
        set { _msvId = value; }
    }

    /// <summary>
    /// The patient date of birth
    /// </summary>
    private DateTime _patientDOB = DateTime.MinValue;
    /// <summary>
    /// Gets or sets the patient date of birth.
    /// </summary>
    /// <value>The patient date of birth.</value>
    public DateTime patientDOB
    {
        // Defaults to DateTime.MinValue, so an unknown birth date reads as MinValue; any age
        // worked out from it would be wrong.
        get { return _patientDOB; }
        set { _patientDOB = value; }
    }

    /// <summary>
    /// The dependant code
    /// </summary>
    private string _dependantCode = string.Empty;
    /// <summary>
    /// Gets or sets the dependant code.
    /// </summary>
    /// <value>The dependant code.</value>
    public string dependantCode
    {
        // The dependant code is text, so "01" and "1" count as different values.
        get { return _dependantCode; }
        set { _dependantCode = value; }
    }

    /// <summary>
    /// The patient surname
    /// </summary>
    private string _patientSurname = string.Empty;
    /// <summary>
    /// Gets or sets the patient surname.
    /// </summary>
    /// <value>The patient surname.</value>
    public string patientSurname
    {
        get { return _patientSurname; }
        set { _patientSurname = value; }
    }

    /// <summary>
    /// The patient initials
    /// </summary>
    private string _patientInitials = string.Empty;
    /// <summary>
    /// Gets or sets the patient initials.
    /// </summary>
    /// <value>The patient initials.</value>
    public string patientInitials
    {
        get { return _patientInitials; }
        set { _patientInitials = value; }
    }

    /// <summary>
    /// The patient full name
    /// </summary>
    private string _patientFullName = string.Empty;
    /// <summary>
    /// Gets or sets the name of the patient full.
    /// </summary>
    /// <value>The name of the patient full.</value>
    public string patientFullName
    {
        // The full name is stored as given and is not built from surname and initials.
        get { return _patientFullName; }
        set { _patientFullName = value; }
    }

    /// <summary>
    /// The patient gender
    /// </summary>
    private string _patientGender = string.Empty;
    /// <summary>
    /// Gets or sets the patient gender.
    /// </summary>
    /// <value>The patient gender.</value>
    public string patientGender
    {
        // Gender and relation code are free strings with no fixed set of values here.
        get { return _patientGender; }
        set { _patientGender = value; }
    }

    /// <summary>
    /// The patient relation code
    /// </summary>
    private string _patientRelationCode = string.Empty;
    /// <summary>
    /// Gets or sets the patient relation code.
    /// </summary>
    /// <value>The patient relation code.</value>
    public string patientRelationCode
    {
        get { return _patientRelationCode; }
        set { _patientRelationCode = value; }
    }

    /// <summary>
    /// The patient identifier number
    /// </summary>
    private string _patientIdNumber = string.Empty;
    /// <summary>
    /// Gets or sets the patient identifier number.
    /// </summary>
    /// <value>The patient identifier number.</value>
    public string patientIdNumber
    {
        get { return _patientIdNumber; }
        set { _patientIdNumber = value; }
    }
}
