using System;

/// <summary>
/// class oMSFetchResponseLog extensions.
/// </summary>
[Serializable()]
public class oMSFetchResponseLog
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
        // This class is marked [Serializable], so the binary formatter writes private fields by
        // name; renaming a field breaks stored or remoted instances.
        get { return _recId; }
        set { _recId = value; }
    }

    /// <summary>
    /// The response payload identifier
    /// </summary>
    private int _responsePayloadId = 0;
    /// <summary>
    /// Gets or sets the response payload identifier.
    /// </summary>
    /// <value>The response payload identifier.</value>
    public int responsePayloadId
    {
        // Defaults to 0, which doubles as "not linked to a payload" until set.
        get { return _responsePayloadId; }
        set { _responsePayloadId = value; }
    }

    /// <summary>
    /// The process date
    /// </summary>
    private DateTime _processDate = DateTime.MinValue;
    /// <summary>
    /// Gets or sets the process date.
    /// </summary>
    /// <value>The process date.</value>
    public DateTime processDate
    {
        // Starts as DateTime.MinValue until set.
        get { return _processDate; }
        set { _processDate = value; }
    }

    /// <summary>
    /// The feedback type
    /// </summary>
    private string _feedbackType = string.Empty;
    /// <summary>
    /// Gets or sets the type of the feedback.
    /// </summary>
    /// <value>The type of the feedback.</value>
    public string feedbackType
    {
        get { return _feedbackType; }
        set { _feedbackType = value; }
    }

    /// <summary>
    /// The feedback version
    /// </summary>
    private string _feedbackVersion = string.Empty;
    /// <summary>
    /// Gets or sets the feedback version.
    /// </summary>
    /// <value>The feedback version.</value>
    public string feedbackVersion
    {
        get { return _feedbackVersion; }
        set { _feedbackVersion = value; }
    }

    /// <summary>
    /// The file date
    /// </summary>
    private string _fileDate = string.Empty;
    /// <summary>
    /// Gets or sets the file date.
    /// </summary>
    /// <value>The file date.</value>
    public string fileDate
    {
        // Unlike oMSMsvResponseLine.fileDate, this one is a string, so no date parsing or
        // validation happens here.
        get { return _fileDate; }
        set { _fileDate = value; }
    }

    /// <summary>
    /// The name of the file
    /// </summary>
    private string _fileName = string.Empty;
    /// <summary>
    /// Gets or sets the name of the file.
    /// </summary>
    /// <value>The name of the file.</value>
    public string fileName
    {
        get { return _fileName; }
        set { _fileName = value; }
    }

    /// <summary>
    /// The more files
    /// </summary>
    private string _moreFiles = string.Empty;
    /// <summary>
    /// Gets or sets the more files.
    /// </summary>
    /// <value>The more files.</value>
    public string moreFiles
    {
        // Held as text rather than bool, so callers must agree on the string value that means more
        // files follow.
        get { return _moreFiles; }
        set { _moreFiles = value; }
    }

    /// <summary>
    /// The original data set identifier
    /// </summary>
    private string _originalDataSetId = string.Empty;
    /// <summary>
    /// Gets or sets the original data set identifier.
    /// </summary>
    /// <value>The original data set identifier.</value>
    public string originalDataSetId
    {
        get { return _originalDataSetId; }
        set { _originalDataSetId = value; }
    }

    /// <summary>
    /// The original swref
    /// </summary>
    private string _originalSwref = string.Empty;
    /// <summary>
    /// Gets or sets the original swref.
    /// </summary>
    /// <value>The original swref.</value>
    public string originalSwref
    {
        get { return _originalSwref; }
        set { _originalSwref = value; }
    }

    /// <summary>
    /// The original user reference
    /// </summary>
    private string _originalUserRef = string.Empty;
    /// <summary>
    /// Gets or sets the original user reference.
    /// </summary>
    /// <value>The original user reference.</value>
    public string originalUserRef
    {
        get { return _originalUserRef; }
        set { _originalUserRef = value; }
    }

    /// <summary>
    /// The status
    /// </summary>
    private string _status = string.Empty;
    /// <summary>
    /// Gets or sets the status.
    /// </summary>
    /// <value>The status.</value>
    public string status
    {
        get { return _status; }
        set { _status = value; }
    }

    /// <summary>
    /// The response payload
    /// </summary>
    private string _responsePayload = string.Empty;
    /// <summary>
    /// Gets or sets the response payload.
    /// </summary>
    /// <value>The response payload.</value>
    public string responsePayload
    {
        // The payload string is stored whole, with no length limit in this class.
        get { return _responsePayload; }
        set { _responsePayload = value; }
    }
}
