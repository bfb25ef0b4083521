/*
 * Plain data holder pairing a location id with a code id, each an int defaulting to 0, plus its
 * own ID.
 */
using System;

[Serializable()]
public class oAdjLocationCodes
{
    private int _ID = 0;

    public int ID
    {
        get { return _ID; }
        set { _ID = value; }
    }


    private int _AdjLocationID = 0;

    public int AdjLocationID
    {
        get { return _AdjLocationID; }
        set { _AdjLocationID = value; }
    }


    private int _AdjCodeID = 0;

    public int AdjCodeID
    {
        get { return _AdjCodeID; }
        set { _AdjCodeID = value; }
    }
}
