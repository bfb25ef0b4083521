/*
 * Plain data holder for one record carrying item, surface and record ids, per-action access
 * settings, permission flags and four text values. Every property is a get/set pair over a private
 * field with a 0, false or empty-string default, and nothing links one property to another.
 */
using System;

/// <summary>
/// Marked [Serializable], so the runtime serializer writes the private fields, and their names,
/// including the long prefixed ones, become part of any stored form.
/// </summary>
[Serializable()]
public class oFreightManagement
{
    private int _itemID = 0;

    public int itemID
    {
        get { return _itemID; }
        set { _itemID = value; }
    }

    private int _surfaceId = 0;

    public int surfaceId
    {
        get { return _surfaceId; }
        set { _surfaceId = value; }
    }

    private int _userLinkId = 0;

    public int userLinkId
    {
        get { return _userLinkId; }
        set { _userLinkId = value; }
    }


    private int _userType = 0;

    public int userType
    {
        get { return _userType; }
        set { _userType = value; }
    }


    /// <summary>
    /// The four access-type ints (edit, view, remove, clone) are stored as bare numbers, and this
    /// class neither checks their range nor maps them to meanings.
    /// </summary>
    private int _editAccessType = 0;

    public int editAccessType
    {
        get { return _editAccessType; }
        set { _editAccessType = value; }
    }


    private int _viewAccessType = 0;

    public int viewAccessType
    {
        get { return _viewAccessType; }
        set { _viewAccessType = value; }
    }


    private int _removeAccessType = 0;

    public int removeAccessType
    {
        get { return _removeAccessType; }
        set { _removeAccessType = value; }
    }


    private int _cloneAccessType = 0;

    public int cloneAccessType
    {
        get { return _cloneAccessType; }
        set { _cloneAccessType = value; }
    }


    /// <summary>
    /// recId is separate storage from itemID, so setting one leaves the other unchanged.
    /// </summary>
    private int _recId = 0;

    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }


    private Boolean _isActive = false;

    public Boolean isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }


    private Boolean _isComplete = false;

    public Boolean isComplete
    {
        get { return _isComplete; }
        set { _isComplete = value; }
    }


    /// <summary>
    /// linkUser and the userLink fields are independent, and setting the flag neither requires nor
    /// clears userLinkId or userLinkEmail.
    /// </summary>
    private Boolean _linkUser = false;

    public Boolean linkUser
    {
        get { return _linkUser; }
        set { _linkUser = value; }
    }


    private Boolean _showWizardStatus = false;

    public Boolean showWizardStatus
    {
        get { return _showWizardStatus; }
        set { _showWizardStatus = value; }
    }


    /// <summary>
    /// The allow flags are not derived from the access-type ints above; each must be set on its
    /// own, and all start false.
    /// </summary>
    private Boolean _allowEdit = false;

    public Boolean allowEdit
    {
        get { return _allowEdit; }
        set { _allowEdit = value; }
    }


    private Boolean _allowView = false;

    public Boolean allowView
    {
        get { return _allowView; }
        set { _allowView = value; }
    }


    private Boolean _allowRemove = false;

    public Boolean allowRemove
    {
        get { return _allowRemove; }
        set { _allowRemove = value; }
    }


    private Boolean _allowClone = false;

    public Boolean allowClone
    {
        get { return _allowClone; }
        set { _allowClone = value; }
    }


    private String _userLinkEmail = String.Empty;

    public String userLinkEmail
    {
        get { return _userLinkEmail; }
        set { _userLinkEmail = value; }
    }


    /// <summary>
    /// Held as one opaque string, and this class does not split or parse it.
    /// </summary>
    private String _surfaceLinkItems = String.Empty;

    public String surfaceLinkItems
    {
        get { return _surfaceLinkItems; }
        set { _surfaceLinkItems = value; }
    }


    /// <summary>
    /// The doubled prefix is part of the member name, so anything that looks the property up by
    /// name must use it exactly.
    /// </summary>
    private String _FreightManagement_FreightManagement_Freight = String.Empty;

    public String FreightManagement_FreightManagement_Freight
    {
        get { return _FreightManagement_FreightManagement_Freight; }
        set { _FreightManagement_FreightManagement_Freight = value; }
    }


    private String _FreightManagement_FreightManagement_SupplierTradingName = String.Empty;

    public String FreightManagement_FreightManagement_SupplierTradingName
    {
        get { return _FreightManagement_FreightManagement_SupplierTradingName; }
        set { _FreightManagement_FreightManagement_SupplierTradingName = value; }
    }
}
