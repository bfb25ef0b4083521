/*
 * Holds an integer and a text value as a serializable object; they start at 0 and string.Empty.
 */
using System;

[Serializable]
public class oPracticeExtras
{
    private int _ID = 0;
    private string _Extra = string.Empty;
    public int ID { get { return _ID; } set { _ID = value; } }
    public string Extra { get { return _Extra; } set { _Extra = value; } }
}
