/*
 * Holds one product as a serializable set of values: ids and display text for its category, type
 * and brand, plus price, weight, identity codes, descriptive text and an image file name. Each
 * property reads and writes its private field directly, so setting an id leaves the matching
 * display text unchanged, and the caller must keep the two in step. Serialization that works on
 * fields copies these private backing fields.
 */
using System;
using framework_library;

namespace framework_business
{
    [Serializable]
    public class oProduct
    {
        #region Private properties storage
        private int _recId = 0;
        /// <summary>
        /// Each id sits beside a display string that is filled separately. For example, changing
        /// brandId from 3 to 5 leaves brandDisplay showing the old brand until it is set again.
        /// </summary>
        private int _catId = 0;
        private string _catDisplay = string.Empty;
        private int _typeId = 0;
        private string _subCatDisplay = string.Empty;
        private int _brandId = 0;
        private string _brandDisplay = string.Empty;
        private int _sequence = 0;
        private string _description = string.Empty;
        private string _specifications = string.Empty;
        private bool _isActive = false;
        private bool _isFeatured = false;
        /// <summary>
        /// Starts as 0 with a scale of zero, so an unset price prints as 0. The weight field below
        /// starts as 0.0m and prints as 0.0.
        /// </summary>
        private decimal _price = 0;
        private string _modelNo = string.Empty;
        private string _barcode = string.Empty;
        private string _display = string.Empty;
        private string _name = string.Empty;
        private string _fileName = string.Empty;
        private string _size = string.Empty;
        private decimal _weight = 0.0m;
        /// <summary>
        /// Unlike the other strings, this one starts as null. Code that reads itemCode on a new
        /// instance must handle null rather than an empty string.
        /// </summary>
        private string _itemCode = null;

        #endregion


        #region Public properties
        public int recId { get { return _recId; } set { _recId = value; } }

        public int catId { get { return _catId; } set { _catId = value; } }

        public string catDisplay { get { return _catDisplay; } set { _catDisplay = value; } }

        public int typeId { get { return _typeId; } set { _typeId = value; } }

        public string subCatDisplay { get { return _subCatDisplay; } set { _subCatDisplay = value; } }

        public int brandId { get { return _brandId; } set { _brandId = value; } }

        public string brandDisplay { get { return _brandDisplay; } set { _brandDisplay = value; } }

        public int sequence { get { return _sequence; } set { _sequence = value; } }

        public string description { get { return _description; } set { _description = value; } }

        public string specifications { get { return _specifications; } set { _specifications = value; } }

        public bool isActive { get { return _isActive; } set { _isActive = value; } }

        public bool isFeatured { get { return _isFeatured; } set { _isFeatured = value; } }

        public decimal price { get { return _price; } set { _price = value; } }

        public string modelNo { get { return _modelNo; } set { _modelNo = value; } }

        public string barcode { get { return _barcode; } set { _barcode = value; } }

        public string display { get { return _display; } set { _display = value; } }

        public string name { get { return _name; } set { _name = value; } }

        public string fileName { get { return _fileName; } set { _fileName = value; } }

        public string size { get { return _size; } set { _size = value; } }

        public decimal weight { get { return _weight; } set { _weight = value; } }

        public string itemCode { get { return _itemCode; } set { _itemCode = value; } }

        #endregion
    }
}
