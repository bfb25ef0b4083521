/*
 * Holds one surface record as mutable data: integer ids and a column count, a creation date, a set
 * of boolean options and two strings, each behind a plain get/set property with a private backing
 * field. Setters store values without checks or side effects, and no property depends on another.
 */
using System;

[Serializable]
public class oSurface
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
    public int surfaceActionId {
        get
        {
            return _surfaceActionId;
        }
        set
        {
            _surfaceActionId = value;
        }
    }
    /// <summary>
    /// Defaults to 0 and accepts any int, including zero or a negative count; nothing here enforces
    /// a minimum.
    /// </summary>
    public int columnCount {
        get
        {
            return _columnCount;
        }
        set
        {
            _columnCount = value;
        }
    }
    /// <summary>
    /// An unset instance holds DateTime.MinValue rather than null, because DateTime is a value
    /// type; comparing against DateTime.MinValue is how an unassigned date can be told apart.
    /// </summary>
    public DateTime dateCreated {
        get
        {
            return _dateCreated;
        }
        set
        {
            _dateCreated = value;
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
    public bool isModal {
        get
        {
            return _isModal;
        }
        set
        {
            _isModal = value;
        }
    }
    public bool isPublished {
        get
        {
            return _isPublished;
        }
        set
        {
            _isPublished = value;
        }
    }
    public bool isDefaultToForm {
        get
        {
            return _isDefaultToForm;
        }
        set
        {
            _isDefaultToForm = value;
        }
    }
    /// <summary>
    /// Spelled with a double z; callers must match the name exactly.
    /// </summary>
    public bool isWizzard {
        get
        {
            return _isWizzard;
        }
        set
        {
            _isWizzard = value;
        }
    }
    public bool isComparable {
        get
        {
            return _isComparable;
        }
        set
        {
            _isComparable = value;
        }
    }
    public bool linkUser {
        get
        {
            return _linkUser;
        }
        set
        {
            _linkUser = value;
        }
    }
    public bool isCapitalizeInput {
        get
        {
            return _isCapitalizeInput;
        }
        set
        {
            _isCapitalizeInput = value;
        }
    }
    public bool isLinkedSurface {
        get
        {
            return _isLinkedSurface;
        }
        set
        {
            _isLinkedSurface = value;
        }
    }
    public bool isDisableRequired {
        get
        {
            return _isDisableRequired;
        }
        set
        {
            _isDisableRequired = value;
        }
    }
    public bool navAsPills {
        get
        {
            return _navAsPills;
        }
        set
        {
            _navAsPills = value;
        }
    }
    public string name {
        get
        {
            return _name;
        }
        set
        {
            _name = value;
        }
    }
    /// <summary>
    /// Held as one string that this class does not parse; it accepts null, which replaces the empty
    /// default.
    /// </summary>
    public string surface {
        get
        {
            return _surface;
        }
        set
        {
            _surface = value;
        }
    }

    /// <summary>
    /// All flags start false and strings empty, so a new instance reads as inactive and unpublished
    /// until set.
    /// </summary>
    private int _recId = 0;
    private int _surfaceActionId = 0;
    private int _columnCount = 0;
    private DateTime _dateCreated = DateTime.MinValue;
    private bool _isActive = false;
    private bool _isModal = false;
    private bool _isPublished = false;
    private bool _isDefaultToForm = false;
    private bool _isWizzard = false;
    private bool _isComparable = false;
    private bool _linkUser = false;
    private bool _isCapitalizeInput = false;
    private bool _isLinkedSurface = false;
    private bool _isDisableRequired = false;
    private bool _navAsPills = false;
    private string _name = string.Empty;
    private string _surface = string.Empty;
}
