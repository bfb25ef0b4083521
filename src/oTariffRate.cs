/*
 * Holds one rate row keyed by planCode and procedureCode strings, with rate, iHRate and oHRate as
 * decimals starting at 0. Nothing here checks that planCode matches an oTariffPlan code, or keeps
 * a code pair unique.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class oTariffRate
{
	public int recId
	{
		get { return this._recId; }
		set { this._recId = value; }
	}

	public decimal rate
	{
		get { return this._rate; }
		set { this._rate = value; }
	}

	public decimal iHRate
	{
		get { return this._iHRate; }
		set { this._iHRate = value; }
	}

	public decimal oHRate
	{
		get { return this._oHRate; }
		set { this._oHRate = value; }
	}

	public string planCode
	{
		get { return this._planCode; }
		set { this._planCode = value; }
	}

	public string procedureCode
	{
		get { return this._procedureCode; }
		set { this._procedureCode = value; }
	}
	
	private int _recId = 0;
	private decimal _rate = 0;
	private decimal _iHRate = 0;
	private decimal _oHRate = 0;
	private string _planCode = string.Empty;
	private string _procedureCode = string.Empty;
}
