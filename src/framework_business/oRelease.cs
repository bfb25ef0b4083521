/*
 * Holds one release record as a serializable set of values: a version number and date, save and
 * update times, an availability flag and release notes.
 */
using System;

namespace framework_business
{
    [Serializable]
    public class oRelease
    {
        /// <summary>
        /// Declared apart from the other fields but serialized with them like any private field. It
        /// starts empty and is exposed through ReleaseNotes.
        /// </summary>
        private string _ReleaseNotes = string.Empty;
        #region Private properties storage
        private int _recId = 0;
        /// <summary>
        /// All three dates default to DateTime.MinValue, which stands for unset. No relation
        /// between dateSaved and dateUpdated is enforced.
        /// </summary>
        private DateTime _versionDate = DateTime.MinValue;
        private DateTime _dateSaved = DateTime.MinValue;
        private DateTime _dateUpdated = DateTime.MinValue;
        private bool _isAvailable = false;
        private string _versionNo = string.Empty;

        #endregion


        #region Public properties
        public int recId { get { return _recId; } set { _recId = value; } }

        public DateTime versionDate { get { return _versionDate; } set { _versionDate = value; } }

        public DateTime dateSaved { get { return _dateSaved; } set { _dateSaved = value; } }

        public DateTime dateUpdated { get { return _dateUpdated; } set { _dateUpdated = value; } }

        public bool isAvailable { get { return _isAvailable; } set { _isAvailable = value; } }

        public string versionNo { get { return _versionNo; } set { _versionNo = value; } }

        public string ReleaseNotes { get { return _ReleaseNotes; } set { _ReleaseNotes = value; } }

        #endregion
    }
}
