/*
 * Holds one item's bookkeeping (creator and updater ids, a tab counter, a user link, timestamps,
 * status flags and link text) as a serializable object with pass-through properties. No setter
 * checks another, so for example isDeleted and isActive can both be true, and dateUpdated can be
 * earlier than dateCreated.
 */
using System;

[Serializable]
public class oSurfaceItem
{
    private int _recId = 0;
    private int _surfaceId = 0;
    private int _createdBy = 0;
    private int _updatedBy = 0;
    /// <summary>
    /// lastTabCompleted has no upper or lower bound here; 0 is both its starting value and a value
    /// a caller can set.
    /// </summary>
    private int _lastTabCompleted = 0;
    private int _userLink = 0;
    /// <summary>
    /// Both timestamps start at DateTime.MinValue; no property fills in the current time on create
    /// or update, so they change only when a caller sets them.
    /// </summary>
    private DateTime _dateCreated = DateTime.MinValue;
    private DateTime _dateUpdated = DateTime.MinValue;
    private bool _isActive = false;
    private bool _isDeleted = false;
    private bool _isWizardCompleted = false;
    /// <summary>
    /// surfaceLinkItems is opaque text to this object, which neither parses nor validates it.
    /// </summary>
    private string _surfaceLinkItems = string.Empty;

    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }
    public int surfaceId
    {
        get { return _surfaceId; }
        set { _surfaceId = value; }
    }
    public int createdBy
    {
        get { return _createdBy; }
        set { _createdBy = value; }
    }
    public int updatedBy
    {
        get { return _updatedBy; }
        set { _updatedBy = value; }
    }
    public int lastTabCompleted
    {
        get { return _lastTabCompleted; }
        set { _lastTabCompleted = value; }
    }
    public int userLink
    {
        get { return _userLink; }
        set { _userLink = value; }
    }
    public DateTime dateCreated
    {
        get { return _dateCreated; }
        set { _dateCreated = value; }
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
    public bool isDeleted
    {
        get { return _isDeleted; }
        set { _isDeleted = value; }
    }
    public bool isWizardCompleted
    {
        get { return _isWizardCompleted; }
        set { _isWizardCompleted = value; }
    }
    public string surfaceLinkItems
    {
        get { return _surfaceLinkItems; }
        set { _surfaceLinkItems = value; }
    }
}
