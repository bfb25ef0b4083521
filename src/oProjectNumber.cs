/*
 * Pairs a custCode and prefix with a lastNumberUsed counter that starts at 0. The class never
 * increments it, so any numbering step happens in callers, which read, add and write it back.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class oProjectNumber
{
	public int recId
	{
		get { return this._recId; }
		set { this._recId = value; }
	}

	public int lastNumberUsed
	{
		get { return this._lastNumberUsed; }
		set { this._lastNumberUsed = value; }
	}

	public string custCode
	{
		get { return this._custCode; }
		set { this._custCode = value; }
	}

	public string prefix
	{
		get { return this._prefix; }
		set { this._prefix = value; }
	}
	
	private int _recId = 0;
	private int _lastNumberUsed = 0;
	private string _custCode = string.Empty;
	private string _prefix = string.Empty;
}
