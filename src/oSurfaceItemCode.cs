/*
 * Holds a code and a status together with a user id and three integers named as a range start,
 * range end and last-used value, in a serializable object with pass-through properties.
 */
using System;

[Serializable]
public class oSurfaceItemCode
{
    private int _recId = 0;
    private int _userId = 0;
    /// <summary>
    /// Nothing here keeps rangeStart &lt;= lastUsed &lt;= rangeEnd, and no property advances
    /// lastUsed; any such rule rests with the callers that set these values.
    /// </summary>
    private int _rangeStart = 0;
    private int _rangeEnd = 0;
    private int _lastUsed = 0;
    private string _code = string.Empty;
    private string _status = string.Empty;

    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }
    public int userId
    {
        get { return _userId; }
        set { _userId = value; }
    }
    public int rangeStart
    {
        get { return _rangeStart; }
        set { _rangeStart = value; }
    }
    public int rangeEnd
    {
        get { return _rangeEnd; }
        set { _rangeEnd = value; }
    }
    public int lastUsed
    {
        get { return _lastUsed; }
        set { _lastUsed = value; }
    }
    public string code
    {
        get { return _code; }
        set { _code = value; }
    }
    public string status
    {
        get { return _status; }
        set { _status = value; }
    }
}
