/*
 * Holds one ICD-10 code entry: a recId, external and active flags, and the code and description as
 * text, exposed through plain read-write properties.
 */
using System;

[Serializable]
public class oMedicalICD10
{
    private int _recId = 0;
    private bool _isExternal = false;
    private bool _isActive = false;
    /// <summary>
    /// icdCode is a string, so a code's letters and dot are kept exactly as stored.
    /// </summary>
    private string _icdCode = string.Empty;
    private string _icdDescription = string.Empty;

    public oMedicalICD10() { }

    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    public bool isExternal
    {
        get { return _isExternal; }
        set { _isExternal = value; }
    }

    public bool isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }

    public string icdCode
    {
        get { return _icdCode; }
        set { _icdCode = value; }
    }

    public string icdDescription
    {
        get { return _icdDescription; }
        set { _icdDescription = value; }
    }
}
