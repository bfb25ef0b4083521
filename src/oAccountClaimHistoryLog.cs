/*
 * Records one claim log entry: an integer claimLogId under the PrimaryKey region, the invoice and
 * response numbers, the request date and four response text fields. Each property simply reads and
 * writes its private field, with defaults of 0, DateTime.MinValue and empty strings.
 */
using System;

/// <summary>
/// Because the class is serializable, its private field names form part of the serialized layout.
/// </summary>
[System.Serializable]
public class oAccountClaimHistoryLog
    {
        private int _claimLogId;
        #region [PrimaryKey]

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

        /// <summary>
        /// responseId is a plain integer with no check that it matches any response record; an
        /// unset value reads as 0.
        /// </summary>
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
        /// A non-nullable DateTime cannot hold null, so DateTime.MinValue is what an unassigned
        /// request date reads as.
        /// </summary>
        private DateTime _requestDate = DateTime.MinValue;
        #region [RequestDate]

        public DateTime requestDate
        {
            get
            {
                return _requestDate;
            }
            set
            {
                _requestDate = value;
            }
        }

        #endregion  

        /// <summary>
        /// The four response strings match those on oAccountClaimHistory and
        /// oAccountClaimResponseHeader in name and default, but this class copies nothing between
        /// them.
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
