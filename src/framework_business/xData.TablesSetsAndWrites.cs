using framework_library;
using enums = framework_library.enums;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Reflection;

namespace framework_business
{
    public partial class xData
    {
        /// <summary>
        /// Data Layer Method: Syncrhonous
        /// Type Based Method: Returns a data table based on a class defined by interType.  The criteriaNameList and 
        /// criteriaValueList can be arrays of values delimitted by commas.  Each column to be returned by the 
        /// interType class must specify tablePrefix property such as pal_xPerson.  The identityField must not specify
        /// the database or tableNames as in the tablePrefix and the command is made dynamically.
        /// </summary>
        /// <param name="identityField">String. Identity column of the table to be queried.</param>
        /// <param name="type">System.Type. A reference to the class that defines the objects.</param>
        /// <param name="criteriaNameList">String. A comma delimited list of criteria names to be used in the query.</param>
        /// <param name="criteriaValueList">String. A comma delimited list of values for the criteriaNameList to be used.  String type with characters must be single quoted.</param>
        /// <param name="orderBy">String. An order by clause to be used for the sort order of the resulting array list.</param>
        /// <param name="tablePrefix">String. Default is pal_ prefix for tables names that need to be specified in the query.  A different can be used especially for public tables where pub_ prefix is used.</param>
        /// <returns>System.Data.DataTable.</returns>
        public static DataTable GetTypedByCriteriaSpecificTable(string identityField, Type type,
            string criteriaNameList, string criteriaValueList, string orderBy = "", string tablePrefix = _tablePrefix, bool userService = false)
        {
            DataTable dt = new DataTable();
            oInteraction i = new oInteraction();

            try
            {
                i.identityField = identityField;
                i.interactionType = enums.InteractionType.Select;
                i.interType = type;
                i.orderClause = orderBy;

                if (criteriaValueList != string.Empty || criteriaNameList != string.Empty)
                {
                    if (criteriaNameList.Contains(","))
                    {
                        string[] sList = criteriaNameList.Split(char.Parse(","));
                        string[] valueList = criteriaValueList.Split(char.Parse(","));
                        int sn = 0;

                        foreach (string s in sList)
                        {
                            string colName = s;
                            if (s.Length > 7 && (s.Substring(0, 7) == "~ISNULL"))
                            {
                                //~ISNULL<First_Name>|First_Name
                                string[] foundisNull = colName.Split('|');
                                foundisNull[0] = foundisNull[0].Substring(7);
                                colName = "ISNULL(" + foundisNull[1] + ",'" + foundisNull[0] + "')";
                            }

                            if (s.Length > 10 && (s.Substring(0, 10) == "~ISNOTNULL"))
                            {
                                //~ISNOTNULL<Date_Of_Birth>
                                colName = string.Format("{0} IS NOT NULL", s.Substring(10));
                            }

                            if (s.Length > 9 && (s.Substring(0, 9) == "~DATEONLY"))
                            {
                                colName = "CAST(" + s.Substring(9) + " AS DATE)";
                            }

                            sn += 1;
                            int cn = 0;

                            foreach (string v in valueList)
                            {
                                cn += 1;
                                if (cn == sn)
                                {
                                    //allow for use of <, >, %
                                    if (v.Length > 1)
                                    {
                                        //allow <> for not equal or not like comparison
                                        if (v.Length > 2 && v.Substring(0, 3) == "~<>") { i.whereClause += colName + " <> '" + utils.formatSqlString(v.Substring(3)) + "' "; }
                                        //allow () for a pipe delimited IN list
                                        else if (v.Length > 2 && v.Substring(0, 3) == "~()")
                                        {
                                            i.whereClause += colName + " IN (";
                                            string multipleval = string.Empty;

                                            foreach (string word in v.Substring(3).Split('|'))
                                            {
                                                if (multipleval == string.Empty) multipleval = "'" + utils.formatSqlString(word) + "'"; else multipleval += ", '" + utils.formatSqlString(word) + "'";
                                            }

                                            i.whereClause += multipleval + ")";

                                        }
                                        else if (v.Substring(0, 2) == "~<") { i.whereClause += colName + " < '" + utils.formatSqlString(v.Substring(2)) + "' "; }
                                        //allow for use of <, >, %
                                        else if (v.Substring(0, 2) == "~>") { i.whereClause += colName + " > '" + utils.formatSqlString(v.Substring(2)) + "' "; }
                                        //allow for use of <, >, %
                                        else if (v.Substring(0, 2) == "~%") { i.whereClause += colName + " like '%" + utils.formatSqlString(v.Substring(2)) + "%' "; }
                                        else { i.whereClause += colName + " = '" + utils.formatSqlString(v) + "' "; }
                                    }
                                    else if (v.Length > 0) { i.whereClause += colName + " = '" + utils.formatSqlString(v) + "' "; }
                                    else { i.whereClause += colName + " "; }

                                    //add AND between each criteria
                                    if (sn != sList.Length) { i.whereClause += " AND "; }
                                    break;
                                }

                            }

                        }

                    }
                    else
                    {
                        if (criteriaValueList.Contains(",")) { i.whereClause = criteriaNameList + " IN (" + FormatSqlInList(criteriaValueList) + ") "; }
                        else
                        {
                            string colName = criteriaNameList;
                            if (criteriaNameList.Length > 9 && (criteriaNameList.Substring(0, 9) == "~DATEONLY"))
                            {
                                colName = "CAST(" + criteriaNameList.Substring(9) + " AS DATE)";
                            }

                            i.whereClause = colName + " = '" + utils.formatSqlString(criteriaValueList) + "' ";
                        }
                    }

                }

                if (orderBy != string.Empty) { i.orderClause = orderBy; }
                i = xData.ProcesDynamicInteraction(i, _ConnectionKey, false, tablePrefix, false, userService);

                if (i.interSucess) { dt = i.interSet.Tables[0]; }
                else
                {
                    Exception x = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw x;
                }

            }
            catch (Exception x) { throw x; }

            return dt;
        }

        /// <summary>
        /// Data Layer Method: Syncrhonous
        /// Type Based Method: Returns a data table based on a class defined by interType.  The criteriaNameList and 
        /// criteriaValueList can be arrays of values delimitted by commas.  Each column to be returned by the 
        /// interType class must specify tablePrefix property such as pal_xPerson.  The identityField must not specify
        /// the database or tableNames as in the tablePrefix and the command is made dynamically.
        /// </summary>
        /// <param name="identityField">String. Identity column of the table to be queried.</param>
        /// <param name="type">System.Type. A reference to the class that defines the objects.</param>
        /// <param name="criteriaNameList">String. A comma delimited list of criteria names to be used in the query.</param>
        /// <param name="criteriaValueList">String. A comma delimited list of values for the criteriaNameList to be used.  String type with characters must be single quoted.</param>
        /// <param name="orderBy">String. An order by clause to be used for the sort order of the resulting array list.</param>
        /// <param name="recordCount">Int. Top X records to return from database.</param>
        /// <param name="tablePrefix">String. Default is pal_ prefix for tables names that need to be specified in the query.  A different can be used especially for public tables where pub_ prefix is used.</param>
        /// <returns>System.Data.DataTable.</returns>
        public static DataTable GetTypedByCriteriaSpecificTableTop(string identityField, Type type,
         string criteriaNameList, string criteriaValueList, string orderBy = "", int recordCount = 0, string tablePrefix = _tablePrefix, bool userService = false)
        {
            DataTable dt = new DataTable();
            oInteraction i = new oInteraction();

            try
            {
                if (recordCount > 0) i.interRecordLimit = recordCount;

                i.identityField = identityField;
                i.interactionType = enums.InteractionType.Select;
                i.interType = type;
                i.orderClause = orderBy;

                if (criteriaValueList != string.Empty || criteriaNameList != string.Empty)
                {
                    if (criteriaNameList.Contains(","))
                    {
                        string[] sList = criteriaNameList.Split(char.Parse(","));
                        string[] valueList = criteriaValueList.Split(char.Parse(","));
                        int sn = 0;

                        foreach (string s in sList)
                        {
                            string colName = s;
                            if (s.Length > 9 && (s.Substring(0, 9) == "~DATEONLY"))
                            {
                                colName = "CAST(" + s.Substring(9) + " AS DATE)";
                            }

                            sn += 1;
                            int cn = 0;
                            foreach (string v in valueList)
                            {
                                cn += 1;
                                if (cn == sn)
                                {
                                    //allow for use of <, >, %
                                    if (v.Length > 1)
                                    {
                                        //allow <> for not equal or not like comparison
                                        if (v.Length > 2 && v.Substring(0, 3) == "~<>") { i.whereClause += colName + " <> '" + utils.formatSqlString(v.Substring(3)) + "' "; }
                                        //allow () for a pipe delimited IN list
                                        else if (v.Length > 2 && v.Substring(0, 3) == "~()")
                                        {
                                            i.whereClause += colName + " IN (";
                                            if (!v.Substring(3).Contains("|")) i.whereClause += FormatSqlLiteral(v.Substring(3));
                                            else
                                            {
                                                string spValue = v.Substring(3);
                                                bool first = true;
                                                foreach (string word in spValue.Split('|'))
                                                {
                                                    if (first) i.whereClause += FormatSqlLiteral(word); else i.whereClause += "," + FormatSqlLiteral(word);
                                                    first = false;
                                                }
                                            }

                                            i.whereClause += ")";

                                        }
                                        else if (v.Substring(0, 2) == "~<") { i.whereClause += colName + " < '" + utils.formatSqlString(v.Substring(2)) + "' "; }
                                        //allow for use of <, >, %
                                        else if (v.Substring(0, 2) == "~>") { i.whereClause += colName + " > '" + utils.formatSqlString(v.Substring(2)) + "' "; }
                                        else { i.whereClause += colName + " = '" + utils.formatSqlString(v) + "' "; }
                                    }
                                    else { i.whereClause += colName + " = '" + utils.formatSqlString(v) + "' "; }

                                    //add AND between each criteria
                                    if (sn != sList.Length) { i.whereClause += " AND "; }

                                    break;
                                }
                            }

                        }
                    }
                    else
                    {
                        if (criteriaValueList.Contains(",")) i.whereClause = criteriaNameList + " IN (" + FormatSqlInList(criteriaValueList) + ") ";
                        else
                        {
                            string colName = criteriaNameList;
                            if (criteriaNameList.Length > 9 && (criteriaNameList.Substring(0, 9) == "~DATEONLY"))
                            {
                                colName = "CAST(" + criteriaNameList.Substring(9) + " AS DATE)";
                            }

                            i.whereClause = colName + " = '" + utils.formatSqlString(criteriaValueList) + "' ";
                        }
                    }

                }

                if (orderBy != string.Empty) { i.orderClause = orderBy; }
                i = xData.ProcesDynamicInteraction(i, _ConnectionKey, false, tablePrefix, false, userService);

                if (i.interSucess) dt = i.interSet.Tables[0];
                else
                {
                    Exception x = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw x;
                }
            }
            catch (Exception x) { throw x; }

            return dt;
        }

        /// <summary>
        /// Data Layer Method: Syncrhonous
        /// Type Based Method: Returns a data table based on a class defined by interType.  The criteriaNameList and 
        /// criteriaValueList can be arrays of values delimitted by commas.  Each column to be returned by the 
        /// interType class must specify tablePrefix property such as pal_xPerson.  The identityField must not specify
        /// the database or tableNames as in the tablePrefix and the command is made dynamically.
        /// </summary>
        /// <param name="identityField">String. Identity column of the table to be queried.</param>
        /// <param name="type">System.Type. A reference to the class that defines the objects.</param>
        /// <param name="criteriaNameList">String. A comma delimited list of criteria names to be used in the query.</param>
        /// <param name="criteriaValueList">String. A comma delimited list of values for the criteriaNameList to be used.  String type with characters must be single quoted.</param>
        /// <param name="distinctName">String. Used as the distinct keyword for the query.  Only column names can be specified for this property.</param>
        /// <param name="orderBy">String. An order by clause to be used for the sort order of the resulting array list.</param>
        /// <param name="tablePrefix">String. Default is pal_ prefix for tables names that need to be specified in the query.  A different can be used especially for public tables where pub_ prefix is used.</param>
        /// <returns>System.Data.DataTable.</returns>
        public static DataTable GetTypedByCriteriaDistinctTable(string identityField, Type type, 
            string criteriaNameList, string criteriaValueList, string distinctName, string orderBy = "", string tablePrefix = _tablePrefix, bool userService = false)
        {
            DataTable dt = new DataTable();
            oInteraction i = new oInteraction();

            try
            {
                i.identityField = identityField;
                i.interactionType = enums.InteractionType.SelectDistinct;
                i.interType = type;
                i.interDistinct = distinctName;
                i.orderClause = orderBy;

                if (criteriaValueList != string.Empty || criteriaNameList != string.Empty)
                {
                    if (criteriaNameList.Contains(","))
                    {
                        string[] sList = criteriaNameList.Split(char.Parse(","));
                        string[] valueList = criteriaValueList.Split(char.Parse(","));
                        int sn = 0;
                        foreach (string s in sList)
                        {
                            sn += 1;
                            int cn = 0;
                            foreach (string v in valueList)
                            {
                                cn += 1;
                                if (cn == sn)
                                {
                                    i.whereClause += s + " = '" + utils.formatSqlString(v) + "' ";
                                    if (sn != sList.Length) { i.whereClause += " AND "; }
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (criteriaValueList.Contains(",")) i.whereClause = criteriaNameList + " IN (" + FormatSqlInList(criteriaValueList) + ") ";
                        else i.whereClause = criteriaNameList + " = '" + utils.formatSqlString(criteriaValueList) + "' ";
                    }
                }

                if (orderBy != string.Empty) { i.orderClause = orderBy; }
                i = xData.ProcesDynamicInteraction(i, _ConnectionKey, false, tablePrefix, false, userService);

                if (i.interSucess) dt = i.interSet.Tables[0];
                else
                {
                    Exception x = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw x;
                }
            }
            catch (Exception x) { throw x; }

            return dt;
        }

        /// <summary>
        /// Data Layer Method: Syncrhonous
        /// Type Based Method: Returns a data table based on a class defined by interType.  The criteriaNameList and 
        /// criteriaValueList can be arrays of values delimitted by commas.  Each column to be returned by the 
        /// interType class must specify tablePrefix property such as pal_xPerson.  The identityField must not specify
        /// the database or tableNames as in the tablePrefix and the command is made dynamically.  The where clause
        /// is created using the LIKE syntax and delimited by the OR for each criteria name specified in the list.
        /// This method is useful for searching text lists using the index of text such as searching messages that
        /// contain a specific search key word.
        /// </summary>
        /// <param name="identityField">String. Identity column of the table to be queried.</param>
        /// <param name="type">System.Type. A reference to the class that defines the objects.</param>
        /// <param name="criteriaNameList">String. A comma delimited list of criteria names to be used in the query.</param>
        /// <param name="criteriaValueList">String. A comma delimited list of values for the criteriaNameList to be used.  String type with characters must be single quoted.</param>
        /// <param name="orderBy">String. An order by clause to be used for the sort order of the resulting array list.</param>
        /// <param name="tablePrefix">String. Default is pal_ prefix for tables names that need to be specified in the query.  A different can be used especially for public tables where pub_ prefix is used.</param>
        /// <returns>System.Data.DataTable.</returns>
        public static DataTable GetTypedByCriteriaContainsTable(string identityField, Type type,
            string criteriaNameList, string criteriaValueList, string orderBy = "", string tablePrefix = _tablePrefix, bool userService = false)
        {
            DataTable dt = new DataTable();
            oInteraction i = new oInteraction();

            try
            {
                i.identityField = identityField;
                i.interactionType = enums.InteractionType.Select;
                i.interType = type;
                i.orderClause = orderBy;

                if (criteriaValueList != string.Empty || criteriaNameList != string.Empty)
                {
                    if (criteriaNameList.Contains(","))
                    {
                        string[] sList = criteriaNameList.Split(char.Parse(","));
                        string[] valueList = criteriaValueList.Split(char.Parse(","));
                        int sn = 0;
                        foreach (string s in sList)
                        {
                            sn += 1;
                            int cn = 0;
                            foreach (string v in valueList)
                            {
                                cn += 1;
                                if (cn == sn)
                                {
                                    if (v != string.Empty)
                                    {
                                        if (i.whereClause == string.Empty) i.whereClause = s + " LIKE '%" + utils.formatSqlString(v) + "%' ";
                                        else i.whereClause += " OR " + s + " LIKE '%" + utils.formatSqlString(v) + "%' ";
                                    }

                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        i.whereClause = criteriaNameList + " LIKE '%" + utils.formatSqlString(criteriaValueList) + "%' ";
                    }
                }

                if (orderBy != string.Empty) { i.orderClause = orderBy; }
                i = xData.ProcesDynamicInteraction(i, _ConnectionKey, false, tablePrefix, false, userService);

                if (i.interSucess) dt = i.interSet.Tables[0];
                else
                {
                    Exception x = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw x;
                }
            }
            catch (Exception x) { throw x; }

            return dt;
        }

        /// <summary>
        /// Data Layer Method: Syncrhonous
        /// Type Based Method: Returns a data table based on a class defined by interType.  The criteriaNameList and 
        /// criteriaValueList can be arrays of values delimitted by commas.  Each column to be returned by the 
        /// interType class must specify tablePrefix property such as pal_xPerson.  The identityField must not specify
        /// the database or tableNames as in the tablePrefix and the command is made dynamically.  The where clause
        /// is created using the LIKE syntax and delimited by the OR for each criteria name specified in the list.
        /// This method is useful for searching text lists using the index of text such as searching messages that
        /// begin with a specific search key word.
        /// </summary>
        /// <param name="identityField">String. Identity column of the table to be queried.</param>
        /// <param name="type">System.Type. A reference to the class that defines the objects.</param>
        /// <param name="criteriaNameList">String. A comma delimited list of criteria names to be used in the query.</param>
        /// <param name="criteriaValueList">String. A comma delimited list of values for the criteriaNameList to be used.  String type with characters must be single quoted.</param>
        /// <param name="orderBy">String. An order by clause to be used for the sort order of the resulting array list.</param>
        /// <param name="tablePrefix">String. Default is pal_ prefix for tables names that need to be specified in the query.  A different can be used especially for public tables where pub_ prefix is used.</param>
        /// <returns>System.Data.DataTable.</returns>
        public static DataTable GetTypedByCriteriaBeginsTable(string identityField, Type type,
            string criteriaNameList, string criteriaValueList, string orderBy = "", string tablePrefix = _tablePrefix, bool userService = false)
        {
            DataTable dt = new DataTable();
            oInteraction i = new oInteraction();

            try
            {
                i.identityField = identityField;
                i.interactionType = enums.InteractionType.Select;
                i.interType = type;
                i.orderClause = orderBy;

                if (criteriaValueList != string.Empty || criteriaNameList != string.Empty)
                {
                    if (criteriaNameList.Contains(","))
                    {
                        string[] sList = criteriaNameList.Split(char.Parse(","));
                        string[] valueList = criteriaValueList.Split(char.Parse(","));
                        int sn = 0;
                        foreach (string s in sList)
                        {
                            sn += 1;
                            int cn = 0;
                            foreach (string v in valueList)
                            {
                                cn += 1;
                                if (cn == sn)
                                {
                                    if (v != string.Empty)
                                    {
                                        if (i.whereClause == string.Empty) i.whereClause = s + " LIKE '" + utils.formatSqlString(v) + "%' ";
                                        else i.whereClause += " OR " + s + " LIKE '" + utils.formatSqlString(v) + "%' ";
                                    }

                                    break;
                                }

                            }

                        }

                    }
                    else
                    {
                        i.whereClause = criteriaNameList + " LIKE '" + utils.formatSqlString(criteriaValueList) + "%' ";
                    }

                }

                if (orderBy != string.Empty) { i.orderClause = orderBy; }
                i = xData.ProcesDynamicInteraction(i, _ConnectionKey, false, tablePrefix, false, userService);

                if (i.interSucess) dt = i.interSet.Tables[0];
                else
                {
                    Exception x = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw x;
                }
            }
            catch (Exception x) { throw x; }

            return dt;
        }

        /// <summary>
        /// Data Layer Method: Syncrhonous
        /// Type Based Method: Returns a data table based on a query.  The query must select all columns in the format of tablePrefix_ColumnName.  
        /// The method will use reflection to determine the type of object to be returned and return a strongly typed data table.
        /// </summary>
        /// <param name="customQuery">String. Query to be executed.</param>
        /// <returns>System.Data.DataTable.</returns>
        public static DataTable GetCustomTypedTable(string customQuery, bool userService = false)
        {
            DataTable dt = new DataTable();
            oInteraction i = new oInteraction();

            try
            {
                i.interactionType = enums.InteractionType.Select;
                i.query = customQuery;
                i = ProcesDynamicInteraction(i, _ConnectionKey, false, _tablePrefix, false, userService);

                if (i.interSucess) dt = i.interSet.Tables[0];
                else
                {
                    Exception x = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw x;
                }
            }
            catch (Exception x) { throw x; }

            return dt;
        }

        /// <summary>
        /// Data Layer Method: Syncrhonous
        /// Type Based Method: Returns a data table based on a query.  The query must select all columns in the format of tablePrefix_ColumnName.  
        /// The method will use reflection to determine the type of object to be returned and return a strongly typed data table.
        /// </summary>
        /// <param name="customQuery">String. Query to be executed.</param>
        /// <param name="connectionKey">String. Custom connection string from appsettings.json</param>
        /// <returns>System.Data.DataTable.</returns>
        public static DataTable GetCustomTypedTable(string customQuery, string connectionKey, bool userService = false)
        {
            DataTable dt = new DataTable();
            oInteraction i = new oInteraction();

            try
            {
                i.interactionType = enums.InteractionType.Select;
                i.query = customQuery;
                i = ProcesDynamicInteraction(i, connectionKey, false, "publ_", false, userService);

                if (i.interSucess) dt = i.interSet.Tables[0];
                else
                {
                    Exception x = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw x;
                }
            }
            catch (Exception x) { throw x; }

            return dt;
        }

        /// <summary>
        /// Data Layer Method: Syncrhonous
        /// Type Based Method: Returns a data set based on a class defined by interType.  The identityField must not specify
        /// the database or table name as in the tablePrefix and the command is made dynamically.
        /// </summary>
        /// <param name="identityField">String. Identity column of the table to be queried.</param>
        /// <param name="type">System.Type. A reference to the class that defines the objects.</param>
        /// <param name="orderBy">String. An order by clause to be used for the sort order of the resulting array list.</param>
        /// <param name="tablePrefix">String. Default is pal_ prefix for tables names that need to be specified in the query.  A different can be used especially for public tables where pub_ prefix is used.</param>
        /// <returns>System.Data.DataSet.</returns>
        public static DataSet GetTypedSet(string identityField, Type type, string orderBy = "", string tablePrefix = _tablePrefix, bool userService = false)
        {
            DataSet ds = new DataSet();
            oInteraction i = new oInteraction();

            try
            {
                i.identityField = identityField;
                i.interactionType = enums.InteractionType.Select;
                i.interType = type;
                i.orderClause = orderBy;
                i = ProcesDynamicInteraction(i, _ConnectionKey, false, tablePrefix, false, userService);

                if (i.interSucess) ds = i.interSet;
                else
                {
                    Exception x = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw x;
                }
            }
            catch (Exception x) { throw x; }

            return ds;
        }

        /// <summary>
        /// Data Layer Method: Synchronous
        /// Type Based Method: Returns a data set based on a class defined by interType.  The criteriaNameList and
        /// criteriaValueList must have equal numbers of values in the arrays.  Each column to  be returned by the
        /// interType class must specify tablePrefix property such as pal_xPerson.  The identityField must not 
        /// specify the database or tableNames as in the tablePrefix and the command is made dynamically.
        /// </summary>
        /// <param name="identityField">String. Identity column of the table to be queried.</param>
        /// <param name="type">System.Type. A reference to the class that defines the objects.</param>
        /// <param name="criteriaNameList">String. A comma delimited list of criteria names to be used in the query.</param>
        /// <param name="criteriaValueList">String. A comma delimited list of values for the criteriaNameList to be used.  String type with characters must be single quoted.</param>
        /// <param name="orderBy">String. An order by clause to be used for the sort order of the resulting array list.</param>
        /// <param name="tablePrefix">String. Default is pal_ prefix for tables names that need to be specified in the query.  A different can be used especially for public tables where pub_ prefix is used.</param>
        /// <returns>System.Data.DataSet</returns>
        public static DataSet GetTypedByCriteriaSpecificSet(string identityField, Type type,
            string criteriaNameList, string criteriaValueList, string orderBy = "", string tablePrefix = _tablePrefix, bool userService = false)
        {
            DataSet ds = new DataSet();
            oInteraction i = new oInteraction();

            try
            {
                i.identityField = identityField;
                i.interactionType = enums.InteractionType.Select;
                i.interType = type;
                i.orderClause = orderBy;

                if (criteriaValueList != string.Empty || criteriaNameList != string.Empty)
                {
                    if (criteriaNameList.Contains(","))
                    {
                        string[] sList = criteriaNameList.Split(char.Parse(","));
                        string[] valueList = criteriaValueList.Split(char.Parse(","));
                        int sn = 0;
                        foreach (string s in sList)
                        {
                            sn += 1;
                            int cn = 0;
                            foreach (string v in valueList)
                            {
                                cn += 1;
                                if (cn == sn)
                                {
                                    i.whereClause += s + " = '" + utils.formatSqlString(v) + "' ";
                                    if (sn != sList.Length) { i.whereClause += " AND "; }

                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (criteriaValueList.Contains(",")) i.whereClause = criteriaNameList + " IN (" + FormatSqlInList(criteriaValueList) + ") ";
                        else i.whereClause = criteriaNameList + " = '" + utils.formatSqlString(criteriaValueList) + "' ";
                    }
                }

                if (orderBy != string.Empty) { i.orderClause = orderBy; }
                i = xData.ProcesDynamicInteraction(i, _ConnectionKey, false, tablePrefix, false, userService);

                if (i.interSucess) ds = i.interSet;
                else
                {
                    Exception x = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw x;
                }
            }
            catch (Exception x) { throw x; }

            return ds;
        }

        /// <summary>
        /// Data Layer Method: Syncrhonous
        /// Type Based Method: Returns a data set based on a class defined by interType.  The where clause
        /// is created using the LIKE syntax and delimited by the OR for each criteria name specified in the list.
        /// This method is useful for searching text lists using the index of text such as searching messages that
        /// begin with a specific search key word.
        /// </summary>
        /// <param name="identityField">String. Identity column of the table to be queried.</param>
        /// <param name="type">System.Type. A reference to the class that defines the objects.</param>
        /// <param name="criteriaNameList">String. A comma delimited list of criteria names to be used in the query.</param>
        /// <param name="criteriaValueList">String. A comma delimited list of values for the criteriaNameList to be used.  String type with characters must be single quoted.</param>
        /// <param name="distinctName">String. Used as the distinct keyword for the query.  Only column names can be specified for this property.</param>
        /// <param name="orderBy">String. An order by clause to be used for the sort order of the resulting array list.</param>
        /// <param name="tablePrefix">String. Default is pal_ prefix for tables names that need to be specified in the query.  A different can be used especially for public tables where pub_ prefix is used.</param>
        /// <returns>System.Data.DataSet.</returns>
        public static DataSet GetTypedByCriteriaDistinctSet(string identityField, Type type, 
            string criteriaNameList, string criteriaValueList, string distinctName, string orderBy = "", string tablePrefix = _tablePrefix, bool userService = false)
        {
            DataSet ds = new DataSet();
            oInteraction i = new oInteraction();

            try
            {
                i.identityField = identityField;
                i.interactionType = enums.InteractionType.SelectDistinct;
                i.interType = type;
                i.orderClause = orderBy;
                i.interDistinct = distinctName;

                if (criteriaValueList != string.Empty || criteriaNameList != string.Empty)
                {
                    if (criteriaNameList.Contains(","))
                    {
                        string[] sList = criteriaNameList.Split(char.Parse(","));
                        string[] valueList = criteriaValueList.Split(char.Parse(","));
                        int sn = 0;
                        foreach (string s in sList)
                        {
                            sn += 1;
                            int cn = 0;
                            foreach (string v in valueList)
                            {
                                cn += 1;
                                if (cn == sn)
                                {
                                    i.whereClause += s + " = '" + utils.formatSqlString(v) + "' ";
                                    if (sn != sList.Length) { i.whereClause += " AND "; }

                                    break;
                                }
                            }
                        }

                    }
                    else
                    {
                        if (criteriaValueList.Contains(",")) i.whereClause = criteriaNameList + " IN (" + FormatSqlInList(criteriaValueList) + ") ";
                        else i.whereClause = criteriaNameList + " = '" + utils.formatSqlString(criteriaValueList) + "' ";
                    }

                }

                if (orderBy != string.Empty) { i.orderClause = orderBy; }
                i = xData.ProcesDynamicInteraction(i, _ConnectionKey, false, tablePrefix, false, userService);

                if (i.interSucess) ds = i.interSet;
                else
                {
                    Exception x = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw x;
                }
            }
            catch (Exception x) { throw x; }

            return ds;
        }

        /// <summary>
        /// Data Layer Method: Syncrhonous
        /// Type Based Method: Returns a data set based on a class defined by interType.  The where clause
        /// is created using the LIKE syntax and delimited by the OR for each criteria name specified in the list.
        /// This method is useful for searching text lists using the index of text such as searching messages that
        /// contain a specific search key word.
        /// </summary>
        /// <param name="identityField">String. Identity column of the table to be queried.</param>
        /// <param name="type">System.Type. A reference to the class that defines the objects.</param>
        /// <param name="criteriaNameList">String. A comma delimited list of criteria names to be used in the query.</param>
        /// <param name="criteriaValueList">String. A comma delimited list of values for the criteriaNameList to be used.  String type with characters must be single quoted.</param>
        /// <param name="orderBy">String. An order by clause to be used for the sort order of the resulting array list.</param>
        /// <param name="tablePrefix">String. Default is pal_ prefix for tables names that need to be specified in the query.  A different can be used especially for public tables where pub_ prefix is used.</param>
        /// <returns>System.Data.DataSet.</returns>
        public static DataSet GetTypedByCriteriaContainsSet(string identityField, Type type, 
            string criteriaNameList, string criteriaValueList, string orderBy = "", string tablePrefix = _tablePrefix, bool userService = false)
        {
            DataSet ds = new DataSet();
            oInteraction i = new oInteraction();

            try
            {
                i.interactionType = enums.InteractionType.Select;
                i.identityField = identityField;
                i.interType = type;
                i.orderClause = orderBy;

                if (criteriaValueList != string.Empty || criteriaNameList != string.Empty)
                {
                    if (criteriaNameList.Contains(","))
                    {
                        string[] sList = criteriaNameList.Split(char.Parse(","));
                        string[] valueList = criteriaValueList.Split(char.Parse(","));
                        int sn = 0;
                        foreach (string s in sList)
                        {
                            sn += 1;
                            int cn = 0;

                            foreach (string v in valueList)
                            {
                                cn += 1;
                                if (cn == sn)
                                {
                                    if (v != string.Empty)
                                    {
                                        if (i.whereClause == string.Empty) i.whereClause = s + " LIKE '%" + utils.formatSqlString(v) + "%' ";
                                        else i.whereClause += " OR " + s + " LIKE '%" + utils.formatSqlString(v) + "%' ";
                                    }
                                    break;
                                }
                            }

                        }
                    }
                    else
                    {
                        i.whereClause = criteriaNameList + " LIKE '%" + utils.formatSqlString(criteriaValueList) + "%' ";
                    }

                }

                if (orderBy != string.Empty) { i.orderClause = orderBy; }
                i = xData.ProcesDynamicInteraction(i, _ConnectionKey, false, tablePrefix, false, userService);

                if (i.interSucess) ds = i.interSet;
                else
                {
                    Exception x = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw x;
                }
            }
            catch (Exception x) { throw x; }

            return ds;
        }

        /// <summary>
        /// Data Layer Method: Syncrhonous
        /// Type Based Method: Returns a data set based on a class defined by interType.  The where clause
        /// is created using the LIKE syntax and delimited by the OR for each criteria name specified in the list.
        /// This method is useful for searching text lists using the index of text such as searching messages that
        /// begin with a specific search key word.
        /// </summary>
        /// <param name="identityField">String. Identity column of the table to be queried.</param>
        /// <param name="type">System.Type. A reference to the class that defines the objects.</param>
        /// <param name="criteriaNameList">String. A comma delimited list of criteria names to be used in the query.</param>
        /// <param name="criteriaValueList">String. A comma delimited list of values for the criteriaNameList to be used.  String type with characters must be single quoted.</param>
        /// <param name="orderBy">String. An order by clause to be used for the sort order of the resulting array list.</param>
        /// <param name="tablePrefix">String. Default is pal_ prefix for tables names that need to be specified in the query.  A different can be used especially for public tables where pub_ prefix is used.</param>
        /// <returns>System.Data.DataSet.</returns>
        public static DataSet GetTypedByCriteriaBeginsSet(string identityField, Type type, 
            string criteriaNameList, string criteriaValueList, string orderBy = "", string tablePrefix = _tablePrefix, bool userService = false)
        {
            DataSet ds = new DataSet();
            oInteraction i = new oInteraction();

            try
            {
                i.identityField = identityField;
                i.interactionType = enums.InteractionType.Select;
                i.interType = type;
                i.orderClause = orderBy;

                if (criteriaValueList != string.Empty || criteriaNameList != string.Empty)
                {
                    if (criteriaNameList.Contains(","))
                    {
                        string[] sList = criteriaNameList.Split(char.Parse(","));
                        string[] valueList = criteriaValueList.Split(char.Parse(","));
                        int sn = 0;
                        foreach (string s in sList)
                        {
                            sn += 1;
                            int cn = 0;
                            foreach (string v in valueList)
                            {
                                cn += 1;
                                if (cn == sn)
                                {
                                    if (v != string.Empty)
                                    {
                                        if (i.whereClause == string.Empty) i.whereClause = s + " LIKE '" + utils.formatSqlString(v) + "%' ";
                                        else i.whereClause += " OR " + s + " LIKE '" + utils.formatSqlString(v) + "%' ";
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        i.whereClause = criteriaNameList + " LIKE '" + utils.formatSqlString(criteriaValueList) + "%' ";
                    }

                }

                if (orderBy != string.Empty) { i.orderClause = orderBy; }
                i = xData.ProcesDynamicInteraction(i, _ConnectionKey, false, tablePrefix, false, userService);

                if (i.interSucess) ds = i.interSet;
                else
                {
                    Exception x = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw x;
                }
            }
            catch (Exception x) { throw x; }

            return ds;
        }

        /// <summary>
        /// Database Layer Method: Synchronous.
        /// Type Based Method: Inserts the object based on the interType property of the optType.  The interType property must be set in the optType before this call.  
        /// Only supports a single object after the insert ( for optimizing a list of objects use the InsertTypedCollection method). 
        /// This method does not return the identity value, only the number of rows affected after the integer is returned.  The identityField specified
        /// in the optType may be used to obtain the value after the call is returned.
        /// </summary>
        /// <param name="identityField">String. Identity column of the table to be queried.</param>
        /// <param name="type">System.Type. A reference to the class that defines the objects.</param>
        /// <param name="obj">Object. A reference to the class that defines the object.</param>
        /// <param name="tablePrefix">String. Default is pal_ prefix for tables names that need to be specified in the query.  A different can be used especially for public tables where pub_ prefix is used.</param>
        public static int SaveTyped(string identityField, Type type, object obj, string tablePrefix = _tablePrefix, bool userService = false, string connectionKey = null)
        {
            int iReturn = 0;
            oInteraction i = new oInteraction();

            try
            {
                i.identityField = identityField;
                i.interactionType = enums.InteractionType.Insert;
                i.interType = type;
                i.interObject = obj;
                string conKey = string.IsNullOrEmpty(connectionKey) ? _ConnectionKey : connectionKey;
                i = ProcesDynamicInteraction(i, conKey, false, tablePrefix, false, userService);

                if (i.interSucess) iReturn = i.interInt;
                else
                {
                    Exception x = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw x;
                }
            }

            catch (Exception x)
            {
                exception.HandleException("SaveType", MethodBase.GetCurrentMethod().Name, x, handler.ReturnUser(), true);
                SaveErrorLogToFile((MethodBase.GetCurrentMethod().Name), type, tablePrefix, obj, x);
                throw x;
            }

            return iReturn;
        }

        /// <summary>
        /// Data Layer Method: Synchonrous
        /// Type Based Method: Save the list with a single database SQL call.  Requires that the interType property is set.  Only the
        /// interactionType and interObject properties are read from the sending optType.  Database table must be an identity table and
        /// return an integer of the new ID for each item in the list.
        /// </summary>
        /// <param name="identityField">String. Identity column of the table to be queried.</param>
        /// <param name="type">System.Type. A reference to the class that defines the objects.</param>
        /// <param name="objList">System.Collections.ArrayList. A list of objects to be saved.</param>
        /// <param name="tablePrefix">String. Default is pal_ prefix for tables names that need to be specified in the query.  A different can be used especially for public tables where pub_ prefix is used.</param>
        /// <returns>Int.</returns>
        public static int SaveTypedCollection(string identityField, Type type, ArrayList objList, string tablePrefix = _tablePrefix, bool userService = false)
        {
            int iReturn = 0;
            oInteraction i = new oInteraction();

            try
            {
                i.identityField = identityField;
                i.interactionType = enums.InteractionType.Insert;
                i.interType = type;
                foreach (object obj in objList) { i.interObjects.Add(obj); }
                i = ProcesDynamicInteraction(i, _ConnectionKey, false, tablePrefix, false, userService);

                if (i.interSucess) iReturn = i.interInt;
                else
                {
                    Exception x = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw x;
                }
            }
            catch (Exception x)
            {
                SaveErrorLogToFile((MethodBase.GetCurrentMethod().Name), type, tablePrefix, objList, x);
                throw x;
            }

            return iReturn;
        }

        /// <summary>
        /// Database Layer Method: Synchronous.
        /// Type Based Method: Updates a list of objects contained in an ArrayList.  The optType.interType property must be set in the optType before this call.  
        /// The updated records are determined by the object.  It is therefore necessary to set the identity field property in the object
        /// before making the update call.  If the update comes across a property value with a pipe delimiter symbol it will make only an
        /// update of that single property.  This update command saves major processing power by making only a single trip to the database.
        /// </summary>
        /// <param name="identityField">String. Identity column of the table to be queried.</param>
        /// <param name="type">System.Type. A reference to the class that defines the objects.</param>
        /// <param name="objList">System.Collections.ArrayList. A List of objects to be updated in bulk in a single database connection call.</param>
        /// <param name="tablePrefix">String. Default is pal_ prefix for tables names that need to be specified in the query.  A different can be used especially for public tables where pub_ prefix is used.</param>
        /// <returns>Bool.</returns>
        public static bool UpdateTypedCollection(string identityField, Type type, ArrayList objList, string tablePrefix = _tablePrefix, bool userService = false)
        {
            bool bReturn = false;
            oInteraction i = new oInteraction();

            try
            {
                i.identityField = identityField;
                i.interactionType = enums.InteractionType.Update;
                i.interType = type;
                foreach (object obj in objList) { i.interObjects.Add(obj); }
                i = ProcesDynamicInteraction(i, _ConnectionKey, false, tablePrefix, false, userService);

                if (i.interSucess) bReturn = i.interSucess;
                else
                {
                    Exception x = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw x;
                }
            }

            catch (Exception x)
            {
                SaveErrorLogToFile((MethodBase.GetCurrentMethod().Name), type, tablePrefix, objList, x);
                throw x;
            }

            return bReturn;
        }

        /// <summary>
        /// Database Layer Method: Synchronous.
        /// Type Based Method: Updates the object only if the identityValue matches the objects identityField property.  The optType.interType property must be set in the optType before this call. 
        /// </summary>
        /// <param name="identityField">String. Identity column of the table to be queried.</param>
        /// <param name="identityValue">String. The identity of the object to be updated.</param>
        /// <param name="type">System.Type. A reference to the class that defines the objects.</param>
        /// <param name="obj">Object. A reference to the class that defines the object.</param>
        /// <param name="tablePrefix">String. Default is pal_ prefix for tables names that need to be specified in the query.  A different can be used especially for public tables where pub_ prefix is used.</param>
        /// <returns>Bool.</returns>
        public static bool UpdateTyped(string identityField, string identityValue, Type type, object obj, string tablePrefix = _tablePrefix, bool userService = false, string connectionKey = null)
        {
            bool bReturn = false;
            oInteraction i = new oInteraction();

            try
            {
                i.identityField = identityField;
                i.interactionType = enums.InteractionType.Update;
                i.interType = type;
                i.interObject = obj;
                i.whereClause = identityField + " = " + FormatSqlLiteral(identityValue);
                string conKey = string.IsNullOrEmpty(connectionKey) ? _ConnectionKey : connectionKey;
                i = ProcesDynamicInteraction(i, conKey, false, tablePrefix, false, userService);

                if (i.interSucess) bReturn = i.interSucess;
                else
                {
                    Exception x = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw x;
                }
            }
            catch (Exception x)
            {
                SaveErrorLogToFile((MethodBase.GetCurrentMethod().Name), type, tablePrefix, obj, x);
                throw x;
            }

            return bReturn;
        }

        /// <summary>
        /// Database Layer Method: Synchronous.
        /// Custom Call Method: Executes a custom query on the database.
        /// </summary>
        /// <param name="query">String. Custom query to be executed.</param>
        /// <returns>Bool.</returns>
        public static bool RunCustomQuery(string query, bool userService = false)
        {
            bool bReturn = false;
            oInteraction i = new oInteraction();

            try
            {
                i.interactionType = enums.InteractionType.Update;
                i.query = query;
                i = ProcesDynamicInteraction(i, _ConnectionKey, false, _tablePrefix, true, userService);

                if (i.interSucess) bReturn = i.interSucess;
                else
                {
                    Exception x = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw x;
                }
            }
            catch (Exception x) { throw x; }

            return bReturn;
        }

        private static string FormatSqlLiteral(string value)
        {
            string v = (value ?? string.Empty).Trim();
            decimal d;
            if (v.Length > 0 && decimal.TryParse(v, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out d)) return v;
            if (v.Length > 1 && v.StartsWith("'") && v.EndsWith("'")) v = v.Substring(1, v.Length - 2).Replace("''", "'");
            return "'" + v.Replace("'", "''") + "'";
        }

        private static string FormatSqlInList(string list)
        {
            List<string> items = new List<string>();
            foreach (string item in list.Split(',')) { items.Add(FormatSqlLiteral(item)); }
            return string.Join(",", items);
        }
    }
}
