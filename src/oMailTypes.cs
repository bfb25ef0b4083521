/*
 * Names one mail type by typeID in a serializable object that also holds isActive and isPurged
 * flags. Both flags start false, and nothing here keeps them consistent with each other.
 */
using System;

[Serializable]
public class oMailTypes
{
    public int typeID
    {
        get { return _typeID; }
        set { _typeID = value; }
    }
    public bool isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }
    public bool isPurged
    {
        get { return _isPurged; }
        set { _isPurged = value; }
    }
    public string typeName
    {
        get { return _typeName; }
        set { _typeName = value; }
    }

    private int _typeID = 0;
    private bool _isActive = false;
    private bool _isPurged = false;
    private string _typeName = string.Empty;

    public oMailTypes()
    {
    }
}
