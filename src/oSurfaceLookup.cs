/*
 * Holds one lookup entry (category id, sequence, two flags, display text and a custom code) as a
 * serializable object with pass-through properties.
 */
using System;

[Serializable]
public class oSurfaceLookup
{
    private int _recId = 0;
    private int _categoryId = 0;
    /// <summary>
    /// sequence is stored as given: nothing here keeps it unique within a categoryId or orders
    /// entries by it.
    /// </summary>
    private int _sequence = 0;
    private bool _isActive = false;
    private bool _wantsReason = false;
    /// <summary>
    /// display and customCode start as string.Empty and are never compared or checked against each
    /// other.
    /// </summary>
    private string _display = string.Empty;
    private string _customCode = string.Empty;

    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }
    public int categoryId
    {
        get { return _categoryId; }
        set { _categoryId = value; }
    }
    public int sequence
    {
        get { return _sequence; }
        set { _sequence = value; }
    }
    public bool isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }
    public bool wantsReason
    {
        get { return _wantsReason; }
        set { _wantsReason = value; }
    }
    public string display
    {
        get { return _display; }
        set { _display = value; }
    }
    public string customCode
    {
        get { return _customCode; }
        set { _customCode = value; }
    }
}
