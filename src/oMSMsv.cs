using System;

/// <summary>
/// class oMSMsv extensions.
/// </summary>
[Serializable()]
public class oMSMsv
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
        // 0 by default, meaning no log record has been linked yet.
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
        // An int with no range check; any value is accepted.
        get { return _msvLevel; }
        set { _msvLevel = value; }
    }

    /// <summary>
    /// The card swipe ind
    /// </summary>
    private bool _cardSwipeInd = false;
    /// <summary>
    /// Gets or sets a value indicating whether [card swipe ind].
    /// </summary>
    /// <value><c>true</c> if [card swipe ind]; otherwise, <c>false</c>.</value>
    public bool cardSwipeInd
    {
        // Defaults to false, so a request counts as not swiped unless this is set.
        get { return _cardSwipeInd; }
        set { _cardSwipeInd = value; }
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
        // ID and membership numbers are strings, so leading zeros survive, but no format is
        // checked.
        get { return _memberIdNumber; }
        set { _memberIdNumber = value; }
    }

    /// <summary>
    /// The member title
    /// </summary>
    private string _memberTitle = string.Empty;
    /// <summary>
    /// Gets or sets the member title.
    /// </summary>
    /// <value>The member title.</value>
    public string memberTitle
    {
        get { return _memberTitle; }
        set { _memberTitle = value; }
    }

    /// <summary>
    /// The member initials
    /// </summary>
    private string _memberInitials = string.Empty;
    /// <summary>
    /// Gets or sets the member initials.
    /// </summary>
    /// <value>The member initials.</value>
    public string memberInitials
    {
        get { return _memberInitials; }
        set { _memberInitials = value; }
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
        // Full names and initials are stored separately; neither is derived from the other here.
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
        get { return _membershipNumber; }
        set { _membershipNumber = value; }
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
    /// The ms destination code
    /// </summary>
    private string _msDestinationCode = string.Empty;
    /// <summary>
    /// Gets or sets the ms destination code.
    /// </summary>
    /// <value>The ms destination code.</value>
    public string msDestinationCode
    {
        // The destination code is free text in this class; it is not checked against any list.
        get { return _msDestinationCode; }
        set { _msDestinationCode = value; }
    }
}
