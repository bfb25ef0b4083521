/*
 * Holds an id, a patient id, the creating and modifying user ids, thirty integer scores from
 * Score1 to Score30, three dates and a Notes text in one serializable object. Each property is a
 * plain pass-through to its own private field, and there is no total, average or range check
 * across the scores, so callers must compute any such value themselves. The declarations run in
 * blocks rather than by number (1, 2, then 27 to 30, 21 to 26, 15 to 20, 9 to 14 and 3 to 8), so
 * find a score by its name, not by its position.
 */
using System;

[Serializable]
public class oListings
{
    public int ID
    {
        get { return _ID; }
        set { _ID = value; }
    }

    public int PatientID
    {
        get { return _PatientID; }
        set { _PatientID = value; }
    }

    /// <summary>
    /// CreateUser and ModifyUser are plain ints starting at 0, and nothing here checks that a user
    /// with that id exists.
    /// </summary>
    public int CreateUser
    {
        get { return _CreateUser; }
        set { _CreateUser = value; }
    }

    public int ModifyUser
    {
        get { return _ModifyUser; }
        set { _ModifyUser = value; }
    }

    /// <summary>
    /// Scores default to 0, so an unassigned score cannot be told apart from a real score of 0. For
    /// example, a listing with only Score1 = 5 set reads 5 there and 0 in the other twenty-nine
    /// scores.
    /// </summary>
    public int Score1
    {
        get { return _Score1; }
        set { _Score1 = value; }
    }

    public int Score2
    {
        get { return _Score2; }
        set { _Score2 = value; }
    }

    /// <summary>
    /// Setters accept any int, negative or large, without clamping: assigning -1 stores -1, and
    /// int.MaxValue stores int.MaxValue.
    /// </summary>
    public int Score27
    {
        get { return _Score27; }
        set { _Score27 = value; }
    }

    public int Score28
    {
        get { return _Score28; }
        set { _Score28 = value; }
    }

    public int Score29
    {
        get { return _Score29; }
        set { _Score29 = value; }
    }

    public int Score30
    {
        get { return _Score30; }
        set { _Score30 = value; }
    }

    public int Score21
    {
        get { return _Score21; }
        set { _Score21 = value; }
    }

    public int Score22
    {
        get { return _Score22; }
        set { _Score22 = value; }
    }

    public int Score23
    {
        get { return _Score23; }
        set { _Score23 = value; }
    }

    public int Score24
    {
        get { return _Score24; }
        set { _Score24 = value; }
    }

    public int Score25
    {
        get { return _Score25; }
        set { _Score25 = value; }
    }

    public int Score26
    {
        get { return _Score26; }
        set { _Score26 = value; }
    }

    public int Score15
    {
        get { return _Score15; }
        set { _Score15 = value; }
    }

    public int Score16
    {
        get { return _Score16; }
        set { _Score16 = value; }
    }

    public int Score17
    {
        get { return _Score17; }
        set { _Score17 = value; }
    }

    public int Score18
    {
        get { return _Score18; }
        set { _Score18 = value; }
    }

    public int Score19
    {
        get { return _Score19; }
        set { _Score19 = value; }
    }

    public int Score20
    {
        get { return _Score20; }
        set { _Score20 = value; }
    }

    public int Score9
    {
        get { return _Score9; }
        set { _Score9 = value; }
    }

    public int Score10
    {
        get { return _Score10; }
        set { _Score10 = value; }
    }

    public int Score11
    {
        get { return _Score11; }
        set { _Score11 = value; }
    }

    public int Score12
    {
        get { return _Score12; }
        set { _Score12 = value; }
    }

    public int Score13
    {
        get { return _Score13; }
        set { _Score13 = value; }
    }

    public int Score14
    {
        get { return _Score14; }
        set { _Score14 = value; }
    }

    public int Score3
    {
        get { return _Score3; }
        set { _Score3 = value; }
    }

    public int Score4
    {
        get { return _Score4; }
        set { _Score4 = value; }
    }

    public int Score5
    {
        get { return _Score5; }
        set { _Score5 = value; }
    }

    public int Score6
    {
        get { return _Score6; }
        set { _Score6 = value; }
    }

    public int Score7
    {
        get { return _Score7; }
        set { _Score7 = value; }
    }

    public int Score8
    {
        get { return _Score8; }
        set { _Score8 = value; }
    }

    /// <summary>
    /// ListingDate, CreateDate and ModifyDate are independent, and none is filled in automatically,
    /// so a fresh listing holds DateTime.MinValue in all three.
    /// </summary>
    public DateTime ListingDate
    {
        get { return _ListingDate; }
        set { _ListingDate = value; }
    }

    public DateTime CreateDate
    {
        get { return _CreateDate; }
        set { _CreateDate = value; }
    }

    public DateTime ModifyDate
    {
        get { return _ModifyDate; }
        set { _ModifyDate = value; }
    }

    /// <summary>
    /// Notes starts as string.Empty, but its setter accepts null, so readers should not assume the
    /// string is non-null.
    /// </summary>
    public string Notes
    {
        get { return _Notes; }
        set { _Notes = value; }
    }

    /// <summary>
    /// Runtime serialization writes these private fields by name, so renaming or removing one
    /// changes what a serialized listing contains.
    /// </summary>
    private int _ID = 0;
    private int _PatientID = 0;
    private int _CreateUser = 0;
    private int _ModifyUser = 0;
    private int _Score1 = 0;
    private int _Score2 = 0;
    private int _Score27 = 0;
    private int _Score28 = 0;
    private int _Score29 = 0;
    private int _Score30 = 0;
    private int _Score21 = 0;
    private int _Score22 = 0;
    private int _Score23 = 0;
    private int _Score24 = 0;
    private int _Score25 = 0;
    private int _Score26 = 0;
    private int _Score15 = 0;
    private int _Score16 = 0;
    private int _Score17 = 0;
    private int _Score18 = 0;
    private int _Score19 = 0;
    private int _Score20 = 0;
    private int _Score9 = 0;
    private int _Score10 = 0;
    private int _Score11 = 0;
    private int _Score12 = 0;
    private int _Score13 = 0;
    private int _Score14 = 0;
    private int _Score3 = 0;
    private int _Score4 = 0;
    private int _Score5 = 0;
    private int _Score6 = 0;
    private int _Score7 = 0;
    private int _Score8 = 0;
    private DateTime _ListingDate = DateTime.MinValue;
    private DateTime _CreateDate = DateTime.MinValue;
    private DateTime _ModifyDate = DateTime.MinValue;
    private string _Notes = string.Empty;

    /// <summary>
    /// All defaults come from the field initializers, which is why the constructor body is empty.
    /// </summary>
    public oListings()
    {
    }
}
