/*
 * Represents one gallery picture record: title, description, file name, integer ids for a category
 * and a picture type, a sequence, a save date and an active flag. Properties pass straight through
 * to their fields without checks.
 */
using System;

namespace Framework.Business.Frontend
{
    [Serializable]
    public class oGallery
    {
        #region Public Properties
        public string description { get => _description; set => _description = value; }
        public int recId { get => _recId; set => _recId = value; }
        /// <summary>
        /// catId and pictureTypeId are bare integers that default to 0; the class does not verify
        /// that they match any existing record.
        /// </summary>
        public int catId { get => _catId; set => _catId = value; }
        public int pictureTypeId { get => _pictureTypeId; set => _pictureTypeId = value; }
        public int sequence { get => _sequence; set => _sequence = value; }
        public DateTime dateSaved { get => _dateSaved; set => _dateSaved = value; }
        public bool isActive { get => _isActive; set => _isActive = value; }
        public string title { get => _title; set => _title = value; }
        /// <summary>
        /// fileName is stored as given, with no path or extension check here.
        /// </summary>
        public string fileName { get => _fileName; set => _fileName = value; }
        #endregion
        #region Private Properties
        private string _description  = string.Empty;
        private int _recId  = 0;
        private int _catId  = 0;
        private int _pictureTypeId  = 0;
        private int _sequence  = 0;
        private DateTime _dateSaved = DateTime.MinValue;
        private bool _isActive  = false;
        private string _title  = string.Empty;
        private string _fileName  = string.Empty;
        #endregion
    }
}
