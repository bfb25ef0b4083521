/*
 * Links a surface item to a diagnosis by surfaceItemId and diagnosisId, records who saved it and
 * when, and carries primary and secondary ICD values as text.
 */
using System;

[Serializable]
public class oMedicalPatientDiagnosis
{
    private int _recId = 0;
    private int _surfaceItemId = 0;
    private int _diagnosisId = 0;
    private int _userIdSaved = 0;
    /// <summary>
    /// dateSaved defaults to DateTime.MinValue until set.
    /// </summary>
    private DateTime _dateSaved = DateTime.MinValue;
    /// <summary>
    /// Both ICD values are strings, unlike the int primaryICD10Id in oMedicalDiagnosis, and nothing
    /// here converts between the two forms.
    /// </summary>
    private string _primaryIcd = string.Empty;
    private string _secondaryIcd = string.Empty;

    public oMedicalPatientDiagnosis() { }

    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    public int surfaceItemId
    {
        get { return _surfaceItemId; }
        set { _surfaceItemId = value; }
    }

    public int diagnosisId
    {
        get { return _diagnosisId; }
        set { _diagnosisId = value; }
    }

    public int userIdSaved
    {
        get { return _userIdSaved; }
        set { _userIdSaved = value; }
    }

    public DateTime dateSaved
    {
        get { return _dateSaved; }
        set { _dateSaved = value; }
    }

    public string primaryIcd
    {
        get { return _primaryIcd; }
        set { _primaryIcd = value; }
    }

    public string secondaryIcd
    {
        get { return _secondaryIcd; }
        set { _secondaryIcd = value; }
    }
}
