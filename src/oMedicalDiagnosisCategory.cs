/*
 * Holds one diagnosis category: a recId, a sequence value, an active flag and the category text,
 * each a plain read-write property starting at 0, false or an empty string.
 */
using System;

[Serializable]
public class oMedicalDiagnosisCategory
{
    private int _recId = 0;
    private int _sequence = 0;
    private bool _isActive = false;
    private string _category = string.Empty;

    public oMedicalDiagnosisCategory() { }

    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    public int sequence
    {
        get { return _sequence; }
        set { _sequence = value; }
    }

    public bool isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }

    public string category
    {
        get { return _category; }
        set { _category = value; }
    }
}
