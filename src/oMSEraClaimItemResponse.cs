/*
 * Holds one response code and its description for a claim item as a serializable pair of strings,
 * alongside an Int32 record id and an Int32 eraClaimItemId.
 */
using System;

[Serializable()]
public class oMSEraClaimItemResponse
{
	#region Variables

	private Int32 _recId = 0;
	private Int32 _eraClaimItemId = 0;
	/// <summary>
	/// Code and description are independent strings, and nothing here looks one up from the other
	/// or keeps them matched.
	/// </summary>
	private String _responseCode = String.Empty;
	private String _responseDescription = String.Empty;

	#endregion Variables

	#region Constructor

	public oMSEraClaimItemResponse ()
	{ }

	#endregion Constructor

	#region Properties

	public Int32 recId { get { return this._recId; } set { this._recId = value; } }
	public Int32 eraClaimItemId { get { return this._eraClaimItemId; } set { this._eraClaimItemId = value; } }
	public String responseCode { get { return this._responseCode; } set { this._responseCode = value; } }
	public String responseDescription { get { return this._responseDescription; } set { this._responseDescription = value; } }
	#endregion Properties
}
