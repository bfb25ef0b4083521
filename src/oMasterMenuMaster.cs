/*
 * Describes one menu entry in a serializable object: a primaryID, a display order, a hasChildren
 * flag, and menuName, navUrl and navTarget strings.
 */
using System;

[Serializable]
public class oMasterMenuMaster
{
    public int primaryID
    {
        get { return _primaryID; }
        set { _primaryID = value; }
    }
    public int displayOrder
    {
        get { return _displayOrder; }
        set { _displayOrder = value; }
    }
    /// <summary>
    /// hasChildren is stored rather than computed, and nothing here checks it against any other
    /// entries, so callers must keep it in step themselves.
    /// </summary>
    public bool hasChildren
    {
        get { return _hasChildren; }
        set { _hasChildren = value; }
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
    private int _displayOrder = 0;
    private bool _hasChildren = false;
    private string _menuName = string.Empty;
    private string _navUrl = string.Empty;
    private string _navTarget = string.Empty;

    public oMasterMenuMaster()
    {
    }
}
