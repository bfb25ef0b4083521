/*
 * Records one procedure booked for a surface item: the procedure and macro procedure ids, a
 * quantity, a place-of-service indicator, and who saved it and when. All values are plain ints and
 * a date, with no checks.
 */
using System;

[Serializable]
public class oMedicalPatientProcedureBooking
{
    private int _recId = 0;
    private int _surfaceItemId = 0;
    private int _procedureId = 0;
    private int _userIdSaved = 0;
    /// <summary>
    /// procedureQty starts at 0 and has no lower bound, so zero or negative quantities are stored
    /// as given.
    /// </summary>
    private int _procedureQty = 0;
    private int _macroProcedureId = 0;
    private int _placeOfServiceIndicator = 0;
    /// <summary>
    /// dateSaved defaults to DateTime.MinValue.
    /// </summary>
    private DateTime _dateSaved = DateTime.MinValue;

    public oMedicalPatientProcedureBooking() { }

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

    public int procedureId
    {
        get { return _procedureId; }
        set { _procedureId = value; }
    }

    public int userIdSaved
    {
        get { return _userIdSaved; }
        set { _userIdSaved = value; }
    }

    public int procedureQty
    {
        get { return _procedureQty; }
        set { _procedureQty = value; }
    }

    public int macroProcedureId
    {
        get { return _macroProcedureId; }
        set { _macroProcedureId = value; }
    }

    public int placeOfServiceIndicator
    {
        get { return _placeOfServiceIndicator; }
        set { _placeOfServiceIndicator = value; }
    }

    public DateTime dateSaved
    {
        get { return _dateSaved; }
        set { _dateSaved = value; }
    }
}
