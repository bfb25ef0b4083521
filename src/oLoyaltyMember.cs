/*
 * Holds one loyalty member's record: ids linking the member to a loyalty store and group, created
 * and updated timestamps, active and opt-in flags, and identity and contact text. Every property
 * is a plain getter and setter over its field, with no format, length or null check.
 */
using System;

[Serializable]
public class oLoyaltyMember
{
    private int _recId = 0;
    private int _loyaltyStoreId = 0;
    private int _loyaltyGroupId = 0;
    /// <summary>
    /// Both timestamps default to DateTime.MinValue, and nothing here sets them, so a new instance
    /// keeps that value until a caller assigns one.
    /// </summary>
    private DateTime _dateCreated = DateTime.MinValue;
    private DateTime _dateUpdated = DateTime.MinValue;
    private bool _isActive = false;
    /// <summary>
    /// optIn starts false, so a member counts as opted out until a caller sets it.
    /// </summary>
    private bool _optIn = false;
    private string _name = string.Empty;
    private string _surname = string.Empty;
    private string _idNumber = string.Empty;
    private string _mobileNo = string.Empty;
    private string _email = string.Empty;
    /// <summary>
    /// Each string starts as string.Empty, but every setter accepts null, so readers cannot rely on
    /// a non-null value after assignment.
    /// </summary>
    private string _loyaltyNumber = string.Empty;

    public oLoyaltyMember() { }

    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    public int loyaltyStoreId
    {
        get { return _loyaltyStoreId; }
        set { _loyaltyStoreId = value; }
    }

    public int loyaltyGroupId
    {
        get { return _loyaltyGroupId; }
        set { _loyaltyGroupId = value; }
    }

    public DateTime dateCreated
    {
        get { return _dateCreated; }
        set { _dateCreated = value; }
    }

    public DateTime dateUpdated
    {
        get { return _dateUpdated; }
        set { _dateUpdated = value; }
    }

    public bool isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }

    public bool optIn
    {
        get { return _optIn; }
        set { _optIn = value; }
    }

    public string name
    {
        get { return _name; }
        set { _name = value; }
    }

    public string surname
    {
        get { return _surname; }
        set { _surname = value; }
    }

    public string idNumber
    {
        get { return _idNumber; }
        set { _idNumber = value; }
    }

    public string mobileNo
    {
        get { return _mobileNo; }
        set { _mobileNo = value; }
    }

    public string email
    {
        get { return _email; }
        set { _email = value; }
    }

    public string loyaltyNumber
    {
        get { return _loyaltyNumber; }
        set { _loyaltyNumber = value; }
    }
}
