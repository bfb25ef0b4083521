/*
 * Carries one image-map entry as a mutable data holder: two ints link it to a surface item and a
 * surface field, posX and posY hold a whole-number position, and sequence holds an order value.
 * The remaining fields record who saved or updated the entry and when, whether it is active, and a
 * note. Every property reads and writes its backing field directly, with no checks.
 */
using System;

/// <summary>
/// [Serializable] lets the runtime's formatter-based serialization write every private field, so
/// renaming a field changes the serialized form.
/// </summary>
[Serializable]
public class oImageMap
{
    //Image Map Fields
    private int _recId = 0;
    private int _surfaceItemId = 0;
    private int _surfaceFieldId = 0;
    /// <summary>
    /// Positions are plain ints with no bounds check, so negative values are stored as given.
    /// </summary>
    private int _posX = 0;
    private int _posY = 0;
    private int _sequence = 0;
    private int _userIdSaved = 0;
    private int _userIdUpdated = 0;
    /// <summary>
    /// Both dates start at DateTime.MinValue, so a new instance reads that value until a caller
    /// sets them.
    /// </summary>
    private DateTime _dateSaved = DateTime.MinValue;
    private DateTime _dateUpdated = DateTime.MinValue;
    private bool _isActive = false;
    private string _imageMapNote = string.Empty;

    public oImageMap() { }

    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    public int surfaceItemId
    {
        get { return _surfaceItemId; }
        set { _surfaceItemId = value; }
    }

    public int surfaceFieldId
    {
        get { return _surfaceFieldId; }
        set { _surfaceFieldId = value; }
    }

    public int posX
    {
        get { return _posX; }
        set { _posX = value; }
    }

    public int posY
    {
        get { return _posY; }
        set { _posY = value; }
    }

    public int sequence
    {
        get { return _sequence; }
        set { _sequence = value; }
    }

    public int userIdSaved
    {
        get { return _userIdSaved; }
        set { _userIdSaved = value; }
    }

    public int userIdUpdated
    {
        get { return _userIdUpdated; }
        set { _userIdUpdated = value; }
    }

    public DateTime dateSaved
    {
        get { return _dateSaved; }
        set { _dateSaved = value; }
    }

    public DateTime dateUpdated
    {
        get { return _dateUpdated; }
        set { _dateUpdated = value; }
    }

    public bool isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }

    public string imageMapNote
    {
        get { return _imageMapNote; }
        set { _imageMapNote = value; }
    }
}
