using System;

/// <summary>
/// class oMSOperationType extensions.
/// </summary>
[Serializable()]
public class oMSOperationType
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
        // A lookup pair whose operationType is text, while oMSLog.operationType is an int.
        get { return _recId; }
        set { _recId = value; }
    }

    /// <summary>
    /// The operation type
    /// </summary>
    private string _operationType = string.Empty;
    /// <summary>
    /// Gets or sets the type of the operation.
    /// </summary>
    /// <value>The type of the operation.</value>
    public string operationType
    {
        // Stored as given, with no uniqueness check.
        get { return _operationType; }
        set { _operationType = value; }
    }
}
