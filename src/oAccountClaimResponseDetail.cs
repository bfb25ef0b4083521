/*
 * Holds one line of a claim response: three integer identifiers, thirteen decimal amounts and five
 * strings for the item description, tracking reference and responder. Every property passes
 * straight through to its private field, so amounts are stored exactly as assigned and none is
 * computed from the others. In particular, totalAmount, totalPatientLiable and totalMedicalLiable
 * are not sums of the other fields in this class. Decimals start at 0 and strings at an empty
 * string.
 */
using System;

/// <summary>
/// Serializable, so renaming a private field changes the stored form of existing instances.
/// </summary>
[System.Serializable]
public class oAccountClaimResponseDetail
    {
        /// <summary>
        /// recId is this line's own key under the PrimaryKey region; the class does not check
        /// responseId and claimLogId against it or against each other.
        /// </summary>
        private int _recId;
        #region [PrimaryKey]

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

        #endregion

        private int _responseId;
        #region [ResponseId]

        public int responseId
        {
            get
            {
                return _responseId;
            }
            set
            {
                _responseId = value;
            }
        }

        #endregion

        private int _claimLogId;
        #region [ClaimLogId]

        public int claimLogId
        {
            get
            {
                return _claimLogId;
            }
            set
            {
                _claimLogId = value;
            }
        }

        #endregion  

        /// <summary>
        /// decimal keeps base-10 fractions exact: adding 0.10 ten times gives exactly 1.00, which a
        /// double would not. Changing these amounts to double would alter how money values round.
        /// </summary>
        private decimal _treatmentClaimedAmount;
        #region [TreatmentClaimedAmount]

        public decimal treatmentClaimedAmount
        {
            get
            {
                return _treatmentClaimedAmount;
            }
            set
            {
                _treatmentClaimedAmount = value;
            }
        }

        #endregion  

        /// <summary>
        /// Negative or zero values are stored as given; no setter checks a range or sign.
        /// </summary>
        private decimal _patientLiableAmount;
        #region [PatientLiableAmount]

        public decimal patientLiableAmount
        {
            get
            {
                return _patientLiableAmount;
            }
            set
            {
                _patientLiableAmount = value;
            }
        }

        #endregion  

        private decimal _authAmountToProvider;
        #region [AuthAmountToProvider]

        public decimal authAmountToProvider
        {
            get
            {
                return _authAmountToProvider;
            }
            set
            {
                _authAmountToProvider = value;
            }
        }

        #endregion  

        private decimal _discountAmount;
        #region [DiscountAmount]

        public decimal discountAmount
        {
            get
            {
                return _discountAmount;
            }
            set
            {
                _discountAmount = value;
            }
        }

        #endregion  

        private decimal _overchargedAmount;
        #region [OverchargedAmount]

        public decimal overchargedAmount
        {
            get
            {
                return _overchargedAmount;
            }
            set
            {
                _overchargedAmount = value;
            }
        }

        #endregion  

        private decimal _patientLevyAmount;
        #region [PatientLevyAmount]

        public decimal patientLevyAmount
        {
            get
            {
                return _patientLevyAmount;
            }
            set
            {
                _patientLevyAmount = value;
            }
        }

        #endregion  

        /// <summary>
        /// totalMedicalLiable and the later totals are plain stored values: setting
        /// patientLiableAmount, for example, leaves totalPatientLiable unchanged.
        /// </summary>
        private decimal _totalMedicalLiable;
        #region [TotalMedicalLiable]

        public decimal totalMedicalLiable
        {
            get
            {
                return _totalMedicalLiable;
            }
            set
            {
                _totalMedicalLiable = value;
            }
        }

        #endregion  

        /// <summary>
        /// mmapSurcharge is stored like the other amounts, with a default of 0 and no rule tying it
        /// to the totals.
        /// </summary>
        private decimal _mmapSurcharge;
        #region [MmapSurcharge]

        public decimal mmapSurcharge
        {
            get
            {
                return _mmapSurcharge;
            }
            set
            {
                _mmapSurcharge = value;
            }
        }

        #endregion  

        private decimal _patientCoPaymentAmount;
        #region [PatientCoPaymentAmount]

        public decimal patientCoPaymentAmount
        {
            get
            {
                return _patientCoPaymentAmount;
            }
            set
            {
                _patientCoPaymentAmount = value;
            }
        }

        #endregion
       
        private decimal _medicalFundLiableAmount;
        #region [MedicalFundLiableAmount]

        public decimal medicalFundLiableAmount
        {
            get
            {
                return _medicalFundLiableAmount;
            }
            set
            {
                _medicalFundLiableAmount = value;
            }
        }

        #endregion  

        private decimal _memberReimbursementAmount;
        #region [MemberReimbursementAmount]

        public decimal memberReimbursementAmount
        {
            get
            {
                return _memberReimbursementAmount;
            }
            set
            {
                _memberReimbursementAmount = value;
            }
        }

        #endregion  

        /// <summary>
        /// A caller that needs the totals to agree with the component amounts must set both;
        /// assigning 100 to treatmentClaimedAmount leaves totalAmount at 0 until it is set too.
        /// </summary>
        private decimal _totalAmount;
        #region [TotalAmount]

        public decimal totalAmount
        {
            get
            {
                return _totalAmount;
            }
            set
            {
                _totalAmount = value;
            }
        }

        #endregion  

        private decimal _totalPatientLiable;
        #region [TotalPatientLiable]

        public decimal totalPatientLiable
        {
            get
            {
                return _totalPatientLiable;
            }
            set
            {
                _totalPatientLiable = value;
            }
        }

        #endregion 

        private string _description = string.Empty;
        #region [Description]

        public string description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        #endregion 

        /// <summary>
        /// The tracking number is text, so leading zeros and non-digit characters are kept exactly
        /// as assigned.
        /// </summary>
        private string _claimRefTrackingNo = string.Empty;
        #region [ClaimRefTrackingNo]

        public string claimRefTrackingNo
        {
            get
            {
                return _claimRefTrackingNo;
            }
            set
            {
                _claimRefTrackingNo = value;
            }
        }

        #endregion 

        /// <summary>
        /// Unlike the history and header records, this class has no ResponseLevel field; it carries
        /// only the result, party and delivery type strings.
        /// </summary>
        private string _ResponseResult = string.Empty;
        #region [ResponseResult]

        public string ResponseResult
        {
            get
            {
                return _ResponseResult;
            }
            set
            {
                _ResponseResult = value;
            }
        }

        #endregion 

        private string _RespondingParty = string.Empty;
        #region [RespondingParty]

        public string RespondingParty
        {
            get
            {
                return _RespondingParty;
            }
            set
            {
                _RespondingParty = value;
            }
        }

        #endregion 

        private string _DeliveryType = string.Empty;
        #region [DeliveryType]

        public string DeliveryType
        {
            get
            {
                return _DeliveryType;
            }
            set
            {
                _DeliveryType = value;
            }
        }

        #endregion 

    }
