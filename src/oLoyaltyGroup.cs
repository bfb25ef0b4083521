/*
 * Holds one loyalty group's data as plain read-write properties: an id, the int id of its store, a
 * nextSequence counter, an active flag, and a name and code.
 */
using System;

[Serializable]
public class oLoyaltyGroup
{
    private int _recId = 0;
    private int _loyaltyStoreId = 0;
    /// <summary>
    /// nextSequence is only stored here; nothing in this class increments it.
    /// </summary>
    private int _nextSequence = 0;
    private bool _isActive = false;
    private string _groupName = string.Empty;
    private string _groupCode = string.Empty;

    public oLoyaltyGroup() { }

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

    public int nextSequence
    {
        get { return _nextSequence; }
        set { _nextSequence = value; }
    }

    public bool isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }

    public string groupName
    {
        get { return _groupName; }
        set { _groupName = value; }
    }

    public string groupCode
    {
        get { return _groupCode; }
        set { _groupCode = value; }
    }
}
