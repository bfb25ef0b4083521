using System;

namespace framework_library
{
    /// <summary>
    /// One stored procedure parameter: its name without the '@' and its value. A null value is
    /// sent as DBNull.
    /// </summary>
    [Serializable]
    public class oDynamicParam
    {
        public string paramDisplayName
        {
            get { return _paramDisplayName; }
            set { _paramDisplayName = value; }
        }

        public object paramObject
        {
            get { return _paramObject; }
            set { _paramObject = value; }
        }

        /// <summary>
        /// Callers join parameter lists into their log text.
        /// </summary>
        public override string ToString()
        {
            return _paramDisplayName + "=" + Convert.ToString(_paramObject);
        }

        private string _paramDisplayName = string.Empty;
        private object _paramObject = null;
    }
}
