/*
 * Links an accountId with an eraClaimItemId and keeps a user id, a date and a flag for manual
 * processing and for manual allocation, plus rejected and deleted flags and an original process
 * date, all as plain serializable fields.
 */
using System;

[Serializable()]
public class oMSEraClaimItemAccount
{
	#region Variables

	private Int32 _recId = 0;
	private Int32 _accountId = 0;
	/// <summary>
	/// Each manual step is spread over a user id, a date and a flag in separate fields, and nothing
	/// here sets one when another changes, so callers must update all three together to keep them
	/// consistent.
	/// </summary>
	private Int32 _manualProcessUserId = 0;
	private Int32 _manualAllocateUserId = 0;
	private DateTime _originalProcessDate = DateTime.MinValue;
	private DateTime _manualProcessDate = DateTime.MinValue;
	private DateTime _manualAllocateDate = DateTime.MinValue;
	/// <summary>
	/// All four flags default to false, so a fresh instance reads as not processed, not allocated,
	/// not rejected and not deleted.
	/// </summary>
	private Boolean _manualProcessed = false;
	private Boolean _manualAllocated = false;
	private Boolean _rejected = false;
	private Boolean _deleted = false;
	/// <summary>
	/// eraClaimItemId is a String here, while oMSEraClaimItemGeneralComments and
	/// oMSEraClaimItemResponse use Int32 for the same name.
	/// </summary>
	private String _eraClaimItemId = String.Empty;

	#endregion Variables

	#region Constructor

	public oMSEraClaimItemAccount ()
	{ }

	#endregion Constructor

	#region Properties

	public Int32 recId { get { return this._recId; } set { this._recId = value; } }
	public Int32 accountId { get { return this._accountId; } set { this._accountId = value; } }
	public Int32 manualProcessUserId { get { return this._manualProcessUserId; } set { this._manualProcessUserId = value; } }
	public Int32 manualAllocateUserId { get { return this._manualAllocateUserId; } set { this._manualAllocateUserId = value; } }
	public DateTime originalProcessDate { get { return this._originalProcessDate; } set { this._originalProcessDate = value; } }
	public DateTime manualProcessDate { get { return this._manualProcessDate; } set { this._manualProcessDate = value; } }
	public DateTime manualAllocateDate { get { return this._manualAllocateDate; } set { this._manualAllocateDate = value; } }
	public Boolean manualProcessed { get { return this._manualProcessed; } set { this._manualProcessed = value; } }
	public Boolean manualAllocated { get { return this._manualAllocated; } set { this._manualAllocated = value; } }
	public Boolean rejected { get { return this._rejected; } set { this._rejected = value; } }
	public Boolean deleted { get { return this._deleted; } set { this._deleted = value; } }
	public String eraClaimItemId { get { return this._eraClaimItemId; } set { this._eraClaimItemId = value; } }
	#endregion Properties
}
