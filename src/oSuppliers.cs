/*
 * Holds one supplier record as plain mutable data: integer ids and access-type codes, boolean
 * flags, and many string fields, each exposed through a get/set property over a private backing
 * field. No property validates, converts or depends on another, so every setter simply stores what
 * it is given and every getter returns it unchanged. The [Serializable] attribute lets field-based
 * serializers persist the private fields, so field names and types are part of any stored form. No
 * order of calls is required; a new instance starts with zeros, false and empty strings until
 * callers assign values.
 */
using System;

/// <summary>
/// Serializers that honor SerializableAttribute write the private fields declared at the end of the
/// class, not the properties, so renaming or retyping a field changes the serialized shape even
/// when its property keeps the same name.
/// </summary>
[Serializable]
public class oSuppliers
{
    /// <summary>
    /// Spelled with an upper-case D, unlike recId and the other ids; C# member names are
    /// case-sensitive, so callers must match this spelling exactly. It is a separate value from
    /// recId, and nothing here keeps the two related.
    /// </summary>
    public int itemID {
        get
        {
            // Returns the field directly; no getter in this class computes, loads or formats its
            // value.
            return _itemID;
        }
        set
        {
            // Assigns without validation or change notification, so no other object is told of the
            // update.
            _itemID = value;
        }
    }

    /// <summary>
    /// A plain int with no check that it refers to any existing record; 0 is what an unassigned
    /// instance carries.
    /// </summary>
    public int surfaceId {
        get
        {
            return _surfaceId;
        }
        set
        {
            _surfaceId = value;
        }
    }

    public int userLinkId {
        get
        {
            return _userLinkId;
        }
        set
        {
            _userLinkId = value;
        }
    }
    /// <summary>
    /// An integer code with no range check; any int, including a negative one, is accepted and
    /// returned unchanged.
    /// </summary>
    public int userType {
        get
        {
            return _userType;
        }
        set
        {
            _userType = value;
        }
    }
    /// <summary>
    /// Each of the four access-type codes is independent of the matching allow flag below
    /// (editAccessType and allowEdit, and so on); setting one never updates the other, and nothing
    /// here keeps a pair consistent.
    /// </summary>
    public int editAccessType {
        get
        {
            return _editAccessType;
        }
        set
        {
            _editAccessType = value;
        }
    }
    public int viewAccessType {
        get
        {
            return _viewAccessType;
        }
        set
        {
            _viewAccessType = value;
        }
    }

    public int removeAccessType {
        get
        {
            return _removeAccessType;
        }
        set
        {
            _removeAccessType = value;
        }
    }

    public int cloneAccessType {
        get
        {
            return _cloneAccessType;
        }
        set
        {
            _cloneAccessType = value;
        }
    }

    /// <summary>
    /// Only a stored value; because the class does not override Equals or GetHashCode, two
    /// instances with the same recId still compare unequal and hash differently.
    /// </summary>
    public int recId {
        get
        {
            return _recId;
        }
        set
        {
            _recId = value;
        }
    }
    /// <summary>
    /// Defaults to false, so a freshly constructed instance reads as inactive until a caller sets
    /// it.
    /// </summary>
    public bool isActive {
        get
        {
            return _isActive;
        }
        set
        {
            _isActive = value;
        }
    }
    /// <summary>
    /// A stored flag, not computed from the other fields, so it does not change when the string
    /// fields are filled in.
    /// </summary>
    public bool isComplete {
        get
        {
            return _isComplete;
        }
        set
        {
            _isComplete = value;
        }
    }
    public bool linkUser {
        get
        {
            return _linkUser;
        }
        set
        {
            _linkUser = value;
        }
    }
    public bool showWizardStatus {
        get
        {
            return _showWizardStatus;
        }
        set
        {
            _showWizardStatus = value;
        }
    }
    /// <summary>
    /// All four allow flags start false, so a new instance reads false for edit, view, remove and
    /// clone until each is set.
    /// </summary>
    public bool allowEdit {
        get
        {
            return _allowEdit;
        }
        set
        {
            _allowEdit = value;
        }
    }
    public bool allowView {
        get
        {
            return _allowView;
        }
        set
        {
            _allowView = value;
        }
    }

    public bool allowRemove {
        get
        {
            return _allowRemove;
        }
        set
        {
            _allowRemove = value;
        }
    }

    public bool allowClone {
        get
        {
            return _allowClone;
        }
        set
        {
            _allowClone = value;
        }
    }

    /// <summary>
    /// String properties accept null: the string.Empty default holds only until a caller assigns
    /// null, after which the getter returns null.
    /// </summary>
    public string userLinkEmail {
        get
        {
            return _userLinkEmail;
        }
        set
        {
            _userLinkEmail = value;
        }
    }
    /// <summary>
    /// Held as one opaque string; this class does not parse, split or check its contents.
    /// </summary>
    public string surfaceLinkItems {
        get
        {
            return _surfaceLinkItems;
        }
        set
        {
            _surfaceLinkItems = value;
        }
    }
    /// <summary>
    /// The long names join three segments with underscores, but each is still an ordinary
    /// independent string property whose backing field has the same name prefixed by an underscore.
    /// </summary>
    public string SupplierContacts_SupplierContacts_SupplierContacts {
        get
        {
            return _SupplierContacts_SupplierContacts_SupplierContacts;
        }
        set
        {
            _SupplierContacts_SupplierContacts_SupplierContacts = value;
        }
    }
    public string SupplierDetails_SupplierDetails_SupplierCode {
        get
        {
            return _SupplierDetails_SupplierDetails_SupplierCode;
        }
        set
        {
            _SupplierDetails_SupplierDetails_SupplierCode = value;
        }
    }
    public string SupplierDetails_SupplierDetails_SupplierCommodities {
        get
        {
            return _SupplierDetails_SupplierDetails_SupplierCommodities;
        }
        set
        {
            _SupplierDetails_SupplierDetails_SupplierCommodities = value;
        }
    }
    /// <summary>
    /// Kept as text, not a number, so no numeric parsing or range check happens here; a caller
    /// needing a numeric value must parse it and handle empty or non-numeric text.
    /// </summary>
    public string SupplierDetails_SupplierDetails_SupplierDefaultLeadtime {
        get
        {
            return _SupplierDetails_SupplierDetails_SupplierDefaultLeadtime;
        }
        set
        {
            _SupplierDetails_SupplierDetails_SupplierDefaultLeadtime = value;
        }
    }
    /// <summary>
    /// A string rather than a bool, so any text can be held, including an empty string that is
    /// neither true nor false; interpreting it is left to callers.
    /// </summary>
    public string SupplierDetails_SupplierDetails_SupplierIsParent {
        get
        {
            return _SupplierDetails_SupplierDetails_SupplierIsParent;
        }
        set
        {
            _SupplierDetails_SupplierDetails_SupplierIsParent = value;
        }
    }
    public string SupplierDetails_SupplierDetails_SupplierLegalEntity {
        get
        {
            return _SupplierDetails_SupplierDetails_SupplierLegalEntity;
        }
        set
        {
            _SupplierDetails_SupplierDetails_SupplierLegalEntity = value;
        }
    }
    public string SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierStatementPreference {
        get
        {
            return _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierStatementPreference;
        }
        set
        {
            _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierStatementPreference = value;
        }
    }
    public string SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierType {
        get
        {
            return _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierType;
        }
        set
        {
            _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierType = value;
        }
    }
    /// <summary>
    /// Held as a string with no format or range enforced, so, for example, an empty string or
    /// arbitrary text is stored exactly as given.
    /// </summary>
    public string SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierVATRate {
        get
        {
            return _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierVATRate;
        }
        set
        {
            _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierVATRate = value;
        }
    }
    /// <summary>
    /// Also a string, not a bool, and independent of the rate above; setting one leaves the other
    /// as it was.
    /// </summary>
    public string SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierVATRegistered {
        get
        {
            return _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierVATRegistered;
        }
        set
        {
            _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierVATRegistered = value;
        }
    }
    public string SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierAccountsNumber {
        get
        {
            return _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierAccountsNumber;
        }
        set
        {
            _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierAccountsNumber = value;
        }
    }
    public string SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierCurrency {
        get
        {
            return _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierCurrency;
        }
        set
        {
            _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierCurrency = value;
        }
    }
    /// <summary>
    /// Held as text like the margin below; no arithmetic or bounds check happens in this class.
    /// </summary>
    public string SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierDefaultDiscount {
        get
        {
            return _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierDefaultDiscount;
        }
        set
        {
            _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierDefaultDiscount = value;
        }
    }
    public string SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierDefaultMargin {
        get
        {
            return _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierDefaultMargin;
        }
        set
        {
            _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierDefaultMargin = value;
        }
    }
    public string SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierPaymentTerms {
        get
        {
            return _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierPaymentTerms;
        }
        set
        {
            _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierPaymentTerms = value;
        }
    }
    public string SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierPaymentTermsFrom {
        get
        {
            return _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierPaymentTermsFrom;
        }
        set
        {
            _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierPaymentTermsFrom = value;
        }
    }
    /// <summary>
    /// Stored as given with no format check.
    /// </summary>
    public string SupplierDetails_SupplierDetails_SupplierWebsite {
        get
        {
            return _SupplierDetails_SupplierDetails_SupplierWebsite;
        }
        set
        {
            _SupplierDetails_SupplierDetails_SupplierWebsite = value;
        }
    }
    /// <summary>
    /// A string, not a bool, unlike the allow flags above, so it is not interchangeable with them
    /// and reads as an empty string rather than false when unset.
    /// </summary>
    public string SupplierDetails_SupplierOnlinePortalSettings_SupplierAllowPortalAccess {
        get
        {
            return _SupplierDetails_SupplierOnlinePortalSettings_SupplierAllowPortalAccess;
        }
        set
        {
            _SupplierDetails_SupplierOnlinePortalSettings_SupplierAllowPortalAccess = value;
        }
    }
    public string SupplierFinancialandCreditDetails_SupplierCreditDetails_SupplierCreditApplication {
        get
        {
            return _SupplierFinancialandCreditDetails_SupplierCreditDetails_SupplierCreditApplication;
        }
        set
        {
            _SupplierFinancialandCreditDetails_SupplierCreditDetails_SupplierCreditApplication = value;
        }
    }
    public string SupplierFinancialandCreditDetails_SupplierCreditDetails_SupplierCreditApplicationDocument {
        get
        {
            return _SupplierFinancialandCreditDetails_SupplierCreditDetails_SupplierCreditApplicationDocument;
        }
        set
        {
            _SupplierFinancialandCreditDetails_SupplierCreditDetails_SupplierCreditApplicationDocument = value;
        }
    }
    public string SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierAccountsContact {
        get
        {
            return _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierAccountsContact;
        }
        set
        {
            _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierAccountsContact = value;
        }
    }
    public string SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierAccountsEmail {
        get
        {
            return _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierAccountsEmail;
        }
        set
        {
            _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierAccountsEmail = value;
        }
    }
    /// <summary>
    /// Separate from userLinkEmail and the accounts email; assigning one does not copy into the
    /// others.
    /// </summary>
    public string SupplierDetails_SupplierDetails_SupplierPrimaryEmail {
        get
        {
            return _SupplierDetails_SupplierDetails_SupplierPrimaryEmail;
        }
        set
        {
            _SupplierDetails_SupplierDetails_SupplierPrimaryEmail = value;
        }
    }
    public string SupplierDetails_SupplierDetails_SupplierStatus {
        get
        {
            return _SupplierDetails_SupplierDetails_SupplierStatus;
        }
        set
        {
            _SupplierDetails_SupplierDetails_SupplierStatus = value;
        }
    }
    public string SupplierDetails_SupplierDetails_SupplierTelephone {
        get
        {
            return _SupplierDetails_SupplierDetails_SupplierTelephone;
        }
        set
        {
            _SupplierDetails_SupplierDetails_SupplierTelephone = value;
        }
    }
    public string SupplierDetails_SupplierDetails_SupplierTradingName {
        get
        {
            return _SupplierDetails_SupplierDetails_SupplierTradingName;
        }
        set
        {
            _SupplierDetails_SupplierDetails_SupplierTradingName = value;
        }
    }
    /// <summary>
    /// Independent of VettedBy below; setting either leaves the other unchanged.
    /// </summary>
    public string SupplierDetails_SupplierDetails_SupplierVetted {
        get
        {
            return _SupplierDetails_SupplierDetails_SupplierVetted;
        }
        set
        {
            _SupplierDetails_SupplierDetails_SupplierVetted = value;
        }
    }
    public string SupplierDetails_SupplierDetails_SupplierVettedBy {
        get
        {
            return _SupplierDetails_SupplierDetails_SupplierVettedBy;
        }
        set
        {
            _SupplierDetails_SupplierDetails_SupplierVettedBy = value;
        }
    }
    public string SupplierDetails_SupplierDetails_SupplierNotes {
        get
        {
            return _SupplierDetails_SupplierDetails_SupplierNotes;
        }
        set
        {
            _SupplierDetails_SupplierDetails_SupplierNotes = value;
        }
    }
    public string SupplierDetails_SupplierDetails_SupplierParentCompany {
        get
        {
            return _SupplierDetails_SupplierDetails_SupplierParentCompany;
        }
        set
        {
            _SupplierDetails_SupplierDetails_SupplierParentCompany = value;
        }
    }
    /// <summary>
    /// The plain and Temp address properties are separate fields; writing one never changes the
    /// other, so any copy between them must be done by callers.
    /// </summary>
    public string SupplierDetails_SupplierDetails_SupplierPhysicalAddress {
        get
        {
            return _SupplierDetails_SupplierDetails_SupplierPhysicalAddress;
        }
        set
        {
            _SupplierDetails_SupplierDetails_SupplierPhysicalAddress = value;
        }
    }
    public string SupplierDetails_SupplierDetails_SupplierPhysicalAddressTemp {
        get
        {
            return _SupplierDetails_SupplierDetails_SupplierPhysicalAddressTemp;
        }
        set
        {
            _SupplierDetails_SupplierDetails_SupplierPhysicalAddressTemp = value;
        }
    }
    public string SupplierDetails_SupplierDetails_SupplierPostalAddress {
        get
        {
            return _SupplierDetails_SupplierDetails_SupplierPostalAddress;
        }
        set
        {
            _SupplierDetails_SupplierDetails_SupplierPostalAddress = value;
        }
    }
    public string SupplierDetails_SupplierDetails_SupplierPostalAddressTemp {
        get
        {
            return _SupplierDetails_SupplierDetails_SupplierPostalAddressTemp;
        }
        set
        {
            _SupplierDetails_SupplierDetails_SupplierPostalAddressTemp = value;
        }
    }
    /// <summary>
    /// Initializers give every int 0, every bool false and every string string.Empty; with no
    /// constructor declared, the compiler-supplied public parameterless constructor runs these
    /// before any caller assignment.
    /// </summary>
    private int _itemID = 0;
    private int _surfaceId = 0;
    private int _userLinkId = 0;
    private int _userType = 0;
    private int _editAccessType = 0;
    private int _viewAccessType = 0;
    private int _removeAccessType = 0;
    private int _cloneAccessType = 0;
    private int _recId = 0;
    private bool _isActive = false;
    private bool _isComplete = false;
    private bool _linkUser = false;
    private bool _showWizardStatus = false;
    private bool _allowEdit = false;
    private bool _allowView = false;
    private bool _allowRemove = false;
    private bool _allowClone = false;
    /// <summary>
    /// Empty-string defaults mean getters on a fresh instance return a non-null string.
    /// </summary>
    private string _userLinkEmail = string.Empty;
    private string _surfaceLinkItems = string.Empty;
    private string _SupplierContacts_SupplierContacts_SupplierContacts = string.Empty;
    private string _SupplierDetails_SupplierDetails_SupplierCode = string.Empty;
    private string _SupplierDetails_SupplierDetails_SupplierCommodities = string.Empty;
    private string _SupplierDetails_SupplierDetails_SupplierDefaultLeadtime = string.Empty;
    private string _SupplierDetails_SupplierDetails_SupplierIsParent = string.Empty;
    private string _SupplierDetails_SupplierDetails_SupplierLegalEntity = string.Empty;
    private string _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierStatementPreference = string.Empty;
    private string _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierType = string.Empty;
    private string _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierVATRate = string.Empty;
    private string _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierVATRegistered = string.Empty;
    private string _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierAccountsNumber = string.Empty;
    private string _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierCurrency = string.Empty;
    private string _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierDefaultDiscount = string.Empty;
    private string _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierDefaultMargin = string.Empty;
    private string _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierPaymentTerms = string.Empty;
    private string _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierPaymentTermsFrom = string.Empty;
    private string _SupplierDetails_SupplierDetails_SupplierWebsite = string.Empty;
    private string _SupplierDetails_SupplierOnlinePortalSettings_SupplierAllowPortalAccess = string.Empty;
    private string _SupplierFinancialandCreditDetails_SupplierCreditDetails_SupplierCreditApplication = string.Empty;
    private string _SupplierFinancialandCreditDetails_SupplierCreditDetails_SupplierCreditApplicationDocument = string.Empty;
    private string _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierAccountsContact = string.Empty;
    private string _SupplierFinancialandCreditDetails_SupplierFinancialDetails_SupplierAccountsEmail = string.Empty;
    private string _SupplierDetails_SupplierDetails_SupplierPrimaryEmail = string.Empty;
    private string _SupplierDetails_SupplierDetails_SupplierStatus = string.Empty;
    private string _SupplierDetails_SupplierDetails_SupplierTelephone = string.Empty;
    private string _SupplierDetails_SupplierDetails_SupplierTradingName = string.Empty;
    private string _SupplierDetails_SupplierDetails_SupplierVetted = string.Empty;
    private string _SupplierDetails_SupplierDetails_SupplierVettedBy = string.Empty;
    private string _SupplierDetails_SupplierDetails_SupplierNotes = string.Empty;
    private string _SupplierDetails_SupplierDetails_SupplierParentCompany = string.Empty;
    private string _SupplierDetails_SupplierDetails_SupplierPhysicalAddress = string.Empty;
    private string _SupplierDetails_SupplierDetails_SupplierPhysicalAddressTemp = string.Empty;
    private string _SupplierDetails_SupplierDetails_SupplierPostalAddress = string.Empty;
    /// <summary>
    /// Each backing field here is read and written only by its matching property, so there is no
    /// other path inside the class that changes supplier state.
    /// </summary>
    private string _SupplierDetails_SupplierDetails_SupplierPostalAddressTemp = string.Empty;
}
