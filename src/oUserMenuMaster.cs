/*
 * Holds one menu entry as a serializable object with identifiers, a role, an ordering number, a
 * hasChildren flag and name, URL and target text.
 */
using System;

[Serializable]
public class oUserMenuMaster
{
    #region Private Variables

    private int _primaryID = 0;
    private int _masterMenuID = 0;
    private int _userRole = 0;
    private int _displayOrder = 0;
    /// <summary>
    /// hasChildren is stored, not computed: the class holds no child list, so the flag is false
    /// until set and stays whatever the caller last assigned, whether or not matching entries
    /// exist.
    /// </summary>
    private bool _hasChildren = false;
    private string _menuName = string.Empty;
    private string _navUrl = string.Empty;
    private string _navTarget = string.Empty;
    #endregion

    #region Public Variables

    public int primaryID { get { return _primaryID; } set { _primaryID = value; } }
    public int masterMenuID { get { return _masterMenuID; } set { _masterMenuID = value; } }
    public int userRole { get { return _userRole; } set { _userRole = value; } }
    public int displayOrder { get { return _displayOrder; } set { _displayOrder = value; } }
    public bool hasChildren { get { return _hasChildren; } set { _hasChildren = value; } }
    public string menuName { get { return _menuName; } set { _menuName = value; } }
    public string navUrl { get { return _navUrl; } set { _navUrl = value; } }
    public string navTarget { get { return _navTarget; } set { _navTarget = value; } }
    #endregion
}
