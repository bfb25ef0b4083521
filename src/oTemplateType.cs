/*
 * A named template type with sequence and isActive, the same shape as oTaskStatus and oUserType. A
 * new instance starts inactive with sequence 0.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class oTemplateType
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

	public string templateType
	{
		get { return this._templateType; }
		set { this._templateType = value; }
	}
	
	private int _recId = 0;
	private int _sequence = 0;
	private bool _isActive = false;
	private string _templateType = string.Empty;
}
