/*
 * Holds one treatment type as a serializable object: an integer identifier, an active flag and
 * name, description and code text, each behind an unchecked pass-through property.
 */
using System;


/// <summary>
/// Serializable() with empty parentheses is the same attribute as [Serializable].
/// </summary>
[Serializable()]
public class oTreatmentTypes
{
    #region Private Variables

    private int _treatmentTypeID = 0;
    /// <summary>
    /// isActive starts false, so a new instance reads as inactive until set.
    /// </summary>
    private bool _isActive = false;
    private string _treatmentTypeName = string.Empty;
    private string _treatmentTypeDescription = string.Empty;
    private string _treatmentTypeCode = string.Empty;
    #endregion

    #region Public Variables

    public int treatmentTypeID { get { return _treatmentTypeID; } set { _treatmentTypeID = value; } }
    public bool isActive { get { return _isActive; } set { _isActive = value; } }
    public string treatmentTypeName { get { return _treatmentTypeName; } set { _treatmentTypeName = value; } }
    public string treatmentTypeDescription { get { return _treatmentTypeDescription; } set { _treatmentTypeDescription = value; } }
    public string treatmentTypeCode { get { return _treatmentTypeCode; } set { _treatmentTypeCode = value; } }
    #endregion
}
