/*
 * Carries only a surfaceItemId, defaulting to 0, as a serializable record with a single get/set
 * property.
 */
using System;

[System.Serializable]
public class oAccountsVerifiedMSV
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

    }
