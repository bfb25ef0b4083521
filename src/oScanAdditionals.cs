/*
 * Holds two integers and three strings as a serializable object; the properties store whatever is
 * assigned, including null strings.
 */
using System;

[Serializable]
public class oScanAdditionals
{
    #region Private Variables

    private int _ID = 0;
    private int _ScanID = 0;
    /// <summary>
    /// ScanFile and ScanFilePath are independent strings; setting one does not change the other.
    /// </summary>
    private string _ScanFile = string.Empty;
    private string _ScanFilePath = string.Empty;
    private string _ScanType = string.Empty;
    #endregion

    #region Public Variables

    public int ID { get { return _ID; } set { _ID = value; } }
    public int ScanID { get { return _ScanID; } set { _ScanID = value; } }
    public string ScanFile { get { return _ScanFile; } set { _ScanFile = value; } }
    public string ScanFilePath { get { return _ScanFilePath; } set { _ScanFilePath = value; } }
    public string ScanType { get { return _ScanType; } set { _ScanType = value; } }
    #endregion
}
