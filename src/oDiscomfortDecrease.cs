/*
 * Stores one DiscomfortDecrease text against an fkComplaintsID in a serializable object. Values
 * pass through unchecked, the ids start at 0 and the text starts empty.
 */
using System;

[Serializable]
public class oDiscomfortDecrease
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

    public string DiscomfortDecrease
    {
        get { return _DiscomfortDecrease; }
        set { _DiscomfortDecrease = value; }
    }

    private int _pkID = 0;
    private int _fkComplaintsID = 0;
    private string _DiscomfortDecrease = String.Empty;

    public oDiscomfortDecrease()
    {
    }
}
