/*
 * Holds a named page template's header (content id, creating user, creation date and active flag)
 * as serializable fields with pass-through properties.
 */
using System;

[Serializable()]
public class oPageTemplate
{
	#region Variables

	private Int32 _recId = 0;
	/// <summary>
	/// pageTemplateContentId is a plain Int32 whose default 0 is also what an unlinked template
	/// reports, and no check ties it to any content record.
	/// </summary>
	private Int32 _pageTemplateContentId = 0;
	private Int32 _userCreated = 0;
	private DateTime _dateCreated = DateTime.MinValue;
	private Boolean _isActive = false;
	private String _name = String.Empty;

	#endregion Variables

	#region Constructor

	public oPageTemplate ()
	{ }

	#endregion Constructor

	#region Properties

	public Int32 recId { get { return this._recId; } set { this._recId = value; } }
	public Int32 pageTemplateContentId { get { return this._pageTemplateContentId; } set { this._pageTemplateContentId = value; } }
	public Int32 userCreated { get { return this._userCreated; } set { this._userCreated = value; } }
	public DateTime dateCreated { get { return this._dateCreated; } set { this._dateCreated = value; } }
	public Boolean isActive { get { return this._isActive; } set { this._isActive = value; } }
	public String name { get { return this._name; } set { this._name = value; } }
	#endregion Properties
}
