/*
 * Records one send entry in a serializable object: the sending user id, mail type, priority, a
 * timestamp, a completion flag, the sender, recipient, cc and bcc addresses, the subject and body,
 * and text for results and exception data. Every property is a direct pass-through. Nothing here
 * derives sendCompleted from sendResults or exceptionData, or fills in logTimestamp.
 */
using System;

[Serializable]
public class oMailLogs
{
    public int entryID
    {
        get { return _entryID; }
        set { _entryID = value; }
    }
    public int sendingUserID
    {
        get { return _sendingUserID; }
        set { _sendingUserID = value; }
    }
    public int mailType
    {
        get { return _mailType; }
        set { _mailType = value; }
    }
    public int msgPriority
    {
        get { return _msgPriority; }
        set { _msgPriority = value; }
    }
    public DateTime logTimestamp
    {
        get { return _logTimestamp; }
        set { _logTimestamp = value; }
    }
    /// <summary>
    /// sendCompleted starts false, so an entry reads as not completed until a caller sets it to
    /// true.
    /// </summary>
    public bool sendCompleted
    {
        get { return _sendCompleted; }
        set { _sendCompleted = value; }
    }
    /// <summary>
    /// Address properties hold plain strings. Nothing here parses or validates them, or splits a cc
    /// or bcc value into separate addresses.
    /// </summary>
    public string senderAddress
    {
        get { return _senderAddress; }
        set { _senderAddress = value; }
    }
    public string recipientAddress
    {
        get { return _recipientAddress; }
        set { _recipientAddress = value; }
    }
    public string msgSubject
    {
        get { return _msgSubject; }
        set { _msgSubject = value; }
    }
    public string msgBody
    {
        get { return _msgBody; }
        set { _msgBody = value; }
    }
    public string sendResults
    {
        get { return _sendResults; }
        set { _sendResults = value; }
    }
    /// <summary>
    /// exceptionData is a string, so exception details must be turned into text before they are
    /// stored here.
    /// </summary>
    public string exceptionData
    {
        get { return _exceptionData; }
        set { _exceptionData = value; }
    }
    public string ccRecipientAddress
    {
        get { return _ccRecipientAddress; }
        set { _ccRecipientAddress = value; }
    }
    public string bccRecipientAddress
    {
        get { return _bccRecipientAddress; }
        set { _bccRecipientAddress = value; }
    }

    private int _entryID = 0;
    private int _sendingUserID = 0;
    private int _mailType = 0;
    private int _msgPriority = 0;
    private DateTime _logTimestamp = DateTime.MinValue;
    private bool _sendCompleted = false;
    private string _senderAddress = string.Empty;
    private string _recipientAddress = string.Empty;
    private string _msgSubject = string.Empty;
    private string _msgBody = string.Empty;
    private string _sendResults = string.Empty;
    private string _exceptionData = string.Empty;
    private string _ccRecipientAddress = string.Empty;
    private string _bccRecipientAddress = string.Empty;

    public oMailLogs()
    {
    }
}
