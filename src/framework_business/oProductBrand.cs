/*
 * Holds one product brand as a serializable record with an id, a sequence number, an active flag
 * and the brand name.
 */
using System;
using framework_library;

namespace framework_business
{
    [Serializable]
    public class oProductBrand
    {
        #region Private properties storage
        private int _recId = 0;
        /// <summary>
        /// A plain int with a default of 0. Nothing here keeps sequence values unique across
        /// brands.
        /// </summary>
        private int _sequence = 0;
        private bool _isActive = false;
        private string _brand = string.Empty;

        #endregion


        #region Public properties
        public int recId { get { return _recId; } set { _recId = value; } }

        public int sequence { get { return _sequence; } set { _sequence = value; } }

        public bool isActive { get { return _isActive; } set { _isActive = value; } }

        public string brand { get { return _brand; } set { _brand = value; } }

        #endregion
    }

}
