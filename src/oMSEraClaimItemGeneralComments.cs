/*
 * Pairs a free-text comment with an Int32 eraClaimItemId and a record id in a serializable holder
 * whose properties only pass values through to private fields; a new instance has 0 for both ids
 * and an empty comment string.
 */
using System;

[Serializable()]
public class oMSEraClaimItemGeneralComments
{
	#region Variables

	private Int32 _recId = 0;
	private Int32 _eraClaimItemId = 0;
	private String _generalComments = String.Empty;

	#endregion Variables

	#region Constructor

	public oMSEraClaimItemGeneralComments ()
	{ }

	#endregion Constructor

	#region Properties

	public Int32 recId { get { return this._recId; } set { this._recId = value; } }
	public Int32 eraClaimItemId { get { return this._eraClaimItemId; } set { this._eraClaimItemId = value; } }
	public String generalComments { get { return this._generalComments; } set { this._generalComments = value; } }
	#endregion Properties
}
