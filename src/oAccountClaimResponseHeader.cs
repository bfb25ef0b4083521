/*
 * Holds the header of one claim response: a record id under the PrimaryKey region, a claimLogId,
 * the claim reference number and four response text fields. Properties store and return their
 * fields unchanged, with defaults of 0 and empty strings. Nothing in this code links a header to
 * detail or error records.
 */
using System;

[System.Serializable]
public class oAccountClaimResponseHeader
    {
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

        /// <summary>
        /// Apart from recId, claimLogId is the only numeric field; unlike the detail record, the
        /// header has no responseId.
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
        /// Stored as a string, so a reference such as "00123" keeps its leading zeros, which an
        /// integer field would drop.
        /// </summary>
        private string _claimRefNo = string.Empty;
        #region [ClaimRefNo]

        public string claimRefNo
        {
            get
            {
                return _claimRefNo;
            }
            set
            {
                _claimRefNo = value;
            }
        }

        #endregion 

        /// <summary>
        /// These four strings share names and empty defaults with the history and log classes, but
        /// nothing here copies them across.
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
