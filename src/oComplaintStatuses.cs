/*
 * Pairs a pkID with a StatusDescription text. The description starts empty, but its setter still
 * accepts null.
 */
using System;

[Serializable]
public class oComplaintStatuses
{
    public int pkID
    {
        get { return _pkID; }
        set { _pkID = value; }
    }

    public string StatusDescription
    {
        get { return _StatusDescription; }
        set { _StatusDescription = value; }
    }

    private int _pkID = 0;
    private string _StatusDescription = string.Empty;

    public oComplaintStatuses()
    {
    }
}
