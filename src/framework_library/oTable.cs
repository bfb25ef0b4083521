namespace framework_library
{
    /// <summary>
    /// One column of a table: its name and its SQL Server type name (int, bit, nvarchar, ...).
    /// </summary>
    public class oTable
    {
        public string fieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; }
        }

        public string dataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }

        private string _fieldName = string.Empty;
        private string _dataType = string.Empty;
    }
}
