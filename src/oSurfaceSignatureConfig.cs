/*
 * Holds display and edit settings for one signature field. fieldId is a plain int, three flags
 * switch photo inclusion and editing, and three strings carry the label, disclaimer and editRoles.
 * All flags start false, so a new instance includes no photo and allows no edits until set.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class oSurfaceSignatureConfig
{
	public int recId
	{
		get { return this._recId; }
		set { this._recId = value; }
	}

	public int fieldId
	{
		get { return this._fieldId; }
		set { this._fieldId = value; }
	}

	public bool includePhoto
	{
		get { return this._includePhoto; }
		set { this._includePhoto = value; }
	}

	public bool allowPhotoEdit
	{
		get { return this._allowPhotoEdit; }
		set { this._allowPhotoEdit = value; }
	}

	public bool allowSignatureEdit
	{
		get { return this._allowSignatureEdit; }
		set { this._allowSignatureEdit = value; }
	}

	public string labelText
	{
		get { return this._labelText; }
		set { this._labelText = value; }
	}

	public string disclaimer
	{
		get { return this._disclaimer; }
		set { this._disclaimer = value; }
	}

	/// <summary>
	/// editRoles is a single string, so any list format inside it is parsed by callers, not here.
	/// </summary>
	public string editRoles
	{
		get { return this._editRoles; }
		set { this._editRoles = value; }
	}
	
	private int _recId = 0;
	private int _fieldId = 0;
	private bool _includePhoto = false;
	private bool _allowPhotoEdit = false;
	private bool _allowSignatureEdit = false;
	private string _labelText = string.Empty;
	private string _disclaimer = string.Empty;
	private string _editRoles = string.Empty;
}
