/*
 * Holds one contact record as a serializable set of values: integer identifiers and codes, audit
 * users and dates, a purge flag, and free-text name, phone, work, address and relation details.
 * Each public property reads or replaces a private field that has a default at construction, with
 * no validation or side effects, so callers must keep any rules about the values themselves.
 */
using System;

/// <summary>
/// Serialization copies the private fields by name, so renaming one changes the serialized form.
/// </summary>
[Serializable]
public class oPatientsContacts
{
    #region Private Variables

    /// <summary>
    /// patientID is an ordinary integer starting at 0; the class holds no reference to another
    /// object, so any link it expresses is kept only by the code that sets it.
    /// </summary>
    private int _primaryID = 0;
    private int _patientID = 0;
    private int _contactType = 0;
    private int _title = 0;
    private int _createUser = 0;
    private int _modifyUser = 0;
    private int _purgeUser = 0;
    /// <summary>
    /// All four dates default to DateTime.MinValue because DateTime cannot be null; compare against
    /// that value to tell an unset date from a real one.
    /// </summary>
    private DateTime _dateOfBirth = DateTime.MinValue;
    private DateTime _createDate = DateTime.MinValue;
    private DateTime _modifyDate = DateTime.MinValue;
    private DateTime _purgeDate = DateTime.MinValue;
    private bool _isPurged = false;
    /// <summary>
    /// Strings start as string.Empty, but the setters accept null, so the empty default holds only
    /// until null is assigned.
    /// </summary>
    private string _firstName = string.Empty;
    private string _lastName = string.Empty;
    private string _idNumber = string.Empty;
    private string _telHome = string.Empty;
    private string _telWork = string.Empty;
    private string _mobileNumber = string.Empty;
    private string _emailAddress = string.Empty;
    private string _employerName = string.Empty;
    private string _occupationJob = string.Empty;
    private string _postalAddress = string.Empty;
    private string _physicalAddress = string.Empty;
    private string _contactRelation = string.Empty;
    #endregion

    #region Public Variables

    public int primaryID { get { return _primaryID; } set { _primaryID = value; } }
    public int patientID { get { return _patientID; } set { _patientID = value; } }
    public int contactType { get { return _contactType; } set { _contactType = value; } }
    public int title { get { return _title; } set { _title = value; } }
    public int createUser { get { return _createUser; } set { _createUser = value; } }
    public int modifyUser { get { return _modifyUser; } set { _modifyUser = value; } }
    public int purgeUser { get { return _purgeUser; } set { _purgeUser = value; } }
    public DateTime dateOfBirth { get { return _dateOfBirth; } set { _dateOfBirth = value; } }
    public DateTime createDate { get { return _createDate; } set { _createDate = value; } }
    public DateTime modifyDate { get { return _modifyDate; } set { _modifyDate = value; } }
    public DateTime purgeDate { get { return _purgeDate; } set { _purgeDate = value; } }
    public bool isPurged { get { return _isPurged; } set { _isPurged = value; } }
    public string firstName { get { return _firstName; } set { _firstName = value; } }
    public string lastName { get { return _lastName; } set { _lastName = value; } }
    public string idNumber { get { return _idNumber; } set { _idNumber = value; } }
    public string telHome { get { return _telHome; } set { _telHome = value; } }
    public string telWork { get { return _telWork; } set { _telWork = value; } }
    public string mobileNumber { get { return _mobileNumber; } set { _mobileNumber = value; } }
    public string emailAddress { get { return _emailAddress; } set { _emailAddress = value; } }
    public string employerName { get { return _employerName; } set { _employerName = value; } }
    public string occupationJob { get { return _occupationJob; } set { _occupationJob = value; } }
    public string postalAddress { get { return _postalAddress; } set { _postalAddress = value; } }
    public string physicalAddress { get { return _physicalAddress; } set { _physicalAddress = value; } }
    public string contactRelation { get { return _contactRelation; } set { _contactRelation = value; } }
    #endregion
}
