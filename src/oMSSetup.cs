using System;

/// <summary>
/// class oMSSetup extensions.
/// </summary>
[Serializable()]
public class oMSSetup
{
    /// <summary>
    /// The record identifier
    /// </summary>
    private int _recId = 0;
    /// <summary>
    /// Gets or sets the record identifier.
    /// </summary>
    /// <value>The record identifier.</value>
    public int recId
    {
        // [Serializable] setup record; the serialized form includes every private field.
        get { return _recId; }
        set { _recId = value; }
    }

    /// <summary>
    /// The user
    /// </summary>
    private string _user = string.Empty;
    /// <summary>
    /// Gets or sets the user.
    /// </summary>
    /// <value>The user.</value>
    public string user
    {
        get { return _user; }
        set { _user = value; }
    }

    /// <summary>
    /// The passwd
    /// </summary>
    private string _passwd = string.Empty;
    /// <summary>
    /// Gets or sets the passwd.
    /// </summary>
    /// <value>The passwd.</value>
    public string passwd
    {
        // The password is held as a plain string field, so it is serialized along with the rest of
        // the object.
        get { return _passwd; }
        set { _passwd = value; }
    }

    /// <summary>
    /// The package
    /// </summary>
    private string _package = string.Empty;
    /// <summary>
    /// Gets or sets the package.
    /// </summary>
    /// <value>The package.</value>
    public string package
    {
        get { return _package; }
        set { _package = value; }
    }

    /// <summary>
    /// The name of the software
    /// </summary>
    private string _softwareName = string.Empty;
    /// <summary>
    /// Gets or sets the name of the software.
    /// </summary>
    /// <value>The name of the software.</value>
    public string softwareName
    {
        get { return _softwareName; }
        set { _softwareName = value; }
    }

    /// <summary>
    /// The bp PCNS
    /// </summary>
    private string _bpPCNS = string.Empty;
    /// <summary>
    /// Gets or sets the bp PCNS.
    /// </summary>
    /// <value>The bp PCNS.</value>
    public string bpPCNS
    {
        // The PCNS value is text and is not checked for format.
        get { return _bpPCNS; }
        set { _bpPCNS = value; }
    }

    /// <summary>
    /// The name of the bp
    /// </summary>
    private string _bpName = string.Empty;
    /// <summary>
    /// Gets or sets the name of the bp.
    /// </summary>
    /// <value>The name of the bp.</value>
    public string bpName
    {
        get { return _bpName; }
        set { _bpName = value; }
    }
}
