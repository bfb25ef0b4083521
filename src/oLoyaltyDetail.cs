/*
 * Holds one loyalty membership row. It has record, store and group ids, created and updated dates,
 * and opt-in and active flags. It also has store and group codes and names, and the member's name,
 * identity number, contact details and loyalty number. Every property passes straight through to
 * its private field without validation, with defaults of 0, false, DateTime.MinValue or an empty
 * string. The class is serializable, so its private field names are part of the stored form.
 */
using System;

[System.Serializable]
public class oLoyaltyDetail
{
    private int _recId;
    #region [PrimaryKey]

    public int recId
    {
        get
        {
            return _recId;
        }
        set
        {
            _recId = value;
        }
    }

    #endregion

    /// <summary>
    /// storeId and groupId sit alongside storeCode, storeName, groupCode and groupName, but each
    /// value is kept separately; changing storeId does not refresh the store code or name.
    /// </summary>
    private int _storeId;
    #region [StoreId]

    public int storeId
    {
        get
        {
            return _storeId;
        }
        set
        {
            _storeId = value;
        }
    }

    #endregion

    private int _groupId;
    #region [GroupId]

    public int groupId
    {
        get
        {
            return _groupId;
        }
        set
        {
            _groupId = value;
        }
    }

    #endregion  

    /// <summary>
    /// Neither date is stamped automatically: both stay at DateTime.MinValue until a caller assigns
    /// them, and setting other fields does not touch dateUpdated.
    /// </summary>
    private DateTime _dateCreated = DateTime.MinValue;
    #region [DateCreated]

    public DateTime dateCreated
    {
        get
        {
            return _dateCreated;
        }
        set
        {
            _dateCreated = value;
        }
    }

    #endregion  
  
    private DateTime _dateUpdated = DateTime.MinValue;
    #region [DateUpdated]

    public DateTime dateUpdated
    {
        get
        {
            return _dateUpdated;
        }
        set
        {
            _dateUpdated = value;
        }
    }

    #endregion  

    /// <summary>
    /// optIn and isActive are separate flags defaulting to false, so a new instance is both not
    /// opted in and inactive.
    /// </summary>
    private bool _optIn;
    #region [OptIn]

    public bool optIn
    {
        get
        {
            return _optIn;
        }
        set
        {
            _optIn = value;
        }
    }

    #endregion
  
    private bool _isActive;
    #region [IsActive]

    public bool isActive
    {
        get
        {
            return _isActive;
        }
        set
        {
            _isActive = value;
        }
    }

    #endregion

    private string _storeCode = string.Empty;
    #region [StoreCode]

    public string storeCode
    {
        get
        {
            return _storeCode;
        }
        set
        {
            _storeCode = value;
        }
    }

    #endregion 

    private string _storeName = string.Empty;
    #region [StoreName]

    public string storeName
    {
        get
        {
            return _storeName;
        }
        set
        {
            _storeName = value;
        }
    }

    #endregion 

    private string _groupCode = string.Empty;
    #region [GroupCode]

    public string groupCode
    {
        get
        {
            return _groupCode;
        }
        set
        {
            _groupCode = value;
        }
    }

    #endregion 

    private string _groupName = string.Empty;
    #region [GroupName]

    public string groupName
    {
        get
        {
            return _groupName;
        }
        set
        {
            _groupName = value;
        }
    }

    #endregion 

    private string _name = string.Empty;
    #region [Name]

    public string name
    {
        get
        {
            return _name;
        }
        set
        {
            _name = value;
        }
    }

    #endregion 

    private string _surname = string.Empty;
    #region [Surname]

    public string surname
    {
        get
        {
            return _surname;
        }
        set
        {
            _surname = value;
        }
    }

    #endregion 

    /// <summary>
    /// idNumber, mobileNo and email are plain strings with no format check; any text, including
    /// null, is stored as given.
    /// </summary>
    private string _idNumber = string.Empty;
    #region [IDNumber]

    public string idNumber
    {
        get
        {
            return _idNumber;
        }
        set
        {
            _idNumber = value;
        }
    }

    #endregion 

    private string _mobileNo = string.Empty;
    #region [MobileNo]

    public string mobileNo
    {
        get
        {
            return _mobileNo;
        }
        set
        {
            _mobileNo = value;
        }
    }

    #endregion 

    private string _email = string.Empty;
    #region [Email]

    public string email
    {
        get
        {
            return _email;
        }
        set
        {
            _email = value;
        }
    }

    #endregion 

    /// <summary>
    /// loyaltyNumber is text, so leading zeros are preserved.
    /// </summary>
    private string _loyaltyNumber = string.Empty;
    #region [LoyaltyNumber]

    public string loyaltyNumber
    {
        get
        {
            return _loyaltyNumber;
        }
        set
        {
            _loyaltyNumber = value;
        }
    }

    #endregion 

}
