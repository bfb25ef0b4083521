/*
 * Serializable record of one contact request's name, email, comments and submission time; the
 * email string is not checked for format, and dateSubmitted stays DateTime.MinValue until
 * assigned.
 */
using System;

[Serializable]
public class oContactRequest
{
    private string _comments = string.Empty;
    private int _recId = 0;
    private DateTime _dateSubmitted = DateTime.MinValue;
    private string _name = string.Empty;
    private string _email = string.Empty;

	public string comments { get { return _comments; } set { _comments = value; } }
    public int recId { get { return _recId; } set { _recId = value; } }
    public DateTime dateSubmitted { get { return _dateSubmitted; } set { _dateSubmitted = value; } }
    public string name { get { return _name; } set { _name = value; } }
    public string email { get { return _email; } set { _email = value; } }

	public oContactRequest()
	{
	}
}
