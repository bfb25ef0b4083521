/*
 * Holds one surface-field row as plain integer, string and flag properties with no behaviour. Only
 * the properties are public, so utils.ConvertDataTableToList fills an instance by matching column
 * names to property names, ignoring case; the private field names play no part in that mapping. A
 * NULL or absent column leaves the property at the initial value of its field.
 */
using System;

/// <summary>
/// One field of a surface (pal_SurfaceField): tabs, groups and controls alike, told apart by
/// surfaceFieldTypeId; parentId is the containing tab or group.
/// </summary>
[Serializable]
public class oSurfaceField
{
    /// <summary>
    /// Field types looked up by their pal_SurfaceFieldType id: a related surface is embedded as a
    /// grid, page notes are a note field.
    /// </summary>
    public enum enumSurfaceFieldType { relatedSurface = 11, pageNotes = 21 };

    /// <summary>
    /// These defaults are what a DBNull column leaves behind: 0 here, and empty strings and false
    /// below. An int column is set directly; a smallint or tinyint value goes through
    /// Convert.ChangeType, so a tinyint 3 becomes int 3.
    /// </summary>
    private int _recId = 0;
    private int _surfaceId = 0;
    private int _parentId = 0;
    private int _surfaceFieldTypeId = 0;
    private int _surfaceDateTypeId = 0;
    private int _lookupCategory = 0;
    private int _length = 0;
    private int _surfaceFieldSize = 0;
    private int _labelSize = 0;
    private int _groupedDisplayCount = 0;
    private int _validationType = 0;
    private int _actionType = 0;
    private int _action = 0;
    private int _actionSource = 0;
    private int _sequence = 0;
    private int _gridSequence = 0;
    /// <summary>
    /// ConvertValue turns a non-string column into text, and a DateTime column into the yyyy/MM/dd
    /// HH:mm:ss form of utils.fixDate.
    /// </summary>
    private string _surfaceFieldName = string.Empty;
    private string _surfaceFieldDisplay = string.Empty;
    private string _controlText = string.Empty;
    private string _placeholder = string.Empty;
    private string _controlledValue = string.Empty;
    private string _relationalSurface = string.Empty;
    private string _relationalObject = string.Empty;
    private string _relationalFields = string.Empty;
    private string _relationalValues = string.Empty;
    private string _relationalWhere = string.Empty;
    private string _relationalOrderBy = string.Empty;
    private string _actionValue = string.Empty;
    /// <summary>
    /// A bit column arrives as bool and is set directly. A text column becomes true only for "1" or
    /// "true" in any case, so "yes" or "Y" read as false.
    /// </summary>
    private bool _isActive = false;
    private bool _isHidden = false;
    private bool _isLabelHidden = false;
    private bool _isGrid = false;
    private bool _isReadOnly = false;
    private bool _isCurrency = false;
    private bool _isCustomSource = false;
    private bool _isAutoPostback = false;
    private bool _isControlled = false;
    private bool _isComparable = false;
    private bool _isSearchable = false;
    private bool _isOnNewLine = false;
    private bool _isGroupSized = false;
    private bool _isVerticalHeader = false;
    private bool _required = false;
    private bool _alternateView = false;
    private bool _enableBulkUpdate = false;
    private bool _hasFullBorder = false;
    private bool _hasBottomBorder = false;
    private bool _isFilter = false;
    /// <summary>
    /// BinaryFormatter serializes these private fields by name, so renaming a field changes the
    /// serialized form; the row mapping uses property names and is unaffected.
    /// </summary>
    private bool _isGrouped = false;

    /// <summary>
    /// BuildFieldCodeList gives this property the code {oSurfaceField.recId}, and every other
    /// property a code of the same form. Booleans render as True or False, and formatValues changes
    /// nothing here because no property is a date or decimal.
    /// </summary>
    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }
    public int surfaceId
    {
        get { return _surfaceId; }
        set { _surfaceId = value; }
    }
    public int parentId
    {
        get { return _parentId; }
        set { _parentId = value; }
    }
    /// <summary>
    /// Compared with enumSurfaceFieldType through a cast. For example, surfaceFieldTypeId ==
    /// (int)enumSurfaceFieldType.pageNotes holds when the value is 21.
    /// </summary>
    public int surfaceFieldTypeId
    {
        get { return _surfaceFieldTypeId; }
        set { _surfaceFieldTypeId = value; }
    }
    public int surfaceDateTypeId
    {
        get { return _surfaceDateTypeId; }
        set { _surfaceDateTypeId = value; }
    }
    public int lookupCategory
    {
        get { return _lookupCategory; }
        set { _lookupCategory = value; }
    }
    public int length
    {
        get { return _length; }
        set { _length = value; }
    }
    public int surfaceFieldSize
    {
        get { return _surfaceFieldSize; }
        set { _surfaceFieldSize = value; }
    }
    public int labelSize
    {
        get { return _labelSize; }
        set { _labelSize = value; }
    }
    public int groupedDisplayCount
    {
        get { return _groupedDisplayCount; }
        set { _groupedDisplayCount = value; }
    }
    public int validationType
    {
        get { return _validationType; }
        set { _validationType = value; }
    }
    public int actionType
    {
        get { return _actionType; }
        set { _actionType = value; }
    }
    public int action
    {
        get { return _action; }
        set { _action = value; }
    }
    public int actionSource
    {
        get { return _actionSource; }
        set { _actionSource = value; }
    }
    /// <summary>
    /// Both sequence values are only stored here, and both read 0 until set.
    /// </summary>
    public int sequence
    {
        get { return _sequence; }
        set { _sequence = value; }
    }
    public int gridSequence
    {
        get { return _gridSequence; }
        set { _gridSequence = value; }
    }
    public string surfaceFieldName
    {
        get { return _surfaceFieldName; }
        set { _surfaceFieldName = value; }
    }
    public string surfaceFieldDisplay
    {
        get { return _surfaceFieldDisplay; }
        set { _surfaceFieldDisplay = value; }
    }
    public string controlText
    {
        get { return _controlText; }
        set { _controlText = value; }
    }
    public string placeholder
    {
        get { return _placeholder; }
        set { _placeholder = value; }
    }
    public string controlledValue
    {
        get { return _controlledValue; }
        set { _controlledValue = value; }
    }
    public string relationalSurface
    {
        get { return _relationalSurface; }
        set { _relationalSurface = value; }
    }
    public string relationalObject
    {
        get { return _relationalObject; }
        set { _relationalObject = value; }
    }
    public string relationalFields
    {
        get { return _relationalFields; }
        set { _relationalFields = value; }
    }
    /// <summary>
    /// Like every string property, a NULL column leaves this empty, which cannot be told apart from
    /// a column holding an empty string.
    /// </summary>
    public string relationalValues
    {
        get { return _relationalValues; }
        set { _relationalValues = value; }
    }
    public string relationalWhere
    {
        get { return _relationalWhere; }
        set { _relationalWhere = value; }
    }
    public string relationalOrderBy
    {
        get { return _relationalOrderBy; }
        set { _relationalOrderBy = value; }
    }
    public string actionValue
    {
        get { return _actionValue; }
        set { _actionValue = value; }
    }
    /// <summary>
    /// Defaults to false, so a row whose isActive column is NULL or absent maps as inactive.
    /// </summary>
    public bool isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }
    public bool isHidden
    {
        get { return _isHidden; }
        set { _isHidden = value; }
    }
    public bool isLabelHidden
    {
        get { return _isLabelHidden; }
        set { _isLabelHidden = value; }
    }
    public bool isGrid
    {
        get { return _isGrid; }
        set { _isGrid = value; }
    }
    public bool isReadOnly
    {
        get { return _isReadOnly; }
        set { _isReadOnly = value; }
    }
    public bool isCurrency
    {
        get { return _isCurrency; }
        set { _isCurrency = value; }
    }
    public bool isCustomSource
    {
        get { return _isCustomSource; }
        set { _isCustomSource = value; }
    }
    public bool isAutoPostback
    {
        get { return _isAutoPostback; }
        set { _isAutoPostback = value; }
    }
    public bool isControlled
    {
        get { return _isControlled; }
        set { _isControlled = value; }
    }
    public bool isComparable
    {
        get { return _isComparable; }
        set { _isComparable = value; }
    }
    public bool isSearchable
    {
        get { return _isSearchable; }
        set { _isSearchable = value; }
    }
    public bool isOnNewLine
    {
        get { return _isOnNewLine; }
        set { _isOnNewLine = value; }
    }
    public bool isGroupSized
    {
        get { return _isGroupSized; }
        set { _isGroupSized = value; }
    }
    public bool isVerticalHeader
    {
        get { return _isVerticalHeader; }
        set { _isVerticalHeader = value; }
    }
    /// <summary>
    /// A column named Required or REQUIRED still matches this property because the lookup ignores
    /// case.
    /// </summary>
    public bool required
    {
        get { return _required; }
        set { _required = value; }
    }
    public bool alternateView
    {
        get { return _alternateView; }
        set { _alternateView = value; }
    }
    public bool enableBulkUpdate
    {
        get { return _enableBulkUpdate; }
        set { _enableBulkUpdate = value; }
    }
    public bool hasFullBorder
    {
        get { return _hasFullBorder; }
        set { _hasFullBorder = value; }
    }
    public bool hasBottomBorder
    {
        get { return _hasBottomBorder; }
        set { _hasBottomBorder = value; }
    }
    public bool isFilter
    {
        get { return _isFilter; }
        set { _isFilter = value; }
    }
    /// <summary>
    /// Property names must stay unique when case is ignored, because GetProperty with IgnoreCase
    /// throws AmbiguousMatchException when two properties match one column.
    /// </summary>
    public bool isGrouped
    {
        get { return _isGrouped; }
        set { _isGrouped = value; }
    }
}
