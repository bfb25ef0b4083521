/*
 * Holds one banner's settings as a serializable set of fields, exposed through properties that
 * store whatever they are given.
 */
using System;

[Serializable]
public class oBanner
{
    private int _recId = 0;
    private int _bannerTypeId = 0;
    private int _sequence = 0;
    private int _cId = 0;
    private DateTime _dateSaved = DateTime.MinValue;
    /// <summary>
    /// startDate and endDate are stored independently: nothing here checks that the start comes
    /// before the end, and both stay DateTime.MinValue until assigned.
    /// </summary>
    private DateTime _startDate = DateTime.MinValue;
    private DateTime _endDate = DateTime.MinValue;
    private bool _isActive = false;
    /// <summary>
    /// hideTitle and hideCaption only record flags; title and caption keep their text whatever
    /// these flags are set to.
    /// </summary>
    private bool _hideTitle = false;
    private bool _hideCaption = false;
    private string _title = string.Empty;
    private string _caption = string.Empty;
    private string _fileName = string.Empty;
    /// <summary>
    /// path and fileName are separate strings and are never combined or checked here.
    /// </summary>
    private string _path = string.Empty;
    public int recId { get { return _recId; } set { _recId = value; } }
    public int bannerTypeId { get { return _bannerTypeId; } set { _bannerTypeId = value; } }
    public int sequence { get { return _sequence; } set { _sequence = value; } }
    public int cId { get { return _cId; } set { _cId = value; } }
    public DateTime dateSaved { get { return _dateSaved; } set { _dateSaved = value; } }
    public DateTime startDate { get { return _startDate; } set { _startDate = value; } }
    public DateTime endDate { get { return _endDate; } set { _endDate = value; } }
    public bool isActive { get { return _isActive; } set { _isActive = value; } }
    public bool hideTitle { get { return _hideTitle; } set { _hideTitle = value; } }
    public bool hideCaption { get { return _hideCaption; } set { _hideCaption = value; } }
    public string title { get { return _title; } set { _title = value; } }
    public string caption { get { return _caption; } set { _caption = value; } }
    public string fileName { get { return _fileName; } set { _fileName = value; } }
    public string path { get { return _path; } set { _path = value; } }

    public oBanner()
    {
    }
}
