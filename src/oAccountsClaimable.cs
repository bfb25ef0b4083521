/*
 * Represents one claimable item: identifiers, the service date, a reversal flag, three amounts,
 * and text fields for patient, plan, diagnosis and response. All members are private fields behind
 * plain get/set properties, so the class applies no rules. Amounts are not reconciled, the flag is
 * not derived from the response, and strings default to empty rather than null. Integer keys
 * default to 0, the date to DateTime.MinValue and the flag to false. The class is serializable, so
 * its private field names belong to the stored form.
 */
using System;

[System.Serializable]
public class oAccountsClaimable
    {
        /// <summary>
        /// surfaceItemId is also the name of a field on the history, verified and sales records;
        /// the code ties them only by that name.
        /// </summary>
        private int _surfaceItemId;
        #region [PrimaryKey]

        public int surfaceItemId
        {
            get
            {
                return _surfaceItemId;
            }
            set
            {
                _surfaceItemId = value;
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

        private int _invoiceNo;
        #region [InvoiceNo]

        public int invoiceNo
        {
            get
            {
                return _invoiceNo;
            }
            set
            {
                _invoiceNo = value;
            }
        }

        #endregion  

        private DateTime _dateOfService = DateTime.MinValue;
        #region [DateOfService]

        public DateTime dateOfService
        {
            get
            {
                return _dateOfService;
            }
            set
            {
                _dateOfService = value;
            }
        }

        #endregion  

        /// <summary>
        /// msReversalAllowed defaults to false, so a newly created item reports reversal as not
        /// allowed until a caller sets it.
        /// </summary>
        private bool _msReversalAllowed;
        #region [MsReversalAllowed]

        public bool msReversalAllowed
        {
            get
            {
                return _msReversalAllowed;
            }
            set
            {
                _msReversalAllowed = value;
            }
        }

        #endregion  

        /// <summary>
        /// liablePat, liableMed and amount are independent decimals, and no sum is formed here:
        /// with liablePat 40 and liableMed 60, amount still reads 0 until it is set.
        /// </summary>
        private decimal _liablePat;
        #region [LiablePat]

        public decimal liablePat
        {
            get
            {
                return _liablePat;
            }
            set
            {
                _liablePat = value;
            }
        }

        #endregion  

        private decimal _liableMed;
        #region [LiableMed]

        public decimal liableMed
        {
            get
            {
                return _liableMed;
            }
            set
            {
                _liableMed = value;
            }
        }

        #endregion  

        private decimal _amount;
        #region [Amount]

        public decimal amount
        {
            get
            {
                return _amount;
            }
            set
            {
                _amount = value;
            }
        }

        #endregion  

        private string _patientName = string.Empty;
        #region [PatientName]

        public string patientName
        {
            get
            {
                return _patientName;
            }
            set
            {
                _patientName = value;
            }
        }

        #endregion 

        private string _patientSurname = string.Empty;
        #region [PatientSurname]

        public string patientSurname
        {
            get
            {
                return _patientSurname;
            }
            set
            {
                _patientSurname = value;
            }
        }

        #endregion 

        /// <summary>
        /// medCode and MedPlan hold text exactly as assigned; MedPlan is capitalised unlike its
        /// neighbours, and since C# names are case-sensitive, code must use it as written.
        /// </summary>
        private string _medCode = string.Empty;
        #region [MedCode]

        public string medCode
        {
            get
            {
                return _medCode;
            }
            set
            {
                _medCode = value;
            }
        }

        #endregion 

        private string _MedPlan = string.Empty;
        #region [MedPlan]

        public string MedPlan
        {
            get
            {
                return _MedPlan;
            }
            set
            {
                _MedPlan = value;
            }
        }

        #endregion 

        /// <summary>
        /// icd1 and icdDescription are separate strings; the class does not derive one from the
        /// other.
        /// </summary>
        private string _icd1 = string.Empty;
        #region [ICD1]

        public string icd1
        {
            get
            {
                return _icd1;
            }
            set
            {
                _icd1 = value;
            }
        }

        #endregion 

        private string _icdDescription = string.Empty;
        #region [IcdDescription]

        public string icdDescription
        {
            get
            {
                return _icdDescription;
            }
            set
            {
                _icdDescription = value;
            }
        }

        #endregion 

        /// <summary>
        /// procedures is a single string, so any list must be packed into one value; no splitting
        /// is done here.
        /// </summary>
        private string _procedures = string.Empty;
        #region [Procedures]

        public string procedures
        {
            get
            {
                return _procedures;
            }
            set
            {
                _procedures = value;
            }
        }

        #endregion 

        /// <summary>
        /// response, resultCode and result are three separate strings with no rule linking them;
        /// setting resultCode leaves result unchanged.
        /// </summary>
        private string _response = string.Empty;
        #region [Response]

        public string response
        {
            get
            {
                return _response;
            }
            set
            {
                _response = value;
            }
        }

        #endregion 

        private string _comment = string.Empty;
        #region [Comment]

        public string comment
        {
            get
            {
                return _comment;
            }
            set
            {
                _comment = value;
            }
        }

        #endregion 

        /// <summary>
        /// responseParty is spelled differently from RespondingParty on the response classes, so
        /// mapping by property name between them will not match these two.
        /// </summary>
        private string _responseParty = string.Empty;
        #region [ResponseParty]

        public string responseParty
        {
            get
            {
                return _responseParty;
            }
            set
            {
                _responseParty = value;
            }
        }

        #endregion 

        private string _resultCode = string.Empty;
        #region [ResultCode]

        public string resultCode
        {
            get
            {
                return _resultCode;
            }
            set
            {
                _resultCode = value;
            }
        }

        #endregion 

        private string _result = string.Empty;
        #region [Result]

        public string result
        {
            get
            {
                return _result;
            }
            set
            {
                _result = value;
            }
        }

        #endregion 

        private string _externalCause = string.Empty;
        #region [ExternalCause]

        public string externalCause
        {
            get
            {
                return _externalCause;
            }
            set
            {
                _externalCause = value;
            }
        }

        #endregion 

    }
