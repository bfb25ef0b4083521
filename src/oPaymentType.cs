using System;

/// <summary>
/// class oPaymentType extensions.
/// </summary>
[Serializable()]
public class oPaymentType
{
    /// <summary>
    /// The _record identifier
    /// </summary>
    private int _recId = 0;
    /// <summary>
    /// Gets or sets the record identifier.
    /// </summary>
    /// <value>The record identifier.</value>
    public int recId
    {
        // [Serializable]; the private field names make up the serialized form.
        get { return _recId; }
        set { _recId = value; }
    }

    /// <summary>
    /// The _transaction type identifier
    /// </summary>
    private int _transactionTypeId = 0;
    /// <summary>
    /// Gets or sets the transaction type identifier.
    /// </summary>
    /// <value>The transaction type identifier.</value>
    public int transactionTypeId
    {
        get { return _transactionTypeId; }
        set { _transactionTypeId = value; }
    }

    /// <summary>
    /// The _allow allocations
    /// </summary>
    private bool _allowAllocations = false;
    /// <summary>
    /// Gets or sets a value indicating whether [allow allocations].
    /// </summary>
    /// <value><c>true</c> if [allow allocations]; otherwise, <c>false</c>.</value>
    public bool allowAllocations
    {
        // Defaults to false, so a payment type does not allow allocations until this is set.
        get { return _allowAllocations; }
        set { _allowAllocations = value; }
    }

    /// <summary>
    /// The _payment code
    /// </summary>
    private string _paymentCode = String.Empty;
    /// <summary>
    /// Gets or sets the payment code.
    /// </summary>
    /// <value>The payment code.</value>
    public string paymentCode
    {
        // The code and display name are stored separately, with no uniqueness check.
        get { return _paymentCode; }
        set { _paymentCode = value; }
    }

    /// <summary>
    /// The _payment type
    /// </summary>
    private string _paymentType = String.Empty;
    /// <summary>
    /// Gets or sets the type of the payment.
    /// </summary>
    /// <value>The type of the payment.</value>
    public string paymentType
    {
        get { return _paymentType; }
        set { _paymentType = value; }
    }
}
