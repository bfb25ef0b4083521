/*
 * Holds one note record as plain serializable properties with defaults: zero ids,
 * DateTime.MinValue dates, empty strings and an inactive flag. No member reads another, so callers
 * may fill the fields in any order.
 */
using System;

[Serializable()]
public class oNote
{
    private int _recId = 0;
    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    /// <summary>
    /// moduleId, typeId and entityId are plain integers with no checks, and each stays at zero
    /// until a caller assigns it.
    /// </summary>
    private int _moduleId = 0;
    public int moduleId
    {
        get { return _moduleId; }
        set { _moduleId = value; }
    }

    private int _typeId = 0;
    public int typeId
    {
        get { return _typeId; }
        set { _typeId = value; }
    }

    private int _entityId = 0;
    public int entityId
    {
        get { return _entityId; }
        set { _entityId = value; }
    }

    private int _userIdSaved = 0;
    public int userIdSaved
    {
        get { return _userIdSaved; }
        set { _userIdSaved = value; }
    }

    private int _userIdUpdated = 0;
    public int userIdUpdated
    {
        get { return _userIdUpdated; }
        set { _userIdUpdated = value; }
    }

    /// <summary>
    /// dateSaved and dateUpdated begin at DateTime.MinValue and change only through their setters;
    /// nothing here sets them from the clock.
    /// </summary>
    private DateTime _dateSaved = DateTime.MinValue;
    public DateTime dateSaved
    {
        get { return _dateSaved; }
        set { _dateSaved = value; }
    }

    private DateTime _dateUpdated = DateTime.MinValue;
    public DateTime dateUpdated
    {
        get { return _dateUpdated; }
        set { _dateUpdated = value; }
    }

    /// <summary>
    /// A new note starts with isActive false, so a caller has to set it true for the note to read
    /// as active.
    /// </summary>
    private bool _isActive = false;
    public bool isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }

    private string _title = String.Empty;
    public string title
    {
        get { return _title; }
        set { _title = value; }
    }

    private string _caption = String.Empty;
    public string caption
    {
        get { return _caption; }
        set { _caption = value; }
    }

    private string _customValue = String.Empty;
    public string customValue
    {
        get { return _customValue; }
        set { _customValue = value; }
    }

    private string _fieldName = String.Empty;
    public string fieldName
    {
        get { return _fieldName; }
        set { _fieldName = value; }
    }
}
