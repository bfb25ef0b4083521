/*
 * Serializable data holder pairing an integer record id with a symptom type string, exposed
 * through plain get/set properties.
 */
using System;
using System.Data.SqlClient;

[Serializable]
public class oMedicalSymptomType
{
    private int _recId;

    public int recId
    {
        get
        {
            return _recId;
        }
        set
        {
            _recId = value;
        }
    }

    public string symptomType
    {
        get
        {
            return _symptomType;
        }
        set
        {
            _symptomType = value;
        }
    }
    /// <summary>
    /// Starts as an empty string rather than null, so reading symptomType before any assignment
    /// returns "".
    /// </summary>
    private string _symptomType = string.Empty;
}
