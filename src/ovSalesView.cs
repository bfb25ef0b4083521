/*
 * Holds one row of a sales view: item, invoice and receipt numbers, the date of service, six
 * decimal amounts, and text for name, surname, item type, reference, number and display. Each
 * property stores and returns its field unchanged, so every amount, including the balance, must be
 * computed before it is assigned. Defaults are 0, DateTime.MinValue and empty strings, and the
 * class is serializable by its private fields.
 */
using System;

[System.Serializable]
public class ovSalesView
    {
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

        /// <summary>
        /// receiptNo and invoiceNo are independent integers defaulting to 0; the class requires
        /// neither to be set.
        /// </summary>
        private int _receiptNo;
        #region [ReceiptNo]

        public int receiptNo
        {
            get
            {
                return _receiptNo;
            }
            set
            {
                _receiptNo = value;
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
        /// Received, Invoiced, Quoted, allocated, Due and RunningBalance are all stored as set:
        /// with Invoiced 500 and Received 200, Due still reads 0 unless assigned, because no
        /// subtraction happens here.
        /// </summary>
        private decimal _Received;
        #region [Received]

        public decimal Received
        {
            get
            {
                return _Received;
            }
            set
            {
                _Received = value;
            }
        }

        #endregion  

        private decimal _Invoiced;
        #region [Invoiced]

        public decimal Invoiced
        {
            get
            {
                return _Invoiced;
            }
            set
            {
                _Invoiced = value;
            }
        }

        #endregion  

        private decimal _Quoted;
        #region [Quoted]

        public decimal Quoted
        {
            get
            {
                return _Quoted;
            }
            set
            {
                _Quoted = value;
            }
        }

        #endregion  

        /// <summary>
        /// allocated starts in lower case, unlike its neighbours; C# names are case-sensitive, so
        /// code and any name-based mapping must use this exact spelling.
        /// </summary>
        private decimal _allocated;
        #region [Allocated]

        public decimal allocated
        {
            get
            {
                return _allocated;
            }
            set
            {
                _allocated = value;
            }
        }

        #endregion  

        private decimal _Due;
        #region [Due]

        public decimal Due
        {
            get
            {
                return _Due;
            }
            set
            {
                _Due = value;
            }
        }

        #endregion  

        /// <summary>
        /// RunningBalance belongs to this row alone; the class keeps no reference to earlier rows,
        /// so any running total must be worked out before it is assigned.
        /// </summary>
        private decimal _RunningBalance;
        #region [RunningBalance]

        public decimal RunningBalance
        {
            get
            {
                return _RunningBalance;
            }
            set
            {
                _RunningBalance = value;
            }
        }

        #endregion  

        private string _name = string.Empty;
        #region [Name]

        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        #endregion 

        private string _surname = string.Empty;
        #region [Surname]

        public string surname
        {
            get
            {
                return _surname;
            }
            set
            {
                _surname = value;
            }
        }

        #endregion 

        private string _itemType = string.Empty;
        #region [ItemType]

        public string itemType
        {
            get
            {
                return _itemType;
            }
            set
            {
                _itemType = value;
            }
        }

        #endregion 

        private string _reference = string.Empty;
        #region [Reference]

        public string reference
        {
            get
            {
                return _reference;
            }
            set
            {
                _reference = value;
            }
        }

        #endregion 

        /// <summary>
        /// Number and Display are strings kept apart from the integer invoiceNo and receiptNo; the
        /// class does not format one from the other.
        /// </summary>
        private string _Number = string.Empty;
        #region [Number]

        public string Number
        {
            get
            {
                return _Number;
            }
            set
            {
                _Number = value;
            }
        }

        #endregion 

        private string _Display = string.Empty;
        #region [Display]

        public string Display
        {
            get
            {
                return _Display;
            }
            set
            {
                _Display = value;
            }
        }

        #endregion 

    }
