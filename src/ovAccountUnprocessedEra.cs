/*
 * Holds one record of patient, medical scheme and payment values as a serializable container. Each
 * property reads and writes its own private field without checks, so callers fill an instance
 * field by field and read it back unchanged.
 */
using System;

[Serializable]
public class ovAccountUnprocessedEra
{
    int _recId = 0;
    /// <summary>
    /// DateTime cannot be null here, so both dates read as DateTime.MinValue until set. The amounts
    /// start at zero, and the class does not relate PaidAmount to ClaimAmount.
    /// </summary>
    DateTime _Date = DateTime.MinValue;
    DateTime _patientDOB = DateTime.MinValue;
    decimal _ClaimAmount = 0;
    decimal _PaidAmount = 0;
    string _EraStatus = string.Empty;
    string _PatientName = string.Empty;
    string _patientSurname = string.Empty;
    string _patientIdNumber = string.Empty;
    string _medicalSchemeName = string.Empty;

    public int recId { get => _recId; set => _recId = value; }
    public DateTime Date { get => _Date; set => _Date = value; }
    public DateTime patientDOB { get => _patientDOB; set => _patientDOB = value; }
    public decimal ClaimAmount { get => _ClaimAmount; set => _ClaimAmount = value; }
    public decimal PaidAmount { get => _PaidAmount; set => _PaidAmount = value; }
    public string EraStatus { get => _EraStatus; set => _EraStatus = value; }
    public string PatientName { get => _PatientName; set => _PatientName = value; }
    public string patientSurname { get => _patientSurname; set => _patientSurname = value; }
    public string patientIdNumber { get => _patientIdNumber; set => _patientIdNumber = value; }
    public string medicalSchemeName { get => _medicalSchemeName; set => _medicalSchemeName = value; }
}
