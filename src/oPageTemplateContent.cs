/*
 * Stores a template body string with a name, record id and active flag as a serializable record;
 * the body text is kept exactly as assigned, with no parsing here.
 */
using System;

[Serializable()]
public class oPageTemplateContent
{
	#region Variables

	private Int32 _recId = 0;
	private String _templateContent = String.Empty;
	/// <summary>
	/// isActive defaults to false, so new content reads as inactive.
	/// </summary>
	private Boolean _isActive = false;
	private String _name = String.Empty;

	#endregion Variables

	#region Constructor

	public oPageTemplateContent ()
	{ }

	#endregion Constructor

	#region Properties

	public Int32 recId { get { return this._recId; } set { this._recId = value; } }
	public String templateContent { get { return this._templateContent; } set { this._templateContent = value; } }
	public Boolean isActive { get { return this._isActive; } set { this._isActive = value; } }
	public String name { get { return this._name; } set { this._name = value; } }
	#endregion Properties
}
