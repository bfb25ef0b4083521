/*
 * Holds one newsletter record as a serializable set of properties, each backed by a private field
 * with a default, so a new instance carries zero, DateTime.MinValue, empty strings and false until
 * a caller assigns values.
 */
using System;

[Serializable()]
public class oNewsletter
{
    private int _recId = 0;
    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    /// <summary>
    /// Both dates start at DateTime.MinValue, so a reader can compare against that value to tell a
    /// date that was never assigned.
    /// </summary>
    private DateTime _dateCreated = DateTime.MinValue;
    public DateTime dateCreated
    {
        get { return _dateCreated; }
        set { _dateCreated = value; }
    }

    private DateTime _dateUpdated = DateTime.MinValue;
    public DateTime dateUpdated
    {
        get { return _dateUpdated; }
        set { _dateUpdated = value; }
    }

    private string _contentHTML = String.Empty;
    public string contentHTML
    {
        get { return _contentHTML; }
        set { _contentHTML = value; }
    }

    private bool _isActive = false;
    public bool isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }

    private String _title = String.Empty;
    public String title
    {
        get { return _title; }
        set { _title = value; }
    }
}
