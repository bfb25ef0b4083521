/*
 * Holds one note record. It has a record id, module, type and entity ids, and the ids of the users
 * who saved and last updated it. It also has a caption and title, save and update dates, an active
 * flag, and text for a custom value, a field name and the two users' names. Each property stores
 * and returns its private field unchanged, with defaults of 0, false, DateTime.MinValue and empty
 * strings.
 */
using System;

[System.Serializable]
public class ovNoteDetail
{
    private int _recId;
    #region [PrimaryKey]

    public int recId
    {
        get
        {
            return _recId;
        }
        set
        {
            _recId = value;
        }
    }

    #endregion

    /// <summary>
    /// moduleId, typeId and entityId are plain integers left at 0 when unset; nothing here checks
    /// that they refer to anything.
    /// </summary>
    private int _moduleId;
    #region [ModuleId]

    public int moduleId
    {
        get
        {
            return _moduleId;
        }
        set
        {
            _moduleId = value;
        }
    }

    #endregion

    private int _typeId;
    #region [TypeId]

    public int typeId
    {
        get
        {
            return _typeId;
        }
        set
        {
            _typeId = value;
        }
    }

    #endregion

    private int _entityId;
    #region [EntityId]

    public int entityId
    {
        get
        {
            return _entityId;
        }
        set
        {
            _entityId = value;
        }
    }

    #endregion

    /// <summary>
    /// userIdSaved and addUser, like userIdUpdated and editUser, are stored separately, so an id
    /// and a name can be set without each other and may disagree.
    /// </summary>
    private int _userIdSaved;
    #region [UserIdSaved]

    public int userIdSaved
    {
        get
        {
            return _userIdSaved;
        }
        set
        {
            _userIdSaved = value;
        }
    }

    #endregion

    private int _userIdUpdated;
    #region [UserIdUpdated]

    public int userIdUpdated
    {
        get
        {
            return _userIdUpdated;
        }
        set
        {
            _userIdUpdated = value;
        }
    }

    #endregion  

    private string _caption = string.Empty;
    #region [Caption]

    public string caption
    {
        get
        {
            return _caption;
        }
        set
        {
            _caption = value;
        }
    }

    #endregion 
  
    /// <summary>
    /// The class does not stamp dateSaved or dateUpdated; both read DateTime.MinValue until
    /// assigned.
    /// </summary>
    private DateTime _dateSaved = DateTime.MinValue;
    #region [DateSaved]

    public DateTime dateSaved
    {
        get
        {
            return _dateSaved;
        }
        set
        {
            _dateSaved = value;
        }
    }

    #endregion  

    private DateTime _dateUpdated = DateTime.MinValue;
    #region [DateUpdated]

    public DateTime dateUpdated
    {
        get
        {
            return _dateUpdated;
        }
        set
        {
            _dateUpdated = value;
        }
    }

    #endregion  

    /// <summary>
    /// isActive defaults to false, so a freshly built note is inactive unless it is set.
    /// </summary>
    private bool _isActive;
    #region [IsActive]

    public bool isActive
    {
        get
        {
            return _isActive;
        }
        set
        {
            _isActive = value;
        }
    }

    #endregion

    private string _title = string.Empty;
    #region [Title]

    public string title
    {
        get
        {
            return _title;
        }
        set
        {
            _title = value;
        }
    }

    #endregion 

    /// <summary>
    /// customValue and fieldName are free strings with no check against each other.
    /// </summary>
    private string _customValue = string.Empty;
    #region [CustomValue]

    public string customValue
    {
        get
        {
            return _customValue;
        }
        set
        {
            _customValue = value;
        }
    }

    #endregion 

    private string _fieldName = string.Empty;
    #region [FieldName]

    public string fieldName
    {
        get
        {
            return _fieldName;
        }
        set
        {
            _fieldName = value;
        }
    }

    #endregion 

    private string _addUser = string.Empty;
    #region [AddUser]

    public string addUser
    {
        get
        {
            return _addUser;
        }
        set
        {
            _addUser = value;
        }
    }

    #endregion 

    private string _editUser = string.Empty;
    #region [EditUser]

    public string editUser
    {
        get
        {
            return _editUser;
        }
        set
        {
            _editUser = value;
        }
    }

    #endregion 

}
