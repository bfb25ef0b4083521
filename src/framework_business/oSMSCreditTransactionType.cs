/*
 * Pairs a record id with a transaction type name as a serializable object with two plain get/set
 * properties.
 */
using System;

namespace framework_business
{
    [Serializable()]
    public class oSMSCreditTransactionType
    {
        int _recId = 0;
        string _transactionType = string.Empty;
        public int recId
        {
            get { return _recId; }
            set { _recId = value; }
        }

        public string transactionType
        {
            get { return _transactionType; }
            set { _transactionType = value; }
        }

    }
}
