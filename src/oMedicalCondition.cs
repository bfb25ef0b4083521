/*
 * Holds one medical condition entry: its text, an int condition type, an int patient type, a
 * sequence value and an active flag, all as plain read-write properties.
 */
using System;

[Serializable]
public class oMedicalCondition
{
    private int _recId = 0;
    /// <summary>
    /// conditionType is an int here, while oMedicalConditionType exposes its conditionType as a
    /// string beside a recId.
    /// </summary>
    private int _conditionType = 0;
    private int _sequence = 0;
    private int _patientType = 0;
    private bool _isActive = false;
    private string _condition = string.Empty;

    public oMedicalCondition() { }

    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    public int conditionType
    {
        get { return _conditionType; }
        set { _conditionType = value; }
    }

    public int sequence
    {
        get { return _sequence; }
        set { _sequence = value; }
    }

    public int patientType
    {
        get { return _patientType; }
        set { _patientType = value; }
    }

    public bool isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }

    public string condition
    {
        get { return _condition; }
        set { _condition = value; }
    }
}
