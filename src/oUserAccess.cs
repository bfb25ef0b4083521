/*
 * Pairs a userId with an allowCredit flag that starts false. Nothing here stops two rows from
 * existing for one userId.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class oUserAccess
{
	public int recId
	{
		get { return this._recId; }
		set { this._recId = value; }
	}

	public int userId
	{
		get { return this._userId; }
		set { this._userId = value; }
	}

	public bool allowCredit
	{
		get { return this._allowCredit; }
		set { this._allowCredit = value; }
	}
	
	private int _recId = 0;
	private int _userId = 0;
	private bool _allowCredit = false;
}
