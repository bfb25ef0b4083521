/*
 * Serializable record of one room within a calendar, holding ids, an ordering value, an active
 * flag and two strings.
 */
using System;

[Serializable]
public class oCalendarRoom
{
    private int _recId = 0;
    private int _calendarId = 0;
    private int _sequence = 0;
    private bool _isActive = false;
    /// <summary>
    /// calendarEventTypes is one string rather than a collection; this class never splits or parses
    /// it, so any format is kept verbatim.
    /// </summary>
    private string _calendarEventTypes = string.Empty;
    private string _name = string.Empty;

    public int recId { get { return _recId; } set { _recId = value; } }
    public int calendarId { get { return _calendarId; } set { _calendarId = value; } }
    public int sequence { get { return _sequence; } set { _sequence = value; } }
    public bool isActive { get { return _isActive; } set { _isActive = value; } }
    public string calendarEventTypes { get { return _calendarEventTypes; } set { _calendarEventTypes = value; } }
    public string name { get { return _name; } set { _name = value; } }

    public oCalendarRoom()
    {
    }
}
