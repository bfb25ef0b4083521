/*
 * A named task status with a sequence int and an isActive flag. Both start at 0 or false, so new
 * statuses are inactive and all tie at sequence 0 until set.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class oTaskStatus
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

	public string taskStatus
	{
		get { return this._taskStatus; }
		set { this._taskStatus = value; }
	}
	
	private int _recId = 0;
	private int _sequence = 0;
	private bool _isActive = false;
	private string _taskStatus = string.Empty;
}
