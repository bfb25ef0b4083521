/*
 * Holds one patient record as a serializable bag of values: integer identifiers and codes, dates,
 * flags, measurements and free-text contact and cover details. Every value lives in a private
 * field with a default set at construction, and a public property reads or overwrites it with no
 * checks or side effects. Nothing in the class loads, saves or validates data, so any rule about
 * which values are allowed has to be kept by the code that fills it.
 */
using System;

/// <summary>
/// Runtime binary serialization copies the private fields by name, so renaming or removing a field
/// changes the stored shape and can break reading data written before the change.
/// </summary>
[Serializable]
public class oPatientsBase
{
    #region Private Variables

    /// <summary>
    /// Integer fields start at 0, so an instance that was never filled cannot be told apart from
    /// one whose values were explicitly set to 0.
    /// </summary>
    private int _primaryID = 0;
    private int _patientNumber = 0;
    private int _patientType = 0;
    private int _title = 0;
    private int _genderSex = 0;
    private int _totalChildren = 0;
    private int _registrationStatus = 0;
    private int _createUser = 0;
    private int _modifyUser = 0;
    private int _purgeUser = 0;
    /// <summary>
    /// DateTime is a value type and cannot be null, so DateTime.MinValue stands as the default
    /// here; code that needs to know whether a date was supplied has to compare against
    /// DateTime.MinValue.
    /// </summary>
    private DateTime _dateOfBirth = DateTime.MinValue;
    private DateTime _createDate = DateTime.MinValue;
    private DateTime _modifyDate = DateTime.MinValue;
    private DateTime _purgeDate = DateTime.MinValue;
    /// <summary>
    /// Both flags start false, so a freshly created instance reads as inactive and not purged until
    /// a caller sets them.
    /// </summary>
    private bool _isActive = false;
    private bool _isPurged = false;
    /// <summary>
    /// The 0.0M literals keep one decimal place of scale, so an unset measurement formats as "0.0"
    /// rather than "0" when ToString() is called on it.
    /// </summary>
    private decimal _birthHeight = 0.0M;
    private decimal _birthWeight = 0.0M;
    private decimal _currentHeight = 0.0M;
    private decimal _currentWeight = 0.0M;
    /// <summary>
    /// Strings start as string.Empty rather than null, so reading them right after construction
    /// needs no null check; the setters accept null, though, so that guarantee lasts only until a
    /// caller assigns null.
    /// </summary>
    private string _firstName = string.Empty;
    private string _lastName = string.Empty;
    private string _idNumber = string.Empty;
    private string _telNumber = string.Empty;
    private string _telWork = string.Empty;
    private string _mobileNumber = string.Empty;
    private string _medicalAidOption = string.Empty;
    private string _medicalAid = string.Empty;
    private string _membershipNumber = string.Empty;
    private string _mainMemberNames = string.Empty;
    private string _mainMemberIDNumber = string.Empty;
    private string _profilePicURL = string.Empty;
    private string _medicalAidPlanOption = string.Empty;
    private string _emailAddress = string.Empty;
    private string _postalAddress = string.Empty;
    private string _physicalAddress = string.Empty;
    private string _childrenAges = string.Empty;
    private string _employerName = string.Empty;
    private string _occupationJob = string.Empty;
    #endregion

    #region Public Variables

    /// <summary>
    /// Each property hands back or replaces its backing field directly, with no range, format or
    /// null check; zero, negative and duplicate values are stored exactly as given.
    /// </summary>
    public int primaryID { get { return _primaryID; } set { _primaryID = value; } }
    public int patientNumber { get { return _patientNumber; } set { _patientNumber = value; } }
    public int patientType { get { return _patientType; } set { _patientType = value; } }
    public int title { get { return _title; } set { _title = value; } }
    public int genderSex { get { return _genderSex; } set { _genderSex = value; } }
    /// <summary>
    /// totalChildren and childrenAges are separate values that the class never reconciles: setting
    /// totalChildren to 2 leaves childrenAges unchanged, and the reverse.
    /// </summary>
    public int totalChildren { get { return _totalChildren; } set { _totalChildren = value; } }
    public int registrationStatus { get { return _registrationStatus; } set { _registrationStatus = value; } }
    public int createUser { get { return _createUser; } set { _createUser = value; } }
    public int modifyUser { get { return _modifyUser; } set { _modifyUser = value; } }
    public int purgeUser { get { return _purgeUser; } set { _purgeUser = value; } }
    public DateTime dateOfBirth { get { return _dateOfBirth; } set { _dateOfBirth = value; } }
    public DateTime createDate { get { return _createDate; } set { _createDate = value; } }
    public DateTime modifyDate { get { return _modifyDate; } set { _modifyDate = value; } }
    public DateTime purgeDate { get { return _purgeDate; } set { _purgeDate = value; } }
    public bool isActive { get { return _isActive; } set { _isActive = value; } }
    public bool isPurged { get { return _isPurged; } set { _isPurged = value; } }
    public decimal birthHeight { get { return _birthHeight; } set { _birthHeight = value; } }
    public decimal birthWeight { get { return _birthWeight; } set { _birthWeight = value; } }
    public decimal currentHeight { get { return _currentHeight; } set { _currentHeight = value; } }
    public decimal currentWeight { get { return _currentWeight; } set { _currentWeight = value; } }
    public string firstName { get { return _firstName; } set { _firstName = value; } }
    public string lastName { get { return _lastName; } set { _lastName = value; } }
    public string idNumber { get { return _idNumber; } set { _idNumber = value; } }
    public string telNumber { get { return _telNumber; } set { _telNumber = value; } }
    public string telWork { get { return _telWork; } set { _telWork = value; } }
    public string mobileNumber { get { return _mobileNumber; } set { _mobileNumber = value; } }
    public string medicalAidOption { get { return _medicalAidOption; } set { _medicalAidOption = value; } }
    public string medicalAid { get { return _medicalAid; } set { _medicalAid = value; } }
    public string membershipNumber { get { return _membershipNumber; } set { _membershipNumber = value; } }
    public string mainMemberNames { get { return _mainMemberNames; } set { _mainMemberNames = value; } }
    public string mainMemberIDNumber { get { return _mainMemberIDNumber; } set { _mainMemberIDNumber = value; } }
    public string profilePicURL { get { return _profilePicURL; } set { _profilePicURL = value; } }
    public string medicalAidPlanOption { get { return _medicalAidPlanOption; } set { _medicalAidPlanOption = value; } }
    public string emailAddress { get { return _emailAddress; } set { _emailAddress = value; } }
    public string postalAddress { get { return _postalAddress; } set { _postalAddress = value; } }
    public string physicalAddress { get { return _physicalAddress; } set { _physicalAddress = value; } }
    public string childrenAges { get { return _childrenAges; } set { _childrenAges = value; } }
    public string employerName { get { return _employerName; } set { _employerName = value; } }
    public string occupationJob { get { return _occupationJob; } set { _occupationJob = value; } }
    #endregion

}
