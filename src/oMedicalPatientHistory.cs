/*
 * Holds a patient's history for one surface item as free-text sections covering specified,
 * serious, family, hereditary, past or current and social conditions, plus family treatment. The
 * class only stores these strings; it applies no structure, length limit or null check.
 */
using System;

[Serializable]
public class oMedicalPatientHistory
{
    private int _recId = 0;
    private int _surfaceItemId = 0;
    /// <summary>
    /// Each section starts as string.Empty, so an unanswered section reads as empty rather than
    /// null unless a caller assigns null.
    /// </summary>
    private string _specifiedConditions = string.Empty;
    private string _seriousConditions = string.Empty;
    private string _familyConditions = string.Empty;
    /// <summary>
    /// familyTreated is a string, not a flag, so it can hold any text.
    /// </summary>
    private string _familyTreated = string.Empty;
    private string _hereditaryConditions = string.Empty;
    private string _pastCurrentConditions = string.Empty;
    private string _socialConditions = string.Empty;

    public oMedicalPatientHistory() { }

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

    public string specifiedConditions
    {
        get { return _specifiedConditions; }
        set { _specifiedConditions = value; }
    }

    public string seriousConditions
    {
        get { return _seriousConditions; }
        set { _seriousConditions = value; }
    }

    public string familyConditions
    {
        get { return _familyConditions; }
        set { _familyConditions = value; }
    }

    public string familyTreated
    {
        get { return _familyTreated; }
        set { _familyTreated = value; }
    }

    public string hereditaryConditions
    {
        get { return _hereditaryConditions; }
        set { _hereditaryConditions = value; }
    }

    public string pastCurrentConditions
    {
        get { return _pastCurrentConditions; }
        set { _pastCurrentConditions = value; }
    }

    public string socialConditions
    {
        get { return _socialConditions; }
        set { _socialConditions = value; }
    }
}
