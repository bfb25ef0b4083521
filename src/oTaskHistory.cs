/*
 * Records one change to a task. taskId, changeNum, userId, changeDate and changeType describe the
 * change, while the remaining properties repeat oTask's fields, minus custom, so a row can hold
 * the task as it stood. Every property is a plain get and set over a private field. Nothing here
 * fills changeNum or changeDate, or checks that the copied values match the task.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class oTaskHistory
{
	public int recId
	{
		get { return this._recId; }
		set { this._recId = value; }
	}

	public int taskId
	{
		get { return this._taskId; }
		set { this._taskId = value; }
	}

	/// <summary>
	/// changeNum starts at 0 and is never advanced here. Ordering history rows by it works only if
	/// callers set a fresh value for each change, and two rows with the same taskId and changeNum
	/// are not prevented.
	/// </summary>
	public int changeNum
	{
		get { return this._changeNum; }
		set { this._changeNum = value; }
	}

	/// <summary>
	/// userId is a field of its own, apart from the initiatorUserId and assigneeUserId pair also
	/// kept here.
	/// </summary>
	public int userId
	{
		get { return this._userId; }
		set { this._userId = value; }
	}

	public int taskTypeId
	{
		get { return this._taskTypeId; }
		set { this._taskTypeId = value; }
	}

	public int taskCategoryId
	{
		get { return this._taskCategoryId; }
		set { this._taskCategoryId = value; }
	}

	public int taskSnapshotPosX
	{
		get { return this._taskSnapshotPosX; }
		set { this._taskSnapshotPosX = value; }
	}

	public int taskSnapshotPosY
	{
		get { return this._taskSnapshotPosY; }
		set { this._taskSnapshotPosY = value; }
	}

	public int taskPriorityId
	{
		get { return this._taskPriorityId; }
		set { this._taskPriorityId = value; }
	}

	public int initiatorUserId
	{
		get { return this._initiatorUserId; }
		set { this._initiatorUserId = value; }
	}

	public int assigneeUserId
	{
		get { return this._assigneeUserId; }
		set { this._assigneeUserId = value; }
	}

	public int taskStatusId
	{
		get { return this._taskStatusId; }
		set { this._taskStatusId = value; }
	}

	public int canvasId
	{
		get { return this._canvasId; }
		set { this._canvasId = value; }
	}

	public int taskSnapshotId
	{
		get { return this._taskSnapshotId; }
		set { this._taskSnapshotId = value; }
	}

	/// <summary>
	/// changeDate sits beside the copied createdDate, updatedDate and dueDate. All four start at
	/// DateTime.MinValue, so an unset changeDate sorts before every real date.
	/// </summary>
	public DateTime changeDate
	{
		get { return this._changeDate; }
		set { this._changeDate = value; }
	}

	public DateTime createdDate
	{
		get { return this._createdDate; }
		set { this._createdDate = value; }
	}

	public DateTime updatedDate
	{
		get { return this._updatedDate; }
		set { this._updatedDate = value; }
	}

	public DateTime dueDate
	{
		get { return this._dueDate; }
		set { this._dueDate = value; }
	}

	/// <summary>
	/// changeType is free text, and no set of allowed values is defined in this class.
	/// </summary>
	public string changeType
	{
		get { return this._changeType; }
		set { this._changeType = value; }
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

	public string taskNumber
	{
		get { return this._taskNumber; }
		set { this._taskNumber = value; }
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
	
	private int _recId = 0;
	private int _taskId = 0;
	private int _changeNum = 0;
	private int _userId = 0;
	private int _taskTypeId = 0;
	private int _taskCategoryId = 0;
	private int _taskSnapshotPosX = 0;
	private int _taskSnapshotPosY = 0;
	private int _taskPriorityId = 0;
	private int _initiatorUserId = 0;
	private int _assigneeUserId = 0;
	private int _taskStatusId = 0;
	private int _canvasId = 0;
	private int _taskSnapshotId = 0;
	private DateTime _changeDate = DateTime.MinValue;
	private DateTime _createdDate = DateTime.MinValue;
	private DateTime _updatedDate = DateTime.MinValue;
	private DateTime _dueDate = DateTime.MinValue;
	private string _changeType = string.Empty;
	private string _name = string.Empty;
	private string _description = string.Empty;
	private string _taskNumber = string.Empty;
	private string _customerCode = string.Empty;
	private string _projectCode = string.Empty;
}
