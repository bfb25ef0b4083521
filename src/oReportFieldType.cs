/*
 * Holds a report field type: an int recId, an isActive flag starting false, and the type's text.
 */
using System;

[Serializable()]
public class oReportFieldType
{
    int _recId = 0;
    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    bool _isActive = false;
    public bool isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }

    string _reportFieldType = string.Empty;
    public string reportFieldType
    {
        get { return _reportFieldType; }
        set { _reportFieldType = value; }
    }
}
