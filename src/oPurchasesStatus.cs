/*
 * Pairs an int recId with a status string, both at default values until a caller sets them.
 */
using System;

[Serializable()]
public class oPurchasesStatus
{
    int _recId = 0;
    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    string _status = string.Empty;
    public string status
    {
        get { return _status; }
        set { _status = value; }
    }
}
