/*
 * Carries one task's state as settable properties. These are integer ids for type, category,
 * status, priority, canvas, snapshot and the initiating and assigned users, a snapshot position,
 * three dates and several strings. Every id starts at 0 and every date at DateTime.MinValue, so an
 * unsaved or unassigned task reads as zeros. oTaskHistory repeats all of these fields except
 * custom.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class oTask
{
	public string description
	{
		get { return this._description; }
		set { this._description = value; }
	}

	public int recId
	{
		get { return this._recId; }
		set { this._recId = value; }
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

	public int initiatorUserId
	{
		get { return this._initiatorUserId; }
		set { this._initiatorUserId = value; }
	}

	/// <summary>
	/// 0 is the starting value, so a task with no assignee looks the same as one assigned to a user
	/// whose id is 0.
	/// </summary>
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
	/// The snapshot position is two plain ints with no bounds, so negative values or points outside
	/// the snapshot are accepted.
	/// </summary>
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

	/// <summary>
	/// dueDate keeps DateTime.MinValue until set, so a comparison with the current time treats an
	/// unset due date as long past.
	/// </summary>
	public DateTime dueDate
	{
		get { return this._dueDate; }
		set { this._dueDate = value; }
	}

	public string name
	{
		get { return this._name; }
		set { this._name = value; }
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

	/// <summary>
	/// custom is free text with no format checked here, and it has no counterpart in oTaskHistory.
	/// </summary>
	public string custom
	{
		get { return this._custom; }
		set { this._custom = value; }
	}
	
	private string _description = string.Empty;
	private int _recId = 0;
	private int _taskTypeId = 0;
	private int _taskCategoryId = 0;
	private int _initiatorUserId = 0;
	private int _assigneeUserId = 0;
	private int _taskStatusId = 0;
	private int _canvasId = 0;
	private int _taskSnapshotId = 0;
	private int _taskSnapshotPosX = 0;
	private int _taskSnapshotPosY = 0;
	private int _taskPriorityId = 0;
	private DateTime _createdDate = DateTime.MinValue;
	private DateTime _updatedDate = DateTime.MinValue;
	private DateTime _dueDate = DateTime.MinValue;
	private string _name = string.Empty;
	private string _taskNumber = string.Empty;
	private string _customerCode = string.Empty;
	private string _projectCode = string.Empty;
	private string _custom = string.Empty;
}
