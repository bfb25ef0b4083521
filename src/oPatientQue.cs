/*
 * Holds a patient id, a patient number, an inDate, and first and last names in one serializable
 * object, each stored exactly as given.
 */
using System;

[Serializable]
public class oPatientQue
{
    public int patientID
    {
        get { return _patientID; }
        set { _patientID = value; }
    }
    public int patientNumber
    {
        get { return _patientNumber; }
        set { _patientNumber = value; }
    }
    /// <summary>
    /// inDate starts at DateTime.MinValue and is never set automatically, so an instance reads that
    /// value until a caller assigns one.
    /// </summary>
    public DateTime inDate
    {
        get { return _inDate; }
        set { _inDate = value; }
    }
    public string firstName
    {
        get { return _firstName; }
        set { _firstName = value; }
    }
    public string lastName
    {
        get { return _lastName; }
        set { _lastName = value; }
    }

    private int _patientID = 0;
    private int _patientNumber = 0;
    private DateTime _inDate = DateTime.MinValue;
    private string _firstName = string.Empty;
    private string _lastName = string.Empty;

    public oPatientQue()
    {
    }
}
