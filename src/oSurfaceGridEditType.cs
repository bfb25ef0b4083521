/*
 * Pairs an integer id and an active flag with one text value in a serializable object; the
 * properties store anything given, and the text starts as string.Empty rather than null.
 */
using System;

[Serializable]
public class oSurfaceGridEditType
{
    private int _recId = 0;
    private bool _isActive = false;
    private string _gridEditType = string.Empty;

    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }
    public bool isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }
    public string gridEditType
    {
        get { return _gridEditType; }
        set { _gridEditType = value; }
    }
}
