/*
 * Holds one X-ray record as a serializable object: integer identifiers, creation and X-ray dates,
 * notes, and four pairs of name and Path strings. Each property reads or replaces its field
 * directly with no checks.
 */
using System;

[Serializable]
public class oXRays
{
    /// <summary>
    /// All integers start at 0, the same value an explicit 0 produces.
    /// </summary>
    private int _ID = 0;
    private int _PatientID = 0;
    private int _CreateUser = 0;
    /// <summary>
    /// DateTime cannot be null, so unset dates read as DateTime.MinValue; compare against it to
    /// detect a missing date.
    /// </summary>
    private DateTime _CreateDate = DateTime.MinValue;
    private DateTime _XRayDate = DateTime.MinValue;
    private string _Notes = string.Empty;
    /// <summary>
    /// Each value and its Path partner are separate fields; assigning LateralCervical leaves
    /// LateralCervicalPath unchanged, so callers must update both.
    /// </summary>
    private string _LateralCervical = string.Empty;
    private string _LateralCervicalPath = string.Empty;
    private string _APCervical = string.Empty;
    private string _APCervicalPath = string.Empty;
    private string _LateralLumbar = string.Empty;
    private string _LateralLumbarPath = string.Empty;
    private string _APLumbar = string.Empty;
    private string _APLumbarPath = string.Empty;
    public int ID { get { return _ID; } set { _ID = value; } }
    public int PatientID { get { return _PatientID; } set { _PatientID = value; } }
    public int CreateUser { get { return _CreateUser; } set { _CreateUser=value; } }
    public DateTime CreateDate { get { return _CreateDate; } set { _CreateDate=value; } }
    public DateTime XRayDate { get { return _XRayDate; } set { _XRayDate=value; } }
    public string Notes { get { return _Notes; } set { _Notes = value; } }
    public string LateralCervical { get { return _LateralCervical;} set { _LateralCervical = value; } }
    public string LateralCervicalPath { get { return _LateralCervicalPath; } set {_LateralCervicalPath=value; } }
    public string APCervical { get { return _APCervical;} set { _APCervical=value; } }
    public string APCervicalPath { get { return _APCervicalPath; } set { _APCervicalPath = value; } }
    public string LateralLumbar { get { return _LateralLumbar;} set { _LateralLumbar = value; } }
    public string LateralLumbarPath { get { return _LateralLumbarPath;} set { _LateralLumbarPath = value; } }
    public string APLumbar { get { return _APLumbar; } set { _APLumbar = value; } }
    public string APLumbarPath { get { return _APLumbarPath;} set { _APLumbarPath=value; } }
}
