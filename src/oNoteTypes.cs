/*
 * Pairs an id with its NoteType text. Both values are stored unchecked, starting at 0 and empty.
 */
using System;

[Serializable]
public class oNoteTypes
{
    public int ID
    {
        get { return _ID; }
        set { _ID = value; }
    }

    public string NoteType
    {
        get { return _NoteType; }
        set { _NoteType = value; }
    }

    private int _ID = 0;
    private string _NoteType = string.Empty;

    public oNoteTypes()
    {
    }
}
