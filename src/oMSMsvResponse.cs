using System;

/// <summary>
/// class oMSMsvResponse extensions.
/// </summary>
[Serializable()]
public class oMSMsvResponse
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
        // [Serializable]; the private field names are part of the serialized form.
        get { return _recId; }
        set { _recId = value; }
    }

    /// <summary>
    /// The MSV log identifier
    /// </summary>
    private int _msvLogId = 0;
    /// <summary>
    /// Gets or sets the MSV log identifier.
    /// </summary>
    /// <value>The MSV log identifier.</value>
    public int msvLogId
    {
        // Shares msvLogId with the matching oMSMsv request; that pairing is kept by the caller,
        // not by this class.
        get { return _msvLogId; }
        set { _msvLogId = value; }
    }

    /// <summary>
    /// The MSV level
    /// </summary>
    private int _msvLevel = 0;
    /// <summary>
    /// Gets or sets the MSV level.
    /// </summary>
    /// <value>The MSV level.</value>
    public int msvLevel
    {
        // Any int is accepted; no range is enforced.
        get { return _msvLevel; }
        set { _msvLevel = value; }
    }

    /// <summary>
    /// The member surname
    /// </summary>
    private string _memberSurname = string.Empty;
    /// <summary>
    /// Gets or sets the member surname.
    /// </summary>
    /// <value>The member surname.</value>
    public string memberSurname
    {
        get { return _memberSurname; }
        set { _memberSurname = value; }
    }

    /// <summary>
    /// The member full names
    /// </summary>
    private string _memberFullNames = string.Empty;
    /// <summary>
    /// Gets or sets the member full names.
    /// </summary>
    /// <value>The member full names.</value>
    public string memberFullNames
    {
        get { return _memberFullNames; }
        set { _memberFullNames = value; }
    }

    /// <summary>
    /// The membership number
    /// </summary>
    private string _membershipNumber = string.Empty;
    /// <summary>
    /// Gets or sets the membership number.
    /// </summary>
    /// <value>The membership number.</value>
    public string membershipNumber
    {
        // Membership, ID and account numbers stay strings so leading zeros are kept.
        get { return _membershipNumber; }
        set { _membershipNumber = value; }
    }

    /// <summary>
    /// The member identifier number
    /// </summary>
    private string _memberIdNumber = string.Empty;
    /// <summary>
    /// Gets or sets the member identifier number.
    /// </summary>
    /// <value>The member identifier number.</value>
    public string memberIdNumber
    {
        get { return _memberIdNumber; }
        set { _memberIdNumber = value; }
    }

    /// <summary>
    /// The member account no
    /// </summary>
    private string _memberAccountNo = string.Empty;
    /// <summary>
    /// Gets or sets the member account no.
    /// </summary>
    /// <value>The member account no.</value>
    public string memberAccountNo
    {
        get { return _memberAccountNo; }
        set { _memberAccountNo = value; }
    }

    /// <summary>
    /// The address1
    /// </summary>
    private string _address1 = string.Empty;
    /// <summary>
    /// Gets or sets the address1.
    /// </summary>
    /// <value>The address1.</value>
    public string address1
    {
        // Address lines, town and postal code are separate free-text fields; no formatting is
        // applied.
        get { return _address1; }
        set { _address1 = value; }
    }

    /// <summary>
    /// The med scheme reg type ind
    /// </summary>
    private string _medSchemeRegTypeInd = string.Empty;
    /// <summary>
    /// Gets or sets the med scheme reg type ind.
    /// </summary>
    /// <value>The med scheme reg type ind.</value>
    public string medSchemeRegTypeInd
    {
        // The registration type indicator is free text in this class; it is not checked against
        // any list.
        get { return _medSchemeRegTypeInd; }
        set { _medSchemeRegTypeInd = value; }
    }

    /// <summary>
    /// The med scheme plan name
    /// </summary>
    private string _medSchemePlanName = string.Empty;
    /// <summary>
    /// Gets or sets the name of the med scheme plan.
    /// </summary>
    /// <value>The name of the med scheme plan.</value>
    public string medSchemePlanName
    {
        get { return _medSchemePlanName; }
        set { _medSchemePlanName = value; }
    }

    /// <summary>
    /// The med scheme plan reference no
    /// </summary>
    private string _medSchemePlanRefNo = string.Empty;
    /// <summary>
    /// Gets or sets the med scheme plan reference no.
    /// </summary>
    /// <value>The med scheme plan reference no.</value>
    public string medSchemePlanRefNo
    {
        get { return _medSchemePlanRefNo; }
        set { _medSchemePlanRefNo = value; }
    }

    /// <summary>
    /// The ms destination code
    /// </summary>
    private string _msDestinationCode = string.Empty;
    /// <summary>
    /// Gets or sets the ms destination code.
    /// </summary>
    /// <value>The ms destination code.</value>
    public string msDestinationCode
    {
        // Same free-text destination code as on the request; whether the two match is not checked
        // here.
        get { return _msDestinationCode; }
        set { _msDestinationCode = value; }
    }

    /// <summary>
    /// The med scheme contact no
    /// </summary>
    private string _medSchemeContactNo = string.Empty;
    /// <summary>
    /// Gets or sets the med scheme contact no.
    /// </summary>
    /// <value>The med scheme contact no.</value>
    public string medSchemeContactNo
    {
        // Contact and mobile numbers are stored as given, with no validation.
        get { return _medSchemeContactNo; }
        set { _medSchemeContactNo = value; }
    }

    /// <summary>
    /// The address2
    /// </summary>
    private string _address2 = string.Empty;
    /// <summary>
    /// Gets or sets the address2.
    /// </summary>
    /// <value>The address2.</value>
    public string address2
    {
        get { return _address2; }
        set { _address2 = value; }
    }

    /// <summary>
    /// The town
    /// </summary>
    private string _town = string.Empty;
    /// <summary>
    /// Gets or sets the town.
    /// </summary>
    /// <value>The town.</value>
    public string town
    {
        get { return _town; }
        set { _town = value; }
    }

    /// <summary>
    /// The postal code
    /// </summary>
    private string _postalCode = string.Empty;
    /// <summary>
    /// Gets or sets the postal code.
    /// </summary>
    /// <value>The postal code.</value>
    public string postalCode
    {
        // The postal code is a string, so leading zeros are kept.
        get { return _postalCode; }
        set { _postalCode = value; }
    }

    /// <summary>
    /// The mobile no
    /// </summary>
    private string _mobileNo = string.Empty;
    /// <summary>
    /// Gets or sets the mobile no.
    /// </summary>
    /// <value>The mobile no.</value>
    public string mobileNo
    {
        get { return _mobileNo; }
        set { _mobileNo = value; }
    }

    /// <summary>
    /// The med scheme name
    /// </summary>
    private string _medSchemeName = string.Empty;
    /// <summary>
    /// Gets or sets the name of the med scheme.
    /// </summary>
    /// <value>The name of the med scheme.</value>
    public string medSchemeName
    {
        get { return _medSchemeName; }
        set { _medSchemeName = value; }
    }

    /// <summary>
    /// The med scheme reg no
    /// </summary>
    private string _medSchemeRegNo = string.Empty;
    /// <summary>
    /// Gets or sets the med scheme reg no.
    /// </summary>
    /// <value>The med scheme reg no.</value>
    public string medSchemeRegNo
    {
        // The scheme registration number is text and is not checked.
        get { return _medSchemeRegNo; }
        set { _medSchemeRegNo = value; }
    }
}
