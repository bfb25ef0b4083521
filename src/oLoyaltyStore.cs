/*
 * Holds one loyalty store's id, active flag, name and code as plain read-write properties; a new
 * instance starts with 0, false and empty strings.
 */
using System;

[Serializable]
public class oLoyaltyStore
{
    private int _recId = 0;
    /// <summary>
    /// isActive starts false, so a new store reads inactive until set.
    /// </summary>
    private bool _isActive = false;
    private string _storeName = string.Empty;
    private string _storeCode = string.Empty;

    public oLoyaltyStore() { }

    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    public bool isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }

    public string storeName
    {
        get { return _storeName; }
        set { _storeName = value; }
    }

    public string storeCode
    {
        get { return _storeCode; }
        set { _storeCode = value; }
    }
}
