/*
 * Holds an item-type record: an int recId, an isActive flag that starts false, and the type text
 * in itemType.
 */
using System;

[Serializable()]
public class oPurchasesItemType
{
    int _recId = 0;
    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    bool _isActive = false;
    public bool isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }

    string _itemType = string.Empty;
    public string itemType
    {
        get { return _itemType; }
        set { _itemType = value; }
    }
}
