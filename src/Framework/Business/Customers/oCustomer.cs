/*
 * Holds one customer record as a mutable bag of values: licensing details, VAT settings, contact
 * data, postal and physical addresses, and audit dates. Each public property reads and writes its
 * own private backing field directly. There is no validation, conversion or change tracking, so
 * whatever a caller assigns is exactly what later readers and serializers see. A new instance
 * starts with 0 for numbers, false for flags, DateTime.MinValue for dates and empty strings rather
 * than null.
 */
using System;

namespace Framework.Business.Customers
{
    /// <summary>
    /// Runtime serialization of a [Serializable] class copies the private underscore fields, not
    /// the properties, so renaming or removing one of those fields changes what stored data maps
    /// onto.
    /// </summary>
    [Serializable]
    public class oCustomer
    {
        #region Public Properties
        /// <summary>
        /// recId starts at 0 and nothing in the class assigns it, so an instance still holding 0
        /// has not been given an identifier by any caller.
        /// </summary>
        public int recId { get => _recId; set => _recId = value; }
        /// <summary>
        /// The four dates start at DateTime.MinValue, so a date still equal to that value was
        /// either never set or was set to it explicitly; the class cannot tell which.
        /// </summary>
        public DateTime licenceDate { get => _licenceDate; set => _licenceDate = value; }
        public DateTime versionDate { get => _versionDate; set => _versionDate = value; }
        /// <summary>
        /// dateCreated and dateUpdated are plain settable values; the class does not stamp or
        /// advance them when other properties change.
        /// </summary>
        public DateTime dateCreated { get => _dateCreated; set => _dateCreated = value; }
        public DateTime dateUpdated { get => _dateUpdated; set => _dateUpdated = value; }
        public bool isActive { get => _isActive; set => _isActive = value; }
        public bool isPublished { get => _isPublished; set => _isPublished = value; }
        /// <summary>
        /// vatRegistered and vatRate are independent: clearing the flag leaves the rate as it was,
        /// and the decimal rate has no range check, so nothing keeps the two consistent.
        /// </summary>
        public bool vatRegistered { get => _vatRegistered; set => _vatRegistered = value; }
        public decimal vatRate { get => _vatRate; set => _vatRate = value; }
        /// <summary>
        /// Every string property returns string.Empty until set, but the setters accept null, after
        /// which the getter returns null.
        /// </summary>
        public string customer { get => _customer; set => _customer = value; }
        public string code { get => _code; set => _code = value; }
        public string licenceKey { get => _licenceKey; set => _licenceKey = value; }
        public string versionNo { get => _versionNo; set => _versionNo = value; }
        public string email { get => _email; set => _email = value; }
        public string tel { get => _tel; set => _tel = value; }
        public string tradingAs { get => _tradingAs; set => _tradingAs = value; }
        public string postalProvinceState { get => _postalProvinceState; set => _postalProvinceState = value; }
        public string postalCountry { get => _postalCountry; set => _postalCountry = value; }
        public string physicalProvinceState { get => _physicalProvinceState; set => _physicalProvinceState = value; }
        public string physicalCountry { get => _physicalCountry; set => _physicalCountry = value; }
        public string communicationEmail { get => _communicationEmail; set => _communicationEmail = value; }
        public string sendingEmailName { get => _sendingEmailName; set => _sendingEmailName = value; }
        /// <summary>
        /// financialYearEnd and vatPeriodStartMonth are free text, so no month format or range is
        /// enforced here.
        /// </summary>
        public string financialYearEnd { get => _financialYearEnd; set => _financialYearEnd = value; }
        public string vatPeriodStartMonth { get => _vatPeriodStartMonth; set => _vatPeriodStartMonth = value; }
        /// <summary>
        /// Physical and postal addresses are two separate sets of street, suburb, city, code,
        /// province/state and country; setting one set does not fill the other.
        /// </summary>
        public string physicalStreet { get => _physicalStreet; set => _physicalStreet = value; }
        public string physicalSuburb { get => _physicalSuburb; set => _physicalSuburb = value; }
        public string physicalCity { get => _physicalCity; set => _physicalCity = value; }
        public string physicalCode { get => _physicalCode; set => _physicalCode = value; }
        public string postalStreet { get => _postalStreet; set => _postalStreet = value; }
        public string postalSuburb { get => _postalSuburb; set => _postalSuburb = value; }
        public string postalCity { get => _postalCity; set => _postalCity = value; }
        public string postalCode { get => _postalCode; set => _postalCode = value; }
        public string vatRegistrationNumber { get => _vatRegistrationNumber; set => _vatRegistrationNumber = value; }
        /// <summary>
        /// logoUploaded is a string rather than a bool, so any text is accepted and no true/false
        /// meaning is enforced.
        /// </summary>
        public string logoUploaded { get => _logoUploaded; set => _logoUploaded = value; }
        public string primaryPerson { get => _primaryPerson; set => _primaryPerson = value; }
        public string contactMobile { get => _contactMobile; set => _contactMobile = value; }
        public string typeOfBusiness { get => _typeOfBusiness; set => _typeOfBusiness = value; }
        /// <summary>
        /// country and countryCode are separate from each other and from physicalCountry and
        /// postalCountry; nothing keeps them in step.
        /// </summary>
        public string country { get => _country; set => _country = value; }
        public string countryCode { get => _countryCode; set => _countryCode = value; }
        /// <summary>
        /// gmtTimeZone is stored as text only; nothing here parses it or applies it to the date
        /// properties.
        /// </summary>
        public string gmtTimeZone { get => _gmtTimeZone; set => _gmtTimeZone = value; }
        #endregion
        #region Private Properties
        /// <summary>
        /// These initial values are what each property returns on a newly constructed instance
        /// before any setter runs.
        /// </summary>
        private int _recId = 0;
        private DateTime _licenceDate = DateTime.MinValue;
        private DateTime _versionDate = DateTime.MinValue;
        private DateTime _dateCreated = DateTime.MinValue;
        private DateTime _dateUpdated = DateTime.MinValue;
        private bool _isActive = false;
        private bool _isPublished = false;
        private bool _vatRegistered = false;
        private decimal _vatRate = 0;
        private string _customer = string.Empty;
        private string _code = string.Empty;
        private string _licenceKey = string.Empty;
        private string _versionNo = string.Empty;
        private string _email = string.Empty;
        private string _tel = string.Empty;
        private string _tradingAs = string.Empty;
        private string _postalProvinceState = string.Empty;
        private string _postalCountry = string.Empty;
        private string _physicalProvinceState = string.Empty;
        private string _physicalCountry = string.Empty;
        private string _communicationEmail = string.Empty;
        private string _sendingEmailName = string.Empty;
        private string _financialYearEnd = string.Empty;
        private string _vatPeriodStartMonth = string.Empty;
        private string _physicalStreet = string.Empty;
        private string _physicalSuburb = string.Empty;
        private string _physicalCity = string.Empty;
        private string _physicalCode = string.Empty;
        private string _postalStreet = string.Empty;
        private string _postalSuburb = string.Empty;
        private string _postalCity = string.Empty;
        private string _postalCode = string.Empty;
        private string _vatRegistrationNumber = string.Empty;
        private string _logoUploaded = string.Empty;
        private string _primaryPerson = string.Empty;
        private string _contactMobile = string.Empty;
        private string _typeOfBusiness = string.Empty;
        private string _country = string.Empty;
        private string _countryCode = string.Empty;
        private string _gmtTimeZone = string.Empty;
        #endregion
    }
}
