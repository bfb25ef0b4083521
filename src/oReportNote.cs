/*
 * Links a note to a report. reportId is an int while itemId is a string, so item identifiers are
 * kept as text with no numeric check.
 */
using System;

[Serializable()]
public class oReportNote
{
    int _recId = 0;
    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    int _reportId = 0;
    public int reportId
    {
        get { return _reportId; }
        set { _reportId = value; }
    }

    string _itemId = string.Empty;
    public string itemId
    {
        get { return _itemId; }
        set { _itemId = value; }
    }

    string _note = string.Empty;
    public string note
    {
        get { return _note; }
        set { _note = value; }
    }
}
