/*
 * Plain data holder for one user record, marked [Serializable] so runtime serialization writes its
 * private fields. Each property reads and writes its backing field with no checks, so callers own
 * every rule about which combinations are valid. Defaults are 0 for ids, DateTime.MinValue for
 * dates, false for flags and an empty string for text.
 */
using System;

/// <summary>
/// Field-based serialization ties stored data to the private field names, so renaming a backing
/// field breaks reading data written earlier.
/// </summary>
[Serializable()]
public class oAccessUsers
{
    private int _userID = 0;
    public int userID
    {
        get { return _userID; }
        set { _userID = value; }
    }


    /// <summary>
    /// Holds a group id as a bare int, and nothing here checks that it matches any group record.
    /// </summary>
    private int _userPermissionGroup = 0;

    public int userPermissionGroup
    {
        get { return _userPermissionGroup; }
        set { _userPermissionGroup = value; }
    }


    /// <summary>
    /// The three user-id fields and the three matching dates below are set separately, and
    /// assigning one does not stamp the other.
    /// </summary>
    private int _createUser = 0;

    public int createUser
    {
        get { return _createUser; }
        set { _createUser = value; }
    }


    private int _modifyUser = 0;

    public int modifyUser
    {
        get { return _modifyUser; }
        set { _modifyUser = value; }
    }


    private int _purgeUser = 0;

    public int purgeUser
    {
        get { return _purgeUser; }
        set { _purgeUser = value; }
    }


    /// <summary>
    /// DateTime.MinValue is the value every date here keeps until assigned, so code testing for an
    /// unset date compares against it.
    /// </summary>
    private DateTime _userLastLogin = DateTime.MinValue;

    public DateTime userLastLogin
    {
        get { return _userLastLogin; }
        set { _userLastLogin = value; }
    }


    private DateTime _lastPwdChange = DateTime.MinValue;

    public DateTime lastPwdChange
    {
        get { return _lastPwdChange; }
        set { _lastPwdChange = value; }
    }


    private DateTime _createDate = DateTime.MinValue;

    public DateTime createDate
    {
        get { return _createDate; }
        set { _createDate = value; }
    }


    private DateTime _modifyDate = DateTime.MinValue;

    public DateTime modifyDate
    {
        get { return _modifyDate; }
        set { _modifyDate = value; }
    }


    private DateTime _purgeDate = DateTime.MinValue;

    public DateTime purgeDate
    {
        get { return _purgeDate; }
        set { _purgeDate = value; }
    }


    /// <summary>
    /// The three flags start false and are independent of each other and of the dates.
    /// </summary>
    private Boolean _forcePwdChange = false;

    public Boolean forcePwdChange
    {
        get { return _forcePwdChange; }
        set { _forcePwdChange = value; }
    }


    private Boolean _isActive = false;

    public Boolean isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }


    private Boolean _isPurged = false;

    public Boolean isPurged
    {
        get { return _isPurged; }
        set { _isPurged = value; }
    }


    private String _userFirstname = String.Empty;

    public String userFirstname
    {
        get { return _userFirstname; }
        set { _userFirstname = value; }
    }


    private String _userLastname = String.Empty;

    public String userLastname
    {
        get { return _userLastname; }
        set { _userLastname = value; }
    }


    private String _userDisplayName = String.Empty;

    public String userDisplayName
    {
        get { return _userDisplayName; }
        set { _userDisplayName = value; }
    }


    private String _userEmailAddress = String.Empty;

    public String userEmailAddress
    {
        get { return _userEmailAddress; }
        set { _userEmailAddress = value; }
    }


    private String _userTelephone = String.Empty;

    public String userTelephone
    {
        get { return _userTelephone; }
        set { _userTelephone = value; }
    }


    private String _userMobile = String.Empty;

    public String userMobile
    {
        get { return _userMobile; }
        set { _userMobile = value; }
    }


    private String _loginUsername = String.Empty;

    public String loginUsername
    {
        get { return _loginUsername; }
        set { _loginUsername = value; }
    }


    /// <summary>
    /// Password and salt are stored exactly as assigned, and this class does no transformation or
    /// comparison of them.
    /// </summary>
    private String _loginPassword = String.Empty;

    public String loginPassword
    {
        get { return _loginPassword; }
        set { _loginPassword = value; }
    }


    private String _loginSalt = String.Empty;

    public String loginSalt
    {
        get { return _loginSalt; }
        set { _loginSalt = value; }
    }
}
