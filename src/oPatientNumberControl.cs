/*
 * Holds a record id together with patNumThreshold and patNumCurrent integers in a serializable
 * object. Nothing here compares the two values or increments patNumCurrent.
 */
using System;

[Serializable]
public class oPatientNumberControl
{
    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }
    public int patNumThreshold
    {
        get { return _patNumThreshold; }
        set { _patNumThreshold = value; }
    }
    public int patNumCurrent
    {
        get { return _patNumCurrent; }
        set { _patNumCurrent = value; }
    }

    /// <summary>
    /// All three values start at 0.
    /// </summary>
    private int _recId = 0;
    private int _patNumThreshold = 0;
    private int _patNumCurrent = 0;

    public oPatientNumberControl()
    {
    }
}
