/*
 * Holds one note type as an id, an active flag and two text fields; a new instance is inactive
 * with empty strings until assigned.
 */
using System;

[Serializable()]
public class oNoteType
{
    private int _recId = 0;
    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    private bool _isActive = false;
    public bool isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }

    private string _noteType = String.Empty;
    public string noteType
    {
        get { return _noteType; }
        set { _noteType = value; }
    }

    private string _customItem = String.Empty;
    public string customItem
    {
        get { return _customItem; }
        set { _customItem = value; }
    }
}
