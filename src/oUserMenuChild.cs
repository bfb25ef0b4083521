/*
 * Holds one menu entry as a serializable object: integer identifiers, a role, an ordering number
 * and name, URL and target text. The class does no sorting or lookup; displayOrder matters only to
 * code that sorts by it, and equal or negative values are accepted.
 */
using System;

[Serializable]
public class oUserMenuChild
{
    #region Private Variables

    private int _primaryID = 0;
    private int _masterMenuID = 0;
    private int _userRole = 0;
    /// <summary>
    /// childMasterID is a plain integer with no link to any other object; like the other
    /// identifiers it starts at 0.
    /// </summary>
    private int _childMasterID = 0;
    private int _displayOrder = 0;
    private string _menuName = string.Empty;
    private string _navUrl = string.Empty;
    private string _navTarget = string.Empty;
    #endregion

    #region Public Variables

    public int primaryID { get { return _primaryID; } set { _primaryID = value; } }
    public int masterMenuID { get { return _masterMenuID; } set { _masterMenuID = value; } }
    public int userRole { get { return _userRole; } set { _userRole = value; } }
    public int childMasterID { get { return _childMasterID; } set { _childMasterID = value; } }
    public int displayOrder { get { return _displayOrder; } set { _displayOrder = value; } }
    public string menuName { get { return _menuName; } set { _menuName = value; } }
    public string navUrl { get { return _navUrl; } set { _navUrl = value; } }
    public string navTarget { get { return _navTarget; } set { _navTarget = value; } }
    #endregion
}
