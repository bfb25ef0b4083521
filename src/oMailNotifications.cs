/*
 * Describes one recipient in a serializable object: a recipient id, a notifyMailTypes value, a
 * user id, useUserAccount, isActive and isPurged flags, and a name and an email address. All
 * values are stored unchecked, and every flag starts false.
 */
using System;

[Serializable]
public class oMailNotifications
{
    public int recipientID
    {
        get { return _recipientID; }
        set { _recipientID = value; }
    }
    public int notifyMailTypes
    {
        get { return _notifyMailTypes; }
        set { _notifyMailTypes = value; }
    }
    public int recipientUserID
    {
        get { return _recipientUserID; }
        set { _recipientUserID = value; }
    }
    /// <summary>
    /// useUserAccount and emailAddress are independent fields, and nothing here chooses one source
    /// of address over the other.
    /// </summary>
    public bool useUserAccount
    {
        get { return _useUserAccount; }
        set { _useUserAccount = value; }
    }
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
    public string fullNames
    {
        get { return _fullNames; }
        set { _fullNames = value; }
    }
    public string emailAddress
    {
        get { return _emailAddress; }
        set { _emailAddress = value; }
    }


    private int _recipientID = 0;
    private int _notifyMailTypes = 0;
    private int _recipientUserID = 0;
    private bool _useUserAccount = false;
    private bool _isActive = false;
    private bool _isPurged = false;
    private string _fullNames = string.Empty;
    private string _emailAddress = string.Empty;

    public oMailNotifications()
    {
    }
}
