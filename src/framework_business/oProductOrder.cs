/*
 * Holds one line of an order as a serializable record: the order and product it belongs to, the
 * quantity and unit price, preformatted price and total text, and copied product details such as
 * name, image file, category and brand.
 */
using System;
using framework_library;

namespace framework_business
{
    [Serializable]
    public class oProductOrder
    {
        #region Private properties storage
        private int _recId = 0;
        private int _orderId = 0;
        private int _productId = 0;
        private int _qty = 0;
        private int _catalogueId = 0;
        /// <summary>
        /// Nothing here derives the display strings from unitPrice and qty. For example, changing
        /// qty from 2 to 3 leaves totalDisplay as it was until the caller sets it again.
        /// </summary>
        private decimal _unitPrice = 0;
        private string _priceDisplay = string.Empty;
        private string _totalDisplay = string.Empty;
        private string _name = string.Empty;
        private string _fileName = string.Empty;
        private string _category = string.Empty;
        private string _caption = string.Empty;
        private string _brand = string.Empty;

        #endregion


        #region Public properties
        public int recId { get { return _recId; } set { _recId = value; } }

        public int orderId { get { return _orderId; } set { _orderId = value; } }

        public int productId { get { return _productId; } set { _productId = value; } }

        public int qty { get { return _qty; } set { _qty = value; } }

        public int catalogueId { get { return _catalogueId; } set { _catalogueId = value; } }

        public decimal unitPrice { get { return _unitPrice; } set { _unitPrice = value; } }

        public string priceDisplay { get { return _priceDisplay; } set { _priceDisplay = value; } }

        public string totalDisplay { get { return _totalDisplay; } set { _totalDisplay = value; } }

        public string name { get { return _name; } set { _name = value; } }

        public string fileName { get { return _fileName; } set { _fileName = value; } }

        public string category { get { return _category; } set { _category = value; } }

        public string caption { get { return _caption; } set { _caption = value; } }

        public string brand { get { return _brand; } set { _brand = value; } }

        /// <summary>
        /// An auto-property with no initializer, so it starts at 0m. Unlike the other members, it
        /// has no declared field, which matters to any code that reads fields by name.
        /// </summary>
        public decimal totalWeight { get; set; }
        #endregion

    }
}
