/*
 * Serializable record describing one calendar event type: an ordering value, an interval, a
 * calendar id, an active flag and three display strings.
 */
using System;

[Serializable]
public class oCalendarEventType
{
    private int _recId = 0;
    private int _sequence = 0;
    private int _interval = 0;
    private int _calendarId = 0;
    private bool _isActive = false;
    private string _name = string.Empty;
    /// <summary>
    /// colour and icon are plain strings with no format check, so any text, including an empty
    /// string, is stored and returned unchanged.
    /// </summary>
    private string _colour = string.Empty;
    private string _icon = string.Empty;

    public int recId { get { return _recId; } set { _recId = value; } }
    public int sequence { get { return _sequence; } set { _sequence = value; } }
    public int interval { get { return _interval; } set { _interval = value; } }
    public int calendarId { get { return _calendarId; } set { _calendarId = value; } }
    public bool isActive { get { return _isActive; } set { _isActive = value; } }
    public string name { get { return _name; } set { _name = value; } }
    public string colour { get { return _colour; } set { _colour = value; } }
    public string icon { get { return _icon; } set { _icon = value; } }

    public oCalendarEventType()
    {
    }
}
