/*
 * Holds one attachment's values as a mutable, serializable set of properties, each reading and
 * writing its own private field with no checks or side effects.
 */
using System;

/// <summary>
/// Marking the class [Serializable] lets formatter-based serialization copy the private fields by
/// name, so renaming a field changes how earlier serialized data maps onto this type.
/// </summary>
[Serializable]
public class oAttachment
{
    private int _recId = 0;
    private int _moduleId = 0;
    private int _typeId = 0;
    private int _entityId = 0;
    private int _sequence = 0;
    private int _userIdSaved = 0;
    private int _userIdUpdated = 0;
    /// <summary>
    /// Unset dates stay at DateTime.MinValue, so callers cannot tell an unassigned date from one
    /// set to that value; the same holds for 0 in the int fields and false in the bool fields.
    /// </summary>
    private DateTime _dateSaved = DateTime.MinValue;
    private DateTime _dateUpdated = DateTime.MinValue;
    private bool _isActive = false;
    private bool _isPrimary = false;
    /// <summary>
    /// String fields start as string.Empty rather than null, but the setters pass any value
    /// through, so assigning null makes the getter return null.
    /// </summary>
    private string _folderName = string.Empty;
    private string _display = string.Empty;
    private string _fileName = string.Empty;
    private string _sourcePath = string.Empty;
    private string _fieldName = string.Empty;
    private string _fileMetadata = string.Empty;

    public int recId { get { return _recId; } set { _recId = value; } }
    public int moduleId { get { return _moduleId; } set { _moduleId = value; } }
    public int typeId { get { return _typeId; } set { _typeId = value; } }
    public int entityId { get { return _entityId; } set { _entityId = value; } }
    public int sequence { get { return _sequence; } set { _sequence = value; } }
    public int userIdSaved { get { return _userIdSaved; } set { _userIdSaved = value; } }
    public int userIdUpdated { get { return _userIdUpdated; } set { _userIdUpdated = value; } }
    public DateTime dateSaved { get { return _dateSaved; } set { _dateSaved = value; } }
    public DateTime dateUpdated { get { return _dateUpdated; } set { _dateUpdated = value; } }
    public bool isActive { get { return _isActive; } set { _isActive = value; } }
    public bool isPrimary { get { return _isPrimary; } set { _isPrimary = value; } }
    public string folderName { get { return _folderName; } set { _folderName = value; } }
    public string display { get { return _display; } set { _display = value; } }
    public string fileName { get { return _fileName; } set { _fileName = value; } }
    public string sourcePath { get { return _sourcePath; } set { _sourcePath = value; } }
    public string fieldName { get { return _fieldName; } set { _fieldName = value; } }
    public string fileMetadata { get { return _fileMetadata; } set { _fileMetadata = value; } }

    public oAttachment()
    {
    }
}
