/*
 * Describes one purchasable item as serializable get/set properties over private fields, with
 * defaults of empty text, 0 and false and no logic beyond storage.
 */
using System;

[Serializable()]
public class oPurchasesItem
{

    /// <summary>
    /// notes and comments are two separate strings; writing one leaves the other unchanged.
    /// </summary>
    string _notes = string.Empty;
    public string notes
    {
        get { return _notes; }
        set { _notes = value; }
    }

    int _recId = 0;
    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    /// <summary>
    /// itemType is a bare int that is not checked against any list of types.
    /// </summary>
    int _itemType = 0;
    public int itemType
    {
        get { return _itemType; }
        set { _itemType = value; }
    }

    /// <summary>
    /// isActive and isDeleted are independent and both start false, so a new item is neither active
    /// nor deleted until set.
    /// </summary>
    bool _isActive = false;
    public bool isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }

    bool _isDeleted = false;
    public bool isDeleted
    {
        get { return _isDeleted; }
        set { _isDeleted = value; }
    }

    /// <summary>
    /// PurchasePriceExcl and PurchasePriceIncl are both stored and neither is derived from the
    /// other, so updating one leaves the other stale.
    /// </summary>
    decimal _PurchasePriceExcl = 0.0M;
    public decimal PurchasePriceExcl
    {
        get { return _PurchasePriceExcl; }
        set { _PurchasePriceExcl = value; }
    }

    decimal _PurchasePriceIncl = 0.0M;
    public decimal PurchasePriceIncl
    {
        get { return _PurchasePriceIncl; }
        set { _PurchasePriceIncl = value; }
    }

    string _code = string.Empty;
    public string code
    {
        get { return _code; }
        set { _code = value; }
    }

    string _description = string.Empty;
    public string description
    {
        get { return _description; }
        set { _description = value; }
    }

    string _unitMeasure = string.Empty;
    public string unitMeasure
    {
        get { return _unitMeasure; }
        set { _unitMeasure = value; }
    }

    string _comments = string.Empty;
    public string comments
    {
        get { return _comments; }
        set { _comments = value; }
    }
}
