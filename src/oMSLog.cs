using System;

/// <summary>
/// class oMSLog extensions.
/// </summary>
[Serializable()]
public class oMSLog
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
        // [Serializable] means the private field names form part of the serialized shape; keep
        // them stable.
        get { return _recId; }
        set { _recId = value; }
    }

    /// <summary>
    /// The operation type
    /// </summary>
    private int _operationType = 0;
    /// <summary>
    /// Gets or sets the type of the operation.
    /// </summary>
    /// <value>The type of the operation.</value>
    public int operationType
    {
        // This is an int here, while oMSOperationType.operationType is a string; this value holds
        // a number, not a name.
        get { return _operationType; }
        set { _operationType = value; }
    }

    /// <summary>
    /// The round trip elapsed
    /// </summary>
    private int _roundTripElapsed = 0;
    /// <summary>
    /// Gets or sets the round trip elapsed.
    /// </summary>
    /// <value>The round trip elapsed.</value>
    public int roundTripElapsed
    {
        // The elapsed time is an int in an unstated unit, and nothing here derives it from
        // requestDate and responseDate.
        get { return _roundTripElapsed; }
        set { _roundTripElapsed = value; }
    }

    /// <summary>
    /// The request date
    /// </summary>
    private DateTime _requestDate = DateTime.MinValue;
    /// <summary>
    /// Gets or sets the request date.
    /// </summary>
    /// <value>The request date.</value>
    public DateTime requestDate
    {
        get { return _requestDate; }
        set { _requestDate = value; }
    }

    /// <summary>
    /// The response date
    /// </summary>
    private DateTime _responseDate = DateTime.MinValue;
    /// <summary>
    /// Gets or sets the response date.
    /// </summary>
    /// <value>The response date.</value>
    public DateTime responseDate
    {
        // Defaults to DateTime.MinValue, so an unanswered request shows MinValue, not a date
        // earlier than the request.
        get { return _responseDate; }
        set { _responseDate = value; }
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
    /// The retry
    /// </summary>
    private string _retry = string.Empty;
    /// <summary>
    /// Gets or sets the retry.
    /// </summary>
    /// <value>The retry.</value>
    public string retry
    {
        // A string rather than a count or flag, so no arithmetic or boolean test can be applied
        // without parsing.
        get { return _retry; }
        set { _retry = value; }
    }

    /// <summary>
    /// The swref
    /// </summary>
    private string _swref = string.Empty;
    /// <summary>
    /// Gets or sets the swref.
    /// </summary>
    /// <value>The swref.</value>
    public string swref
    {
        get { return _swref; }
        set { _swref = value; }
    }

    /// <summary>
    /// The request
    /// </summary>
    private string _request = string.Empty;
    /// <summary>
    /// Gets or sets the request.
    /// </summary>
    /// <value>The request.</value>
    public string request
    {
        // Request and response text are kept unbounded in memory.
        get { return _request; }
        set { _request = value; }
    }

    /// <summary>
    /// The response
    /// </summary>
    private string _response = string.Empty;
    /// <summary>
    /// Gets or sets the response.
    /// </summary>
    /// <value>The response.</value>
    public string response
    {
        get { return _response; }
        set { _response = value; }
    }
}
