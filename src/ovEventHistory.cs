/*
 * Holds one event entry, with its time span, type, subject and status, as a serializable set of
 * private fields. Each field sits behind a property that stores values as given.
 */
using System;

[Serializable]
public class ovEventHistory
{
    int _recId = 0;
    int _contactSurfaceItemId = 0;
    /// <summary>
    /// No check keeps endDateTime at or after startDateTime. Both start at DateTime.MinValue, and
    /// isIncluded starts at false.
    /// </summary>
    DateTime _startDateTime = DateTime.MinValue;
    DateTime _endDateTime = DateTime.MinValue;
    bool _isIncluded = false;
    string _eventType = string.Empty;
    string _subject = string.Empty;
    string _eventStatus = string.Empty;

    public int recId { get => _recId; set => _recId = value; }
    public int contactSurfaceItemId { get => _contactSurfaceItemId; set => _contactSurfaceItemId = value; }
    public DateTime startDateTime { get => _startDateTime; set => _startDateTime = value; }
    public DateTime endDateTime { get => _endDateTime; set => _endDateTime = value; }
    public bool isIncluded { get => _isIncluded; set => _isIncluded = value; }
    public string eventType { get => _eventType; set => _eventType = value; }
    public string subject { get => _subject; set => _subject = value; }
    public string eventStatus { get => _eventStatus; set => _eventStatus = value; }
}
