/*
 * Plain data holder for one location: an int ID and a location string defaulting to empty.
 */
using System;

[Serializable()]
public class oAdjLocations
{
    private int _ID = 0;

    public int ID
    {
        get { return _ID; }
        set { _ID = value; }
    }


    private String _AdjLocation = String.Empty;

    public String AdjLocation
    {
        get { return _AdjLocation; }
        set { _AdjLocation = value; }
    }
}
