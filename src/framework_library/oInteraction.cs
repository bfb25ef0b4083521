/*
 * Carries one data request and its results in a single object that has no methods. The request
 * side describes what to read or run: a Type, clause text, a query, distinct columns, a row limit,
 * sub-select expressions or a stored procedure with oDynamicParam values. The result side holds a
 * DataSet, object lists, an int, a bool, a success flag and error texts. Field initializers give
 * new instances their defaults. BinaryFormatter deserialization runs no initializers, so a
 * received copy holds exactly the serialized values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace framework_library
{
    /// <summary>
    /// One request to the data engine and its results. It travels whole (BinaryFormatter) to the
    /// central service, so every member is a serializable field. Results are never null: callers
    /// read interSet.Tables and interExceptions without checking.
    /// </summary>
    [Serializable]
    public class oInteraction
    {
        public string identityField
        {
            get { return _identityField; }
            set { _identityField = value; }
        }

        public enums.InteractionType interactionType
        {
            get { return _interactionType; }
            set { _interactionType = value; }
        }

        /// <summary>
        /// utils.ConvertDataTableToList takes a DataTable and a Type and returns an ArrayList, the
        /// same shapes as an interSet table, this property and interList.
        /// </summary>
        public Type interType
        {
            get { return _interType; }
            set { _interType = value; }
        }

        /// <summary>
        /// A value quoted inside this text can be escaped with utils.formatSqlString, which turns
        /// O'Brien into O''Brien; utils.fixDate gives dates in the yyyy/MM/dd HH:mm:ss pattern.
        /// </summary>
        public string whereClause
        {
            get { return _whereClause; }
            set { _whereClause = value; }
        }

        public string orderClause
        {
            get { return _orderClause; }
            set { _orderClause = value; }
        }

        public string query
        {
            get { return _query; }
            set { _query = value; }
        }

        /// <summary>
        /// Column names only; they become the select list after DISTINCT.
        /// </summary>
        public string interDistinct
        {
            get { return _interDistinct; }
            set { _interDistinct = value; }
        }

        /// <summary>
        /// Top X records to return; 0 returns every record.
        /// </summary>
        public int interRecordLimit
        {
            get { return _interRecordLimit; }
            set { _interRecordLimit = value; }
        }

        public bool includeDynamics
        {
            get { return _includeDynamics; }
            set { _includeDynamics = value; }
        }

        /// <summary>
        /// Complete select expressions ("(SELECT ...) AS name") added to the select list when
        /// includeDynamics is set.
        /// </summary>
        public List<string> interCustomSubQueries
        {
            get { return _interCustomSubQueries; }
            set { _interCustomSubQueries = value; }
        }

        public bool interStoredProc
        {
            get { return _interStoredProc; }
            set { _interStoredProc = value; }
        }

        public string interStoredProcName
        {
            get { return _interStoredProcName; }
            set { _interStoredProcName = value; }
        }

        /// <summary>
        /// Joined into log text through oDynamicParam.ToString. A parameter named id with value 5
        /// shows as id=5; one with a null value shows as id= because Convert.ToString gives an
        /// empty string for null.
        /// </summary>
        public List<oDynamicParam> interStoredProcParams
        {
            get { return _interStoredProcParams; }
            set { _interStoredProcParams = value; }
        }

        public bool interStoredProcDynamicSelect
        {
            get { return _interStoredProcDynamicSelect; }
            set { _interStoredProcDynamicSelect = value; }
        }

        /// <summary>
        /// Holds any object, so its runtime type must itself be [Serializable], or BinaryFormatter
        /// throws a SerializationException when the interaction is serialized. The same holds for
        /// every element of interObjects and interList.
        /// </summary>
        public object interObject
        {
            get { return _interObject; }
            set { _interObject = value; }
        }

        public ArrayList interObjects
        {
            get { return _interObjects; }
            set { _interObjects = value; }
        }

        public ArrayList interList
        {
            get { return _interList; }
            set { _interList = value; }
        }

        public DataSet interSet
        {
            get { return _interSet; }
            set { _interSet = value; }
        }

        /// <summary>
        /// The new identity after an insert; rows affected after a command.
        /// </summary>
        public int interInt
        {
            get { return _interInt; }
            set { _interInt = value; }
        }

        public bool interBool
        {
            get { return _interBool; }
            set { _interBool = value; }
        }

        /// <summary>
        /// Starts false, so an interaction that nothing marks as successful reads as a failure.
        /// </summary>
        public bool interSucess
        {
            get { return _interSucess; }
            set { _interSucess = value; }
        }

        /// <summary>
        /// Starts as an empty list, so a Count of 0 means no error text was added.
        /// </summary>
        public List<string> interExceptions
        {
            get { return _interExceptions; }
            set { _interExceptions = value; }
        }

        private string _identityField = string.Empty;
        private enums.InteractionType _interactionType = enums.InteractionType.Select;
        private Type _interType = null;
        private string _whereClause = string.Empty;
        private string _orderClause = string.Empty;
        private string _query = string.Empty;
        private string _interDistinct = string.Empty;
        private int _interRecordLimit = 0;
        private bool _includeDynamics = false;
        private List<string> _interCustomSubQueries = new List<string>();
        private bool _interStoredProc = false;
        private string _interStoredProcName = string.Empty;
        private List<oDynamicParam> _interStoredProcParams = new List<oDynamicParam>();
        private bool _interStoredProcDynamicSelect = false;
        private object _interObject = null;
        private ArrayList _interObjects = new ArrayList();
        private ArrayList _interList = new ArrayList();
        private DataSet _interSet = new DataSet();
        private int _interInt = 0;
        private bool _interBool = false;
        private bool _interSucess = false;
        private List<string> _interExceptions = new List<string>();
    }
}
