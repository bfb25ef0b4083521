/*
 * Holds one diagnosis entry: its text, a categoryId, a primaryICD10Id, a sequence value and an
 * active flag, all stored as given with no checks.
 */
using System;

[Serializable]
public class oMedicalDiagnosis
{
    private int _recId = 0;
    private int _categoryId = 0;
    /// <summary>
    /// primaryICD10Id is an int id, whereas oMedicalPatientDiagnosis keeps its ICD values as
    /// strings.
    /// </summary>
    private int _primaryICD10Id = 0;
    private int _sequence = 0;
    private bool _isActive = false;
    private string _diagnosis = string.Empty;

    public oMedicalDiagnosis() { }

    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    public int categoryId
    {
        get { return _categoryId; }
        set { _categoryId = value; }
    }

    public int primaryICD10Id
    {
        get { return _primaryICD10Id; }
        set { _primaryICD10Id = value; }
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

    public string diagnosis
    {
        get { return _diagnosis; }
        set { _diagnosis = value; }
    }
}
