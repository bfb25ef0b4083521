/*
 * Holds a gallery category record with a caption, category text, sequence, active flag and a
 * parentId integer, all as plain settable values.
 */
using System;

namespace Framework.Business.Frontend
{
    [Serializable]
    public class oGalleryCategory
    {
        #region Public Properties
        public string caption { get => _caption; set => _caption = value; }
        public int recId { get => _recId; set => _recId = value; }
        /// <summary>
        /// parentId starts at 0, and nothing here compares it with recId or with any other record,
        /// so code following parentId values must guard against loops itself.
        /// </summary>
        public int parentId { get => _parentId; set => _parentId = value; }
        public int sequence { get => _sequence; set => _sequence = value; }
        public bool isActive { get => _isActive; set => _isActive = value; }
        public string category { get => _category; set => _category = value; }
        #endregion
        #region Private Properties
        private string _caption = string.Empty;
        private int _recId = 0;
        private int _parentId = 0 ;
        private int _sequence = 0 ;
        private bool _isActive = false ;
        private string _category= string.Empty ;
        #endregion
    }
}
