/*
 * Pairs a recId with a conditionType text as a plain serializable holder; the two start at 0 and
 * an empty string.
 */
using System;

[Serializable]
public class oMedicalConditionType
{
    private int _recId = 0;
    private string _conditionType = string.Empty;

    public oMedicalConditionType() { }

    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    public string conditionType
    {
        get { return _conditionType; }
        set { _conditionType = value; }
    }
}
