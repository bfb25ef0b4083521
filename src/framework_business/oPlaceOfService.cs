/*
 * Carries one place-of-service record as a serializable set of values: an id, an indicator number,
 * an active flag, display text and a rate type, each kept in a private field behind a get/set
 * property.
 */
using System;
using framework_library;

namespace framework_business
{
    [Serializable]
    public class oPlaceOfService
    {
        #region Private properties storage
        private int _recId = 0;
        private int _indicator = 0;
        /// <summary>
        /// Defaults to false, so a new instance counts as inactive until isActive is set.
        /// </summary>
        private bool _isActive = false;
        private string _display = string.Empty;
        private string _rateType = string.Empty;

        #endregion


        #region Public properties
        public int recId { get { return _recId; } set { _recId = value; } }

        public int indicator { get { return _indicator; } set { _indicator = value; } }

        public bool isActive { get { return _isActive; } set { _isActive = value; } }

        public string display { get { return _display; } set { _display = value; } }

        public string rateType { get { return _rateType; } set { _rateType = value; } }

        #endregion
    }

}
