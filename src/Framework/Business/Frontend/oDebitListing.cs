/*
 * Represents one row of a debit note listing: patient number and name, medical aid, authoriser,
 * note number, date text and three amounts. All values are stored exactly as set, with nothing
 * computed.
 */
using System;

namespace Framework.Business.Frontend
{
    [Serializable]
    public class oDebitListing
    {
        #region Public Properties
        public int PatientNumber {get => _PatientNumber;set => _PatientNumber = value;}
        public decimal NettAmount {get => _NettAmount;set => _NettAmount = value;}
        public decimal VatAmount {get => _VatAmount;set => _VatAmount = value;}
        /// <summary>
        /// TotalDebitNoteAmount is stored on its own rather than derived from NettAmount plus
        /// VatAmount; for example, setting NettAmount 100 and VatAmount 15 leaves the total at 0
        /// until a caller assigns it.
        /// </summary>
        public decimal TotalDebitNoteAmount {get => _TotalDebitNoteAmount;set => _TotalDebitNoteAmount = value;}
        /// <summary>
        /// DebitNoteDateTime is a string, so its format is whatever the producer wrote and it sorts
        /// as text, not as a date.
        /// </summary>
        public string DebitNoteDateTime {get => _DebitNoteDateTime;set => _DebitNoteDateTime = value;}
        public string DebitNoteNumber {get => _DebitNoteNumber;set => _DebitNoteNumber = value;}
        public string Patient {get => _Patient;set => _Patient = value;}
        public string MedicalAid {get => _MedicalAid;set => _MedicalAid = value;}
        public string DebitNoteAuthorizedBy {get => _DebitNoteAuthorizedBy;set => _DebitNoteAuthorizedBy = value;}
        #endregion
        #region Private Properties
        private int _PatientNumber = 0 ;
        private decimal _NettAmount = 0;
        private decimal _VatAmount = 0;
        private decimal _TotalDebitNoteAmount = 0;
        private string _DebitNoteDateTime = string.Empty;
        private string _DebitNoteNumber = string.Empty;
        private string _Patient = string.Empty;
        private string _MedicalAid = string.Empty;
        private string _DebitNoteAuthorizedBy = string.Empty;
        #endregion
    }
}
