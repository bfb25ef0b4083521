/*
 * Holds one scan record as a serializable object: integer identifiers, a creation date and a scan
 * date, notes, and pairs of strings where each named value has a matching Path value. Every
 * property reads or replaces its private field directly, with no validation, so nothing keeps a
 * value and its path in step.
 */
using System;

[Serializable]
public class oScans
{
    /// <summary>
    /// Fields with no access modifier are private in C#, so these are reachable only through the
    /// properties below.
    /// </summary>
    int _ID = 0;
    int _PatientID = 0;
    int _CreateUser = 0;
    /// <summary>
    /// Both dates default to DateTime.MinValue since DateTime cannot be null; compare against it to
    /// detect an unset date.
    /// </summary>
    DateTime _CreateDate = DateTime.MinValue;
    DateTime _ScanDate = DateTime.MinValue;
    string _Notes = string.Empty;
    /// <summary>
    /// Field order differs from property order, e.g. _RightLateralPath precedes _RightLateral and
    /// _AP comes last; each property reads its own field by name, so the order changes nothing.
    /// </summary>
    string _Thermography = string.Empty;
    string _ThermographyPath = string.Empty;
    string _sEMGSymmetry = string.Empty;
    string _sEMGSymmetryPath = string.Empty;
    string _sEMGActivity = string.Empty;
    string _RightLateralPath = string.Empty;
    string _APPath = string.Empty;
    string _PA = string.Empty;
    string _PAPath = string.Empty;
    string _LeftLateral = string.Empty;
    string _LeftLateralPath = string.Empty;
    string _RightLateral = string.Empty;
    string _sEMGActivityPath = string.Empty;
    string _RangeOfMotion = string.Empty;
    string _RangeOfMotionPath = string.Empty;
    string _HRV = string.Empty;
    string _HRVPath = string.Empty;
    string _AP = string.Empty;
    /// <summary>
    /// Setting Thermography does not touch ThermographyPath, and the same holds for every other
    /// value and Path pair, so a caller that changes one must set the other itself.
    /// </summary>
    public int ID { get { return _ID; } set { _ID = value; } }
    public int PatientID { get { return _PatientID; } set { _PatientID = value; } }
    public int CreateUser { get { return _CreateUser; } set { _CreateUser=value; } }
    public DateTime CreateDate { get { return _CreateDate; } set { _CreateDate=value; } }
    public DateTime ScanDate { get { return _ScanDate; } set { _ScanDate=value; } }
    public string Notes { get { return _Notes; } set { _Notes=value; } }
    public string Thermography { get { return _Thermography; } set { _Thermography=value; } }
    public string ThermographyPath { get { return _ThermographyPath; } set { _ThermographyPath=value; } }
    public string sEMGSymmetry { get { return _sEMGSymmetry; } set { _sEMGSymmetry=value; } }
    public string sEMGSymmetryPath { get { return _sEMGSymmetryPath; } set { _sEMGSymmetryPath=value; } }
    public string sEMGActivity { get { return _sEMGActivity; } set { _sEMGActivity=value; } }
    public string RightLateralPath { get { return _RightLateralPath; } set { _RightLateralPath=value; } }
    public string APPath { get { return _APPath; } set { _APPath=value; } }
    public string PA { get { return _PA; } set { _PA=value; } }
    public string PAPath { get { return _PAPath; } set { _PAPath=value; } }
    public string LeftLateral { get { return _LeftLateral; } set { _LeftLateral=value; } }
    public string LeftLateralPath { get { return _LeftLateralPath; } set { _LeftLateralPath=value; } }
    public string RightLateral { get { return _RightLateral; } set { _RightLateral=value; } }
    public string sEMGActivityPath { get { return _sEMGActivityPath; } set { _sEMGActivityPath=value; } }
    public string RangeOfMotion { get { return _RangeOfMotion; } set { _RangeOfMotion=value; } }
    public string RangeOfMotionPath { get { return _RangeOfMotionPath; } set { _RangeOfMotionPath=value; } }
    public string HRV { get { return _HRV; } set { _HRV=value; } }
    public string HRVPath { get { return _HRVPath; } set { _HRVPath=value; } }
    public string AP { get { return _AP; } set { _AP = value; } }
}
