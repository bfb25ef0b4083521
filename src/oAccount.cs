/*
 * Holds one account line as a plain serializable object. Each member is a private backing field
 * behind a public get/set property that reads or writes it directly, with no validation, derived
 * values or cross-field checks. Fields start at fixed defaults: 0 for int, DateTime.MinValue for
 * dates, false for flags, 0.0M for decimals and string.Empty for text. So a new instance returns
 * no null until a caller assigns one. Instances share no state, and properties can be set or read
 * in any order.
 */
using System;

/// <summary>
/// [Serializable] lets field-based formatters such as BinaryFormatter write the private fields
/// below by name. Renaming a backing field therefore changes the serialized shape, even when the
/// public property name stays the same.
/// </summary>
[Serializable()]

public class oAccount
{

    /// <summary>
    /// The class never assigns _recId itself, so a new instance reports 0 until a caller sets it.
    /// </summary>
    int _recId = 0;
    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    /// <summary>
    /// surfaceItemId is a bare int that defaults to 0; nothing here links it to any other object or
    /// checks that it refers to anything.
    /// </summary>
    int _surfaceItemId = 0;
    public int surfaceItemId
    {
        get { return _surfaceItemId; }
        set { _surfaceItemId = value; }
    }

    /// <summary>
    /// claimNumber is an int with no range check in the setter, so any int, including 0 or a
    /// negative value, is stored as given.
    /// </summary>
    int _claimNumber = 0;
    public int claimNumber
    {
        get { return _claimNumber; }
        set { _claimNumber = value; }
    }

    int _doctorNo = 0;
    public int doctorNo
    {
        get { return _doctorNo; }
        set { _doctorNo = value; }
    }

    int _practiceNo = 0;
    public int practiceNo
    {
        get { return _practiceNo; }
        set { _practiceNo = value; }
    }

    /// <summary>
    /// periodYear and periodMonth are separate unchecked ints. A month of 0 or 13 is stored
    /// unchanged, and the default of 0 for both is not a real calendar month.
    /// </summary>
    int _periodYear = 0;
    public int periodYear
    {
        get { return _periodYear; }
        set { _periodYear = value; }
    }

    int _patientNumber = 0;
    public int patientNumber
    {
        get { return _patientNumber; }
        set { _patientNumber = value; }
    }

    int _sequence = 0;
    public int sequence
    {
        get { return _sequence; }
        set { _sequence = value; }
    }

    int _periodMonth = 0;
    public int periodMonth
    {
        get { return _periodMonth; }
        set { _periodMonth = value; }
    }

    int _invoiceNo = 0;
    public int invoiceNo
    {
        get { return _invoiceNo; }
        set { _invoiceNo = value; }
    }

    int _receiptNo = 0;
    public int receiptNo
    {
        get { return _receiptNo; }
        set { _receiptNo = value; }
    }

    int _placeOfService = 0;
    public int placeOfService
    {
        get { return _placeOfService; }
        set { _placeOfService = value; }
    }

    int _userId = 0;
    public int userId
    {
        get { return _userId; }
        set { _userId = value; }
    }

    int _category = 0;
    public int category
    {
        get { return _category; }
        set { _category = value; }
    }

    /// <summary>
    /// Every DateTime field defaults to DateTime.MinValue. A reader can only tell an unfilled date
    /// by comparing with MinValue, and cannot tell it apart from one explicitly set to MinValue.
    /// </summary>
    DateTime _birthDate = DateTime.MinValue;
    public DateTime birthDate
    {
        get { return _birthDate; }
        set { _birthDate = value; }
    }

    DateTime _dateOfService = DateTime.MinValue;
    public DateTime dateOfService
    {
        get { return _dateOfService; }
        set { _dateOfService = value; }
    }

    DateTime _dateOfCapture = DateTime.MinValue;
    public DateTime dateOfCapture
    {
        get { return _dateOfCapture; }
        set { _dateOfCapture = value; }
    }

    DateTime _claimDate = DateTime.MinValue;
    public DateTime claimDate
    {
        get { return _claimDate; }
        set { _claimDate = value; }
    }

    DateTime _iodDate = DateTime.MinValue;
    public DateTime iodDate
    {
        get { return _iodDate; }
        set { _iodDate = value; }
    }

    /// <summary>
    /// lockedDateTime is independent of isLocked. Setting either one leaves the other unchanged, so
    /// a locked flag can sit beside a MinValue time.
    /// </summary>
    DateTime _lockedDateTime = DateTime.MinValue;
    public DateTime lockedDateTime
    {
        get { return _lockedDateTime; }
        set { _lockedDateTime = value; }
    }

    DateTime _dateOfTransaction = DateTime.MinValue;
    public DateTime dateOfTransaction
    {
        get { return _dateOfTransaction; }
        set { _dateOfTransaction = value; }
    }

    bool _isVisible = false;
    public bool isVisible
    {
        get { return _isVisible; }
        set { _isVisible = value; }
    }

    /// <summary>
    /// claimSend and claimSent are two distinct flags that both start false; neither setter touches
    /// the other.
    /// </summary>
    bool _claimSend = false;
    public bool claimSend
    {
        get { return _claimSend; }
        set { _claimSend = value; }
    }

    bool _claimSent = false;
    public bool claimSent
    {
        get { return _claimSent; }
        set { _claimSent = value; }
    }

    bool _inHospital = false;
    public bool inHospital
    {
        get { return _inHospital; }
        set { _inHospital = value; }
    }

    /// <summary>
    /// isIOD is not linked to iodDate or the other iod string fields. Turning it on does not fill
    /// them, and clearing it does not empty them.
    /// </summary>
    bool _isIOD = false;
    public bool isIOD
    {
        get { return _isIOD; }
        set { _isIOD = value; }
    }

    bool _isLocked = false;
    public bool isLocked
    {
        get { return _isLocked; }
        set { _isLocked = value; }
    }

    /// <summary>
    /// qty, unitFee and amount are each stored, not derived. For example, qty 2 and unitFee 150.00
    /// leave amount at 0.0M until a caller also sets 300.00.
    /// </summary>
    decimal _qty = 0.0M;
    public decimal qty
    {
        get { return _qty; }
        set { _qty = value; }
    }

    decimal _unitFee = 0.0M;
    public decimal unitFee
    {
        get { return _unitFee; }
        set { _unitFee = value; }
    }

    decimal _amount = 0.0M;
    public decimal amount
    {
        get { return _amount; }
        set { _amount = value; }
    }

    /// <summary>
    /// liableMed and liablePat are not checked against amount. With amount 300.00, a split of
    /// 200.00 and 100.00 adds up only because the caller chose it.
    /// </summary>
    decimal _liableMed = 0.0M;
    public decimal liableMed
    {
        get { return _liableMed; }
        set { _liableMed = value; }
    }

    decimal _liablePat = 0.0M;
    public decimal liablePat
    {
        get { return _liablePat; }
        set { _liablePat = value; }
    }

    decimal _allocated = 0.0M;
    public decimal allocated
    {
        get { return _allocated; }
        set { _allocated = value; }
    }

    /// <summary>
    /// runningBal is a stored snapshot; it is not recalculated when amount or allocated change.
    /// </summary>
    decimal _runningBal = 0.0M;
    public decimal runningBal
    {
        get { return _runningBal; }
        set { _runningBal = value; }
    }

    /// <summary>
    /// vatRate is never applied to any amount in this class, so its scale (percentage or fraction)
    /// is whatever its callers agree on.
    /// </summary>
    decimal _vatRate = 0.0M;
    public decimal vatRate
    {
        get { return _vatRate; }
        set { _vatRate = value; }
    }

    /// <summary>
    /// allocatedAssist and allocatedAssistReference are kept apart from allocated and
    /// allocatedReference; setting one pair leaves the other at its default.
    /// </summary>
    decimal _allocatedAssist = 0.0M;
    public decimal allocatedAssist
    {
        get { return _allocatedAssist; }
        set { _allocatedAssist = value; }
    }

    /// <summary>
    /// Text fields start as string.Empty, but the setter stores whatever it is given. After a
    /// caller assigns null, the getter returns null.
    /// </summary>
    string _name = string.Empty;
    public string name
    {
        get { return _name; }
        set { _name = value; }
    }

    /// <summary>
    /// name, surname, title and initials are held apart from the patient-prefixed fields further
    /// down; nothing copies values between the two sets.
    /// </summary>
    string _surname = string.Empty;
    public string surname
    {
        get { return _surname; }
        set { _surname = value; }
    }

    string _title = string.Empty;
    public string title
    {
        get { return _title; }
        set { _title = value; }
    }

    string _initials = string.Empty;
    public string initials
    {
        get { return _initials; }
        set { _initials = value; }
    }

    /// <summary>
    /// idNumber is kept as text with no format or length check, so leading zeros and any characters
    /// survive as given.
    /// </summary>
    string _idNumber = string.Empty;
    public string idNumber
    {
        get { return _idNumber; }
        set { _idNumber = value; }
    }

    string _patientCode = string.Empty;
    public string patientCode
    {
        get { return _patientCode; }
        set { _patientCode = value; }
    }

    string _iodEmployeeNo = string.Empty;
    public string iodEmployeeNo
    {
        get { return _iodEmployeeNo; }
        set { _iodEmployeeNo = value; }
    }

    string _iodRefNo = string.Empty;
    public string iodRefNo
    {
        get { return _iodRefNo; }
        set { _iodRefNo = value; }
    }

    string _externalCause = string.Empty;
    public string externalCause
    {
        get { return _externalCause; }
        set { _externalCause = value; }
    }

    string _allocatedAssistReference = string.Empty;
    public string allocatedAssistReference
    {
        get { return _allocatedAssistReference; }
        set { _allocatedAssistReference = value; }
    }

    /// <summary>
    /// patientInitials, patientName and patientSurname are independent of initials, name and
    /// surname above; each starts empty.
    /// </summary>
    string _patientInitials = string.Empty;
    public string patientInitials
    {
        get { return _patientInitials; }
        set { _patientInitials = value; }
    }

    string _patientName = string.Empty;
    public string patientName
    {
        get { return _patientName; }
        set { _patientName = value; }
    }

    string _patientSurname = string.Empty;
    public string patientSurname
    {
        get { return _patientSurname; }
        set { _patientSurname = value; }
    }

    string _email = string.Empty;
    public string email
    {
        get { return _email; }
        set { _email = value; }
    }

    string _iodEmployerName = string.Empty;
    public string iodEmployerName
    {
        get { return _iodEmployerName; }
        set { _iodEmployerName = value; }
    }

    string _iodEmployerRegNo = string.Empty;
    public string iodEmployerRegNo
    {
        get { return _iodEmployerRegNo; }
        set { _iodEmployerRegNo = value; }
    }

    string _serviceType = string.Empty;
    public string serviceType
    {
        get { return _serviceType; }
        set { _serviceType = value; }
    }

    string _batchNo = string.Empty;
    public string batchNo
    {
        get { return _batchNo; }
        set { _batchNo = value; }
    }

    string _postalAddress = string.Empty;
    public string postalAddress
    {
        get { return _postalAddress; }
        set { _postalAddress = value; }
    }

    /// <summary>
    /// medAidNumber and medAidName are free text and not checked against each other or any list.
    /// </summary>
    string _medAidNumber = string.Empty;
    public string medAidNumber
    {
        get { return _medAidNumber; }
        set { _medAidNumber = value; }
    }

    string _medAidName = string.Empty;
    public string medAidName
    {
        get { return _medAidName; }
        set { _medAidName = value; }
    }

    string _patientTitle = string.Empty;
    public string patientTitle
    {
        get { return _patientTitle; }
        set { _patientTitle = value; }
    }

    string _referringDoctor = string.Empty;
    public string referringDoctor
    {
        get { return _referringDoctor; }
        set { _referringDoctor = value; }
    }

    string _authorisationNo = string.Empty;
    public string authorisationNo
    {
        get { return _authorisationNo; }
        set { _authorisationNo = value; }
    }

    /// <summary>
    /// Modifiers use four fixed slots rather than a collection, so at most four values can be held
    /// and unused slots stay empty.
    /// </summary>
    string _modifier1 = string.Empty;
    public string modifier1
    {
        get { return _modifier1; }
        set { _modifier1 = value; }
    }

    string _modifier2 = string.Empty;
    public string modifier2
    {
        get { return _modifier2; }
        set { _modifier2 = value; }
    }

    string _modifier3 = string.Empty;
    public string modifier3
    {
        get { return _modifier3; }
        set { _modifier3 = value; }
    }

    string _modifier4 = string.Empty;
    public string modifier4
    {
        get { return _modifier4; }
        set { _modifier4 = value; }
    }

    /// <summary>
    /// icd5 is declared apart from icd1 to icd4 below, but it is the fifth of five fixed code
    /// slots; each defaults to an empty string.
    /// </summary>
    string _icd5 = string.Empty;
    public string icd5
    {
        get { return _icd5; }
        set { _icd5 = value; }
    }

    string _reference = string.Empty;
    public string reference
    {
        get { return _reference; }
        set { _reference = value; }
    }

    string _comments = string.Empty;
    public string comments
    {
        get { return _comments; }
        set { _comments = value; }
    }

    string _allocatedReference = string.Empty;
    public string allocatedReference
    {
        get { return _allocatedReference; }
        set { _allocatedReference = value; }
    }

    string _doctor = string.Empty;
    public string doctor
    {
        get { return _doctor; }
        set { _doctor = value; }
    }

    string _referringDocNo = string.Empty;
    public string referringDocNo
    {
        get { return _referringDocNo; }
        set { _referringDocNo = value; }
    }

    /// <summary>
    /// procedureNAPPI and consumableCode are plain strings with no lookup or format check.
    /// </summary>
    string _procedureNAPPI = string.Empty;
    public string procedureNAPPI
    {
        get { return _procedureNAPPI; }
        set { _procedureNAPPI = value; }
    }

    string _consumableCode = string.Empty;
    public string consumableCode
    {
        get { return _consumableCode; }
        set { _consumableCode = value; }
    }

    /// <summary>
    /// icd1 to icd4 are independent strings; filling a later slot does not require an earlier one
    /// to be set.
    /// </summary>
    string _icd1 = string.Empty;
    public string icd1
    {
        get { return _icd1; }
        set { _icd1 = value; }
    }

    string _icd2 = string.Empty;
    public string icd2
    {
        get { return _icd2; }
        set { _icd2 = value; }
    }

    string _icd3 = string.Empty;
    public string icd3
    {
        get { return _icd3; }
        set { _icd3 = value; }
    }

    string _icd4 = string.Empty;
    public string icd4
    {
        get { return _icd4; }
        set { _icd4 = value; }
    }

    /// <summary>
    /// gender is free text with no restriction on values.
    /// </summary>
    string _gender = string.Empty;
    public string gender
    {
        get { return _gender; }
        set { _gender = value; }
    }

    string _planCode = string.Empty;
    public string planCode
    {
        get { return _planCode; }
        set { _planCode = value; }
    }

    string _medCode = string.Empty;
    public string medCode
    {
        get { return _medCode; }
        set { _medCode = value; }
    }

    /// <summary>
    /// procedureCode, procedureDescription and procedureType are stored separately, so changing the
    /// code does not update the description or type.
    /// </summary>
    string _procedureCode = string.Empty;
    public string procedureCode
    {
        get { return _procedureCode; }
        set { _procedureCode = value; }
    }

    string _procedureDescription = string.Empty;
    public string procedureDescription
    {
        get { return _procedureDescription; }
        set { _procedureDescription = value; }
    }

    string _procedureType = string.Empty;
    public string procedureType
    {
        get { return _procedureType; }
        set { _procedureType = value; }
    }

}
