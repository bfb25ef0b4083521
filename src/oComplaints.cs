/*
 * Holds one serializable record made up of a pkID, an fkPatientID, an integer Status, an UpdatedBy
 * user and UpdatedDate, a ComplaintHeader, and a set of short-named string properties. Every
 * property is a plain pass-through to a private field, with no validation and no link between
 * members, so setting Status changes neither UpdatedDate nor UpdatedBy. The declaration order does
 * not follow the numbering: D2 to D6 sit after DT7, and DT1 comes last.
 */
using System;

[Serializable]
public class oComplaints
{
    public int pkID
    {
        get { return _pkID; }
        set { _pkID = value; }
    }

    public int fkPatientID
    {
        get { return _fkPatientID; }
        set { _fkPatientID = value; }
    }

    /// <summary>
    /// Status is a bare int that nothing here ties to a list of allowed values, so any int, 0
    /// included, is stored as given.
    /// </summary>
    public int Status
    {
        get { return _Status; }
        set { _Status = value; }
    }

    public int UpdatedBy
    {
        get { return _UpdatedBy; }
        set { _UpdatedBy = value; }
    }

    /// <summary>
    /// The caller must set UpdatedDate, because a fresh instance holds DateTime.MinValue.
    /// </summary>
    public DateTime UpdatedDate
    {
        get { return _UpdatedDate; }
        set { _UpdatedDate = value; }
    }

    public string ComplaintHeader
    {
        get { return _ComplaintHeader; }
        set { _ComplaintHeader = value; }
    }

    /// <summary>
    /// Each string property below starts as string.Empty, but a setter given null stores null, so
    /// readers cannot assume the value is non-null.
    /// </summary>
    public string Q1
    {
        get { return _Q1; }
        set { _Q1 = value; }
    }

    public string Q2
    {
        get { return _Q2; }
        set { _Q2 = value; }
    }

    public string Q3
    {
        get { return _Q3; }
        set { _Q3 = value; }
    }

    public string Q4
    {
        get { return _Q4; }
        set { _Q4 = value; }
    }

    public string D1
    {
        get { return _D1; }
        set { _D1 = value; }
    }

    public string IMG_View
    {
        get { return _IMG_View; }
        set { _IMG_View = value; }
    }

    public string DT2
    {
        get { return _DT2; }
        set { _DT2 = value; }
    }

    public string DT3
    {
        get { return _DT3; }
        set { _DT3 = value; }
    }

    public string DT4
    {
        get { return _DT4; }
        set { _DT4 = value; }
    }

    public string DT5
    {
        get { return _DT5; }
        set { _DT5 = value; }
    }

    public string DT6
    {
        get { return _DT6; }
        set { _DT6 = value; }
    }

    public string DT7
    {
        get { return _DT7; }
        set { _DT7 = value; }
    }
    public string D2
    {
        get { return _D2; }
        set { _D2 = value; }
    }
    public string D3
    {
        get { return _D3; }
        set { _D3 = value; }
    }
    public string D4
    {
        get { return _D4; }
        set { _D4 = value; }
    }
    public string D5
    {
        get { return _D5; }
        set { _D5 = value; }
    }
    public string D6
    {
        get { return _D6; }
        set { _D6 = value; }
    }

    public string DT1
    {
        get { return _DT1; }
        set { _DT1 = value; }
    }

    /// <summary>
    /// Under runtime serialization these private fields, not the properties, are what gets written,
    /// so renaming a field changes the serialized form.
    /// </summary>
    private int _pkID = 0;
    private int _fkPatientID = 0;
    private int _Status = 0;
    private int _UpdatedBy = 0;
    private DateTime _UpdatedDate = DateTime.MinValue;
    private string _ComplaintHeader = string.Empty;
    private string _Q1 = string.Empty;
    private string _Q2 = string.Empty;
    private string _Q3 = string.Empty;
    private string _Q4 = string.Empty;
    private string _D1 = string.Empty;
    private string _IMG_View = string.Empty;
    private string _DT2 = string.Empty;
    private string _DT3 = string.Empty;
    private string _DT4 = string.Empty;
    private string _DT5 = string.Empty;
    private string _DT6 = string.Empty;
    private string _DT7 = string.Empty;
    private string _D2 = string.Empty;
    private string _D3 = string.Empty;
    private string _D4 = string.Empty;
    private string _D5 = string.Empty;
    private string _D6 = string.Empty;
    private string _DT1 = string.Empty;

    public oComplaints()
    {
    }
}
