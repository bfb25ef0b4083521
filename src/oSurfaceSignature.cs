/*
 * Records, for an itemId and fieldId pair, a signature file and a photo file with a date for each,
 * plus a text value and an active flag, in a serializable object with pass-through properties.
 */
using System;

[Serializable]
public class oSurfaceSignature
{
    private int _recId = 0;
    private int _itemId = 0;
    private int _fieldId = 0;
    /// <summary>
    /// Each date is independent of its file string: both dates start at DateTime.MinValue, so a set
    /// file with an unset date, or the reverse, can be stored.
    /// </summary>
    private DateTime _signatureDate = DateTime.MinValue;
    private DateTime _photoDate = DateTime.MinValue;
    private bool _isActive = false;
    private string _authoritive = string.Empty;
    /// <summary>
    /// The file fields are plain strings starting as string.Empty; the object never checks or opens
    /// what they name.
    /// </summary>
    private string _signatureFile = string.Empty;
    private string _photoFile = string.Empty;

    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }
    public int itemId
    {
        get { return _itemId; }
        set { _itemId = value; }
    }
    public int fieldId
    {
        get { return _fieldId; }
        set { _fieldId = value; }
    }
    public DateTime signatureDate
    {
        get { return _signatureDate; }
        set { _signatureDate = value; }
    }
    public DateTime photoDate
    {
        get { return _photoDate; }
        set { _photoDate = value; }
    }
    public bool isActive
    {
        get { return _isActive; }
        set { _isActive = value; }
    }
    public string authoritive
    {
        get { return _authoritive; }
        set { _authoritive = value; }
    }
    public string signatureFile
    {
        get { return _signatureFile; }
        set { _signatureFile = value; }
    }
    public string photoFile
    {
        get { return _photoFile; }
        set { _photoFile = value; }
    }
}
