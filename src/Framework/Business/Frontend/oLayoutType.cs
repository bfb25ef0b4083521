/*
 * Pairs an integer id with a layout string; a new instance has id 0 and an empty layout.
 */
using System;

namespace Framework.Business.Frontend
{
    [Serializable]
    public class oLayoutType
    {
        #region Public Properties
        public int recId { get => _recId; set => _recId = value; }
        public string layout { get => _layout; set => _layout = value; }
        #endregion
        #region Private Properties
        private int _recId = 0;
        private string _layout = string.Empty;
        #endregion
    }
}
