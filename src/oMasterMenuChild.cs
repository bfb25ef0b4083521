/*
 * Describes one menu entry by its own primaryID, a masterID value, a display order, and menuName,
 * navUrl and navTarget strings, all stored as given.
 */
using System;

[Serializable]
public class oMasterMenuChild
{
    public int primaryID
    {
        get { return _primaryID; }
        set { _primaryID = value; }
    }
    public int masterID
    {
        get { return _masterID; }
        set { _masterID = value; }
    }
    /// <summary>
    /// displayOrder is a plain int starting at 0. Nothing here sorts entries or rejects duplicate
    /// or negative values.
    /// </summary>
    public int displayOrder
    {
        get { return _displayOrder; }
        set { _displayOrder = value; }
    }
    public string menuName
    {
        get { return _menuName; }
        set { _menuName = value; }
    }
    public string navUrl
    {
        get { return _navUrl; }
        set { _navUrl = value; }
    }
    public string navTarget
    {
        get { return _navTarget; }
        set { _navTarget = value; }
    }

    private int _primaryID = 0;
    private int _masterID = 0;
    private int _displayOrder = 0;
    private string _menuName = string.Empty;
    private string _navUrl = string.Empty;
    private string _navTarget = string.Empty;

    public oMasterMenuChild()
    {
    }
}
