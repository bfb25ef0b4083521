/*
 * Represents one row of an invoice listing: patient number and name, medical aid, authoriser,
 * invoice number, date text and five amounts, all stored as set.
 */
using System;

namespace Framework.Business.Frontend
{
    [Serializable]
    public class oInvoiceListing {
        #region Public Properties
        public int PatientNumber { get => _PatientNumber; set => _PatientNumber = value; }
        public decimal NettAmount { get => _NettAmount; set => _NettAmount = value; }
        public decimal AssistantFee { get => _AssistantFee; set => _AssistantFee = value; }
        public decimal VatAmount { get => _VatAmount; set => _VatAmount = value; }
        /// <summary>
        /// TotalBilling is not calculated from the other amounts; for example, setting NettAmount
        /// 200, AssistantFee 50 and VatAmount 37.50 leaves TotalBilling at 0 until a caller assigns
        /// it, so the parts and the total can disagree.
        /// </summary>
        public decimal TotalBilling { get => _TotalBilling; set => _TotalBilling = value; }
        /// <summary>
        /// InvoicedDateTime is text, so no date parsing or culture handling happens here.
        /// </summary>
        public string InvoicedDateTime { get => _InvoicedDateTime; set => _InvoicedDateTime = value; }
        public string InvoiceNumber { get => _InvoiceNumber; set => _InvoiceNumber = value; }
        public string Patient { get => _Patient; set => _Patient = value; }
        public string MedicalAid { get => _MedicalAid; set => _MedicalAid = value; }
        public string InvoiceAuthorizedBy { get => _InvoiceAuthorizedBy; set => _InvoiceAuthorizedBy = value; }
        #endregion
        #region Private Properties
        private int _PatientNumber = 0 ;
        private decimal _NettAmount = 0 ;
        private decimal _AssistantFee = 0 ;
        private decimal _VatAmount = 0 ;
        private decimal _TotalBilling = 0 ;
        private string _InvoicedDateTime = string .Empty ;
        private string _InvoiceNumber = string .Empty ;
        private string _Patient = string.Empty ;
        private string _MedicalAid = string .Empty ;
        private string _InvoiceAuthorizedBy = string .Empty ;
        #endregion
    }
}
