/*
 * Holds one promotion as a serializable record: its layout type, active date window, save time,
 * display flags for the title, caption and home page, and the title and caption text.
 */
using System;
using framework_library;

namespace framework_business
{
    [Serializable]
    public class oPromotion
    {
        #region Private properties storage
        private int _recId = 0;
        private int _layoutTypeId = 0;
        /// <summary>
        /// All three dates default to DateTime.MinValue, which callers can treat as unset. The
        /// setters accept any dates, so nothing here keeps endDate on or after startDate.
        /// </summary>
        private DateTime _startDate = DateTime.MinValue;
        private DateTime _endDate = DateTime.MinValue;
        private DateTime _dateSaved = DateTime.MinValue;
        private bool _isActive = false;
        /// <summary>
        /// Each flag starts false, so a new promotion shows its title and caption and stays off the
        /// home page until a flag is set.
        /// </summary>
        private bool _hideTitle = false;
        private bool _hideCaption = false;
        private bool _showOnHome = false;
        private string _title = string.Empty;
        private string _caption = string.Empty;

        #endregion


        #region Public properties
        public int recId { get { return _recId; } set { _recId = value; } }

        public int layoutTypeId { get { return _layoutTypeId; } set { _layoutTypeId = value; } }

        public DateTime startDate { get { return _startDate; } set { _startDate = value; } }

        public DateTime endDate { get { return _endDate; } set { _endDate = value; } }

        public DateTime dateSaved { get { return _dateSaved; } set { _dateSaved = value; } }

        public bool isActive { get { return _isActive; } set { _isActive = value; } }

        public bool hideTitle { get { return _hideTitle; } set { _hideTitle = value; } }

        public bool hideCaption { get { return _hideCaption; } set { _hideCaption = value; } }

        public bool showOnHome { get { return _showOnHome; } set { _showOnHome = value; } }

        public string title { get { return _title; } set { _title = value; } }

        public string caption { get { return _caption; } set { _caption = value; } }

        #endregion
    }

}
