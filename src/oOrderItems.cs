/*
 * Holds one order line as serializable properties: order and product ids, an integer quantity, and
 * decimal price and weight figures, with no member computing another.
 */
using System;

[Serializable()]
public class oOrderItems
{
	/// <summary>
	/// The constructor zeroes the three auto-properties, which have no initializers, while the
	/// other fields start at zero through their own initializers.
	/// </summary>
	public oOrderItems()
	{
        unitWeight = 0;
        totalWeight = 0;
        totalPrice = 0;
	}

    private int _recId = 0;
    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    private int _orderId = 0;
    public int orderId
    {
        get { return _orderId; }
        set { _orderId = value; }
    }

    private int _productId = 0;
    public int productId
    {
        get { return _productId; }
        set { _productId = value; }
    }

    private int _qty = 0;
    public int qty
    {
        get { return _qty; }
        set { _qty = value; }
    }

    private decimal _unitPrice = 0;
    public decimal unitPrice
    {
        get { return _unitPrice; }
        set { _unitPrice = value; }
    }

    public decimal unitWeight { get; set; }
    public decimal totalPrice { get; set; }
    public decimal totalWeight { get; set; }
}
