/*
 * Holds a media category name with its id, sequence and active flag. A new instance is inactive,
 * with sequence 0 and an empty name.
 */
using System;

namespace Framework.Business.Frontend
{
    [Serializable]
    public class oMediaCategory
    {
        #region Public Properties
        public int recId { get => _recId; set => _recId = value; }
        public int sequence { get => _sequence; set => _sequence = value; }
        public bool isActive { get => _isActive; set => _isActive = value; }
        public string category { get => _category; set => _category = value; }
        #endregion
        #region Private Properties
        private int _recId = 0;
        private int _sequence = 0;
        private bool _isActive = false;
        private string _category = string.Empty;
        #endregion
    }
}
