/*
 * Describes a media type by name and id, with thumbnail and banner widths and heights and an
 * active flag, all as plain settable values.
 */
using System;

namespace Framework.Business.Frontend
{
    [Serializable]
    public class oMediaType
    {
        #region Public Properties
        public int recId { get => _recId; set => _recId = value; }
        /// <summary>
        /// The four sizes default to 0 and accept any int, including negatives; nothing here checks
        /// them or ties them to any media record.
        /// </summary>
        public int thumbWidth { get => _thumbWidth; set => _thumbWidth = value; }
        public int thumbHeight { get => _thumbHeight; set => _thumbHeight = value; }
        public int bannerWidth { get => _bannerWidth; set => _bannerWidth = value; }
        public int bannerHeight { get => _bannerHeight; set => _bannerHeight = value; }
        public bool isActive { get => _isActive; set => _isActive = value; }
        public string mediaType { get => _mediaType; set => _mediaType = value; }
        #endregion
        #region Private Properties
        private int _recId = 0;
        private int _thumbWidth = 0;
        private int _thumbHeight = 0;
        private int _bannerWidth = 0;
        private int _bannerHeight = 0;
        private bool _isActive = false;
        private string _mediaType= string.Empty;
        #endregion
    }
}
