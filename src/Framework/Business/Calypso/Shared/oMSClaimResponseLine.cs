/*
 * Holds one line of a claim response as a serializable record of two integer identifiers, a code
 * and a description, each behind a plain get/set property without validation.
 */
using System;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Runtime.Serialization.Formatters.Binary;

namespace framework.business.Calypso.Shared
{
    /// <summary>
    /// Lets instances be written out by serialization, including binary formatting.
    /// </summary>
    [Serializable()]
    public class oMSClaimResponseLine
    {

        private int _recId = 0;
        public int recId
        {
            get { return _recId; }
            set { _recId = value; }
        }

        private int _responseTreatmentId = 0;
        public int responseTreatmentId
        {
            get { return _responseTreatmentId; }
            set { _responseTreatmentId = value; }
        }

        /// <summary>
        /// Text fields start as empty strings rather than null, but the setters will still store a
        /// null.
        /// </summary>
        private string _Code = String.Empty;
        public string Code
        {
            get { return _Code; }
            set { _Code = value; }
        }

        private string _Description = String.Empty;
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

    }
}
