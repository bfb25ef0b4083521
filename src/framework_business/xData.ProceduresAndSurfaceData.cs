/*
 * Wraps stored-procedure calls and simple criteria queries in static helpers. Each helper fills a
 * fresh oInteraction request and passes it to ProcesDynamicInteraction together with a connection
 * key and a table prefix. It then reads the one result field that suits the request kind:
 * interBool, interInt, interList or interSet. When interSucess is false, each helper throws an
 * Exception whose message is the request's interExceptions joined by commas. The generic helpers
 * take a type and a procedure name, or build a WHERE clause from comma-separated names and values.
 * The surface helpers call fixed procedures with named parameters. Every helper reads the static
 * _ConnectionKey, and some also read _tablePrefix.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Collections;
using System.Linq;
using framework_library;
using enums = framework_library.enums;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace framework_business
{
    public partial class xData
    {
        #region Generic Global Reflection Processor

        /// <summary>
        /// Checks whether matching rows exist by building an Exists request from parallel
        /// comma-separated name and value lists. It returns the interBool answer from
        /// ProcesDynamicInteraction, or false without querying when the name list is blank.
        /// </summary>
        public static bool VerifyExists(string identityField, Type type, string criteriaNameList, string criteriaValueList, string orderBy = "", string tablePrefix = "", bool userService = false, string connectionKey = null)
        {
            // An empty or null prefix falls back to the class-wide _tablePrefix, whereas the other
            // helpers here default to the literal "pal_" and pass on whatever they are given.
            tablePrefix = !String.IsNullOrEmpty(tablePrefix) ? tablePrefix : _tablePrefix;
            //if boxcriteria is surface it is actually a custom query
            bool output = false;
            oInteraction boxCriteria = new oInteraction();
            try
            {
                // A name list that is empty or all whitespace skips the query entirely, so the
                // method returns false. A null name list throws on Trim before any request is
                // built.
                if (criteriaNameList.Trim() != String.Empty)
                {
                    boxCriteria.identityField = identityField;
                    boxCriteria.interactionType = enums.InteractionType.Exists;
                    boxCriteria.interType = type;
                    // With an empty value list no WHERE clause is set, so the Exists request goes
                    // out with only the type and identity field.
                    if (criteriaValueList != String.Empty)
                    {
                        // Several names pair with values by position. For example, names
                        // "first,last" and values "Ann,Lee" give "first = 'Ann'  AND last = 'Lee'
                        // ".
                        if (criteriaNameList.Contains(","))
                        {
                            // Neither split trims its parts, so spaces around a value stay inside
                            // the quotes in this multi-field branch.
                            string[] fields = criteriaNameList.Split(char.Parse(","));
                            string[] values = criteriaValueList.Split(char.Parse(","));
                            var ii = 0;
                            foreach (var field in fields)
                            {
                                ii++;
                                var iii = 0;
                                // The inner loop walks the values until its counter reaches the
                                // current field's position, so values beyond the number of fields
                                // are never used.
                                foreach (var value in values)
                                {
                                    iii++;
                                    if (iii == ii)
                                    {
                                        boxCriteria.whereClause += field + " = '" + utils.formatSqlString(value) + "' ";
                                        // The AND joiner is added after every pair except the one
                                        // for the last field, so a full set of pairs ends without
                                        // a dangling AND.
                                        if (ii != fields.Length)
                                            boxCriteria.whereClause += (" AND ");
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // One name with several values becomes an IN list, and each value is
                            // trimmed and quoted. For example, "status" with "a, b" gives "status
                            // IN ('a','b') ". A single value uses plain equality. Every value
                            // passes through utils.formatSqlString before quoting.
                            if (criteriaValueList.Contains(","))
                                boxCriteria.whereClause = criteriaNameList + " IN (" + String.Join(",", criteriaValueList.Split(char.Parse(",")).Select(v => "'" + utils.formatSqlString(v.Trim()) + "'")) + ") ";
                            else
                                boxCriteria.whereClause = criteriaNameList + " = '" + utils.formatSqlString(criteriaValueList) + "' ";
                        }
                    }
                    // An empty orderBy leaves orderClause untouched on the new request.
                    if (orderBy != String.Empty)
                    {
                        boxCriteria.orderClause = orderBy;
                    }
                    // Only this method and DeleteTyped accept a connection key. Null or empty
                    // falls back to _ConnectionKey, and the other helpers always use
                    // _ConnectionKey.
                    var con = String.IsNullOrEmpty(connectionKey) ? _ConnectionKey : connectionKey;
                    // The fifth argument is false here, unlike DeleteTyped and
                    // GetTypedCollectionByProc, which pass true.
                    boxCriteria = ProcesDynamicInteraction(boxCriteria, con, false, tablePrefix, false, userService);
                    if (boxCriteria.interSucess)
                        output = boxCriteria.interBool;
                    else
                    {
                        // The message joins every error text collected on the request with commas,
                        // and the inner exception carries an empty message. The catch below
                        // rethrows it unchanged to the caller.
                        Exception ex = new Exception(String.Join(",", boxCriteria.interExceptions.ToArray()), new Exception(""));
                        throw ex;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return output;
        }

        /// <summary>
        /// Deletes rows of the given type that match one identity field or several comma-separated
        /// fields. It returns the interBool result of a Delete request and throws with the joined
        /// interExceptions on failure.
        /// </summary>
        public static bool DeleteTyped(string identityField, string identityValue, Type type, string tablePrefix = "pal_", bool userService = false, string connectionKey = null)
        {
            bool output = false;
            oInteraction boxCriteria = new oInteraction();
            try
            {
                boxCriteria.identityField = identityField;
                boxCriteria.interactionType = enums.InteractionType.Delete;
                boxCriteria.interType = type;
                // An empty identityField leaves whereClause unset, so the Delete request carries
                // no row filter of its own.
                if (identityField != String.Empty)
                {
                    // Fields and values pair by position exactly as in VerifyExists. For example,
                    // "a,b" with "1,2" yields "a = '1'  AND b = '2' ". Unmatched extra values are
                    // skipped.
                    if (identityField.Contains(","))
                    {
                        string[] fields = identityField.Split(char.Parse(","));
                        string[] values = identityValue.Split(char.Parse(","));
                        var ii = 0;
                        foreach (var field in fields)
                        {
                            ii++;
                            var iii = 0;
                            foreach (var value in values)
                            {
                                iii++;
                                if (iii == ii)
                                {
                                    boxCriteria.whereClause += field + " = '" + utils.formatSqlString(value) + "' ";
                                    if (ii != fields.Length)
                                        boxCriteria.whereClause += (" AND ");
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // With a single field the whole identityValue is quoted as one value, even
                        // if it contains commas. There is no IN branch here as there is in
                        // VerifyExists.
                        boxCriteria.whereClause = identityField + " = '" + utils.formatSqlString(identityValue) + "' ";
                    }
                }
                var con = String.IsNullOrEmpty(connectionKey) ? _ConnectionKey : connectionKey;
                // This call passes true as the fifth argument, as GetTypedCollectionByProc does,
                // where most other helpers pass false.
                boxCriteria = ProcesDynamicInteraction(boxCriteria, con, false, tablePrefix, true, userService);
                if (boxCriteria.interSucess)
                    output = boxCriteria.interBool;
                else
                {
                    Exception ex = new Exception(String.Join(",", boxCriteria.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return output;
        }

        /// <summary>
        /// Looks up a surface by its recId and, only if that surface is published, runs an UPDATE
        /// that marks the given item inactive. It returns RunCustomQuery's result, or false when no
        /// surface matches or it is not published.
        /// </summary>
        public static bool DeletePublishedSurfaceItem(int surfaceId, int surfaceItemId)
        {
            bool output = false;
            try
            {
                // The lookup filters oSurface records on recId equal to surfaceId, using
                // _tablePrefix and the default connection.
                foreach (oSurface item in GetTypedByCriteriaSpecific("recId", typeof(oSurface), "recId", surfaceId.ToString(), "", _tablePrefix, false, null))
                {
                    // Unpublished surfaces are left alone, so output stays false for them.
                    if (item.isPublished)
                    {
                        // The table name is "publ_" followed by the surface's name. The item row
                        // is flagged with isActive = 0 instead of being removed. surfaceItemId is
                        // written unquoted because it is an int.
                        string query = "UPDATE publ_" + item.name + " SET isActive = 0 Where itemID = " + surfaceItemId.ToString();
                        output = RunCustomQuery(query, false);
                    }
                    // The break sits outside the published check, so only the first returned
                    // surface is ever examined, whether or not it is published.
                    break;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return output;
        }

        /// <summary>
        /// Runs a stored procedure as a Dataset request and returns the first table of the result.
        /// Among the procedure helpers here, only this one turns on dynamic select and dynamics
        /// inclusion, sets a record limit, and can attach extra sub-queries.
        /// </summary>
        public static DataTable GetDynamicTableByProc(string identityField, Type type, string StoredProcName, List<oDynamicParam> StoredProcParams, int recordLimit, string tablePrefix = "pal_", List<string> virtualColumnList = null, bool userService = false)
        {
            DataTable output = new DataTable();
            //if boxcriteria is surface it is actually a custom query
            oInteraction boxCriteria = new oInteraction();
            try
            {
                boxCriteria.identityField = identityField;
                boxCriteria.interactionType = enums.InteractionType.Dataset;
                boxCriteria.interType = type;
                boxCriteria.interStoredProc = true;
                boxCriteria.interStoredProcName = StoredProcName;
                boxCriteria.interStoredProcParams = StoredProcParams;
                // interStoredProcDynamicSelect, includeDynamics and interRecordLimit are set only
                // in this helper, so it is the only one whose request asks
                // ProcesDynamicInteraction for them.
                boxCriteria.interStoredProcDynamicSelect = true;
                boxCriteria.includeDynamics = true;
                boxCriteria.interRecordLimit = recordLimit;
                // A null virtualColumnList leaves interCustomSubQueries at whatever a new
                // oInteraction holds.
                if (virtualColumnList != null)
                    boxCriteria.interCustomSubQueries = virtualColumnList;
                boxCriteria = ProcesDynamicInteraction(boxCriteria, _ConnectionKey, false, tablePrefix, false, userService);
                // The first table is read without checking Tables.Count, so the procedure is
                // expected to return at least one result set.
                if (boxCriteria.interSucess)
                    output = boxCriteria.interSet.Tables[0];
                else
                {
                    Exception ex = new Exception(String.Join(",", boxCriteria.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return output;
        }

        /// <summary>
        /// Runs a stored procedure as a Dataset request and returns the typed interList collection
        /// rather than raw tables.
        /// </summary>
        public static ArrayList GetTypedCollectionByProc(string identityField, Type type, string StoredProcName, List<oDynamicParam> StoredProcParams, string tablePrefix = "pal_", bool userService = false)
        {
            ArrayList output = new ArrayList();
            //if boxcriteria is surface it is actually a custom query
            oInteraction boxCriteria = new oInteraction();
            try
            {
                boxCriteria.identityField = identityField;
                boxCriteria.interactionType = enums.InteractionType.Dataset;
                boxCriteria.interType = type;
                boxCriteria.interStoredProc = true;
                boxCriteria.interStoredProcName = StoredProcName;
                boxCriteria.interStoredProcParams = StoredProcParams;
                // This call passes true as the fifth argument, as DeleteTyped does, and reads
                // interList. The table-returning helpers pass false and read interSet.
                boxCriteria = ProcesDynamicInteraction(boxCriteria, _ConnectionKey, false, tablePrefix, true, userService);
                if (boxCriteria.interSucess)
                    output = boxCriteria.interList;
                else
                {
                    Exception ex = new Exception(String.Join(",", boxCriteria.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return output;
        }

        /// <summary>
        /// Runs a stored procedure as a Dataset request and returns only the first table of
        /// interSet. The first table is read without a count check.
        /// </summary>
        public static DataTable GetTypedTableByProc(string identityField, Type type, string StoredProcName, List<oDynamicParam> StoredProcParams, string tablePrefix = "pal_", bool userService = false)
        {
            DataTable output = new DataTable();
            //if boxcriteria is surface it is actually a custom query
            oInteraction boxCriteria = new oInteraction();
            try
            {
                boxCriteria.identityField = identityField;
                boxCriteria.interactionType = enums.InteractionType.Dataset;
                boxCriteria.interType = type;
                boxCriteria.interStoredProc = true;
                boxCriteria.interStoredProcName = StoredProcName;
                boxCriteria.interStoredProcParams = StoredProcParams;
                boxCriteria = ProcesDynamicInteraction(boxCriteria, _ConnectionKey, false, tablePrefix, false, userService);
                if (boxCriteria.interSucess)
                    output = boxCriteria.interSet.Tables[0];
                else
                {
                    Exception ex = new Exception(String.Join(",", boxCriteria.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return output;
        }

        /// <summary>
        /// Runs a stored procedure as a Dataset request and returns the whole interSet. Its request
        /// and result handling match GetTypedSetByProc line for line.
        /// </summary>
        public static DataSet GetTypedDataSetByProc(string identityField, Type type, string StoredProcName, List<oDynamicParam> StoredProcParams, string tablePrefix = "pal_", bool userService = false)
        {
            DataSet output = new DataSet();
            //if boxcriteria is surface it is actually a custom query
            oInteraction boxCriteria = new oInteraction();
            try
            {
                boxCriteria.identityField = identityField;
                boxCriteria.interactionType = enums.InteractionType.Dataset;
                boxCriteria.interType = type;
                boxCriteria.interStoredProc = true;
                boxCriteria.interStoredProcName = StoredProcName;
                boxCriteria.interStoredProcParams = StoredProcParams;
                boxCriteria = ProcesDynamicInteraction(boxCriteria, _ConnectionKey, false, tablePrefix, false, userService);
                if (boxCriteria.interSucess)
                    output = boxCriteria.interSet;
                else
                {
                    Exception ex = new Exception(String.Join(",", boxCriteria.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return output;
        }

        /// <summary>
        /// Runs a stored procedure as a Dataset request and returns the whole interSet, built the
        /// same way as GetTypedDataSetByProc.
        /// </summary>
        public static DataSet GetTypedSetByProc(string identityField, Type type, string StoredProcName, List<oDynamicParam> StoredProcParams, string tablePrefix = "pal_", bool userService = false)
        {
            DataSet output = new DataSet();
            //if boxcriteria is surface it is actually a custom query
            oInteraction boxCriteria = new oInteraction();
            try
            {
                boxCriteria.identityField = identityField;
                boxCriteria.interactionType = enums.InteractionType.Dataset;
                boxCriteria.interType = type;
                boxCriteria.interStoredProc = true;
                boxCriteria.interStoredProcName = StoredProcName;
                boxCriteria.interStoredProcParams = StoredProcParams;
                boxCriteria = ProcesDynamicInteraction(boxCriteria, _ConnectionKey, false, tablePrefix, false, userService);
                if (boxCriteria.interSucess)
                    output = boxCriteria.interSet;
                else
                {
                    Exception ex = new Exception(String.Join(",", boxCriteria.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return output;
        }

        /// <summary>
        /// Sends obj through a stored procedure as a Save request and returns interInt. The value
        /// depends on what ProcesDynamicInteraction stores there for a save.
        /// </summary>
        public static int SaveTypedByProc(string identityField, Type type, object obj, string StoredProcName, List<oDynamicParam> StoredProcParams, string tablePrefix = "pal_", bool userService = false)
        {
            int output = 0;
            //if boxcriteria is surface it is actually a custom query
            oInteraction boxCriteria = new oInteraction();
            try
            {
                boxCriteria.identityField = identityField;
                boxCriteria.interactionType = enums.InteractionType.Save;
                boxCriteria.interType = type;
                boxCriteria.interObject = obj;
                boxCriteria.interStoredProc = true;
                boxCriteria.interStoredProcName = StoredProcName;
                boxCriteria.interStoredProcParams = StoredProcParams;
                boxCriteria = ProcesDynamicInteraction(boxCriteria, _ConnectionKey, false, tablePrefix, false, userService);
                if (boxCriteria.interSucess)
                    output = boxCriteria.interInt;
                else
                {
                    Exception ex = new Exception(String.Join(",", boxCriteria.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return output;
        }

        /// <summary>
        /// Sends obj through a stored procedure as an Update request. Since output is set from
        /// interSucess only when it is true, the method returns true or throws.
        /// </summary>
        public static bool UpdateTypedByProc(string identityField, Type type, object obj, string StoredProcName, List<oDynamicParam> StoredProcParams, string tablePrefix = "pal_", bool userService = false)
        {
            bool output = false;
            //if boxcriteria is surface it is actually a custom query
            oInteraction boxCriteria = new oInteraction();
            try
            {
                boxCriteria.identityField = identityField;
                boxCriteria.interactionType = enums.InteractionType.Update;
                boxCriteria.interType = type;
                boxCriteria.interObject = obj;
                boxCriteria.interStoredProc = true;
                boxCriteria.interStoredProcName = StoredProcName;
                boxCriteria.interStoredProcParams = StoredProcParams;
                boxCriteria = ProcesDynamicInteraction(boxCriteria, _ConnectionKey, false, tablePrefix, false, userService);
                if (boxCriteria.interSucess)
                    output = boxCriteria.interSucess;
                else
                {
                    Exception ex = new Exception(String.Join(",", boxCriteria.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return output;
        }

        /// <summary>
        /// Sends obj and parameters to a stored procedure as an Exists request and returns
        /// interBool, so the procedure's result decides the answer.
        /// </summary>
        public static bool VerifyExistsByProc(string identityField, Type type, object obj, string StoredProcName, List<oDynamicParam> StoredProcParams, string tablePrefix = "pal_", bool userService = false)
        {
            bool output = false;
            //if boxcriteria is surface it is actually a custom query
            oInteraction boxCriteria = new oInteraction();
            try
            {
                boxCriteria.identityField = identityField;
                boxCriteria.interactionType = enums.InteractionType.Exists;
                boxCriteria.interType = type;
                boxCriteria.interObject = obj;
                boxCriteria.interStoredProc = true;
                boxCriteria.interStoredProcName = StoredProcName;
                boxCriteria.interStoredProcParams = StoredProcParams;
                boxCriteria = ProcesDynamicInteraction(boxCriteria, _ConnectionKey, false, tablePrefix, false, userService);
                if (boxCriteria.interSucess)
                    output = boxCriteria.interBool;
                else
                {
                    Exception ex = new Exception(String.Join(",", boxCriteria.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return output;
        }

        /// <summary>
        /// Runs a stored procedure as an Update request with no object, type or identity field. It
        /// returns true or throws. It is the only helper here that logs through
        /// exception.HandleException before rethrowing.
        /// </summary>
        public static bool ExecuteProc(string StoredProcName, List<oDynamicParam> StoredProcParams, string tablePrefix = "pal_", bool userService = false)
        {
            bool output = false;
            string paramString = String.Empty;
            oInteraction boxCriteria = new oInteraction();
            try
            {
                // The parameter text is built first, from each oDynamicParam's ToString joined by
                // commas, so that the catch block can include it in the log entry.
                paramString = String.Join(",", StoredProcParams);
                // No interType or identityField is set, so the request carries only the procedure
                // name and its parameters.
                boxCriteria.interactionType = enums.InteractionType.Update;
                boxCriteria.interStoredProc = true;
                boxCriteria.interStoredProcName = StoredProcName;
                boxCriteria.interStoredProcParams = StoredProcParams;
                boxCriteria = ProcesDynamicInteraction(boxCriteria, _ConnectionKey, false, tablePrefix, false, userService);
                if (boxCriteria.interSucess)
                    output = boxCriteria.interSucess;
                else
                {
                    Exception ex = new Exception(String.Join(",", boxCriteria.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                // The log entry records the method name, the procedure name, the parameter text
                // and the current user from handler.ReturnUser. The same exception is then
                // rethrown.
                exception.HandleException("XData:", MethodBase.GetCurrentMethod().Name + " sp:" + StoredProcName + " param:" + paramString, ex, handler.ReturnUser(), true);
                throw ex;
            }
            return output;
        }

        #endregion Generic Global Reflection Processor

        #region Surface Reflection Processor

        /// <summary>
        /// Calls sproc_PROP1_SumRoomCounts with a single propertyID parameter and returns the first
        /// result table. It returns an empty DataTable when the procedure returns no tables.
        /// </summary>
        public static System.Data.DataTable GetSumRoomCounts(int propertyID, bool userService = false)
        {
            DataTable output = new DataTable();
            //if boxcriteria is surface it is actually a custom query
            oInteraction boxCriteria = new oInteraction();
            try
            {
                boxCriteria.identityField = "itemId";
                boxCriteria.interactionType = enums.InteractionType.Dataset;
                boxCriteria.interType = typeof(oSurface);
                boxCriteria.interStoredProc = true;
                boxCriteria.interStoredProcName = "sproc_PROP1_SumRoomCounts";
                var spParams = new List<oDynamicParam>();
                var param = new oDynamicParam();
                param.paramDisplayName = "propertyID";
                param.paramObject = propertyID;
                spParams.Add(param);
                boxCriteria.interStoredProcParams = spParams;
                // The prefix is the literal "publ_" rather than _tablePrefix, unlike the other
                // surface helpers, which pass _tablePrefix.
                boxCriteria = ProcesDynamicInteraction(boxCriteria, _ConnectionKey, false, "publ_", false, userService);
                if (boxCriteria.interSucess)
                {
                    // With no result set, output keeps the empty DataTable created at the start
                    // instead of throwing.
                    if (boxCriteria.interSet.Tables.Count > 0)
                        output = boxCriteria.interSet.Tables[0];
                }
                else
                {
                    Exception ex = new Exception(String.Join(",", boxCriteria.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return output;
        }

        /// <summary>
        /// Calls sp_GetSurfaceDataCount with SurfaceID, UserLink and Filter, and returns the Count
        /// column of the first row. The filter defaults to an empty string.
        /// </summary>
        public static int GetSurfaceDataCount(int surfaceId, int userLink, string filter = "", bool userService = false)
        {
            int output = 0;
            //if boxcriteria is surface it is actually a custom query
            oInteraction boxCriteria = new oInteraction();
            try
            {
                boxCriteria.identityField = "recId";
                boxCriteria.interactionType = enums.InteractionType.Dataset;
                boxCriteria.interType = typeof(oSurface);
                boxCriteria.interStoredProc = true;
                boxCriteria.interStoredProcName = "sp_GetSurfaceDataCount";
                var spParams = new List<oDynamicParam>();
                var param = new oDynamicParam();
                param.paramDisplayName = "SurfaceID";
                param.paramObject = surfaceId;
                spParams.Add(param);
                var param2 = new oDynamicParam();
                param2.paramDisplayName = "UserLink";
                param2.paramObject = userLink;
                spParams.Add(param2);
                var param3 = new oDynamicParam();
                param3.paramDisplayName = "Filter";
                param3.paramObject = filter;
                spParams.Add(param3);
                boxCriteria.interStoredProcParams = spParams;
                boxCriteria = ProcesDynamicInteraction(boxCriteria, _ConnectionKey, false, _tablePrefix, false, userService);
                if (boxCriteria.interSucess)
                {
                    // If there is no table, or the first table has no rows, output stays 0.
                    if (boxCriteria.interSet.Tables.Count > 0)
                    {
                        // Only the first row is read, and its Count value is converted through
                        // ToString and int.Parse. For example, a cell holding 42 returns 42.
                        foreach (DataRow dr in boxCriteria.interSet.Tables[0].Rows)
                        {
                            output = int.Parse(dr["Count"].ToString());
                            break;
                        }
                    }
                }
                else
                {
                    Exception ex = new Exception(String.Join(",", boxCriteria.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return output;
        }

        /// <summary>
        /// Calls sp_GetSurfaceDataPaged with eight named parameters covering surface, paging
        /// window, ordering, search text, user link, filter and user. It returns the first table,
        /// or an empty table when none comes back.
        /// </summary>
        public static DataTable GetSurfaceDataPaged(int surfaceId, int startIndex, int MaxRows, string orderBy, string search, int userId, int userLink = 0, string filter = "", bool useService = false)
        {
            DataTable output = new DataTable();
            //if boxcriteria is surface it is actually a custom query
            oInteraction boxCriteria = new oInteraction();
            try
            {
                boxCriteria.identityField = "recId";
                boxCriteria.interactionType = enums.InteractionType.Dataset;
                boxCriteria.interType = typeof(oSurface);
                boxCriteria.interStoredProc = true;
                boxCriteria.interStoredProcName = "sp_GetSurfaceDataPaged";
                var spParams = new List<oDynamicParam>();
                var param = new oDynamicParam();
                param.paramDisplayName = "SurfaceID";
                param.paramObject = surfaceId;
                spParams.Add(param);
                var param2 = new oDynamicParam();
                param2.paramDisplayName = "StartIndex";
                param2.paramObject = startIndex;
                spParams.Add(param2);
                var param3 = new oDynamicParam();
                param3.paramDisplayName = "MaxRows";
                param3.paramObject = MaxRows;
                spParams.Add(param3);
                var param4 = new oDynamicParam();
                param4.paramDisplayName = "OrderBy";
                param4.paramObject = orderBy;
                spParams.Add(param4);
                var param5 = new oDynamicParam();
                param5.paramDisplayName = "Search";
                param5.paramObject = search;
                spParams.Add(param5);
                var param6 = new oDynamicParam();
                param6.paramDisplayName = "UserLink";
                param6.paramObject = userLink;
                spParams.Add(param6);
                var param7 = new oDynamicParam();
                param7.paramDisplayName = "Filter";
                param7.paramObject = filter;
                spParams.Add(param7);
                // UserId is appended last, although userId comes before userLink in the method
                // signature. The list order is SurfaceID, StartIndex, MaxRows, OrderBy, Search,
                // UserLink, Filter, UserId.
                var param8 = new oDynamicParam();
                param8.paramDisplayName = "UserId";
                param8.paramObject = userId;
                spParams.Add(param8);
                boxCriteria.interStoredProcParams = spParams;
                // The flag is named useService in this signature, but it is passed in the same
                // position as userService in the other helpers.
                boxCriteria = ProcesDynamicInteraction(boxCriteria, _ConnectionKey, false, _tablePrefix, false, useService);
                if (boxCriteria.interSucess)
                {
                    if (boxCriteria.interSet.Tables.Count > 0)
                        output = boxCriteria.interSet.Tables[0];
                }
                else
                {
                    Exception ex = new Exception(String.Join(",", boxCriteria.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return output;
        }

        /// <summary>
        /// Calls sp_GetSurfaceData with only SurfaceID and returns the first table, or an empty
        /// table if the procedure returns none.
        /// </summary>
        public static System.Data.DataTable GetSurfaceData(int surfaceId, bool userService = false)
        {
            DataTable output = new DataTable();
            //if boxcriteria is surface it is actually a custom query
            oInteraction boxCriteria = new oInteraction();
            try
            {
                boxCriteria.identityField = "recId";
                boxCriteria.interactionType = enums.InteractionType.Dataset;
                boxCriteria.interType = typeof(oSurface);
                boxCriteria.interStoredProc = true;
                boxCriteria.interStoredProcName = "sp_GetSurfaceData";
                var spParams = new List<oDynamicParam>();
                var param = new oDynamicParam();
                param.paramDisplayName = "SurfaceID";
                param.paramObject = surfaceId;
                spParams.Add(param);
                boxCriteria.interStoredProcParams = spParams;
                boxCriteria = ProcesDynamicInteraction(boxCriteria, _ConnectionKey, false, _tablePrefix, false, userService);
                if (boxCriteria.interSucess)
                {
                    if (boxCriteria.interSet.Tables.Count > 0)
                        output = boxCriteria.interSet.Tables[0];
                }
                else
                {
                    Exception ex = new Exception(String.Join(",", boxCriteria.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return output;
        }

        /// <summary>
        /// Calls sp_GetSurfaceDataAll with SurfaceID and an activeOnly flag, and returns the first
        /// table or an empty one.
        /// </summary>
        public static System.Data.DataTable GetSurfaceDataAll(int surfaceId, bool activeOnly, bool userService = false)
        {
            DataTable output = new DataTable();
            //if boxcriteria is surface it is actually a custom query
            oInteraction boxCriteria = new oInteraction();
            try
            {
                boxCriteria.identityField = "recId";
                boxCriteria.interactionType = enums.InteractionType.Dataset;
                boxCriteria.interType = typeof(oSurface);
                boxCriteria.interStoredProc = true;
                boxCriteria.interStoredProcName = "sp_GetSurfaceDataAll";
                var spParams = new List<oDynamicParam>();
                var param = new oDynamicParam();
                param.paramDisplayName = "SurfaceID";
                param.paramObject = surfaceId;
                spParams.Add(param);
                var param2 = new oDynamicParam();
                param2.paramDisplayName = "activeOnly";
                // The flag is sent as the string "1" or "0", not as a bool, so true becomes "1".
                param2.paramObject = activeOnly ? "1" : "0";
                spParams.Add(param2);
                boxCriteria.interStoredProcParams = spParams;
                boxCriteria = ProcesDynamicInteraction(boxCriteria, _ConnectionKey, false, _tablePrefix, false, userService);
                if (boxCriteria.interSucess)
                {
                    if (boxCriteria.interSet.Tables.Count > 0)
                        output = boxCriteria.interSet.Tables[0];
                }
                else
                {
                    Exception ex = new Exception(String.Join(",", boxCriteria.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return output;
        }

        /// <summary>
        /// Calls sp_GetSurfaceItemGridData with SurfaceID and SurfaceItemID and returns the first
        /// result table.
        /// </summary>
        public static System.Data.DataTable GetSurfaceItemGridData(int surfaceId, int surfaceItemId, bool userService = false)
        {
            DataTable output = new DataTable();
            //if boxcriteria is surface it is actually a custom query
            oInteraction boxCriteria = new oInteraction();
            try
            {
                boxCriteria.identityField = "recId";
                boxCriteria.interactionType = enums.InteractionType.Dataset;
                boxCriteria.interType = typeof(oSurface);
                boxCriteria.interStoredProc = true;
                boxCriteria.interStoredProcName = "sp_GetSurfaceItemGridData";
                var spParams = new List<oDynamicParam>();
                var param = new oDynamicParam();
                param.paramDisplayName = "SurfaceID";
                param.paramObject = surfaceId;
                spParams.Add(param);
                var param2 = new oDynamicParam();
                param2.paramDisplayName = "SurfaceItemID";
                param2.paramObject = surfaceItemId;
                spParams.Add(param2);
                boxCriteria.interStoredProcParams = spParams;
                boxCriteria = ProcesDynamicInteraction(boxCriteria, _ConnectionKey, false, _tablePrefix, false, userService);
                // Unlike GetSurfaceData, this reads Tables[0] without checking Tables.Count, so it
                // relies on the procedure always returning a result set.
                if (boxCriteria.interSucess)
                    output = boxCriteria.interSet.Tables[0];
                else
                {
                    Exception ex = new Exception(String.Join(",", boxCriteria.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return output;
        }

        /// <summary>
        /// Calls sp_GetSurfaceItemData with SurfaceID and SurfaceItemID and returns the first
        /// result table, again without a table-count check.
        /// </summary>
        public static System.Data.DataTable GetSurfaceItemData(int surfaceId, int surfaceItemId, bool userService = false)
        {
            DataTable output = new DataTable();
            //if boxcriteria is surface it is actually a custom query
            oInteraction boxCriteria = new oInteraction();
            try
            {
                boxCriteria.identityField = "recId";
                boxCriteria.interactionType = enums.InteractionType.Dataset;
                boxCriteria.interType = typeof(oSurface);
                boxCriteria.interStoredProc = true;
                boxCriteria.interStoredProcName = "sp_GetSurfaceItemData";
                var spParams = new List<oDynamicParam>();
                var param = new oDynamicParam();
                param.paramDisplayName = "SurfaceID";
                param.paramObject = surfaceId;
                spParams.Add(param);
                var param2 = new oDynamicParam();
                param2.paramDisplayName = "SurfaceItemID";
                param2.paramObject = surfaceItemId;
                spParams.Add(param2);
                boxCriteria.interStoredProcParams = spParams;
                boxCriteria = ProcesDynamicInteraction(boxCriteria, _ConnectionKey, false, _tablePrefix, false, userService);
                if (boxCriteria.interSucess)
                    output = boxCriteria.interSet.Tables[0];
                else
                {
                    Exception ex = new Exception(String.Join(",", boxCriteria.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return output;
        }

        /// <summary>
        /// Calls sp_GetSurfaceFieldAggregateSUM for one surface item and action value, and returns
        /// the first cell of the first row as a decimal. An empty or unparseable result gives 0.
        /// </summary>
        public static decimal GetSurfaceFieldAggregationSum(int surfaceItemId, string actionValue, bool useService = false)
        {
            decimal output = 0;
            //if boxcriteria is surface it is actually a custom query
            oInteraction boxCriteria = new oInteraction();
            try
            {
                boxCriteria.identityField = "recId";
                boxCriteria.interactionType = enums.InteractionType.Dataset;
                boxCriteria.interType = typeof(oSurface);
                boxCriteria.interStoredProc = true;
                boxCriteria.interStoredProcName = "sp_GetSurfaceFieldAggregateSUM";
                var spParams = new List<oDynamicParam>();
                var param = new oDynamicParam();
                param.paramDisplayName = "surfaceItemId";
                param.paramObject = surfaceItemId;
                spParams.Add(param);
                var param2 = new oDynamicParam();
                param2.paramDisplayName = "actionValue";
                param2.paramObject = actionValue;
                spParams.Add(param2);
                boxCriteria.interStoredProcParams = spParams;
                boxCriteria = ProcesDynamicInteraction(boxCriteria, _ConnectionKey, false, _tablePrefix, false, useService);
                if (boxCriteria.interSucess)
                {
                    // Both a row and a column must exist before the cell at [0][0] is read. An
                    // empty first table leaves output at 0, but a missing table is not guarded
                    // here.
                    if ((boxCriteria.interSet.Tables[0].Rows.Count > 0) && (boxCriteria.interSet.Tables[0].Columns.Count > 0))
                    {
                        // The cell goes through ToString and Decimal.TryParse with the current
                        // culture. For example, "12.50" gives 12.50, while DBNull becomes "" and
                        // gives 0.
                        if (!Decimal.TryParse(boxCriteria.interSet.Tables[0].Rows[0][0].ToString(), out output))
                            output = 0;
                    }
                }
                else
                {
                    Exception ex = new Exception(String.Join(",", boxCriteria.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return output;
        }

        /// <summary>
        /// The same single-cell decimal read as GetSurfaceFieldAggregationSum, against
        /// sp_GetSurfaceFieldAggregateDIFF. An empty or non-numeric result returns 0.
        /// </summary>
        public static decimal GetSurfaceFieldAggregationDiff(int surfaceItemId, string actionValue, bool useService = false)
        {
            decimal output = 0;
            //if boxcriteria is surface it is actually a custom query
            oInteraction boxCriteria = new oInteraction();
            try
            {
                boxCriteria.identityField = "recId";
                boxCriteria.interactionType = enums.InteractionType.Dataset;
                boxCriteria.interType = typeof(oSurface);
                boxCriteria.interStoredProc = true;
                boxCriteria.interStoredProcName = "sp_GetSurfaceFieldAggregateDIFF";
                var spParams = new List<oDynamicParam>();
                var param = new oDynamicParam();
                param.paramDisplayName = "surfaceItemId";
                param.paramObject = surfaceItemId;
                spParams.Add(param);
                var param2 = new oDynamicParam();
                param2.paramDisplayName = "actionValue";
                param2.paramObject = actionValue;
                spParams.Add(param2);
                boxCriteria.interStoredProcParams = spParams;
                boxCriteria = ProcesDynamicInteraction(boxCriteria, _ConnectionKey, false, _tablePrefix, false, useService);
                if (boxCriteria.interSucess)
                {
                    if ((boxCriteria.interSet.Tables[0].Rows.Count > 0) && (boxCriteria.interSet.Tables[0].Columns.Count > 0))
                    {
                        // As in the SUM helper, a failed parse leaves output at 0, so a null
                        // difference and a real zero look the same to the caller.
                        if (!Decimal.TryParse(boxCriteria.interSet.Tables[0].Rows[0][0].ToString(), out output))
                            output = 0;
                    }
                }
                else
                {
                    Exception ex = new Exception(String.Join(",", boxCriteria.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return output;
        }

        /// <summary>
        /// The same single-cell decimal read, against sp_GetSurfaceFieldAggregateDISTINCTION, with
        /// surfaceItemId and actionValue as its only parameters.
        /// </summary>
        public static decimal GetSurfaceFieldAggregationDistinction(int surfaceItemId, string actionValue, bool useService = false)
        {
            decimal output = 0;
            //if boxcriteria is surface it is actually a custom query
            oInteraction boxCriteria = new oInteraction();
            try
            {
                boxCriteria.identityField = "recId";
                boxCriteria.interactionType = enums.InteractionType.Dataset;
                boxCriteria.interType = typeof(oSurface);
                boxCriteria.interStoredProc = true;
                boxCriteria.interStoredProcName = "sp_GetSurfaceFieldAggregateDISTINCTION";
                var spParams = new List<oDynamicParam>();
                var param = new oDynamicParam();
                param.paramDisplayName = "surfaceItemId";
                param.paramObject = surfaceItemId;
                spParams.Add(param);
                var param2 = new oDynamicParam();
                param2.paramDisplayName = "actionValue";
                param2.paramObject = actionValue;
                spParams.Add(param2);
                boxCriteria.interStoredProcParams = spParams;
                boxCriteria = ProcesDynamicInteraction(boxCriteria, _ConnectionKey, false, _tablePrefix, false, useService);
                if (boxCriteria.interSucess)
                {
                    if ((boxCriteria.interSet.Tables[0].Rows.Count > 0) && (boxCriteria.interSet.Tables[0].Columns.Count > 0))
                    {
                        // The first cell of the first row is the only value used. Any further rows
                        // or columns the procedure returns are ignored.
                        if (!Decimal.TryParse(boxCriteria.interSet.Tables[0].Rows[0][0].ToString(), out output))
                            output = 0;
                    }
                }
                else
                {
                    Exception ex = new Exception(String.Join(",", boxCriteria.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return output;
        }

        /// <summary>
        /// The same single-cell decimal read, against sp_GetSurfaceFieldAggregateFAILED. It returns
        /// 0 when no row comes back or the cell is not a number.
        /// </summary>
        public static decimal GetSurfaceFieldAggregationFailed(int surfaceItemId, string actionValue, bool useService = false)
        {
            decimal output = 0;
            //if boxcriteria is surface it is actually a custom query
            oInteraction boxCriteria = new oInteraction();
            try
            {
                boxCriteria.identityField = "recId";
                boxCriteria.interactionType = enums.InteractionType.Dataset;
                boxCriteria.interType = typeof(oSurface);
                boxCriteria.interStoredProc = true;
                boxCriteria.interStoredProcName = "sp_GetSurfaceFieldAggregateFAILED";
                var spParams = new List<oDynamicParam>();
                var param = new oDynamicParam();
                param.paramDisplayName = "surfaceItemId";
                param.paramObject = surfaceItemId;
                spParams.Add(param);
                var param2 = new oDynamicParam();
                param2.paramDisplayName = "actionValue";
                param2.paramObject = actionValue;
                spParams.Add(param2);
                boxCriteria.interStoredProcParams = spParams;
                boxCriteria = ProcesDynamicInteraction(boxCriteria, _ConnectionKey, false, _tablePrefix, false, useService);
                if (boxCriteria.interSucess)
                {
                    if ((boxCriteria.interSet.Tables[0].Rows.Count > 0) && (boxCriteria.interSet.Tables[0].Columns.Count > 0))
                    {
                        // For example, a first cell of "3" returns 3. A non-numeric cell such as
                        // "n/a" fails TryParse and returns 0.
                        if (!Decimal.TryParse(boxCriteria.interSet.Tables[0].Rows[0][0].ToString(), out output))
                            output = 0;
                    }
                }
                else
                {
                    Exception ex = new Exception(String.Join(",", boxCriteria.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return output;
        }

        #endregion Surface Reflection Processor
    }
}
