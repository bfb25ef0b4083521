/*
 * Holds one RSS feed entry as a serializable record with an id, a creation time, an active flag, a
 * title and a feed path.
 */
using System;
using framework_library;

namespace framework_business
{
    [Serializable]
    public class oRSSFeed
    {
        #region Private properties storage
        private int _recId = 0;
        /// <summary>
        /// Defaults to DateTime.MinValue, so a feed whose dateCreated was never set reports that
        /// value rather than the current time.
        /// </summary>
        private DateTime _dateCreated = DateTime.MinValue;
        private bool _isActive = false;
        private string _title = string.Empty;
        private string _feedPath = string.Empty;

        #endregion


        #region Public properties
        public int recId { get { return _recId; } set { _recId = value; } }

        public DateTime dateCreated { get { return _dateCreated; } set { _dateCreated = value; } }

        public bool isActive { get { return _isActive; } set { _isActive = value; } }

        public string title { get { return _title; } set { _title = value; } }

        public string feedPath { get { return _feedPath; } set { _feedPath = value; } }

        #endregion
    }
}
