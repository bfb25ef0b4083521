/*
 * Holds one appointment's data as plain serializable fields, each exposed through a get/set
 * property with no checks or side effects. Nothing ties Start to End or a rule to its parent, so
 * callers must keep them consistent.
 */
using System;


[Serializable]
public class oAppointments
{
    private int _ID = 0;
    public int ID { get { return _ID; } set { _ID = value; } }

    private int _PatientID = 0;
    public int PatientID { get { return _PatientID; } set { _PatientID = value; } }

    private int _CalendarID = 0;
    public int CalendarID { get { return _CalendarID; } set { _CalendarID = value; } }

    /// <summary>
    /// Stays 0 unless assigned; the class never reads it together with RecurrenceRule.
    /// </summary>
    private int _RecurrenceParentID = 0;
    public int RecurrenceParentID { get { return _RecurrenceParentID; } set { _RecurrenceParentID = value; } }

    private DateTime _Start = DateTime.MinValue;
    public DateTime Start { get { return _Start; } set { _Start = value; } }

    /// <summary>
    /// End is not checked against Start, and both stay DateTime.MinValue until assigned.
    /// </summary>
    private DateTime _End = DateTime.MinValue;
    public DateTime End { get { return _End; } set { _End = value; } }

    private string _Subject = string.Empty;
    public string Subject { get { return _Subject; } set { _Subject = value; } }

    private string _RecurrenceRule = String.Empty;
    public string RecurrenceRule { get { return _RecurrenceRule; } set { _RecurrenceRule = value; } }

    private string _Description = string.Empty;
    public string Description { get { return _Description; } set { _Description = value; } }
}
