/*
 * Holds three integers and a completion date as a serializable object, with properties that pass
 * values through unchecked.
 */
using System;

[Serializable]
public class oPatientsProgress
{
    private int _primaryID = 0;
    private int _patientID = 0;
    private int _progressStep = 0;
    /// <summary>
    /// completionDate starts at DateTime.MinValue, the value to test for when no date has been set.
    /// </summary>
    private DateTime _completionDate = DateTime.MinValue;
    public int primaryID { get { return _primaryID; } set { _primaryID = value; } }
    public int patientID { get { return _patientID; } set { _patientID = value; } }
    public int progressStep { get { return _progressStep; } set { _progressStep = value; } }
    public DateTime completionDate { get { return _completionDate; } set { _completionDate = value; } }
}
