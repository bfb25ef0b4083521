/*
 * Plain data holder for one code entry: an id, an int sort key, a code string and a description,
 * with no logic.
 */
using System;

[Serializable()]
public class oAdjCodes
{
    private int _ID = 0;

    public int ID
    {
        get { return _ID; }
        set { _ID = value; }
    }


    /// <summary>
    /// Defaults to 0, so entries whose order was never set all tie at 0.
    /// </summary>
    private int _SortOrder = 0;

    public int SortOrder
    {
        get { return _SortOrder; }
        set { _SortOrder = value; }
    }


    private String _AdjCode = String.Empty;

    public String AdjCode
    {
        get { return _AdjCode; }
        set { _AdjCode = value; }
    }


    private String _AdjDescription = String.Empty;

    public String AdjDescription
    {
        get { return _AdjDescription; }
        set { _AdjDescription = value; }
    }
}
