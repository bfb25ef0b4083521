/*
 * Holds one row of a receipt listing as a serializable record: the patient number and name,
 * medical aid, payment method and who authorised it, the receipt number and payment time, and two
 * amounts.
 */
using System;

namespace framework_business
{
    [Serializable]
    public class oReceiptListing
    {
        #region Private properties storage
        private int _PatientNumber = 0;
        /// <summary>
        /// Both amounts start at 0.00M, whose scale of two means an unset amount prints as 0.00
        /// with ToString.
        /// </summary>
        private decimal _TotalReceiptedAmount = 0.00M;
        private decimal _AmountPaidToAssistantFee = 0.00M;
        /// <summary>
        /// Kept as text rather than DateTime, so the value is stored exactly as supplied, and no
        /// parsing or time-zone handling happens here.
        /// </summary>
        private string _PaymentDateTime = string.Empty;
        private string _ReceiptNumber = string.Empty;
        private string _Patient = string.Empty;
        private string _MedicalAid = string.Empty;
        private string _PaymentMethod = string.Empty;
        private string _PaymentReceiptingAuthorizedBy = string.Empty;

        #endregion


        #region Public properties
        public int PatientNumber { get { return _PatientNumber; } set { _PatientNumber = value; } }

        public decimal TotalReceiptedAmount { get { return _TotalReceiptedAmount; } set { _TotalReceiptedAmount = value; } }

        public decimal AmountPaidToAssistantFee { get { return _AmountPaidToAssistantFee; } set { _AmountPaidToAssistantFee = value; } }

        public string PaymentDateTime { get { return _PaymentDateTime; } set { _PaymentDateTime = value; } }

        public string ReceiptNumber { get { return _ReceiptNumber; } set { _ReceiptNumber = value; } }

        public string Patient { get { return _Patient; } set { _Patient = value; } }

        public string MedicalAid { get { return _MedicalAid; } set { _MedicalAid = value; } }

        public string PaymentMethod { get { return _PaymentMethod; } set { _PaymentMethod = value; } }

        public string PaymentReceiptingAuthorizedBy { get { return _PaymentReceiptingAuthorizedBy; } set { _PaymentReceiptingAuthorizedBy = value; } }

        #endregion

    }
}
