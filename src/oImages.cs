/*
 * Carries one image's bytes with its patient link, audit users and dates, name and description as
 * a serializable record whose properties simply read and write their backing fields. No property
 * validates or converts its value.
 */
using System;


[Serializable]
public class oImages
{
    /// <summary>
    /// Defaults to a one-byte array rather than null, so Image.Length is 1 on a fresh instance.
    /// </summary>
    private Byte[] _Image = new Byte[1];
    public Byte[] Image { get { return _Image; } set { _Image = value; } }

    /// <summary>
    /// Each new instance gets its own random Guid; assigning gID replaces it.
    /// </summary>
    private Guid _gID = Guid.NewGuid();
    public Guid gID { get { return _gID; } set { _gID = value; } }

    private int _ID = 0;
    public int ID { get { return _ID; } set { _ID = value; } }

    private int _PatientID = 0;
    public int PatientID { get { return _PatientID; } set { _PatientID = value; } }

    private int _createUser = 0;
    public int createUser { get { return _createUser; } set { _createUser = value; } }

    private int _modifyUser = 0;
    public int modifyUser { get { return _modifyUser; } set { _modifyUser = value; } }

    private DateTime _createDate = DateTime.MinValue;
    public DateTime createDate { get { return _createDate; } set { _createDate = value; } }

    private DateTime _modifyDate = DateTime.MinValue;
    public DateTime modifyDate { get { return _modifyDate; } set { _modifyDate = value; } }

    private bool _isActive = false;
    public bool isActive { get { return _isActive; } set { _isActive = value; } }

    private string _Name = string.Empty;
    public string Name { get { return _Name; } set { _Name = value; } }

    private string _Description = string.Empty;
    public string Description { get { return _Description; } set { _Description = value; } }
}
