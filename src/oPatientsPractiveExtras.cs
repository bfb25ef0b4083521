/*
 * Holds two integers, a flag and a text value as a serializable object; they start at 0, false and
 * string.Empty, and the properties pass values through unchecked.
 */
using System;

[Serializable]
public class oPatientsPractiveExtras
{
    private int _ExtraID = 0;
    private int _PatientID = 0;
    private bool _Flag = false;
    private string _Extra = string.Empty;
    public int ExtraID { get { return _ExtraID; } set { _ExtraID = value; } }
    public int PatientID { get { return _PatientID; } set { _PatientID = value; } }
    public bool Flag { get { return _Flag; } set { _Flag = value; } }
    public string Extra { get { return _Extra; } set { _Extra = value; } }
}
