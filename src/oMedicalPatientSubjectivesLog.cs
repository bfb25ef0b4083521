/*
 * Stores one score against a visit log id and a complaint id as plain ints; none of them is
 * checked against existing records here.
 */
using System;

[Serializable]
public class oMedicalPatientSubjectivesLog
{
    private int _recId = 0;
    private int _visitLogId = 0;
    private int _complaintId = 0;
    /// <summary>
    /// score has no range check, so any int is kept as given.
    /// </summary>
    private int _score = 0;

    public oMedicalPatientSubjectivesLog() { }

    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    public int visitLogId
    {
        get { return _visitLogId; }
        set { _visitLogId = value; }
    }

    public int complaintId
    {
        get { return _complaintId; }
        set { _complaintId = value; }
    }

    public int score
    {
        get { return _score; }
        set { _score = value; }
    }
}
