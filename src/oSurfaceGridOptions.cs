/*
 * Collects a grid's settings in one mutable, serializable object: integer counts and access types,
 * a long run of bool switches and a few strings, each behind a pass-through property. The
 * properties neither check ranges nor tie related settings together, so any combination can be
 * stored, and whatever reads these values must interpret it. Every setting starts at 0, false or
 * string.Empty, so a fresh instance has every switch off and every text empty.
 */
using System;

[Serializable]
public class oSurfaceGridOptions
{
    private int _recId = 0;
    private int _surfaceId = 0;
    /// <summary>
    /// pagingCount and fixedColumns accept any int, including zero and negatives, and nothing here
    /// says how a reader treats those values.
    /// </summary>
    private int _pagingCount = 0;
    /// <summary>
    /// surfaceGridEditTypeId is a plain int; nothing here checks it against the recId of any
    /// oSurfaceGridEditType.
    /// </summary>
    private int _surfaceGridEditTypeId = 0;
    /// <summary>
    /// Each access-type int matches by name an allow flag below (add, edit, view, remove, clone)
    /// but is stored separately, so turning a flag off leaves its access type as it was, and a
    /// reader sees both values.
    /// </summary>
    private int _addAccessType = 0;
    private int _editAccessType = 0;
    private int _viewAccessType = 0;
    private int _removeAccessType = 0;
    private int _cloneAccessType = 0;
    private int _fixedColumns = 0;
    private bool _allowAdd = false;
    private bool _allowEdit = false;
    private bool _allowRemove = false;
    private bool _allowView = false;
    private bool _allowSort = false;
    private bool _allowFilter = false;
    private bool _allowImport = false;
    private bool _blankInitialLoad = false;
    private bool _allowBulkUpdate = false;
    private bool _allowScroll = false;
    /// <summary>
    /// Each of these bools is independent: setting one, such as isTabbed or freezeHeader, never
    /// changes another.
    /// </summary>
    private bool _useFooTable = false;
    private bool _noBorders = false;
    private bool _freezeHeader = false;
    private bool _iconsAsText = false;
    private bool _isTabbed = false;
    private bool _allowExport = false;
    private bool _allowColVis = false;
    private bool _allowClone = false;
    private bool _showWizardStatus = false;
    /// <summary>
    /// showAggregate and aggregateTitle are separate, so the title can hold text while the flag is
    /// false, and the flag can be true while the title is empty.
    /// </summary>
    private bool _showAggregate = false;
    /// <summary>
    /// viewIcon and editIcon start as string.Empty, and their setters also accept null.
    /// </summary>
    private string _viewIcon = string.Empty;
    /// <summary>
    /// defaultSort is stored as free text, neither parsed nor checked, and starts empty.
    /// </summary>
    private string _defaultSort = string.Empty;
    private string _editIcon = string.Empty;
    private string _aggregateTitle = string.Empty;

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
    public int pagingCount
    {
        get { return _pagingCount; }
        set { _pagingCount = value; }
    }
    public int surfaceGridEditTypeId
    {
        get { return _surfaceGridEditTypeId; }
        set { _surfaceGridEditTypeId = value; }
    }
    public int addAccessType
    {
        get { return _addAccessType; }
        set { _addAccessType = value; }
    }
    public int editAccessType
    {
        get { return _editAccessType; }
        set { _editAccessType = value; }
    }
    public int viewAccessType
    {
        get { return _viewAccessType; }
        set { _viewAccessType = value; }
    }
    public int removeAccessType
    {
        get { return _removeAccessType; }
        set { _removeAccessType = value; }
    }
    public int cloneAccessType
    {
        get { return _cloneAccessType; }
        set { _cloneAccessType = value; }
    }
    public int fixedColumns
    {
        get { return _fixedColumns; }
        set { _fixedColumns = value; }
    }
    public bool allowAdd
    {
        get { return _allowAdd; }
        set { _allowAdd = value; }
    }
    public bool allowEdit
    {
        get { return _allowEdit; }
        set { _allowEdit = value; }
    }
    public bool allowRemove
    {
        get { return _allowRemove; }
        set { _allowRemove = value; }
    }
    public bool allowView
    {
        get { return _allowView; }
        set { _allowView = value; }
    }
    public bool allowSort
    {
        get { return _allowSort; }
        set { _allowSort = value; }
    }
    public bool allowFilter
    {
        get { return _allowFilter; }
        set { _allowFilter = value; }
    }
    public bool allowImport
    {
        get { return _allowImport; }
        set { _allowImport = value; }
    }
    public bool blankInitialLoad
    {
        get { return _blankInitialLoad; }
        set { _blankInitialLoad = value; }
    }
    public bool allowBulkUpdate
    {
        get { return _allowBulkUpdate; }
        set { _allowBulkUpdate = value; }
    }
    public bool allowScroll
    {
        get { return _allowScroll; }
        set { _allowScroll = value; }
    }
    public bool useFooTable
    {
        get { return _useFooTable; }
        set { _useFooTable = value; }
    }
    public bool noBorders
    {
        get { return _noBorders; }
        set { _noBorders = value; }
    }
    public bool freezeHeader
    {
        get { return _freezeHeader; }
        set { _freezeHeader = value; }
    }
    public bool iconsAsText
    {
        get { return _iconsAsText; }
        set { _iconsAsText = value; }
    }
    public bool isTabbed
    {
        get { return _isTabbed; }
        set { _isTabbed = value; }
    }
    public bool allowExport
    {
        get { return _allowExport; }
        set { _allowExport = value; }
    }
    public bool allowColVis
    {
        get { return _allowColVis; }
        set { _allowColVis = value; }
    }
    public bool allowClone
    {
        get { return _allowClone; }
        set { _allowClone = value; }
    }
    public bool showWizardStatus
    {
        get { return _showWizardStatus; }
        set { _showWizardStatus = value; }
    }
    public bool showAggregate
    {
        get { return _showAggregate; }
        set { _showAggregate = value; }
    }
    public string viewIcon
    {
        get { return _viewIcon; }
        set { _viewIcon = value; }
    }
    public string defaultSort
    {
        get { return _defaultSort; }
        set { _defaultSort = value; }
    }
    public string editIcon
    {
        get { return _editIcon; }
        set { _editIcon = value; }
    }
    public string aggregateTitle
    {
        get { return _aggregateTitle; }
        set { _aggregateTitle = value; }
    }
}
