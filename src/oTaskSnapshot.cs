/*
 * Describes one snapshot for a canvas. canvasId and version identify it, fileName and sourcePath
 * are plain strings, and createdByUserId, dateCreated, customerCode and isActive record who made
 * it and its state.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class oTaskSnapshot
{
	public int recId
	{
		get { return this._recId; }
		set { this._recId = value; }
	}

	public int canvasId
	{
		get { return this._canvasId; }
		set { this._canvasId = value; }
	}

	/// <summary>
	/// version starts at 0 and is not advanced here, so a caller storing a new snapshot for the
	/// same canvasId picks the next number itself. Nothing stops two rows from sharing a canvasId
	/// and version.
	/// </summary>
	public int version
	{
		get { return this._version; }
		set { this._version = value; }
	}

	public int createdByUserId
	{
		get { return this._createdByUserId; }
		set { this._createdByUserId = value; }
	}

	public DateTime dateCreated
	{
		get { return this._dateCreated; }
		set { this._dateCreated = value; }
	}

	public bool isActive
	{
		get { return this._isActive; }
		set { this._isActive = value; }
	}

	public string fileName
	{
		get { return this._fileName; }
		set { this._fileName = value; }
	}

	public string customerCode
	{
		get { return this._customerCode; }
		set { this._customerCode = value; }
	}

	public string sourcePath
	{
		get { return this._sourcePath; }
		set { this._sourcePath = value; }
	}
	
	private int _recId = 0;
	private int _canvasId = 0;
	private int _version = 0;
	private int _createdByUserId = 0;
	private DateTime _dateCreated = DateTime.MinValue;
	private bool _isActive = false;
	private string _fileName = string.Empty;
	private string _customerCode = string.Empty;
	private string _sourcePath = string.Empty;
}
