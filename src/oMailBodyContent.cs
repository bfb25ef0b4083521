/*
 * Holds a mail id, type and priority codes, the users and dates for creation, modification and
 * purge, isActive and isPurged flags, and subject and body text, in one serializable object. The
 * properties read and write private fields directly. As a result, the two flags are not kept
 * consistent with each other or with purgeDate and purgeUser.
 */
using System;

[Serializable]
public class oMailBodyContent
{
    public int mailID
    {
        get { return _mailID; }
        set { _mailID = value; }
    }
    /// <summary>
    /// mailType and mailPriority are bare ints with no enumeration behind them here, so any int
    /// value is stored.
    /// </summary>
    public int mailType
    {
        get { return _mailType; }
        set { _mailType = value; }
    }
    public int mailPriority
    {
        get { return _mailPriority; }
        set { _mailPriority = value; }
    }
    public int createUser
    {
        get { return _createUser; }
        set { _createUser = value; }
    }
    public int modifyUser
    {
        get { return _modifyUser; }
        set { _modifyUser = value; }
    }
    public int purgeUser
    {
        get { return _purgeUser; }
        set { _purgeUser = value; }
    }
    public DateTime createDate
    {
        get { return _createDate; }
        set { _createDate = value; }
    }
    public DateTime modifyDate
    {
        get { return _modifyDate; }
        set { _modifyDate = value; }
    }
    public DateTime purgeDate
    {
        get { return _purgeDate; }
        set { _purgeDate = value; }
    }
    /// <summary>
    /// Both flags start false, so a new instance is neither active nor purged until a caller sets
    /// them.
    /// </summary>
    public bool isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }
    public bool isPurged
    {
        get { return _isPurged; }
        set { _isPurged = value; }
    }
    public string mailSubject
    {
        get { return _mailSubject; }
        set { _mailSubject = value; }
    }
    public string mailBody
    {
        get { return _mailBody; }
        set { _mailBody = value; }
    }

    private int _mailID = 0;
    private int _mailType = 0;
    private int _mailPriority = 0;
    private int _createUser = 0;
    private int _modifyUser = 0;
    private int _purgeUser = 0;
    private DateTime _createDate = DateTime.MinValue;
    private DateTime _modifyDate = DateTime.MinValue;
    private DateTime _purgeDate = DateTime.MinValue;
    private bool _isActive = false;
    private bool _isPurged = false;
    private string _mailSubject = string.Empty;
    private string _mailBody = string.Empty;

    public oMailBodyContent()
    {
    }
}
