/*
 * Holds one dated listing entry for a surface item, with free-text notes and scores.
 */
using System;

[Serializable]
public class oMedicalPatientListing
{
    private int _recId = 0;
    private int _surfaceItemId = 0;
    /// <summary>
    /// listingDate starts at DateTime.MinValue.
    /// </summary>
    private DateTime _listingDate = DateTime.MinValue;
    private string _notes = string.Empty;
    /// <summary>
    /// scores is kept as one string, so any numbers inside it are neither parsed nor checked here.
    /// </summary>
    private string _scores = string.Empty;

    public oMedicalPatientListing() { }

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

    public DateTime listingDate
    {
        get { return _listingDate; }
        set { _listingDate = value; }
    }

    public string notes
    {
        get { return _notes; }
        set { _notes = value; }
    }

    public string scores
    {
        get { return _scores; }
        set { _scores = value; }
    }
}
