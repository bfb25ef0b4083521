/*
 * Holds one drawing record as mutable data: ids for the record, an item and a field, a drawing
 * date, an active flag and a file string, each behind a plain property that stores and returns
 * values unchanged.
 */
using System;

[Serializable]
public class oSurfaceDrawing
{
    public int recId {
        get
        {
            return _recId;
        }
        set
        {
            _recId = value;
        }
    }
    /// <summary>
    /// Spelled itemId here, unlike itemID in oSuppliers; member names are case-sensitive.
    /// </summary>
    public int itemId {
        get
        {
            return _itemId;
        }
        set
        {
            _itemId = value;
        }
    }
    public int fieldId {
        get
        {
            return _fieldId;
        }
        set
        {
            _fieldId = value;
        }
    }
    /// <summary>
    /// Starts as DateTime.MinValue, so an unset date reads as that value rather than null.
    /// </summary>
    public DateTime drawingDate {
        get
        {
            return _drawingDate;
        }
        set
        {
            _drawingDate = value;
        }
    }
    public bool isActive {
        get
        {
            return _isActive;
        }
        set
        {
            _isActive = value;
        }
    }
    public string drawingFile {
        get
        {
            return _drawingFile;
        }
        set
        {
            _drawingFile = value;
        }
    }

    private int _recId = 0;
    private int _itemId = 0;
    private int _fieldId = 0;
    private DateTime _drawingDate = DateTime.MinValue;
    private bool _isActive = false;
    private string _drawingFile = string.Empty;
}
