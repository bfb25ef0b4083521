/*
 * Holds three integers as a serializable object; each property reads or writes its field directly,
 * and all start at 0.
 */
using System;

[Serializable]
public class oPatientsPracticeExtras
{
    int _ID = 0;
    int _PatientID = 0;
    int _PracticeExtraID = 0;
    public int ID { get { return _ID; } set { _ID = value; } }
    public int PatientID { get { return _PatientID; } set { _PatientID = value; } }
    public int PracticeExtraID { get { return _PracticeExtraID; } set { _PracticeExtraID=value; } }
}
