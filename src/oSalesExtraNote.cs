/*
 * Holds one extra note for a sale: its text, recId, a number, when it was saved (DateTime.MinValue
 * until set) and an int type.
 */
using System;

[Serializable()]
public class oSalesExtraNote
{

    string _note = string.Empty;
    public string note
    {
        get { return _note; }
        set { _note = value; }
    }

    int _recId = 0;
    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    /// <summary>
    /// number and type are bare ints with no range check; both start at 0.
    /// </summary>
    int _number = 0;
    public int number
    {
        get { return _number; }
        set { _number = value; }
    }

    DateTime _dateSaved = DateTime.MinValue;
    public DateTime dateSaved
    {
        get { return _dateSaved; }
        set { _dateSaved = value; }
    }

    int _type = 0;
    public int type
    {
        get { return _type; }
        set { _type = value; }
    }

}
