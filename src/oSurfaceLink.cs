/*
 * Links a surfaceId to a linkedSurfaceId and carries a filter field number and filter text, all
 * settable without checks, in a serializable object.
 */
using System;

[Serializable]
public class oSurfaceLink
{
    private int _recId = 0;
    private int _surfaceId = 0;
    private int _linkedSurfaceId = 0;
    private int _filterField = 0;
    /// <summary>
    /// filterValue starts as string.Empty, so a new link has empty filter text until it is set; the
    /// setter also accepts null.
    /// </summary>
    private string _filterValue = string.Empty;

    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }
    public int surfaceId
    {
        get { return _surfaceId; }
        set { _surfaceId = value; }
    }
    public int linkedSurfaceId
    {
        get { return _linkedSurfaceId; }
        set { _linkedSurfaceId = value; }
    }
    public int filterField
    {
        get { return _filterField; }
        set { _filterField = value; }
    }
    public string filterValue
    {
        get { return _filterValue; }
        set { _filterValue = value; }
    }
}
