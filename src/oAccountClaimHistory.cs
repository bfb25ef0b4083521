/*
 * Holds one row of claim history as a plain serializable record. It has four integer keys, a
 * service date, three permission flags and text fields for patient, diagnosis and response
 * details. Each member is a private backing field behind a get/set property that stores and
 * returns the value unchanged, with no validation, events or derived values. Until set, integers
 * read as 0, flags as false, the date as DateTime.MinValue and strings as an empty string rather
 * than null. A setter still accepts null, so a string becomes null only by explicit assignment.
 * Instances carry no behaviour and need no call order.
 */
using System;

/// <summary>
/// [Serializable] lets the runtime's field-based serializers copy the private backing fields, so
/// renaming one of them changes the serialized form even when the public property keeps its name.
/// </summary>
[System.Serializable]
public class oAccountClaimHistory
    {
        /// <summary>
        /// Sits under the PrimaryKey region, but nothing here enforces uniqueness or a non-zero
        /// value; a fresh instance reports 0.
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

        /// <summary>
        /// claimLogId also appears on other record classes in this document; this class holds only
        /// the number and creates no link to them.
        /// </summary>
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
        /// DateTime is a value type, so an unset service date is DateTime.MinValue rather than
        /// null; code checking for a missing date must compare against that value.
        /// </summary>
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
        /// The three allow flags are independent booleans that default to false; nothing here sets
        /// one from another or from the response fields.
        /// </summary>
        private bool _allowReversal;
        #region [AllowReversal]

        public bool allowReversal
        {
            get
            {
                return _allowReversal;
            }
            set
            {
                _allowReversal = value;
            }
        }

        #endregion  

        private bool _allowForceFetch;
        #region [AllowForceFetch]

        public bool allowForceFetch
        {
            get
            {
                return _allowForceFetch;
            }
            set
            {
                _allowForceFetch = value;
            }
        }

        #endregion  

        private bool _allowResubmit;
        #region [AllowResubmit]

        public bool allowResubmit
        {
            get
            {
                return _allowResubmit;
            }
            set
            {
                _allowResubmit = value;
            }
        }

        #endregion  

        /// <summary>
        /// Name and surname are kept in separate fields, and no combined display value is built
        /// here.
        /// </summary>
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

        private string _swref = string.Empty;
        #region [Swref]

        public string swref
        {
            get
            {
                return _swref;
            }
            set
            {
                _swref = value;
            }
        }

        #endregion 

        /// <summary>
        /// ResponseLevel through DeliveryType have the same names and empty-string defaults as
        /// fields on the log and header classes, but the setters copy nothing between them.
        /// </summary>
        private string _ResponseLevel = string.Empty;
        #region [ResponseLevel]

        public string ResponseLevel
        {
            get
            {
                return _ResponseLevel;
            }
            set
            {
                _ResponseLevel = value;
            }
        }

        #endregion 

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
