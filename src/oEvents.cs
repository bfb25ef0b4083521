/*
 * Carries an id, a capturing user id, an event date and a capture date, plus type, header, content
 * and status strings, in one serializable object. The properties store values directly with no
 * checks.
 */
using System;

[Serializable]
public class oEvents
{
    public int Events_ID
    {
        get { return _Events_ID; }
        set { _Events_ID = value; }
    }

    public int Events_CaptureBy
    {
        get { return _Events_CaptureBy; }
        set { _Events_CaptureBy = value; }
    }

    /// <summary>
    /// Events_Date and Events_CaptureDate are separate fields. Nothing here keeps them in any order
    /// or sets either one automatically, so each starts at DateTime.MinValue.
    /// </summary>
    public DateTime Events_Date
    {
        get { return _Events_Date; }
        set { _Events_Date = value; }
    }

    public DateTime Events_CaptureDate
    {
        get { return _Events_CaptureDate; }
        set { _Events_CaptureDate = value; }
    }

    public string Events_Type
    {
        get { return _Events_Type; }
        set { _Events_Type = value; }
    }

    public string Events_Header
    {
        get { return _Events_Header; }
        set { _Events_Header = value; }
    }

    public string Events_Content
    {
        get { return _Events_Content; }
        set { _Events_Content = value; }
    }

    /// <summary>
    /// Events_Status is free text rather than an enum, so any string, including empty or null, is
    /// accepted.
    /// </summary>
    public string Events_Status
    {
        get { return _Events_Status; }
        set { _Events_Status = value; }
    }

    private int _Events_ID = 0;
    private int _Events_CaptureBy = 0;
    private DateTime _Events_Date = DateTime.MinValue;
    private DateTime _Events_CaptureDate = DateTime.MinValue;
    private string _Events_Type = string.Empty;
    private string _Events_Header = string.Empty;
    private string _Events_Content = string.Empty;
    private string _Events_Status = string.Empty;

    public oEvents()
    {
    }
}
