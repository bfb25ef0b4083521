/*
 * Holds one sales item type as a serializable record with an id, an active flag and the type's
 * name.
 */
using System;
using framework_library;

namespace framework_business
{
    [Serializable]
    public class oSalesItemType
    {
        #region Private properties storage
        private int _recId = 0;
        /// <summary>
        /// Starts false, so a new type is inactive until the flag is set.
        /// </summary>
        private bool _isActive = false;
        private string _itemType = string.Empty;

        #endregion


        #region Public properties
        public int recId { get { return _recId; } set { _recId = value; } }

        public bool isActive { get { return _isActive; } set { _isActive = value; } }

        public string itemType { get { return _itemType; } set { _itemType = value; } }

        #endregion
    }

}
