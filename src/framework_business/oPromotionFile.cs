/*
 * Links a stored file to a promotion through promotionId, with an active flag and with the file
 * name and path kept as separate strings.
 */
using System;
using framework_library;

namespace framework_business
{
    [Serializable]
    public class oPromotionFile
    {
        #region Private properties storage
        private int _recId = 0;
        private int _promotionId = 0;
        private bool _isActive = false;
        /// <summary>
        /// Both strings start empty. The class does not join them, so callers combine path and
        /// fileName themselves.
        /// </summary>
        private string _fileName = string.Empty;
        private string _path = string.Empty;

        #endregion


        #region Public properties
        public int recId { get { return _recId; } set { _recId = value; } }

        public int promotionId { get { return _promotionId; } set { _promotionId = value; } }

        public bool isActive { get { return _isActive; } set { _isActive = value; } }

        public string fileName { get { return _fileName; } set { _fileName = value; } }

        public string path { get { return _path; } set { _path = value; } }

        #endregion

    }
}
