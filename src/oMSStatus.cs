using System;

/// <summary>
/// class oMSStatus extensions.
/// </summary>
[Serializable()]
public class oMSStatus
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
        // A lookup pair of record id and status text.
        get { return _recId; }
        set { _recId = value; }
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
        // Stored as given; no uniqueness or fixed set is enforced.
        get { return _status; }
        set { _status = value; }
    }
}
