/*
 * Carries one row of a purchase view: identifiers for the item, invoice and receipt, a service
 * date, several money columns and display strings. Every property simply reads or writes its
 * private backing field with no checks or derived values, so figures such as Due or RunningBalance
 * hold only what the caller assigns.
 */
using System;


/// <summary>
/// Runtime serialization under this attribute captures the private backing fields, so renaming one
/// changes the serialized form.
/// </summary>
[Serializable]
public class ovPurchasesView
{

    /// <summary>
    /// Numeric ids default to 0, so an unassigned id cannot be told apart from a real 0.
    /// </summary>
    private int _surfaceItemId = 0;
    public int surfaceItemId
    {
        get { return this._surfaceItemId; }
        set { this._surfaceItemId = value; }
    }

    private int _invoiceNo = 0;
    public int invoiceNo
    {
        get { return this._invoiceNo; }
        set { this._invoiceNo = value; }
    }

    private int _receiptNo = 0;
    public int receiptNo
    {
        get { return this._receiptNo; }
        set { this._receiptNo = value; }
    }
    /// <summary>
    /// The date starts at DateTime.MinValue until assigned, so an unassigned date reads as year 1
    /// rather than null.
    /// </summary>
    private DateTime _dateOfService = DateTime.MinValue;
    public DateTime dateOfService
    {
        get { return this._dateOfService; }
        set { this._dateOfService = value; }
    }

    /// <summary>
    /// The 0.00M literal carries a scale of two, so an untouched amount prints as 0.00 rather than
    /// 0.
    /// </summary>
    private decimal _Received = 0.00M;
    public decimal Received
    {
        get { return this._Received; }
        set { this._Received = value; }
    }

    private decimal _Invoiced = 0.00M;
    public decimal Invoiced
    {
        get { return this._Invoiced; }
        set { this._Invoiced = value; }
    }

    private decimal _Quoted = 0.00M;
    public decimal Quoted
    {
        get { return this._Quoted; }
        set { this._Quoted = value; }
    }

    private decimal _allocated = 0.00M;
    public decimal allocated
    {
        get { return this._allocated; }
        set { this._allocated = value; }
    }

    private decimal _Due = 0.00M;
    public decimal Due
    {
        get { return this._Due; }
        set { this._Due = value; }
    }

    private decimal _RunningBalance = 0.00M;
    public decimal RunningBalance
    {
        get { return this._RunningBalance; }
        set { this._RunningBalance = value; }
    }
    /// <summary>
    /// Strings start empty rather than null, though the setters accept null.
    /// </summary>
    private string _name = string.Empty;
    public string name
    {
        get { return this._name; }
        set { this._name = value; }
    }
    private string _surname = string.Empty;
    public string surname
    {
        get { return this._surname; }
        set { this._surname = value; }
    }

    private string _itemType = string.Empty;
    public string itemType
    {
        get { return this._itemType; }
        set { this._itemType = value; }
    }

    private string _reference = string.Empty;
    public string reference
    {
        get { return this._reference; }
        set { this._reference = value; }
    }

    private string _Number = string.Empty;
    public string Number
    {
        get { return this._Number; }
        set { this._Number = value; }
    }

    private string _Display = string.Empty;
    public string Display
    {
        get { return this._Display; }
        set { this._Display = value; }
    }



}
