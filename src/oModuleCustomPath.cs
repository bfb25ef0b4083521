/*
 * Pairs an Int32 moduleId with a customPath string in a serializable holder; the path is stored as
 * given, with no checks or normalisation.
 */
using System;

[Serializable()]
public class oModuleCustomPath
{
	#region Variables

	private Int32 _moduleId = 0;
	private String _customPath = String.Empty;

	#endregion Variables

	#region Constructor

	public oModuleCustomPath ()
	{ }

	#endregion Constructor

	#region Properties

	public Int32 moduleId { get { return this._moduleId; } set { this._moduleId = value; } }
	public String customPath { get { return this._customPath; } set { this._customPath = value; } }
	#endregion Properties
}
