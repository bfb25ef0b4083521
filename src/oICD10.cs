using System;
using System.Web;

/// <summary>
/// oICD10 is a plain data class which
/// contains all the scalar values associated with an ICD-10 record.
/// </summary>
[Serializable]
public class oICD10
{

    /// <summary>
    /// recId defaults to 0 and both flags default to false, so a new record starts inactive and not
    /// external.
    /// </summary>
    public int recId
    {
        set { this._recId = value; }
        get { return this._recId; }
    }
    private int _recId;


    /// <summary>
    /// icdCode is kept as text with no format check; blank is the default.
    /// </summary>
    public string icdCode
    {
        get { return this._icdCode; }
        set { this._icdCode = value; }
    }
    private string _icdCode = string.Empty;

    public string icdDescription
    {
        get { return this._icdDescription; }
        set { this._icdDescription = value; }
    }
    private string _icdDescription = string.Empty;


    public bool isActive
    {
        set { this._isActive = value; }
        get { return this._isActive; }
    }
    private bool _isActive;

    public bool isExternal
    {
        set { this._isExternal = value; }
        get { return this._isExternal; }
    }
    private bool _isExternal;

    public oICD10()
    {
    }
}
