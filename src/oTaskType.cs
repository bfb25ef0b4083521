/*
 * A named task type with an isActive flag and a taskCategoryId int. That id starts at 0 and is not
 * checked against any oTaskCategory record, so any value a caller sets is kept.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class oTaskType
{
	public int recId
	{
		get { return this._recId; }
		set { this._recId = value; }
	}

	public int taskCategoryId
	{
		get { return this._taskCategoryId; }
		set { this._taskCategoryId = value; }
	}

	public bool isActive
	{
		get { return this._isActive; }
		set { this._isActive = value; }
	}

	public string taskType
	{
		get { return this._taskType; }
		set { this._taskType = value; }
	}
	
	private int _recId = 0;
	private int _taskCategoryId = 0;
	private bool _isActive = false;
	private string _taskType = string.Empty;
}
