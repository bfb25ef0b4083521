/*
 * Describes one control on a page template by its text, tag and URL, plus Int32 ids for the
 * template, an attachment and a surface, all held in serializable fields without logic.
 */
using System;

[Serializable()]
public class oPageTemplateControl
{
	#region Variables

	private Int32 _recId = 0;
	private Int32 _pageTemplateId = 0;
	/// <summary>
	/// Each id defaults to 0, which can't be told apart from a stored 0, and nothing here checks
	/// that the ids point at existing records.
	/// </summary>
	private Int32 _controlAttachmentId = 0;
	private Int32 _controlSurfaceId = 0;
	private String _controlText = String.Empty;
	private String _controlTag = String.Empty;
	private String _controlUrl = String.Empty;

	#endregion Variables

	#region Constructor

	public oPageTemplateControl ()
	{ }

	#endregion Constructor

	#region Properties

	public Int32 recId { get { return this._recId; } set { this._recId = value; } }
	public Int32 pageTemplateId { get { return this._pageTemplateId; } set { this._pageTemplateId = value; } }
	public Int32 controlAttachmentId { get { return this._controlAttachmentId; } set { this._controlAttachmentId = value; } }
	public Int32 controlSurfaceId { get { return this._controlSurfaceId; } set { this._controlSurfaceId = value; } }
	public String controlText { get { return this._controlText; } set { this._controlText = value; } }
	public String controlTag { get { return this._controlTag; } set { this._controlTag = value; } }
	public String controlUrl { get { return this._controlUrl; } set { this._controlUrl = value; } }
	#endregion Properties
}
