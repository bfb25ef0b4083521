/*
 * Holds one template as a templateName and a templateContent string, with templateTypeId as a
 * plain int. The content is stored as given, with no parsing, size limit or check of its type id.
 */
using System;
using Newtonsoft.Json;

[Serializable]
public class oTemplate
{
	public int recId
	{
		get { return this._recId; }
		set { this._recId = value; }
	}

	public int templateTypeId
	{
		get { return this._templateTypeId; }
		set { this._templateTypeId = value; }
	}

	public string templateContent
	{
		get { return this._templateContent; }
		set { this._templateContent = value; }
	}

	public string templateName
	{
		get { return this._templateName; }
		set { this._templateName = value; }
	}
	
	private int _recId = 0;
	private int _templateTypeId = 0;
	private string _templateContent = string.Empty;
	private string _templateName = string.Empty;
}
