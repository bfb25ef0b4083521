/*
 * Holds one saved note with an Int32 type, an Int32 number and a save date as a serializable
 * record with pass-through properties.
 */
using System;

[Serializable()]
public class oPurchasesExtraNote
{
	#region Variables

	private String _note = String.Empty;
	private Int32 _recId = 0;
	/// <summary>
	/// type and number are bare Int32 values defaulting to 0 whose meanings this type doesn't
	/// define, and dateSaved stays DateTime.MinValue until set.
	/// </summary>
	private Int32 _type = 0;
	private Int32 _number = 0;
	private DateTime _dateSaved = DateTime.MinValue;

	#endregion Variables

	#region Constructor

	public oPurchasesExtraNote ()
	{ }

	#endregion Constructor

	#region Properties

	public String note { get { return this._note; } set { this._note = value; } }
	public Int32 recId { get { return this._recId; } set { this._recId = value; } }
	public Int32 type { get { return this._type; } set { this._type = value; } }
	public Int32 number { get { return this._number; } set { this._number = value; } }
	public DateTime dateSaved { get { return this._dateSaved; } set { this._dateSaved = value; } }
	#endregion Properties
}
