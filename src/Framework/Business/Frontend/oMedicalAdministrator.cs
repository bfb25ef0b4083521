/*
 * Holds one medical scheme entry: its administrator name, codes, three flags and three dates. All
 * values are plain settable data with no validation.
 */
using System;

namespace Framework.Business.Frontend
{
    [Serializable]
    public class oMedicalAdministrator
    {
        #region Public Properties
        public int recId { get => _recId; set => _recId = value; }
        public DateTime dateAdded { get => _dateAdded; set => _dateAdded = value; }
        public DateTime dateUpdated { get => _dateUpdated; set => _dateUpdated = value; }
        /// <summary>
        /// msEndDate starts at DateTime.MinValue, and the class never compares it with any date, so
        /// deciding whether an entry has ended falls to the code that reads it.
        /// </summary>
        public DateTime msEndDate { get => _msEndDate; set => _msEndDate = value; }
        /// <summary>
        /// msMSVAllowed, msReversalAllowed and splitModifiers all default to false, so a new
        /// instance reads each as off until it is set.
        /// </summary>
        public bool msMSVAllowed { get => _msMSVAllowed; set => _msMSVAllowed = value; }
        public bool msReversalAllowed { get => _msReversalAllowed; set => _msReversalAllowed = value; }
        public bool splitModifiers { get => _splitModifiers; set => _splitModifiers = value; }
        public string medSchemeName { get => _medSchemeName; set => _medSchemeName = value; }
        public string administratorName { get => _administratorName; set => _administratorName = value; }
        /// <summary>
        /// msDestinationCode and msQEDICode are free text, with no length or format enforced.
        /// </summary>
        public string msDestinationCode { get => _msDestinationCode; set => _msDestinationCode = value; }
        public string msQEDICode { get => _msQEDICode; set => _msQEDICode = value; }
        #endregion
        #region Private Properties
        private int _recId = 0;
        private DateTime _dateAdded = DateTime.MinValue;
        private DateTime _dateUpdated = DateTime.MinValue;
        private DateTime _msEndDate = DateTime.MinValue;
        private bool _msMSVAllowed = false;
        private bool _msReversalAllowed = false;
        private bool _splitModifiers = false;
        private string _medSchemeName = string.Empty;
        private string _administratorName = string.Empty;
        private string _msDestinationCode = string.Empty;
        private string _msQEDICode = string.Empty;
        #endregion
    }

}
