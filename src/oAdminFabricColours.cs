/*
 * Carries one record's values as a mutable, [Serializable] object in which each private field sits
 * behind a public property whose getter and setter pass the value straight through, with no
 * validation, events or derived values. The object keeps no rule between its fields, so callers
 * decide which combinations make sense and in what order to set them. The attribute lets
 * field-based serializers such as the binary formatter write these private fields, so renaming or
 * retyping a field changes the form such a serializer writes and reads.
 */
using System;

[Serializable]
public class oAdminFabricColours
{
    /// <summary>
    /// Every int starts at 0 and every bool at false, the same as the runtime default, so these
    /// initializers change nothing, and a stored 0 cannot be told apart from a value never set.
    /// </summary>
    private int _itemID = 0;
    private int _recId = 0;
    private int _userType = 0;
    private int _surfaceId = 0;
    private bool _linkUser = false;
    private bool _isActive = false;
    private bool _isComplete = false;
    private int _userLinkId = 0;
    private bool _showWizardStatus = false;
    /// <summary>
    /// allowEdit and editAccessType, like the view, remove and clone pairs, are stored
    /// independently: clearing the bool leaves the access-type number unchanged, and no setter
    /// checks that number against any range.
    /// </summary>
    private bool _allowEdit = false;
    private int _editAccessType = 0;
    private bool _allowView = false;
    private int _viewAccessType = 0;
    private bool _allowRemove = false;
    private int _removeAccessType = 0;
    private bool _allowClone = false;
    private int _cloneAccessType = 0;
    private bool _isWizardCompleted = false;
    /// <summary>
    /// The strings are the only fields whose initializer differs from the runtime default: a new
    /// instance returns string.Empty, not null, but every setter accepts null, so after assignment
    /// a reader cannot assume non-null.
    /// </summary>
    private string _surfaceLinkItems = string.Empty;
    private string _FabricColours_FabricColours_FabricColour = string.Empty;
    private string _FabricColours_FabricColours_MasterColour = string.Empty;
    private string _userLinkEmail = string.Empty;

    public int itemID
    {
        get { return _itemID; }
        set { _itemID = value; }
    }
    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }
    public int userType
    {
        get { return _userType; }
        set { _userType = value; }
    }
    public int surfaceId
    {
        get { return _surfaceId; }
        set { _surfaceId = value; }
    }
    public bool linkUser
    {
        get { return _linkUser; }
        set { _linkUser = value; }
    }
    public bool isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }
    public bool isComplete
    {
        get { return _isComplete; }
        set { _isComplete = value; }
    }
    public int userLinkId
    {
        get { return _userLinkId; }
        set { _userLinkId = value; }
    }
    public bool showWizardStatus
    {
        get { return _showWizardStatus; }
        set { _showWizardStatus = value; }
    }
    public bool allowEdit
    {
        get { return _allowEdit; }
        set { _allowEdit = value; }
    }
    public int editAccessType
    {
        get { return _editAccessType; }
        set { _editAccessType = value; }
    }
    public bool allowView
    {
        get { return _allowView; }
        set { _allowView = value; }
    }
    public int viewAccessType
    {
        get { return _viewAccessType; }
        set { _viewAccessType = value; }
    }
    public bool allowRemove
    {
        get { return _allowRemove; }
        set { _allowRemove = value; }
    }
    public int removeAccessType
    {
        get { return _removeAccessType; }
        set { _removeAccessType = value; }
    }
    public bool allowClone
    {
        get { return _allowClone; }
        set { _allowClone = value; }
    }
    public int cloneAccessType
    {
        get { return _cloneAccessType; }
        set { _cloneAccessType = value; }
    }
    public bool isWizardCompleted
    {
        get { return _isWizardCompleted; }
        set { _isWizardCompleted = value; }
    }
    public string surfaceLinkItems
    {
        get { return _surfaceLinkItems; }
        set { _surfaceLinkItems = value; }
    }
    public string FabricColours_FabricColours_FabricColour
    {
        get { return _FabricColours_FabricColours_FabricColour; }
        set { _FabricColours_FabricColours_FabricColour = value; }
    }
    public string FabricColours_FabricColours_MasterColour
    {
        get { return _FabricColours_FabricColours_MasterColour; }
        set { _FabricColours_FabricColours_MasterColour = value; }
    }
    public string userLinkEmail
    {
        get { return _userLinkEmail; }
        set { _userLinkEmail = value; }
    }
}
