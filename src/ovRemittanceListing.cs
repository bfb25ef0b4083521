/*
 * Holds one line of a remittance listing: the patient, a claim and the amount paid on it, plus
 * status, receipt and medical aid text. The properties are plain pass-throughs, so nothing here
 * links PaidAmount to ClaimAmount or Status.
 */
using System;


/// <summary>
/// Runtime serialization captures the private fields, so their names form part of the stored shape.
/// </summary>
[Serializable]
public class ovRemittanceListing
{

    private int _PatientNumber = 0;
    public int PatientNumber
    {
        get { return this._PatientNumber; }
        set { this._PatientNumber = value; }
    }

    private DateTime _Date = DateTime.MinValue;
    public DateTime Date
    {
        get { return this._Date; }
        set { this._Date = value; }
    }

    /// <summary>
    /// Like Date, this defaults to DateTime.MinValue, so a missing birth date reads as year 1.
    /// </summary>
    private DateTime _patientDOB = DateTime.MinValue;
    public DateTime patientDOB
    {
        get { return this._patientDOB; }
        set { this._patientDOB = value; }
    }

    private decimal _ClaimAmount = 0.00M;
    public decimal ClaimAmount
    {
        get { return this._ClaimAmount; }
        set { this._ClaimAmount = value; }
    }

    private decimal _PaidAmount = 0.00M;
    public decimal PaidAmount
    {
        get { return this._PaidAmount; }
        set { this._PaidAmount = value; }
    }

    private string _Status = string.Empty;
    public string Status
    {
        get { return this._Status; }
        set { this._Status = value; }
    }

    private string _ReceiptNumber = string.Empty;
    public string ReceiptNumber
    {
        get { return this._ReceiptNumber; }
        set { this._ReceiptNumber = value; }
    }

    private string _MedicalAid = string.Empty;
    public string MedicalAid
    {
        get { return this._MedicalAid; }
        set { this._MedicalAid = value; }
    }
    private string _Patient = string.Empty;
    public string Patient
    {
        get { return this._Patient; }
        set { this._Patient = value; }
    }

    /// <summary>
    /// This is kept as a string, separate from the integer PatientNumber, and the two are not tied
    /// together here.
    /// </summary>
    private string _patientIdNumber = string.Empty;
    public string patientIdNumber
    {
        get { return this._patientIdNumber; }
        set { this._patientIdNumber = value; }
    }





}
