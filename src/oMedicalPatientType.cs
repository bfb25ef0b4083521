/*
 * Pairs a recId with a patientType label; oMedicalCondition holds its patientType as an int.
 */
using System;

[Serializable]
public class oMedicalPatientType
{
    private int _recId = 0;
    private string _patientType = string.Empty;

    public oMedicalPatientType() { }

    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    public string patientType
    {
        get { return _patientType; }
        set { _patientType = value; }
    }
}
