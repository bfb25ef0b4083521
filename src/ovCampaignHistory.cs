/*
 * Holds one campaign message record with its recipient details and send outcome, as a serializable
 * set of private fields. Each field sits behind a property that stores values without checks.
 * Unlike the campaign detail and log records, interval is an int here and messageType is a string,
 * so values moved between these types need converting rather than direct assignment.
 */
using System;

[Serializable]
public class ovCampaignHistory
{
    string _campaignBody = string.Empty;
    int _recId = 0;
    int _interval = 0;
    int _createdBy = 0;
    int _contactSourceSurface = 0;
    /// <summary>
    /// status, statusCode and statusDisplay are stored independently, and no code here keeps the
    /// display text in step with the two numbers.
    /// </summary>
    int _status = 0;
    int _statusCode = 0;
    int _surfaceItemId = 0;
    DateTime _lastSent = DateTime.MinValue;
    DateTime _nextSend = DateTime.MinValue;
    DateTime _dateSaved = DateTime.MinValue;
    DateTime _dateUpdated = DateTime.MinValue;
    /// <summary>
    /// dateSent sits beside lastSent and nextSend and, like them, starts at DateTime.MinValue.
    /// Nothing here fills one of these dates from another.
    /// </summary>
    DateTime _dateSent = DateTime.MinValue;
    bool _isRecurring = false;
    bool _isActive = false;
    bool _isDraft = false;
    string _campaignTitle = string.Empty;
    string _campaignType = string.Empty;
    string _messageType = string.Empty;
    string _contactNumberField = string.Empty;
    string _contactNameField = string.Empty;
    string _filterField = string.Empty;
    string _filterValue = string.Empty;
    /// <summary>
    /// email and mobile start as empty strings rather than null, so a new instance can be read
    /// without null checks. A setter still accepts null.
    /// </summary>
    string _email = string.Empty;
    string _mobile = string.Empty;
    string _statusDisplay = string.Empty;
    /// <summary>
    /// createdByName is held apart from createdBy, and setting one does not update the other.
    /// </summary>
    string _createdByName = string.Empty;

    public string campaignBody { get => _campaignBody; set => _campaignBody = value; }
    public int recId { get => _recId; set => _recId = value; }
    public int interval { get => _interval; set => _interval = value; }
    public int createdBy { get => _createdBy; set => _createdBy = value; }
    public int contactSourceSurface { get => _contactSourceSurface; set => _contactSourceSurface = value; }
    public int status { get => _status; set => _status = value; }
    public int statusCode { get => _statusCode; set => _statusCode = value; }
    public int surfaceItemId { get => _surfaceItemId; set => _surfaceItemId = value; }
    public DateTime lastSent { get => _lastSent; set => _lastSent = value; }
    public DateTime nextSend { get => _nextSend; set => _nextSend = value; }
    public DateTime dateSaved { get => _dateSaved; set => _dateSaved = value; }
    public DateTime dateUpdated { get => _dateUpdated; set => _dateUpdated = value; }
    public DateTime dateSent { get => _dateSent; set => _dateSent = value; }
    public bool isRecurring { get => _isRecurring; set => _isRecurring = value; }
    public bool isActive { get => _isActive; set => _isActive = value; }
    public bool isDraft { get => _isDraft; set => _isDraft = value; }
    public string campaignTitle { get => _campaignTitle; set => _campaignTitle = value; }
    public string campaignType { get => _campaignType; set => _campaignType = value; }
    public string messageType { get => _messageType; set => _messageType = value; }
    public string contactNumberField { get => _contactNumberField; set => _contactNumberField = value; }
    public string contactNameField { get => _contactNameField; set => _contactNameField = value; }
    public string filterField { get => _filterField; set => _filterField = value; }
    public string filterValue { get => _filterValue; set => _filterValue = value; }
    public string email { get => _email; set => _email = value; }
    public string mobile { get => _mobile; set => _mobile = value; }
    public string statusDisplay { get => _statusDisplay; set => _statusDisplay = value; }
    public string createdByName { get => _createdByName; set => _createdByName = value; }
}
