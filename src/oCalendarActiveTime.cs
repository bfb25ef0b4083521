/*
 * Serializable record linking a calendar id to a day of week and a start and end time, all kept as
 * strings, so no time format or start-before-end order is checked.
 */
using System;

[Serializable]
public class oCalendarActiveTime
{
    private string _start = string.Empty;
    private string _end = string.Empty;
    private int _recId = 0;
    private int _calendarId = 0;
    private string _dayOfWeek = string.Empty;

    public string start { get { return _start; } set { _start = value; } }
    public string end { get { return _end; } set { _end = value; } }
    public int recId { get { return _recId; } set { _recId = value; } }
    public int calendarId { get { return _calendarId; } set { _calendarId = value; } }
    public string dayOfWeek { get { return _dayOfWeek; } set { _dayOfWeek = value; } }

    public oCalendarActiveTime()
    {
    }
}
