using System;

/// <summary>
/// class oMSMsvResponseLine extensions.
/// </summary>
[Serializable()]
public class oMSMsvResponseLine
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
        // [Serializable]; renaming a private field breaks older serialized data.
        get { return _recId; }
        set { _recId = value; }
    }

    /// <summary>
    /// The MSV response identifier
    /// </summary>
    private int _msvResponseId = 0;
    /// <summary>
    /// Gets or sets the MSV response identifier.
    /// </summary>
    /// <value>The MSV response identifier.</value>
    public int msvResponseId
    {
        // Points to the parent oMSMsvResponse by recId; one response may own several lines.
        get { return _msvResponseId; }
        set { _msvResponseId = value; }
    }

    /// <summary>
    /// The file date
    /// </summary>
    private DateTime _fileDate = DateTime.MinValue;
    /// <summary>
    /// Gets or sets the file date.
    /// </summary>
    /// <value>The file date.</value>
    public DateTime fileDate
    {
        // A DateTime here, unlike the string fileDate in oMSFetchResponseLog; defaults to
        // MinValue.
        get { return _fileDate; }
        set { _fileDate = value; }
    }

    /// <summary>
    /// The result code
    /// </summary>
    private string _resultCode = string.Empty;
    /// <summary>
    /// Gets or sets the result code.
    /// </summary>
    /// <value>The result code.</value>
    public string resultCode
    {
        // The result code and description are stored separately; neither is looked up from the
        // other.
        get { return _resultCode; }
        set { _resultCode = value; }
    }

    /// <summary>
    /// The disclaimer
    /// </summary>
    private string _disclaimer = string.Empty;
    /// <summary>
    /// Gets or sets the disclaimer.
    /// </summary>
    /// <value>The disclaimer.</value>
    public string disclaimer
    {
        get { return _disclaimer; }
        set { _disclaimer = value; }
    }

    /// <summary>
    /// The comments
    /// </summary>
    private string _comments = string.Empty;
    /// <summary>
    /// Gets or sets the comments.
    /// </summary>
    /// <value>The comments.</value>
    public string comments
    {
        get { return _comments; }
        set { _comments = value; }
    }

    /// <summary>
    /// The result description
    /// </summary>
    private string _resultDescription = string.Empty;
    /// <summary>
    /// Gets or sets the result description.
    /// </summary>
    /// <value>The result description.</value>
    public string resultDescription
    {
        // The description is free text and is not checked against the code.
        get { return _resultDescription; }
        set { _resultDescription = value; }
    }

    /// <summary>
    /// The validation method
    /// </summary>
    private string _validationMethod = string.Empty;
    /// <summary>
    /// Gets or sets the validation method.
    /// </summary>
    /// <value>The validation method.</value>
    public string validationMethod
    {
        get { return _validationMethod; }
        set { _validationMethod = value; }
    }
}
