/*
 * Carries one settings record as a serializable set of values: document numbering, company contact
 * and address details, VAT settings, licence and version data, feature flags, email subjects and
 * recipients, and per-document notes. Every property is a plain get/set over its own backing
 * field, with no validation, formatting or link between values. Any rule that ties values
 * together, such as pairing a counter with its prefix, lives in the code that reads and writes
 * this object. Because the class is marked Serializable, its private fields make up the serialized
 * form.
 */
using System;

namespace framework_business
{
    [Serializable()]
    public class oSetup
    {
        /// <summary>
        /// Starts at 0, and nothing in this class assigns it, so a fresh instance carries 0 until a
        /// caller sets it.
        /// </summary>
        int _recId = 0;
        /// <summary>
        /// Each of the eight document kinds (QTE, INV, RCT and CRN, for sale and for purchase) has
        /// three settings spread through this class: a NextNum counter, a NumLength and a Prefix.
        /// These are independent fields declared out of order, so changing one kind's counter never
        /// touches another's.
        /// </summary>
        int _saleQTENextNum = 0;
        int _saleINVNextNum = 0;
        int _saleRCTNextNum = 0;
        int _saleCRNNextNum = 0;
        /// <summary>
        /// The NumLength values are plain ints with no lower or upper bound, so 0, negative or very
        /// large values are stored exactly as given.
        /// </summary>
        int _saleQTENumLength = 0;
        int _purchaseRCTNextNum = 0;
        int _purchaseCRNNextNum = 0;
        int _purchaseQTENumLength = 0;
        int _purchaseINVNumLength = 0;
        int _purchaseRCTNumLength = 0;
        int _purchaseCRNNumLength = 0;
        int _saleINVNumLength = 0;
        int _saleRCTNumLength = 0;
        int _saleCRNNumLength = 0;
        /// <summary>
        /// transactionLockDay and isTransactionLock are separate fields that the class does not
        /// link. Setting a day leaves the flag false until it is set too.
        /// </summary>
        int _transactionLockDay = 0;
        int _purchaseQTENextNum = 0;
        int _purchaseINVNextNum = 0;
        /// <summary>
        /// The four DateTime fields default to DateTime.MinValue. Reading MinValue back means the
        /// value has not been assigned since construction, unless MinValue itself was set.
        /// </summary>
        DateTime _licenceDate = DateTime.MinValue;
        DateTime _versionDate = DateTime.MinValue;
        /// <summary>
        /// dateCreated and dateUpdated are not stamped automatically, because neither construction
        /// nor the setters read the clock.
        /// </summary>
        DateTime _dateCreated = DateTime.MinValue;
        DateTime _dateUpdated = DateTime.MinValue;
        /// <summary>
        /// All nine flags default to false, so a fresh instance reports inactive, not VAT
        /// registered, and every optional feature switched off.
        /// </summary>
        bool _isActive = false;
        bool _vatRegistered = false;
        bool _isWebsite = false;
        bool _hideFooter = false;
        bool _billingAllowCopy = false;
        bool _isLoyalty = false;
        bool _isGoogleSignIn = false;
        bool _isMediswitch = false;
        bool _isTransactionLock = false;
        /// <summary>
        /// Held as decimal, so a value such as 0.15 is stored exactly in base ten instead of as the
        /// nearest binary fraction. It starts at 0 and is not checked against vatRegistered.
        /// </summary>
        decimal _vatRate = 0;
        string _customer = string.Empty;
        string _code = string.Empty;
        /// <summary>
        /// Stored as given; this class neither checks the key nor compares licenceDate with
        /// anything.
        /// </summary>
        string _licenceKey = string.Empty;
        string _versionNo = string.Empty;
        /// <summary>
        /// Several separate address fields hold email text: email, communicationEmail, orderEmail,
        /// submissionsEmail, jaldaTiaEmail and jaldaTiaManagementEmail. None is parsed or checked
        /// for format.
        /// </summary>
        string _email = string.Empty;
        string _tel = string.Empty;
        string _purchaseINVPrefix = string.Empty;
        string _purchaseRCTPrefix = string.Empty;
        string _purchaseCRNPrefix = string.Empty;
        string _theme = string.Empty;
        string _primaryPerson = string.Empty;
        string _communicationEmail = string.Empty;
        string _sendingEmailName = string.Empty;
        /// <summary>
        /// An ordinary string like the rest, with no path checks or normalising done here.
        /// </summary>
        string _securePath = string.Empty;
        string _purchaseQTEPrefix = string.Empty;
        /// <summary>
        /// Subject lines are kept as one string per kind of message, each defaulting to empty.
        /// Nothing here falls back to another subject when one is left empty.
        /// </summary>
        string _emailSubjectReceipt = string.Empty;
        string _emailSubjectCreditNote = string.Empty;
        string _saleQTEPrefix = string.Empty;
        string _saleINVPrefix = string.Empty;
        string _saleRCTPrefix = string.Empty;
        string _saleCRNPrefix = string.Empty;
        /// <summary>
        /// Physical and postal addresses use the same six parts: street, suburb, city, code,
        /// province or state, and country. They are parallel fields with no copying between them,
        /// so filling one address leaves the other empty.
        /// </summary>
        string _physicalProvinceState = string.Empty;
        string _physicalCountry = string.Empty;
        /// <summary>
        /// The notes fields hold free text per document kind: quotes, invoices, receipts, credit
        /// notes and statements.
        /// </summary>
        string _notesStatements = string.Empty;
        string _emailSubjectStatement = string.Empty;
        string _emailSubjectQuote = string.Empty;
        string _emailSubjectPurchaseOrder = string.Empty;
        string _emailSubjectInvoice = string.Empty;
        string _notesInvoices = string.Empty;
        string _notesReceipts = string.Empty;
        string _notesCreditNotes = string.Empty;
        string _tradingAs = string.Empty;
        string _postalProvinceState = string.Empty;
        string _postalCountry = string.Empty;
        /// <summary>
        /// vatPeriodStartMonth and financialYearEnd are strings, not dates or numbers, so no month
        /// range or date format is enforced when they are set.
        /// </summary>
        string _vatPeriodStartMonth = string.Empty;
        string _physicalStreet = string.Empty;
        string _physicalSuburb = string.Empty;
        string _physicalCity = string.Empty;
        string _physicalCode = string.Empty;
        string _notesQuotes = string.Empty;
        string _postalSuburb = string.Empty;
        string _postalCity = string.Empty;
        string _postalCode = string.Empty;
        string _vatRegistrationNumber = string.Empty;
        /// <summary>
        /// A string rather than a bool. It stays empty until set, and its content is not inspected
        /// here.
        /// </summary>
        string _logoUploaded = string.Empty;
        string _financialYearEnd = string.Empty;
        string _contactMobile = string.Empty;
        string _typeOfBusiness = string.Empty;
        /// <summary>
        /// country and countryCode sit apart from the two address countries and are kept in step
        /// with neither those nor each other.
        /// </summary>
        string _country = string.Empty;
        string _countryCode = string.Empty;
        /// <summary>
        /// Free text; it is not parsed into an offset in this class.
        /// </summary>
        string _gmtTimeZone = string.Empty;
        string _postalStreet = string.Empty;
        string _emailSubjectPurchases = string.Empty;
        string _orderEmail = string.Empty;
        string _emailSubjectToSchoolContacts = string.Empty;
        string _emailSubjectToRENLEROContacts = string.Empty;
        string _submissionsEmail = string.Empty;
        string _emailSubjectRateUs = string.Empty;
        string _jaldaTiaEmail = string.Empty;
        string _emailSubjectSurveyThankYou = string.Empty;
        string _emailSubjectWelcomeBack = string.Empty;
        string _emailSubjectManagement = string.Empty;
        string _jaldaTiaManagementEmail = string.Empty;
        /// <summary>
        /// The only field here with no initializer, so it starts as null instead of empty. Reads of
        /// loyaltyEmailRecipients before assignment return null, so callers must allow for null
        /// here but not for the other strings.
        /// </summary>
        string _loyaltyEmailRecipients;
        string _emailSubjectRateUsFollowUp = string.Empty;

        /// <summary>
        /// Each property below maps one to one onto its backing field. A setter stores the value as
        /// given, which includes null for strings, so an empty default can be replaced by null.
        /// </summary>
        public int recId
        {
            get { return _recId; }
            set { _recId = value; }
        }

        /// <summary>
        /// Reading a NextNum returns the stored value without changing it, so two reads in a row
        /// both return, say, 41. Moving it to 42 takes an explicit set.
        /// </summary>
        public int saleQTENextNum
        {
            get { return _saleQTENextNum; }
            set { _saleQTENextNum = value; }
        }

        public int saleINVNextNum
        {
            get { return _saleINVNextNum; }
            set { _saleINVNextNum = value; }
        }

        public int saleRCTNextNum
        {
            get { return _saleRCTNextNum; }
            set { _saleRCTNextNum = value; }
        }

        public int saleCRNNextNum
        {
            get { return _saleCRNNextNum; }
            set { _saleCRNNextNum = value; }
        }

        public int saleQTENumLength
        {
            get { return _saleQTENumLength; }
            set { _saleQTENumLength = value; }
        }

        public int purchaseRCTNextNum
        {
            get { return _purchaseRCTNextNum; }
            set { _purchaseRCTNextNum = value; }
        }

        public int purchaseCRNNextNum
        {
            get { return _purchaseCRNNextNum; }
            set { _purchaseCRNNextNum = value; }
        }

        public int purchaseQTENumLength
        {
            get { return _purchaseQTENumLength; }
            set { _purchaseQTENumLength = value; }
        }

        public int purchaseINVNumLength
        {
            get { return _purchaseINVNumLength; }
            set { _purchaseINVNumLength = value; }
        }

        public int purchaseRCTNumLength
        {
            get { return _purchaseRCTNumLength; }
            set { _purchaseRCTNumLength = value; }
        }

        public int purchaseCRNNumLength
        {
            get { return _purchaseCRNNumLength; }
            set { _purchaseCRNNumLength = value; }
        }

        public int saleINVNumLength
        {
            get { return _saleINVNumLength; }
            set { _saleINVNumLength = value; }
        }

        public int saleRCTNumLength
        {
            get { return _saleRCTNumLength; }
            set { _saleRCTNumLength = value; }
        }

        public int saleCRNNumLength
        {
            get { return _saleCRNNumLength; }
            set { _saleCRNNumLength = value; }
        }

        /// <summary>
        /// Any int is accepted, including 0 or a negative value; the meaning of the number is left
        /// to callers.
        /// </summary>
        public int transactionLockDay
        {
            get { return _transactionLockDay; }
            set { _transactionLockDay = value; }
        }

        public int purchaseQTENextNum
        {
            get { return _purchaseQTENextNum; }
            set { _purchaseQTENextNum = value; }
        }

        public int purchaseINVNextNum
        {
            get { return _purchaseINVNextNum; }
            set { _purchaseINVNextNum = value; }
        }

        public DateTime licenceDate
        {
            get { return _licenceDate; }
            set { _licenceDate = value; }
        }

        public DateTime versionDate
        {
            get { return _versionDate; }
            set { _versionDate = value; }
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

        public bool isActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        public bool vatRegistered
        {
            get { return _vatRegistered; }
            set { _vatRegistered = value; }
        }

        public bool isWebsite
        {
            get { return _isWebsite; }
            set { _isWebsite = value; }
        }

        public bool hideFooter
        {
            get { return _hideFooter; }
            set { _hideFooter = value; }
        }

        public bool billingAllowCopy
        {
            get { return _billingAllowCopy; }
            set { _billingAllowCopy = value; }
        }

        public bool isLoyalty
        {
            get { return _isLoyalty; }
            set { _isLoyalty = value; }
        }

        public bool isGoogleSignIn
        {
            get { return _isGoogleSignIn; }
            set { _isGoogleSignIn = value; }
        }

        public bool isMediswitch
        {
            get { return _isMediswitch; }
            set { _isMediswitch = value; }
        }

        /// <summary>
        /// Independent of transactionLockDay, so turning this flag off leaves the stored day
        /// untouched.
        /// </summary>
        public bool isTransactionLock
        {
            get { return _isTransactionLock; }
            set { _isTransactionLock = value; }
        }

        public string loyaltyEmailRecipients
        {
            get { return _loyaltyEmailRecipients; }
            set { _loyaltyEmailRecipients = value; }
        }

        public decimal vatRate
        {
            get { return _vatRate; }
            set { _vatRate = value; }
        }

        public string customer
        {
            get { return _customer; }
            set { _customer = value; }
        }

        public string code
        {
            get { return _code; }
            set { _code = value; }
        }

        public string licenceKey
        {
            get { return _licenceKey; }
            set { _licenceKey = value; }
        }

        public string versionNo
        {
            get { return _versionNo; }
            set { _versionNo = value; }
        }

        public string email
        {
            get { return _email; }
            set { _email = value; }
        }

        public string tel
        {
            get { return _tel; }
            set { _tel = value; }
        }

        public string purchaseINVPrefix
        {
            get { return _purchaseINVPrefix; }
            set { _purchaseINVPrefix = value; }
        }

        public string purchaseRCTPrefix
        {
            get { return _purchaseRCTPrefix; }
            set { _purchaseRCTPrefix = value; }
        }

        public string purchaseCRNPrefix
        {
            get { return _purchaseCRNPrefix; }
            set { _purchaseCRNPrefix = value; }
        }

        public string theme
        {
            get { return _theme; }
            set { _theme = value; }
        }

        public string primaryPerson
        {
            get { return _primaryPerson; }
            set { _primaryPerson = value; }
        }

        public string communicationEmail
        {
            get { return _communicationEmail; }
            set { _communicationEmail = value; }
        }

        public string sendingEmailName
        {
            get { return _sendingEmailName; }
            set { _sendingEmailName = value; }
        }

        public string securePath
        {
            get { return _securePath; }
            set { _securePath = value; }
        }

        public string purchaseQTEPrefix
        {
            get { return _purchaseQTEPrefix; }
            set { _purchaseQTEPrefix = value; }
        }

        public string emailSubjectReceipt
        {
            get { return _emailSubjectReceipt; }
            set { _emailSubjectReceipt = value; }
        }

        public string emailSubjectCreditNote
        {
            get { return _emailSubjectCreditNote; }
            set { _emailSubjectCreditNote = value; }
        }

        public string saleQTEPrefix
        {
            get { return _saleQTEPrefix; }
            set { _saleQTEPrefix = value; }
        }

        public string saleINVPrefix
        {
            get { return _saleINVPrefix; }
            set { _saleINVPrefix = value; }
        }

        public string saleRCTPrefix
        {
            get { return _saleRCTPrefix; }
            set { _saleRCTPrefix = value; }
        }

        public string saleCRNPrefix
        {
            get { return _saleCRNPrefix; }
            set { _saleCRNPrefix = value; }
        }

        public string physicalProvinceState
        {
            get { return _physicalProvinceState; }
            set { _physicalProvinceState = value; }
        }

        public string physicalCountry
        {
            get { return _physicalCountry; }
            set { _physicalCountry = value; }
        }

        public string notesStatements
        {
            get { return _notesStatements; }
            set { _notesStatements = value; }
        }

        public string emailSubjectStatement
        {
            get { return _emailSubjectStatement; }
            set { _emailSubjectStatement = value; }
        }

        public string emailSubjectQuote
        {
            get { return _emailSubjectQuote; }
            set { _emailSubjectQuote = value; }
        }

        public string emailSubjectPurchaseOrder
        {
            get { return _emailSubjectPurchaseOrder; }
            set { _emailSubjectPurchaseOrder = value; }
        }

        public string emailSubjectInvoice
        {
            get { return _emailSubjectInvoice; }
            set { _emailSubjectInvoice = value; }
        }

        public string notesInvoices
        {
            get { return _notesInvoices; }
            set { _notesInvoices = value; }
        }

        public string notesReceipts
        {
            get { return _notesReceipts; }
            set { _notesReceipts = value; }
        }

        public string notesCreditNotes
        {
            get { return _notesCreditNotes; }
            set { _notesCreditNotes = value; }
        }

        public string tradingAs
        {
            get { return _tradingAs; }
            set { _tradingAs = value; }
        }

        public string postalProvinceState
        {
            get { return _postalProvinceState; }
            set { _postalProvinceState = value; }
        }

        public string postalCountry
        {
            get { return _postalCountry; }
            set { _postalCountry = value; }
        }

        public string vatPeriodStartMonth
        {
            get { return _vatPeriodStartMonth; }
            set { _vatPeriodStartMonth = value; }
        }

        public string physicalStreet
        {
            get { return _physicalStreet; }
            set { _physicalStreet = value; }
        }

        public string physicalSuburb
        {
            get { return _physicalSuburb; }
            set { _physicalSuburb = value; }
        }

        public string physicalCity
        {
            get { return _physicalCity; }
            set { _physicalCity = value; }
        }

        public string physicalCode
        {
            get { return _physicalCode; }
            set { _physicalCode = value; }
        }

        public string notesQuotes
        {
            get { return _notesQuotes; }
            set { _notesQuotes = value; }
        }

        public string postalSuburb
        {
            get { return _postalSuburb; }
            set { _postalSuburb = value; }
        }

        public string postalCity
        {
            get { return _postalCity; }
            set { _postalCity = value; }
        }

        public string postalCode
        {
            get { return _postalCode; }
            set { _postalCode = value; }
        }

        /// <summary>
        /// Held as text, so leading zeros and spaces survive. It is not checked against
        /// vatRegistered.
        /// </summary>
        public string vatRegistrationNumber
        {
            get { return _vatRegistrationNumber; }
            set { _vatRegistrationNumber = value; }
        }

        public string logoUploaded
        {
            get { return _logoUploaded; }
            set { _logoUploaded = value; }
        }

        public string financialYearEnd
        {
            get { return _financialYearEnd; }
            set { _financialYearEnd = value; }
        }

        public string contactMobile
        {
            get { return _contactMobile; }
            set { _contactMobile = value; }
        }

        public string typeOfBusiness
        {
            get { return _typeOfBusiness; }
            set { _typeOfBusiness = value; }
        }

        public string country
        {
            get { return _country; }
            set { _country = value; }
        }

        public string countryCode
        {
            get { return _countryCode; }
            set { _countryCode = value; }
        }

        public string gmtTimeZone
        {
            get { return _gmtTimeZone; }
            set { _gmtTimeZone = value; }
        }

        public string postalStreet
        {
            get { return _postalStreet; }
            set { _postalStreet = value; }
        }

        public string emailSubjectPurchases
        {
            get { return _emailSubjectPurchases; }
            set { _emailSubjectPurchases = value; }
        }

        public string orderEmail
        {
            get { return _orderEmail; }
            set { _orderEmail = value; }
        }

        public string emailSubjectToSchoolContacts
        {
            get { return _emailSubjectToSchoolContacts; }
            set { _emailSubjectToSchoolContacts = value; }
        }

        /// <summary>
        /// A separate subject field with its own empty default, unrelated to
        /// emailSubjectToSchoolContacts apart from sitting beside it.
        /// </summary>
        public string emailSubjectToRENLEROContacts
        {
            get { return _emailSubjectToRENLEROContacts; }
            set { _emailSubjectToRENLEROContacts = value; }
        }

        public string submissionsEmail
        {
            get { return _submissionsEmail; }
            set { _submissionsEmail = value; }
        }

        public string emailSubjectRateUs
        {
            get { return _emailSubjectRateUs; }
            set { _emailSubjectRateUs = value; }
        }

        public string jaldaTiaEmail
        {
            get { return _jaldaTiaEmail; }
            set { _jaldaTiaEmail = value; }
        }

        public string emailSubjectSurveyThankYou
        {
            get { return _emailSubjectSurveyThankYou; }
            set { _emailSubjectSurveyThankYou = value; }
        }

        public string emailSubjectWelcomeBack
        {
            get { return _emailSubjectWelcomeBack; }
            set { _emailSubjectWelcomeBack = value; }
        }

        public string emailSubjectManagement
        {
            get { return _emailSubjectManagement; }
            set { _emailSubjectManagement = value; }
        }

        public string jaldaTiaManagementEmail
        {
            get { return _jaldaTiaManagementEmail; }
            set { _jaldaTiaManagementEmail = value; }
        }

        /// <summary>
        /// Like the other subject properties, this accepts null or empty text and does not fall
        /// back to emailSubjectRateUs.
        /// </summary>
        public string emailSubjectRateUsFollowUp
        {
            get { return _emailSubjectRateUsFollowUp; }
            set { _emailSubjectRateUsFollowUp = value; }
        }
    }
}
