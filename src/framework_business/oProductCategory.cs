/*
 * Holds one product category as a serializable record that can point to another category through
 * parentId. Its caption, category and name text are stored as separate strings.
 */
using System;
using framework_library;

namespace framework_business
{
    [Serializable]
    public class oProductCategory
    {
        #region Private properties storage
        private string _caption = string.Empty;
        private int _recId = 0;
        /// <summary>
        /// Defaults to 0. The class stores whatever parent id it is given, so it neither checks
        /// that the parent exists nor prevents a category from naming its own recId.
        /// </summary>
        private int _parentId = 0;
        private int _sequence = 0;
        private bool _isActive = false;
        private string _category = string.Empty;
        private string _name = string.Empty;

        #endregion


        #region Public properties
        public string caption { get { return _caption; } set { _caption = value; } }

        public int recId { get { return _recId; } set { _recId = value; } }

        public int parentId { get { return _parentId; } set { _parentId = value; } }

        public int sequence { get { return _sequence; } set { _sequence = value; } }

        public bool isActive { get { return _isActive; } set { _isActive = value; } }

        public string category { get { return _category; } set { _category = value; } }

        public string name { get { return _name; } set { _name = value; } }

        #endregion
    }

}
