/*
 * Records one entry of SMS credit history: a record id, a quantity, when and what kind of
 * transaction it was, and which customer and user it concerns.
 */
using System;


[Serializable]
public class ovSMSCreditHistory
{

    private int _recId = 0;
    public int recId
    {
        get { return this._recId; }
        set { this._recId = value; }
    }
    /// <summary>
    /// Any int is accepted, zero and negative included, because no sign or range rule is applied
    /// here.
    /// </summary>
    private int _qty = 0;
    public int qty
    {
        get { return this._qty; }
        set { this._qty = value; }
    }
    /// <summary>
    /// Unassigned, the date stays DateTime.MinValue.
    /// </summary>
    private DateTime _transactionDate = DateTime.MinValue;
    public DateTime transactionDate
    {
        get { return this._transactionDate; }
        set { this._transactionDate = value; }
    }
    private string _customerCode = string.Empty;
    public string customerCode
    {
        get { return this._customerCode; }
        set { this._customerCode = value; }
    }
    private string _reference = string.Empty;
    public string reference
    {
        get { return this._reference; }
        set { this._reference = value; }
    }
    /// <summary>
    /// This is free text, and no fixed set of values is enforced here.
    /// </summary>
    private string _transactionType = string.Empty;
    public string transactionType
    {
        get { return this._transactionType; }
        set { this._transactionType = value; }
    }
    private string _userDisplay = string.Empty;
    public string userDisplay
    {
        get { return this._userDisplay; }
        set { this._userDisplay = value; }
    }


}
