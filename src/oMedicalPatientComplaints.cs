/*
 * Holds one patient complaint record tied to a surface item by surfaceItemId: a pain level, ids
 * and timestamps for creation and update, yes/no flags for injury, accident, visits to another
 * doctor and past problems, and many free-text fields describing the complaint, its timing,
 * discomfort and past treatment. Each property reads and writes its backing field directly, so the
 * record holds no rule linking a flag to its matching detail text; those pairings exist only in
 * the names. A new instance starts with zeros, false flags, MinValue dates and empty strings.
 */
using System;

[Serializable]
public class oMedicalPatientComplaints
{
    private int _recId = 0;
    private int _surfaceItemId = 0;
    /// <summary>
    /// painLevel is an unbounded int; no range is enforced, so 0, negatives or large values are
    /// stored as given.
    /// </summary>
    private int _painLevel = 0;
    /// <summary>
    /// createdBy and updatedBy are plain ints that the caller must set together with dateCreated
    /// and dateUpdated; the class changes none of them on its own.
    /// </summary>
    private int _createdBy = 0;
    private int _updatedBy = 0;
    /// <summary>
    /// Dates start at DateTime.MinValue, so a new complaint reads that value until a caller assigns
    /// a real time.
    /// </summary>
    private DateTime _dateCreated = DateTime.MinValue;
    private DateTime _dateUpdated = DateTime.MinValue;
    /// <summary>
    /// isInjuryRelated, isAccidentRelated and otherDrVisited sit beside injuryDetails,
    /// spinalInjuryDetails and otherDrDetails, but a flag can be false while its details text is
    /// filled, or true with it empty.
    /// </summary>
    private bool _isInjuryRelated = false;
    private bool _isAccidentRelated = false;
    private bool _otherDrVisited = false;
    /// <summary>
    /// pastProblemTreated is kept apart from isPastProblem, so it can be true even when
    /// isPastProblem is false; callers decide how the pair is read.
    /// </summary>
    private bool _isPastProblem = false;
    private bool _pastProblemTreated = false;
    private bool _isActive = false;
    private string _complaint = string.Empty;
    /// <summary>
    /// complaintAge and worstTime are text, not dates or numbers, so no arithmetic or ordering can
    /// be done on them here.
    /// </summary>
    private string _complaintAge = string.Empty;
    private string _worstTime = string.Empty;
    /// <summary>
    /// discomfortTypes, discomfortFrequency and discomfortIncrease are single strings; any list
    /// packed into them is formatted by callers, not here.
    /// </summary>
    private string _discomfortTypes = string.Empty;
    private string _discomfortFrequency = string.Empty;
    private string _discomfortIncrease = string.Empty;
    private string _userDisplay = string.Empty;
    private string _pastProblemTreatmentAge = string.Empty;
    private string _pastProblemTreatmentProvider = string.Empty;
    private string _pastProblemTreatmentResults = string.Empty;
    private string _complaintNotes = string.Empty;
    /// <summary>
    /// bodyMap is opaque text to this class, which neither parses nor checks its contents.
    /// </summary>
    private string _bodyMap = string.Empty;
    private string _visitReason = string.Empty;
    private string _discomfortDecrease = string.Empty;
    private string _injuryDetails = string.Empty;
    private string _spinalInjuryDetails = string.Empty;
    private string _otherDrDetails = string.Empty;
    private string _pastProblemDetails = string.Empty;
    private string _pastProblemTreatment = string.Empty;

    public oMedicalPatientComplaints() { }

    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    public int surfaceItemId
    {
        get { return _surfaceItemId; }
        set { _surfaceItemId = value; }
    }

    public int painLevel
    {
        get { return _painLevel; }
        set { _painLevel = value; }
    }

    public int createdBy
    {
        get { return _createdBy; }
        set { _createdBy = value; }
    }

    public int updatedBy
    {
        get { return _updatedBy; }
        set { _updatedBy = value; }
    }

    public DateTime dateCreated
    {
        get { return _dateCreated; }
        set { _dateCreated = value; }
    }

    public DateTime dateUpdated
    {
        get { return _dateUpdated; }
        set { _dateUpdated = value; }
    }

    public bool isInjuryRelated
    {
        get { return _isInjuryRelated; }
        set { _isInjuryRelated = value; }
    }

    public bool isAccidentRelated
    {
        get { return _isAccidentRelated; }
        set { _isAccidentRelated = value; }
    }

    public bool otherDrVisited
    {
        get { return _otherDrVisited; }
        set { _otherDrVisited = value; }
    }

    public bool isPastProblem
    {
        get { return _isPastProblem; }
        set { _isPastProblem = value; }
    }

    public bool pastProblemTreated
    {
        get { return _pastProblemTreated; }
        set { _pastProblemTreated = value; }
    }

    public bool isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }

    public string complaint
    {
        get { return _complaint; }
        set { _complaint = value; }
    }

    public string complaintAge
    {
        get { return _complaintAge; }
        set { _complaintAge = value; }
    }

    public string worstTime
    {
        get { return _worstTime; }
        set { _worstTime = value; }
    }

    public string discomfortTypes
    {
        get { return _discomfortTypes; }
        set { _discomfortTypes = value; }
    }

    public string discomfortFrequency
    {
        get { return _discomfortFrequency; }
        set { _discomfortFrequency = value; }
    }

    public string discomfortIncrease
    {
        get { return _discomfortIncrease; }
        set { _discomfortIncrease = value; }
    }

    public string userDisplay
    {
        get { return _userDisplay; }
        set { _userDisplay = value; }
    }

    public string pastProblemTreatmentAge
    {
        get { return _pastProblemTreatmentAge; }
        set { _pastProblemTreatmentAge = value; }
    }

    public string pastProblemTreatmentProvider
    {
        get { return _pastProblemTreatmentProvider; }
        set { _pastProblemTreatmentProvider = value; }
    }

    public string pastProblemTreatmentResults
    {
        get { return _pastProblemTreatmentResults; }
        set { _pastProblemTreatmentResults = value; }
    }

    public string complaintNotes
    {
        get { return _complaintNotes; }
        set { _complaintNotes = value; }
    }

    public string bodyMap
    {
        get { return _bodyMap; }
        set { _bodyMap = value; }
    }

    public string visitReason
    {
        get { return _visitReason; }
        set { _visitReason = value; }
    }

    public string discomfortDecrease
    {
        get { return _discomfortDecrease; }
        set { _discomfortDecrease = value; }
    }

    public string injuryDetails
    {
        get { return _injuryDetails; }
        set { _injuryDetails = value; }
    }

    public string spinalInjuryDetails
    {
        get { return _spinalInjuryDetails; }
        set { _spinalInjuryDetails = value; }
    }

    public string otherDrDetails
    {
        get { return _otherDrDetails; }
        set { _otherDrDetails = value; }
    }

    public string pastProblemDetails
    {
        get { return _pastProblemDetails; }
        set { _pastProblemDetails = value; }
    }

    public string pastProblemTreatment
    {
        get { return _pastProblemTreatment; }
        set { _pastProblemTreatment = value; }
    }
}
