/*
 * Stores one note's text with its patient, note type, audit users, dates and active flag as a
 * serializable record; each property only reads or writes its backing field.
 */
using System;


[Serializable]
public class oNotes
{
    /// <summary>
    /// A fresh random Guid per instance, independent of the integer ID, which starts at 0.
    /// </summary>
    private Guid _gID = Guid.NewGuid();
    public Guid gID { get { return _gID; } set { _gID = value; } }

    private int _ID = 0;
    public int ID { get { return _ID; } set { _ID = value; } }

    private int _PatientID = 0;
    public int PatientID { get { return _PatientID; } set { _PatientID = value; } }

    private int _createUser = 0;
    public int createUser { get { return _createUser; } set { _createUser = value; } }

    private int _modifyUser = 0;
    public int modifyUser { get { return _modifyUser; } set { _modifyUser = value; } }

    private int _NoteTypeID = 0;
    public int NoteTypeID { get { return _NoteTypeID; } set { _NoteTypeID = value; } }

    private DateTime _createDate = DateTime.MinValue;
    private DateTime _modifyDate = DateTime.MinValue;
    /// <summary>
    /// New notes start inactive until isActive is set to true.
    /// </summary>
    private bool _isActive = false;
    private string _Note = string.Empty;

    public DateTime createDate { get { return _createDate; } set { _createDate = value; } }
    public DateTime modifyDate { get { return _modifyDate; } set { _modifyDate = value; } }
    public bool isActive { get { return _isActive; } set { _isActive = value; } }
    public string Note { get { return _Note; } set { _Note = value; } }
}
