/*
 * Holds two integers and a status string as a serializable object; values start at 0 and
 * string.Empty and are stored unchecked.
 */
using System;

[Serializable]
public class oRoleSuperUser
{
    #region Private Variables

    private int _pkID = 0;
    private int _fkUserID = 0;
    private string _Status = string.Empty;
    #endregion

    #region Public Variables

    public int pkID { get { return _pkID; } set { _pkID = value; } }
    public int fkUserID { get { return _fkUserID; } set { _fkUserID = value; } }
    public string Status { get { return _Status; } set { _Status = value; } }
    #endregion
}
