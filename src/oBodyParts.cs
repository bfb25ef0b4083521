/*
 * Links an fkComplaintID value to an fkBodyID value under a pkID in one serializable object. The
 * properties store values unchecked, and every id starts at 0.
 */
using System;

[Serializable]
public class oBodyParts
{
    public int pkID
    {
        get { return _pkID; }
        set { _pkID = value; }
    }

    public int fkComplaintID
    {
        get { return _fkComplaintID; }
        set { _fkComplaintID = value; }
    }

    public int fkBodyID
    {
        get { return _fkBodyID; }
        set { _fkBodyID = value; }
    }

    private int _pkID = 0;
    private int _fkComplaintID = 0;
    private int _fkBodyID = 0;

    public oBodyParts()
    {
    }
}
