/*
 * Describes one saleable item as serializable get/set properties over private fields, with no
 * validation and no price calculation.
 */
using System;

[Serializable()]

public class oSalesItem
{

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

    int _itemType = 0;
    public int itemType
    {
        get { return _itemType; }
        set { _itemType = value; }
    }

    bool _isActive = false;
    public bool isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }

    /// <summary>
    /// isActive and isDeleted are independent and both default to false.
    /// </summary>
    bool _isDeleted = false;
    public bool isDeleted
    {
        get { return _isDeleted; }
        set { _isDeleted = value; }
    }

    /// <summary>
    /// SellPriceExcl and SellPriceIncl are both stored. Neither is derived from the other, so
    /// setting one leaves the other unchanged.
    /// </summary>
    decimal _SellPriceExcl = 0.0M;
    public decimal SellPriceExcl
    {
        get { return _SellPriceExcl; }
        set { _SellPriceExcl = value; }
    }

    decimal _SellPriceIncl = 0.0M;
    public decimal SellPriceIncl
    {
        get { return _SellPriceIncl; }
        set { _SellPriceIncl = value; }
    }

    /// <summary>
    /// Only an exclusive buy price is held; there is no inclusive counterpart, and the class never
    /// compares it with the sell prices.
    /// </summary>
    decimal _BuyPriceExcl = 0.0M;
    public decimal BuyPriceExcl
    {
        get { return _BuyPriceExcl; }
        set { _BuyPriceExcl = value; }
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
