/*
 * Holds one date-type entry as mutable data: an id, an active flag and a text value, each kept by
 * a plain property with no validation; defaults are 0, false and an empty string.
 */
using System;

[Serializable]
public class oSurfaceDateType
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
    public string surfaceDateType {
        get
        {
            return _surfaceDateType;
        }
        set
        {
            _surfaceDateType = value;
        }
    }

    private int _recId = 0;
    private bool _isActive = false;
    private string _surfaceDateType = string.Empty;
}
