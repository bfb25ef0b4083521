/*
 * Holds one practice extra: its id, active flag and text, as plain read-write properties;
 * oMedicalPatientPracticeExtra holds a practiceExtraId int beside a surfaceItemId.
 */
using System;

[Serializable]
public class oMedicalPracticeExtra
{
    private int _recId = 0;
    private bool _isActive = false;
    private string _practiceExtra = string.Empty;

    public oMedicalPracticeExtra() { }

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

    public string practiceExtra
    {
        get { return _practiceExtra; }
        set { _practiceExtra = value; }
    }
}
