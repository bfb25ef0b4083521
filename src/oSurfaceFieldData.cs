/*
 * Stores one field value in several typed slots side by side: int, lookup id, date, time, bool,
 * decimal and string, each behind a pass-through property. Nothing in the object marks which slot
 * is in use, so which one is meaningful must be known from outside it, and the others keep their
 * defaults unless set.
 */
using System;

[Serializable]
public class oSurfaceFieldData
{
    private int _recId = 0;
    private int _surfaceId = 0;
    private int _surfaceItemId = 0;
    private int _surfaceFieldID = 0;
    private int _surfaceFieldValueNum = 0;
    private int _surfaceFieldLookupID = 0;
    /// <summary>
    /// Both DateTime slots start at DateTime.MinValue, which is also the DateTime default, so an
    /// unset slot and one set to that minimum look the same.
    /// </summary>
    private DateTime _surfaceFieldValueDate = DateTime.MinValue;
    /// <summary>
    /// The time slot is a full DateTime and so also carries a date part, which nothing here strips
    /// or compares.
    /// </summary>
    private DateTime _surfaceFieldValueTime = DateTime.MinValue;
    private bool _surfaceFieldValueBool = false;
    /// <summary>
    /// The decimal starts at 0 and the string at string.Empty, so unused slots read as zero and
    /// empty text rather than null.
    /// </summary>
    private decimal _surfaceFieldValueDecimal = 0;
    private string _surfaceFieldValueChar = string.Empty;

    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }
    public int surfaceId
    {
        get { return _surfaceId; }
        set { _surfaceId = value; }
    }
    public int surfaceItemId
    {
        get { return _surfaceItemId; }
        set { _surfaceItemId = value; }
    }
    public int surfaceFieldID
    {
        get { return _surfaceFieldID; }
        set { _surfaceFieldID = value; }
    }
    public int surfaceFieldValueNum
    {
        get { return _surfaceFieldValueNum; }
        set { _surfaceFieldValueNum = value; }
    }
    public int surfaceFieldLookupID
    {
        get { return _surfaceFieldLookupID; }
        set { _surfaceFieldLookupID = value; }
    }
    public DateTime surfaceFieldValueDate
    {
        get { return _surfaceFieldValueDate; }
        set { _surfaceFieldValueDate = value; }
    }
    public DateTime surfaceFieldValueTime
    {
        get { return _surfaceFieldValueTime; }
        set { _surfaceFieldValueTime = value; }
    }
    public bool surfaceFieldValueBool
    {
        get { return _surfaceFieldValueBool; }
        set { _surfaceFieldValueBool = value; }
    }
    public decimal surfaceFieldValueDecimal
    {
        get { return _surfaceFieldValueDecimal; }
        set { _surfaceFieldValueDecimal = value; }
    }
    public string surfaceFieldValueChar
    {
        get { return _surfaceFieldValueChar; }
        set { _surfaceFieldValueChar = value; }
    }
}
