/*
 * Links one surface item to one practice extra by id, with an active flag, as a plain serializable
 * holder.
 */
using System;

[Serializable]
public class oMedicalPatientPracticeExtra
{
    private int _recId = 0;
    private int _surfaceItemId = 0;
    private int _practiceExtraId = 0;
    /// <summary>
    /// isActive starts false, so a new link reads inactive until set.
    /// </summary>
    private bool _isActive = false;

    public oMedicalPatientPracticeExtra() { }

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

    public int practiceExtraId
    {
        get { return _practiceExtraId; }
        set { _practiceExtraId = value; }
    }

    public bool isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }
}
