/*
 * Holds one calendar's settings as a serializable set of properties whose getters and setters only
 * read and write backing fields, with no checks between them.
 */
using System;

[Serializable]
public class oCalendar
{
    private int _recId = 0;
    /// <summary>
    /// interval is a bare int with no unit or range enforced here; 0 is both the default and a
    /// value that can be stored on purpose.
    /// </summary>
    private int _interval = 0;
    private int _userIdSaved = 0;
    private int _userIdUpdated = 0;
    private int _sequence = 0;
    private int _billingModule = 0;
    private DateTime _dateSaved = DateTime.MinValue;
    private DateTime _dateUpdated = DateTime.MinValue;
    /// <summary>
    /// The three flags default to false, so a freshly constructed calendar is inactive, not
    /// double-booked and not access-restricted until they are set.
    /// </summary>
    private bool _isDoubleBook = false;
    private bool _isAccessRestricted = false;
    private bool _isActive = false;
    private string _name = string.Empty;
    private string _description = string.Empty;
    /// <summary>
    /// firstDayOfWeek and defaultView are free text; any string, including one that matches no day
    /// or view, is kept as is.
    /// </summary>
    private string _firstDayOfWeek = string.Empty;
    private string _defaultView = string.Empty;

    public int recId { get { return _recId; } set { _recId = value; } }
    public int interval { get { return _interval; } set { _interval = value; } }
    public int userIdSaved { get { return _userIdSaved; } set { _userIdSaved = value; } }
    public int userIdUpdated { get { return _userIdUpdated; } set { _userIdUpdated = value; } }
    public int sequence { get { return _sequence; } set { _sequence = value; } }
    public int billingModule { get { return _billingModule; } set { _billingModule = value; } }
    public DateTime dateSaved { get { return _dateSaved; } set { _dateSaved = value; } }
    public DateTime dateUpdated { get { return _dateUpdated; } set { _dateUpdated = value; } }
    public bool isDoubleBook { get { return _isDoubleBook; } set { _isDoubleBook = value; } }
    public bool isAccessRestricted { get { return _isAccessRestricted; } set { _isAccessRestricted = value; } }
    public bool isActive { get { return _isActive; } set { _isActive = value; } }
    public string name { get { return _name; } set { _name = value; } }
    public string description { get { return _description; } set { _description = value; } }
    public string firstDayOfWeek { get { return _firstDayOfWeek; } set { _firstDayOfWeek = value; } }
    public string defaultView { get { return _defaultView; } set { _defaultView = value; } }

    public oCalendar()
    {
    }
}
