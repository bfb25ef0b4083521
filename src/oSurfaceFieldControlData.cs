/*
 * Holds a name and a string value alongside three integer links, as a serializable object whose
 * properties store whatever they are given.
 */
using System;

[Serializable]
public class oSurfaceFieldControlData
{
    private int _recId = 0;
    private int _surfaceFieldDataLink = 0;
    private int _moduleId = 0;
    private string _name = string.Empty;
    private string _value = string.Empty;

    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }
    public int surfaceFieldDataLink
    {
        get { return _surfaceFieldDataLink; }
        set { _surfaceFieldDataLink = value; }
    }
    public int moduleId
    {
        get { return _moduleId; }
        set { _moduleId = value; }
    }
    public string name
    {
        get { return _name; }
        set { _name = value; }
    }
    /// <summary>
    /// Inside this setter the keyword value is the incoming argument, not the property itself, so
    /// the assignment stores the new string.
    /// </summary>
    public string value
    {
        get { return _value; }
        set { _value = value; }
    }
}
