/*
 * Holds one generic list entry as a serializable object: integer list and type identifiers, a
 * display order, audit users and dates, active and purged flags, code and name text, an image path
 * and four auxiliary strings. Every property is a direct pass-through with no validation, so
 * callers decide what each value means and keep any rules about it.
 */
using System;

[Serializable]
public class oplGlobal
{
    #region Private Variables

    private int _listID = 0;
    private int _listType = 0;
    /// <summary>
    /// xDisplayOrder is an ordinary integer; the class does no sorting, and duplicate or negative
    /// values are stored as given.
    /// </summary>
    private int _xDisplayOrder = 0;
    private int _createUser = 0;
    private int _modifyUser = 0;
    private int _purgeUser = 0;
    /// <summary>
    /// The audit dates default to DateTime.MinValue because DateTime cannot be null.
    /// </summary>
    private DateTime _createDate = DateTime.MinValue;
    private DateTime _modifyDate = DateTime.MinValue;
    private DateTime _purgeDate = DateTime.MinValue;
    private bool _isActive = false;
    private bool _isPurged = false;
    private string _iCode = string.Empty;
    private string _iName = string.Empty;
    private string _xImagePath = string.Empty;
    /// <summary>
    /// aux1 to aux4 are untyped text slots that start as string.Empty; the class gives them no
    /// meaning of their own.
    /// </summary>
    private string _aux1 = string.Empty;
    private string _aux2 = string.Empty;
    private string _aux3 = string.Empty;
    private string _aux4 = string.Empty;
    #endregion

    #region Public Variables

    public int listID { get { return _listID; } set { _listID = value; } }
    public int listType { get { return _listType; } set { _listType = value; } }
    public int xDisplayOrder { get { return _xDisplayOrder; } set { _xDisplayOrder = value; } }
    public int createUser { get { return _createUser; } set { _createUser = value; } }
    public int modifyUser { get { return _modifyUser; } set { _modifyUser = value; } }
    public int purgeUser { get { return _purgeUser; } set { _purgeUser = value; } }
    public DateTime createDate { get { return _createDate; } set { _createDate = value; } }
    public DateTime modifyDate { get { return _modifyDate; } set { _modifyDate = value; } }
    public DateTime purgeDate { get { return _purgeDate; } set { _purgeDate = value; } }
    public bool isActive { get { return _isActive; } set { _isActive = value; } }
    public bool isPurged { get { return _isPurged; } set { _isPurged = value; } }
    public string iCode { get { return _iCode; } set { _iCode = value; } }
    public string iName { get { return _iName; } set { _iName = value; } }
    public string xImagePath { get { return _xImagePath; } set { _xImagePath = value; } }
    public string aux1 { get { return _aux1; } set { _aux1 = value; } }
    public string aux2 { get { return _aux2; } set { _aux2 = value; } }
    public string aux3 { get { return _aux3; } set { _aux3 = value; } }
    public string aux4 { get { return _aux4; } set { _aux4 = value; } }
    #endregion
}
