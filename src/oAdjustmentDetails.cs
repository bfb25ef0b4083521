/*
 * Holds four integer identifiers in one serializable object. Each property reads and writes its
 * own backing field with no checks, and every identifier starts at 0 until a caller assigns it.
 */
using System;

[Serializable]
public class oAdjustmentDetails
{
    public int ID
    {
        get { return _ID; }
        set { _ID = value; }
    }

    public int AdjID
    {
        get { return _AdjID; }
        set { _AdjID = value; }
    }

    public int AdjLocationID
    {
        get { return _AdjLocationID; }
        set { _AdjLocationID = value; }
    }

    public int AdjCodeID
    {
        get { return _AdjCodeID; }
        set { _AdjCodeID = value; }
    }

    /// <summary>
    /// The field initializers supply every default, which is why the constructor body is empty.
    /// </summary>
    private int _ID = 0;
    private int _AdjID = 0;
    private int _AdjLocationID = 0;
    private int _AdjCodeID = 0;

    public oAdjustmentDetails()
    {
    }
}
