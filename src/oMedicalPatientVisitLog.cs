/*
 * Records one visit for a surface item with sign-in and sign-out times and a note.
 */
using System;

[Serializable]
public class oMedicalPatientVisitLog
{
    private int _recId = 0;
    private int _surfaceItemId = 0;
    private DateTime _signInDate = DateTime.MinValue;
    /// <summary>
    /// Both times start at DateTime.MinValue and are set independently; the class allows any pair,
    /// so a sign-out left unset reads as MinValue.
    /// </summary>
    private DateTime _signOutDate = DateTime.MinValue;
    private string _note = string.Empty;

    public oMedicalPatientVisitLog() { }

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

    public DateTime signInDate
    {
        get { return _signInDate; }
        set { _signInDate = value; }
    }

    public DateTime signOutDate
    {
        get { return _signOutDate; }
        set { _signOutDate = value; }
    }

    public string note
    {
        get { return _note; }
        set { _note = value; }
    }
}
