/*
 * Holds one project record as a plain property bag. Every public property reads and writes a
 * private backing field with no checks or side effects. The fields start at 0, false, empty
 * strings and DateTime.MinValue, so a fresh instance is inactive and unnamed until a caller fills
 * it.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class oProject
{
	public int recId
	{
		get { return this._recId; }
		set { this._recId = value; }
	}

	public int categoryId
	{
		get { return this._categoryId; }
		set { this._categoryId = value; }
	}

	public DateTime dateCreated
	{
		get { return this._dateCreated; }
		set { this._dateCreated = value; }
	}

	public DateTime dateUpdated
	{
		get { return this._dateUpdated; }
		set { this._dateUpdated = value; }
	}

	public bool isActive
	{
		get { return this._isActive; }
		set { this._isActive = value; }
	}

	public string customerCode
	{
		get { return this._customerCode; }
		set { this._customerCode = value; }
	}

	public string projectCode
	{
		get { return this._projectCode; }
		set { this._projectCode = value; }
	}

	public string name
	{
		get { return this._name; }
		set { this._name = value; }
	}

	public string description
	{
		get { return this._description; }
		set { this._description = value; }
	}
	
	private int _recId = 0;
	private int _categoryId = 0;
	/// <summary>
	/// Both dates start at DateTime.MinValue, which callers can read as not yet set. Nothing here
	/// stamps dateUpdated when another property changes.
	/// </summary>
	private DateTime _dateCreated = DateTime.MinValue;
	private DateTime _dateUpdated = DateTime.MinValue;
	private bool _isActive = false;
	private string _customerCode = string.Empty;
	private string _projectCode = string.Empty;
	private string _name = string.Empty;
	private string _description = string.Empty;
}
