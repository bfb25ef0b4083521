/*
 * Pairs an id with a CalendarName in a serializable object. The name starts as an empty string
 * rather than null.
 */
using System;

[Serializable]
public class oCalendars
{
    public int ID
    {
        get { return _ID; }
        set { _ID = value; }
    }

    public string CalendarName
    {
        get { return _CalendarName; }
        set { _CalendarName = value; }
    }

    private int _ID = 0;
    private string _CalendarName = string.Empty;

    public oCalendars()
    {
    }
}
