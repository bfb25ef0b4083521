/*
 * A named task priority with recId and isActive. It has no sequence field, unlike oTaskStatus, so
 * any ordering of priorities is decided outside this class.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class oTaskPriority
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

	public string taskPriority
	{
		get { return this._taskPriority; }
		set { this._taskPriority = value; }
	}
	
	private int _recId = 0;
	private bool _isActive = false;
	private string _taskPriority = string.Empty;
}
