/*
 * Holds one message attached to a claim: a record id, a claimLogId, and the message type and
 * comment text. Each is a plain get/set property with a 0 or empty-string default, in a
 * serializable class whose private field names belong to the stored form.
 */
using System;

[System.Serializable]
public class oAccountClaimResponseErrors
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
        /// msgType is free text; no set of allowed values is enforced here.
        /// </summary>
        private string _msgType = string.Empty;
        #region [MsgType]

        public string msgType
        {
            get
            {
                return _msgType;
            }
            set
            {
                _msgType = value;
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

    }
