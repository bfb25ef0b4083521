/*
 * Carries a patient id, the ids of the creating and modifying users, three dates and an
 * Extremities string in one serializable object. Each property passes its value straight to a
 * private field with no validation. Nothing here keeps CreateDate, ModifyDate and AdjustmentDate
 * consistent with one another, so that is left to callers.
 */
using System;

[Serializable]
public class oAdjustments
{
    public int ID
    {
        get { return _ID; }
        set { _ID = value; }
    }

    public int PatientID
    {
        get { return _PatientID; }
        set { _PatientID = value; }
    }

    public int CreateUser
    {
        get { return _CreateUser; }
        set { _CreateUser = value; }
    }

    public int ModifyUser
    {
        get { return _ModifyUser; }
        set { _ModifyUser = value; }
    }

    public DateTime AdjustmentDate
    {
        get { return _AdjustmentDate; }
        set { _AdjustmentDate = value; }
    }


    public DateTime CreateDate
    {
        get { return _CreateDate; }
        set { _CreateDate = value; }
    }

    public DateTime ModifyDate
    {
        get { return _ModifyDate; }
        set { _ModifyDate = value; }
    }

    public string Extremities
    {
        get { return _Extremities; }
        set { _Extremities = value; }
    }

    private int _ID = 0;
    private int _PatientID = 0;
    private int _CreateUser = 0;
    private int _ModifyUser = 0;
    /// <summary>
    /// Each date starts at DateTime.MinValue, and holding that value is the only sign here that a
    /// date was never assigned.
    /// </summary>
    private DateTime _AdjustmentDate = DateTime.MinValue;
    private DateTime _CreateDate = DateTime.MinValue;
    private DateTime _ModifyDate = DateTime.MinValue;
    private string _Extremities = string.Empty;

    public oAdjustments()
    {
    }
}
