/*
 * Ties one Discomfort text to an fkComplaintsID in a serializable object. The properties store
 * values as given, with ids at 0 and the text empty by default.
 */
using System;

[Serializable]
public class oDiscomfortTypes
{
    public int pkID
    {
        get { return _pkID; }
        set { _pkID = value; }
    }

    public int fkComplaintsID
    {
        get { return _fkComplaintsID; }
        set { _fkComplaintsID = value; }
    }

    public string Discomfort
    {
        get { return _Discomfort; }
        set { _Discomfort = value; }
    }

    private int _pkID = 0;
    private int _fkComplaintsID = 0;
    private string _Discomfort = String.Empty;

    public oDiscomfortTypes()
    {
    }
}
