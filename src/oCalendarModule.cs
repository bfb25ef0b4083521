/*
 * Serializable record linking a calendar id to a module id with item limits, an ordering value and
 * an active flag.
 */
using System;

[Serializable]
public class oCalendarModule
{
    private int _recId = 0;
    private int _calendarId = 0;
    private int _moduleId = 0;
    /// <summary>
    /// minItems and maxItems are set independently; nothing keeps minItems at or below maxItems, so
    /// a pair such as 5 and 2 is stored as given.
    /// </summary>
    private int _minItems = 0;
    private int _maxItems = 0;
    private int _sequence = 0;
    private bool _isActive = false;

    public int recId { get { return _recId; } set { _recId = value; } }
    public int calendarId { get { return _calendarId; } set { _calendarId = value; } }
    public int moduleId { get { return _moduleId; } set { _moduleId = value; } }
    public int minItems { get { return _minItems; } set { _minItems = value; } }
    public int maxItems { get { return _maxItems; } set { _maxItems = value; } }
    public int sequence { get { return _sequence; } set { _sequence = value; } }
    public bool isActive { get { return _isActive; } set { _isActive = value; } }

    public oCalendarModule()
    {
    }
}
