/*
 * Holds one question-and-answer entry with an id, a sequence number and an active flag, all as
 * plain settable values.
 */
using System;

namespace Framework.Business.Frontend
{
    [Serializable]
    public class oFAQ
    {
        #region Public Properties
        public int recId { get => _recId; set => _recId = value; }
        /// <summary>
        /// sequence defaults to 0 and isActive to false, so a new entry has no ordering position
        /// and reads as inactive until both are assigned.
        /// </summary>
        public int sequence { get => _sequence; set => _sequence = value; }
        public bool isActive { get => _isActive; set => _isActive = value; }
        public string question { get => _question; set => _question = value; }
        public string answer { get => _answer; set => _answer = value; }
        #endregion
        #region Private Properties
        private int _recId = 0;
        private int _sequence = 0;
        private bool _isActive = false;
        private string _question = string.Empty;
        private string _answer = string.Empty;
        #endregion
    }
}
