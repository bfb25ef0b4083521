/*
 * Holds one action-type entry as mutable data: an id, an active flag and a text value, stored
 * through plain properties with defaults of 0, false and an empty string.
 */
using System;

[Serializable]
public class oSurfaceActionType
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
    public string actionType {
        get
        {
            return _actionType;
        }
        set
        {
            _actionType = value;
        }
    }

    private int _recId = 0;
    private bool _isActive = false;
    private string _actionType = string.Empty;
}
