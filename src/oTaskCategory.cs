/*
 * A named task category with an isActive flag. New instances start inactive, with recId 0 and an
 * empty taskCategory string, until a caller sets them.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class oTaskCategory
{
	public int recId
	{
		get { return this._recId; }
		set { this._recId = value; }
	}

	public bool isActive
	{
		get { return this._isActive; }
		set { this._isActive = value; }
	}

	public string taskCategory
	{
		get { return this._taskCategory; }
		set { this._taskCategory = value; }
	}
	
	private int _recId = 0;
	private bool _isActive = false;
	private string _taskCategory = string.Empty;
}
