/*
 * Holds an administrator account's data; each property reads or writes a private field with a
 * neutral starting value and no checks.
 */
using System;
using System.Web;

using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography;
using System.Web.UI.WebControls;


/// <summary>
/// Serializable lets instances be kept where ASP.NET serializes objects, such as ViewState.
/// </summary>
[Serializable]
public class oAdministrator
{
    private int _recId = 0;
    /// <summary>
    /// Holds DateTime.MinValue until a logon time is assigned.
    /// </summary>
    private DateTime _dateLoggedOn = DateTime.MinValue;
    private bool _isActive = false;
    private string _modules = string.Empty;
    private string _name = string.Empty;
    private string _email = string.Empty;
    private string _password = string.Empty;
    private bool _isSetup = false;

    public int recId { get { return _recId; } set { _recId = value; } }
    public DateTime dateLoggedOn { get { return _dateLoggedOn; } set { _dateLoggedOn = value; } }
    public bool isActive { get { return _isActive; } set { _isActive = value; } }
    public string modules { get { return _modules; } set { _modules = value; } }
    public string name { get { return _name; } set { _name = value; } }
    public string email { get { return _email; } set { _email = value; } }
    public string password { get { return _password; } set { _password = value; } }
    public bool isSetup { get { return _isSetup; } set { _isSetup = value; } }
}
