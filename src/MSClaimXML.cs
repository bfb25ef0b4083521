/*
 * Holds claim and claim-response data as plain serializable records: a claim header with member,
 * patient, employer and scheme details; diagnosis, doctor and modifier rows; and a response header
 * with its own treatment lines and comments. Each class is only private fields behind public
 * get/set properties, with no constructors, validation or logic, so whatever a caller assigns is
 * stored and returned unchanged. None of the classes holds a reference or a collection of another.
 * Rows point at a parent only through integer ids such as treatmentId, claimId or claimResponseId,
 * and nothing here checks that those ids match an existing record. Every field starts at a fixed
 * default (0, false, DateTime.MinValue, a zero decimal or string.Empty), so a freshly created
 * instance contains no null strings.
 */
using System;

#region Classes for XML
/// <summary>
/// Serializable marks the type for runtime serialization. XmlSerializer does not need this
/// attribute, but it does work on the public read/write properties below and needs a public
/// parameterless constructor, which here is the implicit one because none is declared. No
/// XmlElement attributes are applied, so name-based XML mapping uses the property names exactly as
/// spelled, and renaming a property changes that mapping.
/// </summary>
[Serializable()]
public class oMSClaim
{
    /// <summary>
    /// Starts at 0 and is never assigned inside the class, so a record keeps 0 until a caller sets
    /// it.
    /// </summary>
    private int _recId = 0;
    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }
    /// <summary>
    /// Same name and type as oMSClaimResponse.claimLogId. Nothing here links the two, so pairing a
    /// claim with a response means callers comparing these values themselves.
    /// </summary>
    private int _claimLogId = 0;
    public int claimLogId
    {
        get { return _claimLogId; }
        set { _claimLogId = value; }
    }

    /// <summary>
    /// Height and weight are whole numbers with no unit or range check. A value such as 172.5 must
    /// be rounded by the caller before assignment, and negative values are accepted as given.
    /// </summary>
    private int _patientHeight = 0;
    public int patientHeight
    {
        get { return _patientHeight; }
        set { _patientHeight = value; }
    }

    private int _patientWeight = 0;
    public int patientWeight
    {
        get { return _patientWeight; }
        set { _patientWeight = value; }
    }

    /// <summary>
    /// Dates start at DateTime.MinValue rather than using a nullable type, so callers must compare
    /// against DateTime.MinValue to tell an unset date from a real one. recallDate and dateOfInjury
    /// below use the same default.
    /// </summary>
    private DateTime _patientDOB = DateTime.MinValue;
    public DateTime patientDOB
    {
        get { return _patientDOB; }
        set { _patientDOB = value; }
    }

    private DateTime _recallDate = DateTime.MinValue;
    public DateTime recallDate
    {
        get { return _recallDate; }
        set { _recallDate = value; }
    }

    private DateTime _dateOfInjury = DateTime.MinValue;
    public DateTime dateOfInjury
    {
        get { return _dateOfInjury; }
        set { _dateOfInjury = value; }
    }

    /// <summary>
    /// A bool defaulting to false, so an unset flag cannot be told apart from one explicitly set to
    /// false.
    /// </summary>
    private bool _cardSwipeInd = false;
    public bool cardSwipeInd
    {
        get { return _cardSwipeInd; }
        set { _cardSwipeInd = value; }
    }

    /// <summary>
    /// new decimal() is zero with scale 0. An assigned value keeps its own scale, so setting 12.50m
    /// keeps two decimal places when formatted, while the default shows none.
    /// </summary>
    private decimal _claimNetAmount = new decimal();
    public decimal claimNetAmount
    {
        get { return _claimNetAmount; }
        set { _claimNetAmount = value; }
    }

    /// <summary>
    /// No amount property is computed from another. Setting claimGrossAmount to 100 and
    /// claimDiscountAmount to 10 leaves claimNetAmount at 0 until it is set too, so any totals must
    /// be worked out and kept consistent by the caller.
    /// </summary>
    private decimal _claimGrossAmount = new decimal();
    public decimal claimGrossAmount
    {
        get { return _claimGrossAmount; }
        set { _claimGrossAmount = value; }
    }

    private decimal _totalClaimedAmount = new decimal();
    public decimal totalClaimedAmount
    {
        get { return _totalClaimedAmount; }
        set { _totalClaimedAmount = value; }
    }

    private decimal _claimDiscountAmount = new decimal();
    public decimal claimDiscountAmount
    {
        get { return _claimDiscountAmount; }
        set { _claimDiscountAmount = value; }
    }

    private decimal _claimDeductableLevyAmount = new decimal();
    public decimal claimDeductableLevyAmount
    {
        get { return _claimDeductableLevyAmount; }
        set { _claimDeductableLevyAmount = value; }
    }

    private decimal _claimMMAPSurcharge = new decimal();
    public decimal claimMMAPSurcharge
    {
        get { return _claimMMAPSurcharge; }
        set { _claimMMAPSurcharge = value; }
    }

    private decimal _claimCoPaymentAmount = new decimal();
    public decimal claimCoPaymentAmount
    {
        get { return _claimCoPaymentAmount; }
        set { _claimCoPaymentAmount = value; }
    }

    /// <summary>
    /// Stored independently of claimMedicalFundLiableAmount; the class does not require the two to
    /// add up to totalClaimedAmount or any other figure.
    /// </summary>
    private decimal _claimPatientLiableAmount = new decimal();
    public decimal claimPatientLiableAmount
    {
        get { return _claimPatientLiableAmount; }
        set { _claimPatientLiableAmount = value; }
    }

    private decimal _claimMedicalFundLiableAmount = new decimal();
    public decimal claimMedicalFundLiableAmount
    {
        get { return _claimMedicalFundLiableAmount; }
        set { _claimMedicalFundLiableAmount = value; }
    }

    private decimal _memberReimbursementAmount = new decimal();
    public decimal memberReimbursementAmount
    {
        get { return _memberReimbursementAmount; }
        set { _memberReimbursementAmount = value; }
    }

    /// <summary>
    /// String fields start as string.Empty, but the setters store whatever they are given,
    /// including null. Code reading them cannot assume a non-null value once a caller has assigned
    /// one.
    /// </summary>
    private string _memberIdNumber = string.Empty;
    public string memberIdNumber
    {
        get { return _memberIdNumber; }
        set { _memberIdNumber = value; }
    }

    private string _memberTitle = string.Empty;
    public string memberTitle
    {
        get { return _memberTitle; }
        set { _memberTitle = value; }
    }
    private string _memberInitials = string.Empty;
    public string memberInitials
    {
        get { return _memberInitials; }
        set { _memberInitials = value; }
    }

    private string _memberSurname = string.Empty;
    public string memberSurname
    {
        get { return _memberSurname; }
        set { _memberSurname = value; }
    }

    /// <summary>
    /// oMSClaimResponse uses the names memberFullName and membershipNo, while this class uses
    /// memberFullNames and membershipNumber. Copying values between the two classes by matching
    /// property names therefore skips these.
    /// </summary>
    private string _memberFullNames = string.Empty;
    public string memberFullNames
    {
        get { return _memberFullNames; }
        set { _memberFullNames = value; }
    }

    private string _membershipNumber = string.Empty;
    public string membershipNumber
    {
        get { return _membershipNumber; }
        set { _membershipNumber = value; }
    }

    /// <summary>
    /// COID reference and indicator values are plain strings, and nothing here requires them to be
    /// filled together or to agree with each other.
    /// </summary>
    private string _COIDRefNo = string.Empty;
    public string COIDRefNo
    {
        get { return _COIDRefNo; }
        set { _COIDRefNo = value; }
    }

    private string _medSchemeAuthNo = string.Empty;
    public string medSchemeAuthNo
    {
        get { return _medSchemeAuthNo; }
        set { _medSchemeAuthNo = value; }
    }

    private string _patientAccountNo = string.Empty;
    public string patientAccountNo
    {
        get { return _patientAccountNo; }
        set { _patientAccountNo = value; }
    }

    /// <summary>
    /// Indicator fields such as this one are plain strings, so no set of allowed codes and no
    /// length limit is enforced. Any text, including a multi-character value, is stored.
    /// </summary>
    private string _inOutHospitalInd = string.Empty;
    public string inOutHospitalInd
    {
        get { return _inOutHospitalInd; }
        set { _inOutHospitalInd = value; }
    }

    private string _claimRefNo = string.Empty;
    public string claimRefNo
    {
        get { return _claimRefNo; }
        set { _claimRefNo = value; }
    }

    private string _receiptNo = string.Empty;
    public string receiptNo
    {
        get { return _receiptNo; }
        set { _receiptNo = value; }
    }

    private string _patientRelationCode = string.Empty;
    public string patientRelationCode
    {
        get { return _patientRelationCode; }
        set { _patientRelationCode = value; }
    }

    /// <summary>
    /// Identifiers are kept as text, so leading zeros survive: "0012" stays "0012", where an int
    /// would hold 12.
    /// </summary>
    private string _patientIdNumber = string.Empty;
    public string patientIdNumber
    {
        get { return _patientIdNumber; }
        set { _patientIdNumber = value; }
    }

    private string _COIDInd = string.Empty;
    public string COIDInd
    {
        get { return _COIDInd; }
        set { _COIDInd = value; }
    }

    private string _employerName = string.Empty;
    public string employerName
    {
        get { return _employerName; }
        set { _employerName = value; }
    }

    private string _employerRegNo = string.Empty;
    public string employerRegNo
    {
        get { return _employerRegNo; }
        set { _employerRegNo = value; }
    }

    private string _employeeNo = string.Empty;
    public string employeeNo
    {
        get { return _employeeNo; }
        set { _employeeNo = value; }
    }

    /// <summary>
    /// Destination and dependant codes are free text. For example, "00" and "0" are different
    /// values here, because no numeric parsing happens.
    /// </summary>
    private string _msDestinationCode = string.Empty;
    public string msDestinationCode
    {
        get { return _msDestinationCode; }
        set { _msDestinationCode = value; }
    }

    private string _dependantCode = string.Empty;
    public string dependantCode
    {
        get { return _dependantCode; }
        set { _dependantCode = value; }
    }

    private string _patientSurname = string.Empty;
    public string patientSurname
    {
        get { return _patientSurname; }
        set { _patientSurname = value; }
    }

    private string _patientInitials = string.Empty;
    public string patientInitials
    {
        get { return _patientInitials; }
        set { _patientInitials = value; }
    }

    private string _patientFullName = string.Empty;
    public string patientFullName
    {
        get { return _patientFullName; }
        set { _patientFullName = value; }
    }

    private string _patientGender = string.Empty;
    public string patientGender
    {
        get { return _patientGender; }
        set { _patientGender = value; }
    }

    private string _medSchemePlanName = string.Empty;
    public string medSchemePlanName
    {
        get { return _medSchemePlanName; }
        set { _medSchemePlanName = value; }
    }

    private string _medSchemePlanNo = string.Empty;
    public string medSchemePlanNo
    {
        get { return _medSchemePlanNo; }
        set { _medSchemePlanNo = value; }
    }

    private string _medSchemeName = string.Empty;
    public string medSchemeName
    {
        get { return _medSchemeName; }
        set { _medSchemeName = value; }
    }

    private string _medSchemeRegNo = string.Empty;
    public string medSchemeRegNo
    {
        get { return _medSchemeRegNo; }
        set { _medSchemeRegNo = value; }
    }

    private string _medSchemeRegType = string.Empty;
    public string medSchemeRegType
    {
        get { return _medSchemeRegType; }
        set { _medSchemeRegType = value; }
    }

    private string _medSchemeClaimOption = string.Empty;
    public string medSchemeClaimOption
    {
        get { return _medSchemeClaimOption; }
        set { _medSchemeClaimOption = value; }
    }

    private string _memberAccountNo = string.Empty;
    public string memberAccountNo
    {
        get { return _memberAccountNo; }
        set { _memberAccountNo = value; }
    }

    /// <summary>
    /// The address is split into two free-text lines plus town and postal code, none of them
    /// length-checked or required.
    /// </summary>
    private string _address1 = string.Empty;
    public string address1
    {
        get { return _address1; }
        set { _address1 = value; }
    }

    private string _address2 = string.Empty;
    public string address2
    {
        get { return _address2; }
        set { _address2 = value; }
    }

    private string _town = string.Empty;
    public string town
    {
        get { return _town; }
        set { _town = value; }
    }

    private string _postalCode = string.Empty;
    public string postalCode
    {
        get { return _postalCode; }
        set { _postalCode = value; }
    }

    /// <summary>
    /// The last field of the claim header, stored as given like the rest, with no format check on
    /// the number.
    /// </summary>
    private string _memberCellphone = string.Empty;
    public string memberCellphone
    {
        get { return _memberCellphone; }
        set { _memberCellphone = value; }
    }
}

/// <summary>
/// A diagnosis row with no reference to a claim object. It is tied to a treatment only through the
/// treatmentID value, and several rows may carry the same treatmentID because nothing enforces
/// uniqueness.
/// </summary>
[Serializable()]
public class oMSClaimDiagnosis
{
    private int _recId = 0;
    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    /// <summary>
    /// Spelled treatmentID here but treatmentId in oMSClaimDoctor and oMSClaimModifier. Name-based
    /// mapping, including default XML element names, sees these as different names.
    /// </summary>
    private int _treatmentID = 0;
    public int treatmentID
    {
        get { return _treatmentID; }
        set { _treatmentID = value; }
    }

    /// <summary>
    /// doctorTypeCode also exists on oMSClaimDoctor, but the two classes are not linked, so nothing
    /// keeps their values consistent.
    /// </summary>
    private string _doctorTypeCode = string.Empty;
    public string doctorTypeCode
    {
        get { return _doctorTypeCode; }
        set { _doctorTypeCode = value; }
    }

    private string _diagnosisCodeType = string.Empty;
    public string diagnosisCodeType
    {
        get { return _diagnosisCodeType; }
        set { _diagnosisCodeType = value; }
    }

    private string _diagnosisCode = string.Empty;
    public string diagnosisCode
    {
        get { return _diagnosisCode; }
        set { _diagnosisCode = value; }
    }

    private string _diagnosisDescription = string.Empty;
    public string diagnosisDescription
    {
        get { return _diagnosisDescription; }
        set { _diagnosisDescription = value; }
    }

    private string _extendedDiagnosis = string.Empty;
    public string extendedDiagnosis
    {
        get { return _extendedDiagnosis; }
        set { _extendedDiagnosis = value; }
    }
}

/// <summary>
/// A doctor row that carries both claimId and treatmentId, so it can be tied to the claim as a
/// whole or to a single treatment. Nothing here says which id must be set, and any id left
/// unassigned stays 0.
/// </summary>
[Serializable()]
public class oMSClaimDoctor
{
    private int _recId = 0;
    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    private int _claimId = 0;
    public int claimId
    {
        get { return _claimId; }
        set { _claimId = value; }
    }

    private int _treatmentId = 0;
    public int treatmentId
    {
        get { return _treatmentId; }
        set { _treatmentId = value; }
    }

    /// <summary>
    /// Unlike most indicator fields in these classes, which are strings, this one is a bool
    /// defaulting to false, so an unset value looks the same as an explicit false.
    /// </summary>
    private bool _designatedServiceProviderInd = false;
    public bool designatedServiceProviderInd
    {
        get { return _designatedServiceProviderInd; }
        set { _designatedServiceProviderInd = value; }
    }

    /// <summary>
    /// Registration, licence and tracking numbers below are strings, so their formatting and
    /// leading zeros are kept exactly as given.
    /// </summary>
    private string _doctorPCNSNumber = string.Empty;
    public string doctorPCNSNumber
    {
        get { return _doctorPCNSNumber; }
        set { _doctorPCNSNumber = value; }
    }

    private string _doctorName = string.Empty;
    public string doctorName
    {
        get { return _doctorName; }
        set { _doctorName = value; }
    }

    private string _doctorTypeCode = string.Empty;
    public string doctorTypeCode
    {
        get { return _doctorTypeCode; }
        set { _doctorTypeCode = value; }
    }

    private string _doctorCMSRegNo = string.Empty;
    public string doctorCMSRegNo
    {
        get { return _doctorCMSRegNo; }
        set { _doctorCMSRegNo = value; }
    }

    private string _doctorCMSTypeInd = string.Empty;
    public string doctorCMSTypeInd
    {
        get { return _doctorCMSTypeInd; }
        set { _doctorCMSTypeInd = value; }
    }

    private string _dispensingDocLicenseNo = string.Empty;
    public string dispensingDocLicenseNo
    {
        get { return _dispensingDocLicenseNo; }
        set { _dispensingDocLicenseNo = value; }
    }

    private string _doctorTrackingNo = string.Empty;
    public string doctorTrackingNo
    {
        get { return _doctorTrackingNo; }
        set { _doctorTrackingNo = value; }
    }
}

/// <summary>
/// A modifier row linked only by treatmentId. modifierCode and modifierType are free strings, and
/// repeating the same code and type for one treatment is not prevented.
/// </summary>
[Serializable()]
public class oMSClaimModifier
{
    private int _recId = 0;
    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    private int _treatmentId = 0;
    public int treatmentId
    {
        get { return _treatmentId; }
        set { _treatmentId = value; }
    }

    private string _modifierCode = string.Empty;
    public string modifierCode
    {
        get { return _modifierCode; }
        set { _modifierCode = value; }
    }

    private string _modifierType = string.Empty;
    public string modifierType
    {
        get { return _modifierType; }
        set { _modifierType = value; }
    }
}

/// <summary>
/// A response header that repeats many oMSClaim fields as its own separate copies. It adds result,
/// authorization, confirmation and overcharge fields, and holds no reference to the claim it
/// answers.
/// </summary>
[Serializable()]
public class oMSClaimResponse
{
    private int _recId = 0;
    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    private int _claimLogId = 0;
    public int claimLogId
    {
        get { return _claimLogId; }
        set { _claimLogId = value; }
    }

    /// <summary>
    /// Like the claim's patientDOB, this starts at DateTime.MinValue, so an unset date must be
    /// checked by comparing against that value.
    /// </summary>
    private DateTime _patientDOB = DateTime.MinValue;
    public DateTime patientDOB
    {
        get { return _patientDOB; }
        set { _patientDOB = value; }
    }

    private decimal _claimNetAmount = new decimal();
    public decimal claimNetAmount
    {
        get { return _claimNetAmount; }
        set { _claimNetAmount = value; }
    }

    private decimal _claimGrossAmount = new decimal();
    public decimal claimGrossAmount
    {
        get { return _claimGrossAmount; }
        set { _claimGrossAmount = value; }
    }

    private decimal _totalClaimedAmount = new decimal();
    public decimal totalClaimedAmount
    {
        get { return _totalClaimedAmount; }
        set { _totalClaimedAmount = value; }
    }

    private decimal _claimDiscountAmount = new decimal();
    public decimal claimDiscountAmount
    {
        get { return _claimDiscountAmount; }
        set { _claimDiscountAmount = value; }
    }

    /// <summary>
    /// This field exists only on the response side; oMSClaim has no overcharge amount to copy from.
    /// </summary>
    private decimal _claimOverchargeAmount = new decimal();
    public decimal claimOverchargeAmount
    {
        get { return _claimOverchargeAmount; }
        set { _claimOverchargeAmount = value; }
    }

    private decimal _claimDeductableLevyAmount = new decimal();
    public decimal claimDeductableLevyAmount
    {
        get { return _claimDeductableLevyAmount; }
        set { _claimDeductableLevyAmount = value; }
    }

    private decimal _claimMMAPSurcharge = new decimal();
    public decimal claimMMAPSurcharge
    {
        get { return _claimMMAPSurcharge; }
        set { _claimMMAPSurcharge = value; }
    }

    private decimal _claimCoPaymentAmount = new decimal();
    public decimal claimCoPaymentAmount
    {
        get { return _claimCoPaymentAmount; }
        set { _claimCoPaymentAmount = value; }
    }

    private decimal _claimPatientLiableAmount = new decimal();
    public decimal claimPatientLiableAmount
    {
        get { return _claimPatientLiableAmount; }
        set { _claimPatientLiableAmount = value; }
    }

    private decimal _claimMedicalFundLiableAmount = new decimal();
    public decimal claimMedicalFundLiableAmount
    {
        get { return _claimMedicalFundLiableAmount; }
        set { _claimMedicalFundLiableAmount = value; }
    }

    /// <summary>
    /// Stored like the other amounts, with no derivation. A provider amount of 80 beside a
    /// fund-liable amount of 100 is accepted without any check.
    /// </summary>
    private decimal _authAmountToProvider = new decimal();
    public decimal authAmountToProvider
    {
        get { return _authAmountToProvider; }
        set { _authAmountToProvider = value; }
    }

    private decimal _memberReimbursementAmount = new decimal();
    public decimal memberReimbursementAmount
    {
        get { return _memberReimbursementAmount; }
        set { _memberReimbursementAmount = value; }
    }

    private string _memberSurname = string.Empty;
    public string memberSurname
    {
        get { return _memberSurname; }
        set { _memberSurname = value; }
    }

    private string _memberFullName = string.Empty;
    public string memberFullName
    {
        get { return _memberFullName; }
        set { _memberFullName = value; }
    }

    private string _membershipNo = string.Empty;
    public string membershipNo
    {
        get { return _membershipNo; }
        set { _membershipNo = value; }
    }

    private string _memberAccountNo = string.Empty;
    public string memberAccountNo
    {
        get { return _memberAccountNo; }
        set { _memberAccountNo = value; }
    }

    private string _medSchemeName = string.Empty;
    public string medSchemeName
    {
        get { return _medSchemeName; }
        set { _medSchemeName = value; }
    }

    private string _medSchemeRegNo = string.Empty;
    public string medSchemeRegNo
    {
        get { return _medSchemeRegNo; }
        set { _medSchemeRegNo = value; }
    }

    private string _responseLevelInd = string.Empty;
    public string responseLevelInd
    {
        get { return _responseLevelInd; }
        set { _responseLevelInd = value; }
    }

    /// <summary>
    /// The result code is kept as a string and is not interpreted here. Each
    /// oMSClaimResponseTreatment also carries its own responseResultCode and respondingParty, and
    /// nothing keeps the header and line values in agreement.
    /// </summary>
    private string _responseResultCode = string.Empty;
    public string responseResultCode
    {
        get { return _responseResultCode; }
        set { _responseResultCode = value; }
    }

    private string _respondingParty = string.Empty;
    public string respondingParty
    {
        get { return _respondingParty; }
        set { _respondingParty = value; }
    }

    private string _msDeliveryTypeInd = string.Empty;
    public string msDeliveryTypeInd
    {
        get { return _msDeliveryTypeInd; }
        set { _msDeliveryTypeInd = value; }
    }

    private string _patientIdNumber = string.Empty;
    public string patientIdNumber
    {
        get { return _patientIdNumber; }
        set { _patientIdNumber = value; }
    }

    /// <summary>
    /// Authorization and confirmation numbers are separate strings that default to empty. An empty
    /// value cannot be told apart from a value explicitly set to string.Empty.
    /// </summary>
    private string _authorizationNo = string.Empty;
    public string authorizationNo
    {
        get { return _authorizationNo; }
        set { _authorizationNo = value; }
    }

    private string _confirmationNo = string.Empty;
    public string confirmationNo
    {
        get { return _confirmationNo; }
        set { _confirmationNo = value; }
    }

    private string _patientAccountNo = string.Empty;
    public string patientAccountNo
    {
        get { return _patientAccountNo; }
        set { _patientAccountNo = value; }
    }

    private string _inOutHospitalInd = string.Empty;
    public string inOutHospitalInd
    {
        get { return _inOutHospitalInd; }
        set { _inOutHospitalInd = value; }
    }

    private string _claimRefNo = string.Empty;
    public string claimRefNo
    {
        get { return _claimRefNo; }
        set { _claimRefNo = value; }
    }

    private string _msDestinationCode = string.Empty;
    public string msDestinationCode
    {
        get { return _msDestinationCode; }
        set { _msDestinationCode = value; }
    }

    private string _msDestinationContactNo = string.Empty;
    public string msDestinationContactNo
    {
        get { return _msDestinationContactNo; }
        set { _msDestinationContactNo = value; }
    }

    private string _dependantCode = string.Empty;
    public string dependantCode
    {
        get { return _dependantCode; }
        set { _dependantCode = value; }
    }

    private string _patientSurname = string.Empty;
    public string patientSurname
    {
        get { return _patientSurname; }
        set { _patientSurname = value; }
    }

    private string _patientInitials = string.Empty;
    public string patientInitials
    {
        get { return _patientInitials; }
        set { _patientInitials = value; }
    }

    private string _patientFullName = string.Empty;
    public string patientFullName
    {
        get { return _patientFullName; }
        set { _patientFullName = value; }
    }
}

/// <summary>
/// A comment row linked by claimResponseId and responseTreatmentId. Both default to 0, and any
/// number of comments may share the same pair of ids.
/// </summary>
[Serializable()]
public class oMSClaimResponseComment
{
    private int _recId = 0;
    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    private int _claimResponseId = 0;
    public int claimResponseId
    {
        get { return _claimResponseId; }
        set { _claimResponseId = value; }
    }

    private int _responseTreatmentId = 0;
    public int responseTreatmentId
    {
        get { return _responseTreatmentId; }
        set { _responseTreatmentId = value; }
    }

    private string _comment = string.Empty;
    public string comment
    {
        get { return _comment; }
        set { _comment = value; }
    }
}

/// <summary>
/// A per-line response record tied back to its header only by claimResponseId. It holds treatment
/// dates, quantity, fee and liability amounts, and its own result code, all stored exactly as
/// given.
/// </summary>
[Serializable()]
public class oMSClaimResponseTreatment
{
    private int _recId = 0;
    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    private int _claimResponseId = 0;
    public int claimResponseId
    {
        get { return _claimResponseId; }
        set { _claimResponseId = value; }
    }

    /// <summary>
    /// Start and end dates both default to DateTime.MinValue and are never compared, so an end date
    /// earlier than the start date is stored as given.
    /// </summary>
    private DateTime _treatmentStartDate = DateTime.MinValue;
    public DateTime treatmentStartDate
    {
        get { return _treatmentStartDate; }
        set { _treatmentStartDate = value; }
    }

    private DateTime _treatmentEndDate = DateTime.MinValue;
    public DateTime treatmentEndDate
    {
        get { return _treatmentEndDate; }
        set { _treatmentEndDate = value; }
    }

    /// <summary>
    /// Quantity is a decimal, so fractional quantities such as 2.5 are kept exactly. It is not
    /// multiplied into any amount here.
    /// </summary>
    private decimal _qty = new decimal();
    public decimal qty
    {
        get { return _qty; }
        set { _qty = value; }
    }

    /// <summary>
    /// treatmentNetAmount and treatmentGrossAmount are independent values; neither is derived from
    /// the fees or discount below.
    /// </summary>
    private decimal _treatmentNetAmount = new decimal();
    public decimal treatmentNetAmount
    {
        get { return _treatmentNetAmount; }
        set { _treatmentNetAmount = value; }
    }

    private decimal _treatmentGrossAmount = new decimal();
    public decimal treatmentGrossAmount
    {
        get { return _treatmentGrossAmount; }
        set { _treatmentGrossAmount = value; }
    }

    /// <summary>
    /// Dispensing, container and excess-time fees, like callOutFee, copyFee, deliveryFee and
    /// contractFee further down, are separate values. treatmentGrossAmount is not summed from them.
    /// </summary>
    private decimal _dispensingFee = new decimal();
    public decimal dispensingFee
    {
        get { return _dispensingFee; }
        set { _dispensingFee = value; }
    }

    private decimal _containerFee = new decimal();
    public decimal containerFee
    {
        get { return _containerFee; }
        set { _containerFee = value; }
    }

    private decimal _excessTimeFee = new decimal();
    public decimal excessTimeFee
    {
        get { return _excessTimeFee; }
        set { _excessTimeFee = value; }
    }

    private decimal _authAmountToProvider = new decimal();
    public decimal authAmountToProvider
    {
        get { return _authAmountToProvider; }
        set { _authAmountToProvider = value; }
    }

    private decimal _memberReimbursementAmount = new decimal();
    public decimal memberReimbursementAmount
    {
        get { return _memberReimbursementAmount; }
        set { _memberReimbursementAmount = value; }
    }

    /// <summary>
    /// The overcharge, levy, surcharge and co-payment amounts are held side by side, and nothing
    /// requires them to sum to patientLiableAmount.
    /// </summary>
    private decimal _overchargedAmount = new decimal();
    public decimal overchargedAmount
    {
        get { return _overchargedAmount; }
        set { _overchargedAmount = value; }
    }

    private decimal _patientLevyAmount = new decimal();
    public decimal patientLevyAmount
    {
        get { return _patientLevyAmount; }
        set { _patientLevyAmount = value; }
    }

    private decimal _mmapSurcharge = new decimal();
    public decimal mmapSurcharge
    {
        get { return _mmapSurcharge; }
        set { _mmapSurcharge = value; }
    }

    private decimal _patientCoPaymentAmount = new decimal();
    public decimal patientCoPaymentAmount
    {
        get { return _patientCoPaymentAmount; }
        set { _patientCoPaymentAmount = value; }
    }

    private decimal _patientLiableAmount = new decimal();
    public decimal patientLiableAmount
    {
        get { return _patientLiableAmount; }
        set { _patientLiableAmount = value; }
    }

    private decimal _medicalFundLiableAmount = new decimal();
    public decimal medicalFundLiableAmount
    {
        get { return _medicalFundLiableAmount; }
        set { _medicalFundLiableAmount = value; }
    }

    private string _authorizationNo = string.Empty;
    public string authorizationNo
    {
        get { return _authorizationNo; }
        set { _authorizationNo = value; }
    }

    private string _invoiceNo = string.Empty;
    public string invoiceNo
    {
        get { return _invoiceNo; }
        set { _invoiceNo = value; }
    }

    /// <summary>
    /// The line number is kept as text, so "01" and "1" are different values, and sorting by this
    /// property uses string order, which puts "10" before "2".
    /// </summary>
    private string _claimLineNo = string.Empty;
    public string claimLineNo
    {
        get { return _claimLineNo; }
        set { _claimLineNo = value; }
    }

    private string _claimRefTrackingNo = string.Empty;
    public string claimRefTrackingNo
    {
        get { return _claimRefTrackingNo; }
        set { _claimRefTrackingNo = value; }
    }

    private string _treatmentTypeInd = string.Empty;
    public string treatmentTypeInd
    {
        get { return _treatmentTypeInd; }
        set { _treatmentTypeInd = value; }
    }

    private string _code = string.Empty;
    public string code
    {
        get { return _code; }
        set { _code = value; }
    }

    private string _msDeliveryTypeInd = string.Empty;
    public string msDeliveryTypeInd
    {
        get { return _msDeliveryTypeInd; }
        set { _msDeliveryTypeInd = value; }
    }

    /// <summary>
    /// Product code and description are free text with no lookup or format check; an empty string
    /// is the unset value.
    /// </summary>
    private string _nappiCode = string.Empty;
    public string nappiCode
    {
        get { return _nappiCode; }
        set { _nappiCode = value; }
    }

    private string _description = string.Empty;
    public string description
    {
        get { return _description; }
        set { _description = value; }
    }

    private string _benefitTypeInd = string.Empty;
    public string benefitTypeInd
    {
        get { return _benefitTypeInd; }
        set { _benefitTypeInd = value; }
    }

    private string _labRefNo = string.Empty;
    public string labRefNo
    {
        get { return _labRefNo; }
        set { _labRefNo = value; }
    }
    /// <summary>
    /// The line-level result code and responding party are independent of the header fields of the
    /// same names on oMSClaimResponse.
    /// </summary>
    private string _responseResultCode = string.Empty;
    public string responseResultCode
    {
        get { return _responseResultCode; }
        set { _responseResultCode = value; }
    }

    private string _respondingParty = string.Empty;
    public string respondingParty
    {
        get { return _respondingParty; }
        set { _respondingParty = value; }
    }

    private decimal _callOutFee = new decimal();
    public decimal callOutFee
    {
        get { return _callOutFee; }
        set { _callOutFee = value; }
    }

    private decimal _copyFee = new decimal();
    public decimal copyFee
    {
        get { return _copyFee; }
        set { _copyFee = value; }
    }

    private decimal _deliveryFee = new decimal();
    public decimal deliveryFee
    {
        get { return _deliveryFee; }
        set { _deliveryFee = value; }
    }

    private decimal _contractFee = new decimal();
    public decimal contractFee
    {
        get { return _contractFee; }
        set { _contractFee = value; }
    }

    /// <summary>
    /// Claimed and discount amounts are stored beside net and gross without any check. For example,
    /// a claimed amount of 200 with a discount of 20 does not set treatmentNetAmount to 180; it
    /// stays 0 unless assigned.
    /// </summary>
    private decimal _treatmentClaimedAmount = new decimal();
    public decimal treatmentClaimedAmount
    {
        get { return _treatmentClaimedAmount; }
        set { _treatmentClaimedAmount = value; }
    }

    private decimal _discountAmount = new decimal();
    public decimal discountAmount
    {
        get { return _discountAmount; }
        set { _discountAmount = value; }
    }
}
#endregion
