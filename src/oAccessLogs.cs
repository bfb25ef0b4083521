/*
 * Plain data holder for one log entry: five get/set properties, each backed by a private field
 * with a fixed default, and no logic between them.
 */
using System;

[Serializable()]
public class oAccessLogs
{
    private int _entryID = 0;

    public int entryID
    {
        get { return _entryID; }
        set { _entryID = value; }
    }

    private int _logUserID = 0;

    public int logUserID
    {
        get { return _logUserID; }
        set { _logUserID = value; }
    }


    private int _logAccessType = 0;

    public int logAccessType
    {
        get { return _logAccessType; }
        set { _logAccessType = value; }
    }


    /// <summary>
    /// Starts at DateTime.MinValue, so an entry whose date was never assigned carries that value
    /// rather than null.
    /// </summary>
    private DateTime _logDate = DateTime.MinValue;

    public DateTime logDate
    {
        get { return _logDate; }
        set { _logDate = value; }
    }


    private String _logDescription = String.Empty;

    public String logDescription
    {
        get { return _logDescription; }
        set { _logDescription = value; }
    }
}
