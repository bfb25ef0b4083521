/*
 * Holds overview text for one surface item: a limitation note, a profile picture URL and practice
 * extras, each a plain string property.
 */
using System;

[Serializable]
public class oMedicalPatientOverview
{
    private int _recId = 0;
    private int _surfaceItemId = 0;
    private string _limitation = string.Empty;
    private string _profilePicUrl = string.Empty;
    /// <summary>
    /// practiceExtras is a single string, while oMedicalPatientPracticeExtra holds one object per
    /// practiceExtraId; nothing here keeps the two in step.
    /// </summary>
    private string _practiceExtras = string.Empty;

    public oMedicalPatientOverview() { }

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

    public string limitation
    {
        get { return _limitation; }
        set { _limitation = value; }
    }

    public string profilePicUrl
    {
        get { return _profilePicUrl; }
        set { _profilePicUrl = value; }
    }

    public string practiceExtras
    {
        get { return _practiceExtras; }
        set { _practiceExtras = value; }
    }
}
