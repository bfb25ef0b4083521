/*
 * Serializable record for one content item: an id, an ordering value, two timestamps, an HTML
 * string, a title, and active and featured flags.
 */
using System;

[Serializable]
public class oContent
{
    private int _recId = 0;
    private int _sequence = 0;
    private DateTime _dateCreated = DateTime.MinValue;
    private DateTime _dateUpdated = DateTime.MinValue;
    /// <summary>
    /// contentHTML is stored exactly as given; this class does not encode, sanitize or check the
    /// markup.
    /// </summary>
    private string _contentHTML = string.Empty;
    private bool _isActive = false;
    /// <summary>
    /// isFeatured is independent of isActive, so an inactive item can still be marked featured.
    /// </summary>
    private bool _isFeatured = false;
    private string _title = string.Empty;

	public int recId { get { return _recId; } set { _recId = value; } }
    public int sequence { get { return _sequence; } set { _sequence = value; } }
    public DateTime dateCreated { get { return _dateCreated; } set { _dateCreated = value; } }
    public DateTime dateUpdated { get { return _dateUpdated; } set { _dateUpdated = value; } }
    public string contentHTML { get { return _contentHTML; } set { _contentHTML = value; } }
    public bool isActive { get { return _isActive; } set { _isActive = value; } }
    public bool isFeatured { get { return _isFeatured; } set { _isFeatured = value; } }
    public string title { get { return _title; } set { _title = value; } }

	public oContent()
	{
	}
}
