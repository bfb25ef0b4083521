/*
 * A named user type with sequence and isActive. The userType string here is the name, while
 * oUser.userType is an int, so the two share a name but not a type.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class oUserType
{
	public int recId
	{
		get { return this._recId; }
		set { this._recId = value; }
	}

	public int sequence
	{
		get { return this._sequence; }
		set { this._sequence = value; }
	}

	public bool isActive
	{
		get { return this._isActive; }
		set { this._isActive = value; }
	}

	public string userType
	{
		get { return this._userType; }
		set { this._userType = value; }
	}
	
	private int _recId = 0;
	private int _sequence = 0;
	private bool _isActive = false;
	private string _userType = string.Empty;
}
