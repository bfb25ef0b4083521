/*
 * Holds two integers and an in and out date as a serializable object with unchecked properties.
 */
using System;

[Serializable]
public class oVisitLog
{
    #region Private Variables

    private int _ID = 0;
    private int _patientID = 0;
    /// <summary>
    /// Both dates start at DateTime.MinValue, and nothing requires outDate to be later than inDate.
    /// </summary>
    private DateTime _inDate = DateTime.MinValue;
    private DateTime _outDate = DateTime.MinValue;
    #endregion

    #region Public Variables

    public int ID { get { return _ID; } set { _ID = value; } }
    public int patientID { get { return _patientID; } set { _patientID = value; } }
    public DateTime inDate { get { return _inDate; } set { _inDate = value; } }
    public DateTime outDate { get { return _outDate; } set { _outDate = value; } }
    #endregion
}
