/*
 * Serializable record of one credit note line: patient details, the note number and who authorized
 * it, a date-time string and three decimal amounts, all set and read directly.
 */
using System;

[Serializable]
public class oCreditListing
{
    private int _PatientNumber = 0;
    private decimal _NettAmount = 0;
    private decimal _VatAmount = 0;
    /// <summary>
    /// TotalCreditNoteAmount is stored, not computed: setting NettAmount to 100 and VatAmount to 15
    /// leaves it at 0 until it is assigned, and no check ties it to their sum.
    /// </summary>
    private decimal _TotalCreditNoteAmount = 0;
    /// <summary>
    /// CreditNoteDateTime is a string, so no date parsing or format check happens here.
    /// </summary>
    private string _CreditNoteDateTime = string.Empty;
    private string _CreditNoteNumber = string.Empty;
    private string _Patient = string.Empty;
    private string _MedicalAid = string.Empty;
    private string _CreditNoteAuthorizedBy = string.Empty;

    public int PatientNumber { get { return _PatientNumber; } set { _PatientNumber = value; } }
    public decimal NettAmount { get { return _NettAmount; } set { _NettAmount = value; } }
    public decimal VatAmount { get { return _VatAmount; } set { _VatAmount = value; } }
    public decimal TotalCreditNoteAmount { get { return _TotalCreditNoteAmount; } set { _TotalCreditNoteAmount = value; } }
    public string CreditNoteDateTime { get { return _CreditNoteDateTime; } set { _CreditNoteDateTime = value; } }
    public string CreditNoteNumber { get { return _CreditNoteNumber; } set { _CreditNoteNumber = value; } }
    public string Patient { get { return _Patient; } set { _Patient = value; } }
    public string MedicalAid { get { return _MedicalAid; } set { _MedicalAid = value; } }
    public string CreditNoteAuthorizedBy { get { return _CreditNoteAuthorizedBy; } set { _CreditNoteAuthorizedBy = value; } }

    public oCreditListing()
    {
    }
}
