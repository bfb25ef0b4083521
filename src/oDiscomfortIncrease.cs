/*
 * Stores one text, exposed as DiscomfortIncreate, against an fkComplaintsID in a serializable
 * object. The object checks nothing, its ids start at 0 and its text starts empty.
 */
using System;

[Serializable]
public class oDiscomfortIncrease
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

    public string DiscomfortIncreate
    {
        get { return _DiscomfortIncreate; }
        set { _DiscomfortIncreate = value; }
    }


    private int _pkID = 0;
    private int _fkComplaintsID = 0;
    private string _DiscomfortIncreate = String.Empty;

    public oDiscomfortIncrease()
    {
    }
}
