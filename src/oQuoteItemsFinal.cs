/*
 * Plain data holder for one line of item data: ids, quantities, weight, prices, descriptive text
 * and location strings. Each property is a get/set pair over a private field, defaulting to 0,
 * false, Decimal.Zero or an empty string, and no property reads or changes another. Because the
 * class is [Serializable], the private field names form part of the serialized shape.
 */
using System;

/// <summary>
/// Runtime serialization copies these fields directly, so setters are bypassed when an instance is
/// read back, and any check added to a setter will not run then.
/// </summary>
[Serializable()]
public class oQuoteItemsFinal
{
    private int _itemID = 0;

    public int itemID
    {
        get { return _itemID; }
        set { _itemID = value; }
    }


    /// <summary>
    /// surfaceId and ParentSurfaceItemId are plain ints, 0 by default, and no check ties a parent
    /// id to an existing item.
    /// </summary>
    private int _surfaceId = 0;

    public int surfaceId
    {
        get { return _surfaceId; }
        set { _surfaceId = value; }
    }


    private int _ParentSurfaceItemId = 0;

    public int ParentSurfaceItemId
    {
        get { return _ParentSurfaceItemId; }
        set { _ParentSurfaceItemId = value; }
    }


    /// <summary>
    /// The sequence number defaults to 0, so lines never assigned one all share the same value and
    /// their order among themselves is left to the caller.
    /// </summary>
    private int _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalSequenceNumber = 0;

    public int QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalSequenceNumber
    {
        get { return _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalSequenceNumber; }
        set { _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalSequenceNumber = value; }
    }


    /// <summary>
    /// Quantities are int, so fractional quantities cannot be held. Required and available are
    /// independent and may differ in either direction, or be negative, since the setters do not
    /// check.
    /// </summary>
    private int _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalQuantityRequired = 0;

    public int QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalQuantityRequired
    {
        get { return _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalQuantityRequired; }
        set { _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalQuantityRequired = value; }
    }


    private int _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalQuantityAvailable = 0;

    public int QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalQuantityAvailable
    {
        get { return _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalQuantityAvailable; }
        set { _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalQuantityAvailable = value; }
    }


    /// <summary>
    /// recId is stored apart from itemID, and the class keeps no relation between them.
    /// </summary>
    private int _recId = 0;

    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }


    /// <summary>
    /// InvoicedQty and QuoteItemsLink are plain ints, and nothing here limits the invoiced quantity
    /// to the required or available quantity.
    /// </summary>
    private int _QuoteItemsFinal_QuoteItemsFinal_InvoicedQty = 0;

    public int QuoteItemsFinal_QuoteItemsFinal_InvoicedQty
    {
        get { return _QuoteItemsFinal_QuoteItemsFinal_InvoicedQty; }
        set { _QuoteItemsFinal_QuoteItemsFinal_InvoicedQty = value; }
    }


    private int _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsLink = 0;

    public int QuoteItemsFinal_QuoteItemsFinal_QuoteItemsLink
    {
        get { return _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsLink; }
        set { _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsLink = value; }
    }


    /// <summary>
    /// Starts false, so a freshly built instance is inactive until a caller sets it.
    /// </summary>
    private Boolean _isActive = false;

    public Boolean isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }


    /// <summary>
    /// Weight and prices use decimal, which holds base-ten fractions such as 0.10 exactly, unlike
    /// double.
    /// </summary>
    private Decimal _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalWeightKG = Decimal.Zero;

    public Decimal QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalWeightKG
    {
        get { return _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalWeightKG; }
        set { _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalWeightKG = value; }
    }


    private Decimal _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalUnitPriceZAR = Decimal.Zero;

    public Decimal QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalUnitPriceZAR
    {
        get { return _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalUnitPriceZAR; }
        set { _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalUnitPriceZAR = value; }
    }


    /// <summary>
    /// Total price is stored as given, not computed. Setting quantity or unit price leaves it
    /// unchanged, so a caller that wants 4 × 25.00 = 100.00 here must assign 100.00 itself.
    /// </summary>
    private Decimal _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalTotalPriceZAR = Decimal.Zero;

    public Decimal QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalTotalPriceZAR
    {
        get { return _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalTotalPriceZAR; }
        set { _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalTotalPriceZAR = value; }
    }


    /// <summary>
    /// Part and master part numbers are free strings, and the class does not compare them or
    /// require either to be non-empty.
    /// </summary>
    private String _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalPartNumber = String.Empty;

    public String QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalPartNumber
    {
        get { return _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalPartNumber; }
        set { _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalPartNumber = value; }
    }


    private String _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalMasterPartNumber = String.Empty;

    public String QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalMasterPartNumber
    {
        get { return _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalMasterPartNumber; }
        set { _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalMasterPartNumber = value; }
    }


    /// <summary>
    /// Description fields start empty but accept null through the setter, so readers should not
    /// assume a non-null value.
    /// </summary>
    private String _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalDescription = String.Empty;

    public String QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalDescription
    {
        get { return _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalDescription; }
        set { _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalDescription = value; }
    }


    private String _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalBrand = String.Empty;

    public String QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalBrand
    {
        get { return _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalBrand; }
        set { _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalBrand = value; }
    }


    private String _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalCondition = String.Empty;

    public String QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalCondition
    {
        get { return _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalCondition; }
        set { _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalCondition = value; }
    }


    /// <summary>
    /// Lead time is text rather than a number or date, so any arithmetic on it needs the caller to
    /// parse it.
    /// </summary>
    private String _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalLeadTime = String.Empty;

    public String QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalLeadTime
    {
        get { return _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalLeadTime; }
        set { _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalLeadTime = value; }
    }


    /// <summary>
    /// Uniqueness is not enforced here, so two instances can hold the same string.
    /// </summary>
    private String _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalUniqueNumber = String.Empty;

    public String QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalUniqueNumber
    {
        get { return _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalUniqueNumber; }
        set { _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalUniqueNumber = value; }
    }


    /// <summary>
    /// Category, subcategory and minor code are three separate strings with no hierarchy check
    /// between them.
    /// </summary>
    private String _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalCategory = String.Empty;

    public String QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalCategory
    {
        get { return _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalCategory; }
        set { _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalCategory = value; }
    }


    private String _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalSubCategory = String.Empty;

    public String QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalSubCategory
    {
        get { return _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalSubCategory; }
        set { _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalSubCategory = value; }
    }


    private String _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalMinorCode = String.Empty;

    public String QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalMinorCode
    {
        get { return _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalMinorCode; }
        set { _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalMinorCode = value; }
    }


    private String _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalAdditionalDescription = String.Empty;

    public String QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalAdditionalDescription
    {
        get { return _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalAdditionalDescription; }
        set { _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalAdditionalDescription = value; }
    }


    private String _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalDimensionalDescription = String.Empty;

    public String QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalDimensionalDescription
    {
        get { return _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalDimensionalDescription; }
        set { _QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalDimensionalDescription = value; }
    }


    /// <summary>
    /// Location and WarehouseLocation are two distinct strings, and setting one does not fill the
    /// other.
    /// </summary>
    private String _Location = String.Empty;

    public String Location
    {
        get { return _Location; }
        set { _Location = value; }
    }


    /// <summary>
    /// Both cost prices default to Decimal.Zero and are independent. No conversion in this class
    /// links CostPriceFOREX to CostPriceZAR, nor is either compared with the unit price above.
    /// </summary>
    private Decimal _CostPriceFOREX = Decimal.Zero;

    public Decimal CostPriceFOREX
    {
        get { return _CostPriceFOREX; }
        set { _CostPriceFOREX = value; }
    }


    private Decimal _CostPriceZAR = Decimal.Zero;

    public Decimal CostPriceZAR
    {
        get { return _CostPriceZAR; }
        set { _CostPriceZAR = value; }
    }


    private String _WarehouseLocation = String.Empty;

    public String WarehouseLocation
    {
        get { return _WarehouseLocation; }
        set { _WarehouseLocation = value; }
    }
}
