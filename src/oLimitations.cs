/*
 * Holds one Limitation text for a PatientID in a serializable object. The setters store values as
 * given, with ids at 0 and the text empty by default.
 */
using System;

[Serializable]
public class oLimitations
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

    public string Limitation
    {
        get { return _Limitation; }
        set { _Limitation = value; }
    }

    private int _ID = 0;
    private int _PatientID = 0;
    private string _Limitation = string.Empty;

    public oLimitations()
    {
    }
}
