/*
 * Holds drawing settings for one field as mutable data: two ids plus four strings, each stored and
 * returned unchanged by plain properties with no parsing or checks.
 */
using System;

[Serializable]
public class oSurfaceDrawingConfig 
{
    public int recId {
        get
        {
            return _recId;
        }
        set
        {
            _recId = value;
        }
    }
    public int fieldId {
        get
        {
            return _fieldId;
        }
        set
        {
            _fieldId = value;
        }
    }
    public string placeholder {
        get
        {
            return _placeholder;
        }
        set
        {
            _placeholder = value;
        }
    }
    /// <summary>
    /// Width and height are strings, so no numeric check happens here; note the capital H in
    /// placeHolderW and placeHolderH, unlike the lower-case placeholder above.
    /// </summary>
    public string placeHolderW {
        get
        {
            return _placeHolderW;
        }
        set
        {
            _placeHolderW = value;
        }
    }
    public string placeHolderH {
        get
        {
            return _placeHolderH;
        }
        set
        {
            _placeHolderH = value;
        }
    }
    /// <summary>
    /// Kept as one string that this class does not split or check.
    /// </summary>
    public string editRoles {
        get
        {
            return _editRoles;
        }
        set
        {
            _editRoles = value;
        }
    }

    private int _recId = 0;
    private int _fieldId = 0;
    private string _placeholder = string.Empty;
    private string _placeHolderW = string.Empty;
    private string _placeHolderH = string.Empty;
    private string _editRoles = string.Empty;
}
