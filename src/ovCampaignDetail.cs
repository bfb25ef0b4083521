/*
 * Carries the settings of one campaign as a serializable set of private fields with defaults, each
 * exposed by a property that stores whatever it is given. Nothing ties related values together, so
 * callers must keep campaignTypeId and campaignType, intervalId and interval, and createdBy and
 * createdByName consistent themselves.
 */
using System;

/// <summary>
/// Under [Serializable], runtime serializers store the private fields by name, so renaming or
/// retyping any field below changes the stored form of saved instances.
/// </summary>
[Serializable]
public class ovCampaignDetail
{
    string _campaignBody = string.Empty;
    int _recId = 0;
    int _campaignTypeId = 0;
    int _intervalId = 0;
    int _messageType = 0;
    int _createdBy = 0;
    int _contactSourceSurface = 0;
    /// <summary>
    /// All four dates start at DateTime.MinValue rather than null and stay there until a caller
    /// sets them. The class never works out nextSend from lastSent and the interval.
    /// </summary>
    DateTime _lastSent = DateTime.MinValue;
    DateTime _nextSend = DateTime.MinValue;
    DateTime _dateSaved = DateTime.MinValue;
    DateTime _dateUpdated = DateTime.MinValue;
    /// <summary>
    /// The three flags default to false, so a new instance is not recurring, not active and not a
    /// draft until set.
    /// </summary>
    bool _isRecurring = false;
    bool _isActive = false;
    bool _isDraft = false;
    string _campaignTitle = string.Empty;
    string _contactNumberField = string.Empty;
    string _contactNameField = string.Empty;
    string _filterField = string.Empty;
    string _filterValue = string.Empty;
    string _interval = string.Empty;
    string _campaignType = string.Empty;
    string _createdByName = string.Empty;

    public string campaignBody { get => _campaignBody; set => _campaignBody = value; }
    public int recId { get => _recId; set => _recId = value; }
    public int campaignTypeId { get => _campaignTypeId; set => _campaignTypeId = value; }
    public int intervalId { get => _intervalId; set => _intervalId = value; }
    public int messageType { get => _messageType; set => _messageType = value; }
    public int createdBy { get => _createdBy; set => _createdBy = value; }
    public int contactSourceSurface { get => _contactSourceSurface; set => _contactSourceSurface = value; }
    public DateTime lastSent { get => _lastSent; set => _lastSent = value; }
    public DateTime nextSend { get => _nextSend; set => _nextSend = value; }
    public DateTime dateSaved { get => _dateSaved; set => _dateSaved = value; }
    public DateTime dateUpdated { get => _dateUpdated; set => _dateUpdated = value; }
    public bool isRecurring { get => _isRecurring; set => _isRecurring = value; }
    public bool isActive { get => _isActive; set => _isActive = value; }
    public bool isDraft { get => _isDraft; set => _isDraft = value; }
    public string campaignTitle { get => _campaignTitle; set => _campaignTitle = value; }
    public string contactNumberField { get => _contactNumberField; set => _contactNumberField = value; }
    public string contactNameField { get => _contactNameField; set => _contactNameField = value; }
    public string filterField { get => _filterField; set => _filterField = value; }
    public string filterValue { get => _filterValue; set => _filterValue = value; }
    public string interval { get => _interval; set => _interval = value; }
    public string campaignType { get => _campaignType; set => _campaignType = value; }
    public string createdByName { get => _createdByName; set => _createdByName = value; }
}
