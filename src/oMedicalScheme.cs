using System;

/// <summary>
/// A medical aid scheme, looked up by its code; planCode names the tariff plan it bills on.
/// </summary>
[Serializable]
public class oMedicalScheme
{
    private int _recId = 0;
    private string _code = string.Empty;
    private string _name = string.Empty;
    private string _email = string.Empty;
    private string _planCode = string.Empty;
    private bool _isActive = false;

    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }
    public string code
    {
        get { return _code; }
        set { _code = value; }
    }
    public string name
    {
        get { return _name; }
        set { _name = value; }
    }
    public string email
    {
        get { return _email; }
        set { _email = value; }
    }
    public string planCode
    {
        get { return _planCode; }
        set { _planCode = value; }
    }
    public bool isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }
}
