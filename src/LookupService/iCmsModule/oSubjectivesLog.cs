/*
 * Holds one score record linked to a complaint and a visit log; each property just reads or writes
 * its own private integer field.
 */
using System;
namespace LookupService.iCmsModule {
    #region oSubjectivesLog bussiness-object
    [Serializable]
    public class oSubjectivesLog  {
        public int ID { get { return _ID; } set { _ID = value; } }
        public int ComplaintID { get { return _ComplaintID; } set { _ComplaintID = value; } } public int VisitLogID { get { return _VisitLogID; } set { _VisitLogID = value; } }
        public int Score { get { return _Score; } set { _Score = value; } }
        #region Private Instance
        /// <summary>
        /// Every field starts at zero, so any property not yet assigned reads back as 0.
        /// </summary>
        private int _ID = 0;
        private int _ComplaintID = 0;
        private int _VisitLogID = 0;
        private int _Score = 0;
        #endregion

    }
    #endregion
}
