using System;

/// <summary>
/// class oMSMsvResponsePatient extensions.
/// </summary>
[Serializable()]
public class oMSMsvResponsePatient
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
        // [Serializable]; keep private field names stable.
        get { return _recId; }
        set { _recId = value; }
    }

    /// <summary>
    /// The MSV response identifier
    /// </summary>
    private int _msvResponseId = 0;
    /// <summary>
    /// Gets or sets the MSV response identifier.
    /// </summary>
    /// <value>The MSV response identifier.</value>
    public int msvResponseId
    {
        // Points to the parent oMSMsvResponse by recId; 0 means not yet linked.
        get { return _msvResponseId; }
        set { _msvResponseId = value; }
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
        get { return _patientDOB; }
        set { _patientDOB = value; }
    }

    /// <summary>
    /// The med scheme effective date
    /// </summary>
    private DateTime _medSchemeEffectiveDate = DateTime.MinValue;
    /// <summary>
    /// Gets or sets the med scheme effective date.
    /// </summary>
    /// <value>The med scheme effective date.</value>
    public DateTime medSchemeEffectiveDate
    {
        // Defaults to DateTime.MinValue, so a missing effective date reads as the earliest
        // possible date.
        get { return _medSchemeEffectiveDate; }
        set { _medSchemeEffectiveDate = value; }
    }

    /// <summary>
    /// The med scheme termination date
    /// </summary>
    private DateTime _medSchemeTerminationDate = DateTime.MinValue;
    /// <summary>
    /// Gets or sets the med scheme termination date.
    /// </summary>
    /// <value>The med scheme termination date.</value>
    public DateTime medSchemeTerminationDate
    {
        // Also defaults to DateTime.MinValue, so "no termination" and "not set" look the same; any
        // check that the end date is in the future must deal with MinValue.
        get { return _medSchemeTerminationDate; }
        set { _medSchemeTerminationDate = value; }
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
        // The dependant code is text; "01" and "1" are different values.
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
        get { return _patientFullName; }
        set { _patientFullName = value; }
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
        get { return _patientGender; }
        set { _patientGender = value; }
    }

    /// <summary>
    /// The med scheme status
    /// </summary>
    private string _medSchemeStatus = string.Empty;
    /// <summary>
    /// Gets or sets the med scheme status.
    /// </summary>
    /// <value>The med scheme status.</value>
    public string medSchemeStatus
    {
        // The scheme status is free text with no fixed set of values here.
        get { return _medSchemeStatus; }
        set { _medSchemeStatus = value; }
    }
}
