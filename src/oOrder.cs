/*
 * Holds one order's header as serializable properties: ids, dates, a sent flag, money totals, a
 * reference, and shipping and payment choices, each kept as a number plus a display string. Most
 * members use backing fields with initializers, while the last three are auto-properties set to
 * zero in the constructor. No member computes another, so totals hold only what callers store.
 */
using System;

[Serializable()]
public class oOrder
{
	/// <summary>
	/// The constructor gives weightTotal, deliveryFee and finalTotal their starting zero, since
	/// these auto-properties have no initializers of their own.
	/// </summary>
	public oOrder()
	{
        weightTotal = 0;
        deliveryFee = 0;
        finalTotal = 0;
	}

    private int _recId = 0;
    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    private int _userId = 0;
    public int userId
    {
        get { return _userId; }
        set { _userId = value; }
    }

    private DateTime _deliveryDate = DateTime.MinValue;
    public DateTime deliveryDate
    {
        get { return _deliveryDate; }
        set { _deliveryDate = value; }
    }

    private DateTime _collectionDate = DateTime.MinValue;
    public DateTime collectionDate
    {
        get { return _collectionDate; }
        set { _collectionDate = value; }
    }

    private DateTime _dateSent = DateTime.MinValue;
    public DateTime dateSent
    {
        get { return _dateSent; }
        set { _dateSent = value; }
    }

    /// <summary>
    /// orderSent starts false and dateSent at DateTime.MinValue; each changes only through its own
    /// setter.
    /// </summary>
    private bool _orderSent = false;
    public bool orderSent
    {
        get { return _orderSent; }
        set { _orderSent = value; }
    }

    private decimal _orderTotal = 0;
    public decimal orderTotal
    {
        get { return _orderTotal; }
        set { _orderTotal = value; }
    }

    private String _orderRef = String.Empty;
    public String orderRef
    {
        get { return _orderRef; }
        set { _orderRef = value; }
    }

    /// <summary>
    /// shippingOption and paymentOption hold integer codes defaulting to zero, while the Display
    /// strings beside them carry text the caller sets separately.
    /// </summary>
    private int _shippingOption = 0;
    public int shippingOption
    {
        get { return _shippingOption; }
        set { _shippingOption = value; }
    }

    private string _deliveryAddress = String.Empty;

    public string deliveryAddress
    {
        get { return _deliveryAddress; }
        set { _deliveryAddress = value; }
    }

    private int _paymentOption = 0;

    public int paymentOption
    {
        get { return _paymentOption; }
        set { _paymentOption = value; }
    }

    private string _paymentOptionDisplay = String.Empty;

    public string paymentOptionDisplay
    {
        get { return _paymentOptionDisplay; }
        set { _paymentOptionDisplay = value; }
    }

    private string _shippingOptionDisplay = String.Empty;

    public string shippingOptionDisplay
    {
        get { return _shippingOptionDisplay; }
        set { _shippingOptionDisplay = value; }
    }

    public decimal weightTotal { get; set; }
    public decimal deliveryFee { get; set; }
    public decimal finalTotal { get; set; }
}
