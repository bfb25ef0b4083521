/*
 * Holds one surface action as mutable data: an id, an integer action type, an active flag and an
 * action string, each stored and returned unchanged by plain properties.
 */
using System;

[Serializable]
public class oSurfaceAction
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
    /// An int here, whereas oSurfaceActionType.actionType is a string.
    /// </summary>
    public int actionType {
        get
        {
            return _actionType;
        }
        set
        {
            _actionType = value;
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
    public string action {
        get
        {
            return _action;
        }
        set
        {
            _action = value;
        }
    }

    private int _recId = 0;
    private int _actionType = 0;
    private bool _isActive = false;
    private string _action = string.Empty;
}
