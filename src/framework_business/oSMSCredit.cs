/*
 * Holds one SMS credit record for a customer code as a serializable object: a record id, current,
 * allocated and available balances, and a threshold, each a plain get/set property with no checks.
 */
using System;

namespace framework_business
{
    [Serializable()]
    public class oSMSCredit
    {
        int _recId = 0;
        int _currentBalance = 0;
        int _threshold = 0;
        int _allocatedBalance = 0;
        /// <summary>
        /// availableBalance is never worked out from currentBalance and allocatedBalance. All three
        /// start at 0 and change only when a caller sets them.
        /// </summary>
        int _availableBalance = 0;
        string _customerCode = string.Empty;

        public int recId
        {
            get { return _recId; }
            set { _recId = value; }
        }

        public int currentBalance
        {
            get { return _currentBalance; }
            set { _currentBalance = value; }
        }

        public int threshold
        {
            get { return _threshold; }
            set { _threshold = value; }
        }

        public int allocatedBalance
        {
            get { return _allocatedBalance; }
            set { _allocatedBalance = value; }
        }

        public int availableBalance
        {
            get { return _availableBalance; }
            set { _availableBalance = value; }
        }

        public string customerCode
        {
            get { return _customerCode; }
            set { _customerCode = value; }
        }

    }
}
