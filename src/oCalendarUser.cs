/*
 * Serializable record pairing a calendar id with a user id and a view-only flag that defaults to
 * false, with no check that either id is nonzero.
 */
using System;

[Serializable]
public class oCalendarUser
{
    private int _recId = 0;
    private int _calendarId = 0;
    private int _userId = 0;
    private bool _isViewOnly = false;

    public int recId { get { return _recId; } set { _recId = value; } }
    public int calendarId { get { return _calendarId; } set { _calendarId = value; } }
    public int userId { get { return _userId; } set { _userId = value; } }
    public bool isViewOnly { get { return _isViewOnly; } set { _isViewOnly = value; } }

    public oCalendarUser()
    {
    }
}
