/*
 * Holds one SMS credit log entry as a serializable object: type, quantity, user, date, customer
 * code and reference. Each is a plain get/set property that stores values as given, with no range
 * or sign check on the integers.
 */
using System;

namespace framework_business
{
    [Serializable()]
    public class oSMSCreditLog
    {
        int _recId = 0;
        int _transactionType = 0;
        int _qty = 0;
        int _userId = 0;
        /// <summary>
        /// Defaults to DateTime.MinValue rather than the current time, so an entry is not
        /// date-stamped unless a caller assigns transactionDate.
        /// </summary>
        DateTime _transactionDate = DateTime.MinValue;
        string _customerCode = string.Empty;
        string _reference = string.Empty;

        public int recId
        {
            get { return _recId; }
            set { _recId = value; }
        }

        public int transactionType
        {
            get { return _transactionType; }
            set { _transactionType = value; }
        }

        public int qty
        {
            get { return _qty; }
            set { _qty = value; }
        }

        public int userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        public DateTime transactionDate
        {
            get { return _transactionDate; }
            set { _transactionDate = value; }
        }

        public string customerCode
        {
            get { return _customerCode; }
            set { _customerCode = value; }
        }

        public string reference
        {
            get { return _reference; }
            set { _reference = value; }
        }

    }
}
