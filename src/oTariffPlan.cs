/*
 * Describes a tariff plan by code and name, with three decimal percentages, a liableIndicator int
 * and a claimActivated flag. Every value starts at zero, false or empty, and the setters store
 * whatever they are given.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class oTariffPlan
{
	public string notes
	{
		get { return this._notes; }
		set { this._notes = value; }
	}

	public int recId
	{
		get { return this._recId; }
		set { this._recId = value; }
	}

	public int liableIndicator
	{
		get { return this._liableIndicator; }
		set { this._liableIndicator = value; }
	}

	public bool claimActivated
	{
		get { return this._claimActivated; }
		set { this._claimActivated = value; }
	}

	/// <summary>
	/// No range or scale is enforced on the three percentages, so whether 15 or 0.15 stands for
	/// fifteen percent is decided by the code that fills them.
	/// </summary>
	public decimal liablePercent
	{
		get { return this._liablePercent; }
		set { this._liablePercent = value; }
	}

	public decimal iHPercent
	{
		get { return this._iHPercent; }
		set { this._iHPercent = value; }
	}

	public decimal oHPercent
	{
		get { return this._oHPercent; }
		set { this._oHPercent = value; }
	}

	public string code
	{
		get { return this._code; }
		set { this._code = value; }
	}

	public string name
	{
		get { return this._name; }
		set { this._name = value; }
	}
	
	private string _notes = string.Empty;
	private int _recId = 0;
	private int _liableIndicator = 0;
	private bool _claimActivated = false;
	private decimal _liablePercent = 0;
	private decimal _iHPercent = 0;
	private decimal _oHPercent = 0;
	private string _code = string.Empty;
	private string _name = string.Empty;
}
