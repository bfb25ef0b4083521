/*
 * Plain data holder for one line of item data, shaped much like the quote line type but with
 * sales-prefixed names and two reference strings. Every property is a get/set pair over a private
 * field with a 0, false, Decimal.Zero or empty-string default, and none reads or updates another.
 * [Serializable] makes the private field names part of the serialized form.
 */
using System;

/// <summary>
/// Deserialization through the runtime serializer writes fields directly and skips setters, so
/// validation placed in a setter would not apply to restored instances.
/// </summary>
[Serializable()]
public class oSalesItemsFinal
{
    private int _itemID = 0;

    public int itemID
    {
        get { return _itemID; }
        set { _itemID = value; }
    }


    /// <summary>
    /// surfaceId and ParentSurfaceItemId default to 0 and are not checked against any existing
    /// record.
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
    /// The sequence number defaults to 0, so lines never given one tie at 0.
    /// </summary>
    private int _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalSequenceNumber = 0;

    public int SalesItemsFinal_SalesItemsFinal_SalesItemsFinalSequenceNumber
    {
        get { return _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalSequenceNumber; }
        set { _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalSequenceNumber = value; }
    }


    /// <summary>
    /// Required and available quantities are independent ints. Either may exceed the other or go
    /// negative, since the setters accept any int.
    /// </summary>
    private int _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalQuantityRequired = 0;

    public int SalesItemsFinal_SalesItemsFinal_SalesItemsFinalQuantityRequired
    {
        get { return _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalQuantityRequired; }
        set { _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalQuantityRequired = value; }
    }


    private int _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalQuantityAvailable = 0;

    public int SalesItemsFinal_SalesItemsFinal_SalesItemsFinalQuantityAvailable
    {
        get { return _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalQuantityAvailable; }
        set { _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalQuantityAvailable = value; }
    }


    /// <summary>
    /// recId is separate from itemID, and the class keeps no link between them.
    /// </summary>
    private int _recId = 0;

    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }


    /// <summary>
    /// InvoiceQty is not bounded by the quantities above, and any int is accepted.
    /// </summary>
    private int _SalesItemsFinal_SalesItemsFinal_InvoiceQty = 0;

    public int SalesItemsFinal_SalesItemsFinal_InvoiceQty
    {
        get { return _SalesItemsFinal_SalesItemsFinal_InvoiceQty; }
        set { _SalesItemsFinal_SalesItemsFinal_InvoiceQty = value; }
    }


    /// <summary>
    /// Starts false, so a new instance is inactive until set.
    /// </summary>
    private Boolean _isActive = false;

    public Boolean isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }


    /// <summary>
    /// Weight and prices are decimal, which stores values such as 19.99 exactly in base ten.
    /// </summary>
    private Decimal _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalWeightKG = Decimal.Zero;

    public Decimal SalesItemsFinal_SalesItemsFinal_SalesItemsFinalWeightKG
    {
        get { return _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalWeightKG; }
        set { _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalWeightKG = value; }
    }


    private Decimal _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalUnitPriceZAR = Decimal.Zero;

    public Decimal SalesItemsFinal_SalesItemsFinal_SalesItemsFinalUnitPriceZAR
    {
        get { return _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalUnitPriceZAR; }
        set { _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalUnitPriceZAR = value; }
    }


    /// <summary>
    /// Total price is stored as assigned and never recomputed. With a quantity of 3 and a unit
    /// price of 10.50, this stays Decimal.Zero until a caller sets 31.50 or another value.
    /// </summary>
    private Decimal _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalTotalPriceZAR = Decimal.Zero;

    public Decimal SalesItemsFinal_SalesItemsFinal_SalesItemsFinalTotalPriceZAR
    {
        get { return _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalTotalPriceZAR; }
        set { _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalTotalPriceZAR = value; }
    }


    /// <summary>
    /// This reference and SalesItemsFinal_SalesItemsFinal_QuoteReference further down are two
    /// separate fields. Writing one leaves the other as it was, so code reading a reference must
    /// pick the property the writer used.
    /// </summary>
    private String _QuoteItemsFinal_SalesItemsFinal_QuoteReference = String.Empty;

    public String QuoteItemsFinal_SalesItemsFinal_QuoteReference
    {
        get { return _QuoteItemsFinal_SalesItemsFinal_QuoteReference; }
        set { _QuoteItemsFinal_SalesItemsFinal_QuoteReference = value; }
    }


    /// <summary>
    /// Part and master part numbers are free strings, with no format check or relation enforced.
    /// </summary>
    private String _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalPartNumber = String.Empty;

    public String SalesItemsFinal_SalesItemsFinal_SalesItemsFinalPartNumber
    {
        get { return _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalPartNumber; }
        set { _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalPartNumber = value; }
    }


    private String _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalMasterPartNumber = String.Empty;

    public String SalesItemsFinal_SalesItemsFinal_SalesItemsFinalMasterPartNumber
    {
        get { return _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalMasterPartNumber; }
        set { _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalMasterPartNumber = value; }
    }


    /// <summary>
    /// Text fields start as empty strings, but a setter can store null, so readers should handle
    /// both.
    /// </summary>
    private String _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalDescription = String.Empty;

    public String SalesItemsFinal_SalesItemsFinal_SalesItemsFinalDescription
    {
        get { return _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalDescription; }
        set { _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalDescription = value; }
    }


    private String _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalBrand = String.Empty;

    public String SalesItemsFinal_SalesItemsFinal_SalesItemsFinalBrand
    {
        get { return _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalBrand; }
        set { _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalBrand = value; }
    }


    /// <summary>
    /// Condition is free text, not an enumeration, and any string is accepted.
    /// </summary>
    private String _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalCondition = String.Empty;

    public String SalesItemsFinal_SalesItemsFinal_SalesItemsFinalCondition
    {
        get { return _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalCondition; }
        set { _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalCondition = value; }
    }

    /// <summary>
    /// The dimensional description is stored apart from the main and additional descriptions, and
    /// none is built from the others.
    /// </summary>
    private String _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalDimensionalDescription = String.Empty;

    public String SalesItemsFinal_SalesItemsFinal_SalesItemsFinalDimensionalDescription
    {
        get { return _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalDimensionalDescription; }
        set { _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalDimensionalDescription = value; }
    }


    /// <summary>
    /// Defaults to an empty string independently of the quote-prefixed reference above, so a new
    /// instance has both empty.
    /// </summary>
    private String _SalesItemsFinal_SalesItemsFinal_QuoteReference = String.Empty;

    public String SalesItemsFinal_SalesItemsFinal_QuoteReference
    {
        get { return _SalesItemsFinal_SalesItemsFinal_QuoteReference; }
        set { _SalesItemsFinal_SalesItemsFinal_QuoteReference = value; }
    }


    /// <summary>
    /// Lead time is kept as text, so comparing or adding lead times requires parsing first.
    /// </summary>
    private String _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalLeadTime = String.Empty;

    public String SalesItemsFinal_SalesItemsFinal_SalesItemsFinalLeadTime
    {
        get { return _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalLeadTime; }
        set { _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalLeadTime = value; }
    }

    /// <summary>
    /// Nothing here enforces uniqueness, so two instances may carry the same value.
    /// </summary>
    private String _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalUniqueNumber = String.Empty;

    public String SalesItemsFinal_SalesItemsFinal_SalesItemsFinalUniqueNumber
    {
        get { return _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalUniqueNumber; }
        set { _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalUniqueNumber = value; }
    }


    /// <summary>
    /// Category, subcategory and minor code are independent strings, and no hierarchy between them
    /// is checked.
    /// </summary>
    private String _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalCategory = String.Empty;

    public String SalesItemsFinal_SalesItemsFinal_SalesItemsFinalCategory
    {
        get { return _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalCategory; }
        set { _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalCategory = value; }
    }


    private String _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalSubCategory = String.Empty;

    public String SalesItemsFinal_SalesItemsFinal_SalesItemsFinalSubCategory
    {
        get { return _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalSubCategory; }
        set { _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalSubCategory = value; }
    }


    private String _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalMinorCode = String.Empty;

    public String SalesItemsFinal_SalesItemsFinal_SalesItemsFinalMinorCode
    {
        get { return _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalMinorCode; }
        set { _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalMinorCode = value; }
    }


    /// <summary>
    /// The additional description is separate from the main description, so changing one does not
    /// affect the other.
    /// </summary>
    private String _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalAdditionalDescription = String.Empty;

    public String SalesItemsFinal_SalesItemsFinal_SalesItemsFinalAdditionalDescription
    {
        get { return _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalAdditionalDescription; }
        set { _SalesItemsFinal_SalesItemsFinal_SalesItemsFinalAdditionalDescription = value; }
    }
}
