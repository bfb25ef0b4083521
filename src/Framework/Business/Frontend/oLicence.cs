/*
 * Carries a customer name, customer code, licence key and licence date as settable values. It has
 * no [Serializable] attribute, so runtime binary serialization of an instance fails.
 */
using System;

namespace Framework.Business.Frontend
{
    public class oLicence
    {
        #region Public Properties
        public string customerName { get => _customerName; set => _customerName = value; }
        public string customerCode { get => _customerCode; set => _customerCode = value; }
        public string licenceKey { get => _licenceKey; set => _licenceKey = value; }
        public DateTime licenceDate { get => _licenceDate; set => _licenceDate = value; }
        #endregion

        #region Private Properties
        private string _customerName = string.Empty;
        private string _customerCode = string.Empty;
        private string _licenceKey =string.Empty;
        /// <summary>
        /// licenceDate stays at DateTime.MinValue until a caller sets it.
        /// </summary>
        private DateTime _licenceDate = DateTime.MinValue;

        #endregion
    }
}
