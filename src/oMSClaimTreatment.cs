using System;

/// <summary>
/// class oMSClaimTreatment extensions.
/// </summary>
[Serializable()]
public class oMSClaimTreatment
{
    /// <summary>
    /// The record identifier
    /// </summary>
    private int _recId = 0;
    /// <summary>
    /// Gets or sets the record identifier.
    /// </summary>
    /// <value>The record identifier.</value>
    public int recId
    {
        // Setters in this class do no checks, so any value given, including null for strings, is
        // stored as is.
        get { return _recId; }
        set { _recId = value; }
    }

    /// <summary>
    /// The claim identifier
    /// </summary>
    private int _claimId = 0;
    /// <summary>
    /// Gets or sets the claim identifier.
    /// </summary>
    /// <value>The claim identifier.</value>
    public int claimId
    {
        get { return _claimId; }
        set { _claimId = value; }
    }

    /// <summary>
    /// The treatment no
    /// </summary>
    private int _treatmentNo = 0;
    /// <summary>
    /// Gets or sets the treatment no.
    /// </summary>
    /// <value>The treatment no.</value>
    public int treatmentNo
    {
        get { return _treatmentNo; }
        set { _treatmentNo = value; }
    }

    /// <summary>
    /// The treatment start date
    /// </summary>
    private DateTime _treatmentStartDate = DateTime.MinValue;
    /// <summary>
    /// Gets or sets the treatment start date.
    /// </summary>
    /// <value>The treatment start date.</value>
    public DateTime treatmentStartDate
    {
        // DateTime.MinValue is the default until a date is set, so treat MinValue as "no date
        // given" when reading.
        get { return _treatmentStartDate; }
        set { _treatmentStartDate = value; }
    }

    /// <summary>
    /// The treatment end date
    /// </summary>
    private DateTime _treatmentEndDate = DateTime.MinValue;
    /// <summary>
    /// Gets or sets the treatment end date.
    /// </summary>
    /// <value>The treatment end date.</value>
    public DateTime treatmentEndDate
    {
        // Nothing here makes the end date fall on or after the start date; callers must keep that
        // order themselves.
        get { return _treatmentEndDate; }
        set { _treatmentEndDate = value; }
    }

    /// <summary>
    /// The script written date
    /// </summary>
    private DateTime _scriptWrittenDate = DateTime.MinValue;
    /// <summary>
    /// Gets or sets the script written date.
    /// </summary>
    /// <value>The script written date.</value>
    public DateTime scriptWrittenDate
    {
        // Also defaults to DateTime.MinValue, so a line built without a script date carries
        // MinValue rather than null.
        get { return _scriptWrittenDate; }
        set { _scriptWrittenDate = value; }
    }

    /// <summary>
    /// The original claim date
    /// </summary>
    private DateTime _originalClaimDate = DateTime.MinValue;
    /// <summary>
    /// Gets or sets the original claim date.
    /// </summary>
    /// <value>The original claim date.</value>
    public DateTime originalClaimDate
    {
        // This is a DateTime, while originalClaimNo below is a string, so the two must be set
        // separately when a claim is resubmitted.
        get { return _originalClaimDate; }
        set { _originalClaimDate = value; }
    }

    /// <summary>
    /// The authorization no
    /// </summary>
    private string _authorizationNo = string.Empty;
    /// <summary>
    /// Gets or sets the authorization no.
    /// </summary>
    /// <value>The authorization no.</value>
    public string authorizationNo
    {
        // Strings in this class start as empty rather than null, but a setter can still store
        // null.
        get { return _authorizationNo; }
        set { _authorizationNo = value; }
    }

    /// <summary>
    /// The invoice no
    /// </summary>
    private string _invoiceNo = string.Empty;
    /// <summary>
    /// Gets or sets the invoice no.
    /// </summary>
    /// <value>The invoice no.</value>
    public string invoiceNo
    {
        get { return _invoiceNo; }
        set { _invoiceNo = value; }
    }

    /// <summary>
    /// The claim line no
    /// </summary>
    private string _claimLineNo = string.Empty;
    /// <summary>
    /// Gets or sets the claim line no.
    /// </summary>
    /// <value>The claim line no.</value>
    public string claimLineNo
    {
        // The claim line number is held as text, so ordering by it sorts by characters: "10" comes
        // before "2".
        get { return _claimLineNo; }
        set { _claimLineNo = value; }
    }

    /// <summary>
    /// The registered PMB
    /// </summary>
    private bool _registeredPMB = false;
    /// <summary>
    /// Gets or sets a value indicating whether [registered PMB].
    /// </summary>
    /// <value><c>true</c> if [registered PMB]; otherwise, <c>false</c>.</value>
    public bool registeredPMB
    {
        // Defaults to false, so a line counts as not PMB-registered until this is set.
        get { return _registeredPMB; }
        set { _registeredPMB = value; }
    }

    /// <summary>
    /// The treatment type ind
    /// </summary>
    private string _treatmentTypeInd = string.Empty;
    /// <summary>
    /// Gets or sets the treatment type ind.
    /// </summary>
    /// <value>The treatment type ind.</value>
    public string treatmentTypeInd
    {
        get { return _treatmentTypeInd; }
        set { _treatmentTypeInd = value; }
    }

    /// <summary>
    /// The qty
    /// </summary>
    private decimal _qty = 0;
    /// <summary>
    /// Gets or sets the qty.
    /// </summary>
    /// <value>The qty.</value>
    public decimal qty
    {
        // The quantity is decimal rather than int, so part quantities are kept exactly with no
        // rounding here.
        get { return _qty; }
        set { _qty = value; }
    }

    /// <summary>
    /// The qty type ind
    /// </summary>
    private string _qtyTypeInd = string.Empty;
    /// <summary>
    /// Gets or sets the qty type ind.
    /// </summary>
    /// <value>The qty type ind.</value>
    public string qtyTypeInd
    {
        get { return _qtyTypeInd; }
        set { _qtyTypeInd = value; }
    }

    /// <summary>
    /// The code
    /// </summary>
    private string _code = string.Empty;
    /// <summary>
    /// Gets or sets the code.
    /// </summary>
    /// <value>The code.</value>
    public string code
    {
        get { return _code; }
        set { _code = value; }
    }

    /// <summary>
    /// The place of service code
    /// </summary>
    private string _placeOfServiceCode = string.Empty;
    /// <summary>
    /// Gets or sets the place of service code.
    /// </summary>
    /// <value>The place of service code.</value>
    public string placeOfServiceCode
    {
        get { return _placeOfServiceCode; }
        set { _placeOfServiceCode = value; }
    }

    /// <summary>
    /// The hospital tariff type
    /// </summary>
    private string _hospitalTariffType = string.Empty;
    /// <summary>
    /// Gets or sets the type of the hospital tariff.
    /// </summary>
    /// <value>The type of the hospital tariff.</value>
    public string hospitalTariffType
    {
        get { return _hospitalTariffType; }
        set { _hospitalTariffType = value; }
    }

    /// <summary>
    /// The treatment net amount
    /// </summary>
    private decimal _treatmentNetAmount = 0;
    /// <summary>
    /// Gets or sets the treatment net amount.
    /// </summary>
    /// <value>The treatment net amount.</value>
    public decimal treatmentNetAmount
    {
        // The amount fields are independent; nothing here keeps net, gross, fees, levies and the
        // liable amounts consistent with one another. For example, setting gross to 100 leaves net
        // at 0 until it is set as well.
        get { return _treatmentNetAmount; }
        set { _treatmentNetAmount = value; }
    }

    /// <summary>
    /// The treatment gross amount
    /// </summary>
    private decimal _treatmentGrossAmount = 0;
    /// <summary>
    /// Gets or sets the treatment gross amount.
    /// </summary>
    /// <value>The treatment gross amount.</value>
    public decimal treatmentGrossAmount
    {
        get { return _treatmentGrossAmount; }
        set { _treatmentGrossAmount = value; }
    }

    /// <summary>
    /// The dispensing fee
    /// </summary>
    private decimal _dispensingFee = 0;
    /// <summary>
    /// Gets or sets the dispensing fee.
    /// </summary>
    /// <value>The dispensing fee.</value>
    public decimal dispensingFee
    {
        get { return _dispensingFee; }
        set { _dispensingFee = value; }
    }

    /// <summary>
    /// The container fee
    /// </summary>
    private decimal _containerFee = 0;
    /// <summary>
    /// Gets or sets the container fee.
    /// </summary>
    /// <value>The container fee.</value>
    public decimal containerFee
    {
        get { return _containerFee; }
        set { _containerFee = value; }
    }

    /// <summary>
    /// The excess time fee
    /// </summary>
    private decimal _excessTimeFee = 0;
    /// <summary>
    /// Gets or sets the excess time fee.
    /// </summary>
    /// <value>The excess time fee.</value>
    public decimal excessTimeFee
    {
        get { return _excessTimeFee; }
        set { _excessTimeFee = value; }
    }

    /// <summary>
    /// The patient levy amount
    /// </summary>
    private decimal _patientLevyAmount = 0;
    /// <summary>
    /// Gets or sets the patient levy amount.
    /// </summary>
    /// <value>The patient levy amount.</value>
    public decimal patientLevyAmount
    {
        get { return _patientLevyAmount; }
        set { _patientLevyAmount = value; }
    }

    /// <summary>
    /// The MMAP surcharge
    /// </summary>
    private decimal _mmapSurcharge = 0;
    /// <summary>
    /// Gets or sets the mmap surcharge.
    /// </summary>
    /// <value>The mmap surcharge.</value>
    public decimal mmapSurcharge
    {
        // All money fields start at 0, so a fee left unset cannot be told apart from a fee of
        // zero.
        get { return _mmapSurcharge; }
        set { _mmapSurcharge = value; }
    }

    /// <summary>
    /// The patient co payment amount
    /// </summary>
    private decimal _patientCoPaymentAmount = 0;
    /// <summary>
    /// Gets or sets the patient co payment amount.
    /// </summary>
    /// <value>The patient co payment amount.</value>
    public decimal patientCoPaymentAmount
    {
        get { return _patientCoPaymentAmount; }
        set { _patientCoPaymentAmount = value; }
    }

    /// <summary>
    /// The patient liable amount
    /// </summary>
    private decimal _patientLiableAmount = 0;
    /// <summary>
    /// Gets or sets the patient liable amount.
    /// </summary>
    /// <value>The patient liable amount.</value>
    public decimal patientLiableAmount
    {
        // The patient and fund liable amounts are not derived from other fields here; both must be
        // set by the caller.
        get { return _patientLiableAmount; }
        set { _patientLiableAmount = value; }
    }

    /// <summary>
    /// The medical fund liable amount
    /// </summary>
    private decimal _medicalFundLiableAmount = 0;
    /// <summary>
    /// Gets or sets the medical fund liable amount.
    /// </summary>
    /// <value>The medical fund liable amount.</value>
    public decimal medicalFundLiableAmount
    {
        get { return _medicalFundLiableAmount; }
        set { _medicalFundLiableAmount = value; }
    }

    /// <summary>
    /// The member reimbursement amount
    /// </summary>
    private decimal _memberReimbursementAmount = 0;
    /// <summary>
    /// Gets or sets the member reimbursement amount.
    /// </summary>
    /// <value>The member reimbursement amount.</value>
    public decimal memberReimbursementAmount
    {
        get { return _memberReimbursementAmount; }
        set { _memberReimbursementAmount = value; }
    }

    /// <summary>
    /// The lab PCNS
    /// </summary>
    private string _labPCNS = string.Empty;
    /// <summary>
    /// Gets or sets the lab PCNS.
    /// </summary>
    /// <value>The lab PCNS.</value>
    public string labPCNS
    {
        get { return _labPCNS; }
        set { _labPCNS = value; }
    }

    /// <summary>
    /// The lab reference no
    /// </summary>
    private string _labRefNo = string.Empty;
    /// <summary>
    /// Gets or sets the lab reference no.
    /// </summary>
    /// <value>The lab reference no.</value>
    public string labRefNo
    {
        get { return _labRefNo; }
        set { _labRefNo = value; }
    }

    /// <summary>
    /// The lab name
    /// </summary>
    private string _labName = string.Empty;
    /// <summary>
    /// Gets or sets the name of the lab.
    /// </summary>
    /// <value>The name of the lab.</value>
    public string labName
    {
        get { return _labName; }
        set { _labName = value; }
    }

    /// <summary>
    /// The call out fee
    /// </summary>
    private decimal _callOutFee = 0;
    /// <summary>
    /// Gets or sets the call out fee.
    /// </summary>
    /// <value>The call out fee.</value>
    public decimal callOutFee
    {
        get { return _callOutFee; }
        set { _callOutFee = value; }
    }

    /// <summary>
    /// The copy fee
    /// </summary>
    private decimal _copyFee = 0;
    /// <summary>
    /// Gets or sets the copy fee.
    /// </summary>
    /// <value>The copy fee.</value>
    public decimal copyFee
    {
        get { return _copyFee; }
        set { _copyFee = value; }
    }

    /// <summary>
    /// The delivery fee
    /// </summary>
    private decimal _deliveryFee = 0;
    /// <summary>
    /// Gets or sets the delivery fee.
    /// </summary>
    /// <value>The delivery fee.</value>
    public decimal deliveryFee
    {
        get { return _deliveryFee; }
        set { _deliveryFee = value; }
    }

    /// <summary>
    /// The contract fee
    /// </summary>
    private decimal _contractFee = 0;
    /// <summary>
    /// Gets or sets the contract fee.
    /// </summary>
    /// <value>The contract fee.</value>
    public decimal contractFee
    {
        get { return _contractFee; }
        set { _contractFee = value; }
    }

    /// <summary>
    /// The resubmit reason code
    /// </summary>
    private string _resubmitReasonCode = string.Empty;
    /// <summary>
    /// Gets or sets the resubmit reason code.
    /// </summary>
    /// <value>The resubmit reason code.</value>
    public string resubmitReasonCode
    {
        get { return _resubmitReasonCode; }
        set { _resubmitReasonCode = value; }
    }

    /// <summary>
    /// The original claim no
    /// </summary>
    private string _originalClaimNo = string.Empty;
    /// <summary>
    /// Gets or sets the original claim no.
    /// </summary>
    /// <value>The original claim no.</value>
    public string originalClaimNo
    {
        get { return _originalClaimNo; }
        set { _originalClaimNo = value; }
    }

    /// <summary>
    /// The code type
    /// </summary>
    private string _codeType = string.Empty;
    /// <summary>
    /// Gets or sets the type of the code.
    /// </summary>
    /// <value>The type of the code.</value>
    public string codeType
    {
        get { return _codeType; }
        set { _codeType = value; }
    }

    /// <summary>
    /// The modifier type
    /// </summary>
    private string _modifierType = string.Empty;
    /// <summary>
    /// Gets or sets the type of the modifier.
    /// </summary>
    /// <value>The type of the modifier.</value>
    public string modifierType
    {
        get { return _modifierType; }
        set { _modifierType = value; }
    }

    /// <summary>
    /// The nappi code
    /// </summary>
    private string _nappiCode = string.Empty;
    /// <summary>
    /// Gets or sets the nappi code.
    /// </summary>
    /// <value>The nappi code.</value>
    public string nappiCode
    {
        get { return _nappiCode; }
        set { _nappiCode = value; }
    }

    /// <summary>
    /// The treatment claimed amount
    /// </summary>
    private decimal _treatmentClaimedAmount = 0;
    /// <summary>
    /// Gets or sets the treatment claimed amount.
    /// </summary>
    /// <value>The treatment claimed amount.</value>
    public decimal treatmentClaimedAmount
    {
        // Like the other amounts, the claimed amount is not computed from fees or discount in this
        // class.
        get { return _treatmentClaimedAmount; }
        set { _treatmentClaimedAmount = value; }
    }

    /// <summary>
    /// The discount amount
    /// </summary>
    private decimal _discountAmount = 0;
    /// <summary>
    /// Gets or sets the discount amount.
    /// </summary>
    /// <value>The discount amount.</value>
    public decimal discountAmount
    {
        // The discount is stored as given; whether it is positive or negative is decided by the
        // caller.
        get { return _discountAmount; }
        set { _discountAmount = value; }
    }

    /// <summary>
    /// The traiff ind
    /// </summary>
    private string _traiffInd = string.Empty;
    /// <summary>
    /// Gets or sets the traiff ind.
    /// </summary>
    /// <value>The traiff ind.</value>
    public string traiffInd
    {
        // Use this member name as spelled; renaming it changes the serialized member name and
        // breaks older serialized data.
        get { return _traiffInd; }
        set { _traiffInd = value; }
    }

    /// <summary>
    /// The description
    /// </summary>
    private string _description = string.Empty;
    /// <summary>
    /// Gets or sets the description.
    /// </summary>
    /// <value>The description.</value>
    public string description
    {
        get { return _description; }
        set { _description = value; }
    }

    /// <summary>
    /// The benefit type ind
    /// </summary>
    private string _benefitTypeInd = string.Empty;
    /// <summary>
    /// Gets or sets the benefit type ind.
    /// </summary>
    /// <value>The benefit type ind.</value>
    public string benefitTypeInd
    {
        get { return _benefitTypeInd; }
        set { _benefitTypeInd = value; }
    }
}
