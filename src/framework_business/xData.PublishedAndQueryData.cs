/*
 * Reads surface aggregates, counts and paged data by running named stored procedures through
 * ProcesDynamicInteraction, then shaping the first result set into a decimal, an int or a
 * DataTable. Each method follows the same path. It collects named oDynamicParam values and
 * configures a Select interaction against oSurface with the stored-procedure flag set. It runs
 * that interaction with the shared _ConnectionKey and _tablePrefix, then checks interSucess. On
 * failure the collected interExceptions become one comma-joined Exception that is thrown to the
 * caller.
 */
using framework_library;
using enums = framework_library.enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace framework_business
{
    public partial class xData
    {
                #region Surfaces

        /// <summary>
        /// Returns the value in the first cell of the aggregate procedure's first result set for
        /// one surface item and action value. It returns 0 when there is no row, no column, or a
        /// value that does not parse as a decimal. For example, a cell holding 12.5 yields 12.5,
        /// while a database null renders as an empty string through ToString and so yields 0. A
        /// failure reported by the interaction is thrown, not turned into 0.
        /// </summary>
        public static decimal GetSurfaceFieldAggregationPassed(int surfaceItemId, string actionValue, bool useService = false)
        {
            // Stays 0 unless a parsable value is found, so a caller cannot tell an empty result
            // from a real zero aggregate.
            decimal results = 0;
            oInteraction interaction = new oInteraction();

            try
            {
                // Each oDynamicParam carries its value under the name given in paramDisplayName,
                // and the list keeps the order in which the parameters are added.
                List<oDynamicParam> parameters = new List<oDynamicParam>();
                oDynamicParam paramSurfaceItemId = new oDynamicParam();
                paramSurfaceItemId.paramDisplayName = "surfaceItemId";
                paramSurfaceItemId.paramObject = surfaceItemId;
                parameters.Add(paramSurfaceItemId);

                oDynamicParam paramActionValue = new oDynamicParam();
                paramActionValue.paramDisplayName = "actionValue";
                // actionValue is sent unchanged, including null or empty strings; no trimming or
                // validation happens before the call.
                paramActionValue.paramObject = actionValue;
                parameters.Add(paramActionValue);

                // identityField, interType and the Select interaction type are set the same way in
                // every method here; only the procedure name and the parameter list differ between
                // them.
                interaction.identityField = "recId";
                interaction.interactionType = enums.InteractionType.Select;
                interaction.interType = typeof(oSurface);
                // With interStoredProc set, the procedure to run is named by interStoredProcName
                // and receives the list in interStoredProcParams.
                interaction.interStoredProc = true;
                interaction.interStoredProcName = "sp_GetSurfaceFieldAggregatePASSED";
                interaction.interStoredProcParams = parameters;
                // The returned interaction replaces the local one, so interSucess, interSet and
                // interExceptions are read from what the call hands back; useService is forwarded
                // unchanged as the last argument.
                interaction = ProcesDynamicInteraction(interaction, _ConnectionKey, false, _tablePrefix, false, useService);

                if (interaction.interSucess)
                {                   
                    // Tables[0] is read without first checking Tables.Count, so a successful call
                    // must return at least one result set. A first table with rows but no columns
                    // is treated like an empty one and leaves the result at 0.
                    if (interaction.interSet.Tables[0].Rows.Count > 0 && interaction.interSet.Tables[0].Columns.Count > 0)
                    {
                        //take the aggregation value
                        if (!decimal.TryParse(interaction.interSet.Tables[0].Rows[0][0].ToString(), out results))
                            results = 0;
                    }
                }
                else
                {
                    // All messages in interExceptions are joined with commas into one message; for
                    // example, two messages A and B become "A,B". The inner exception has an empty
                    // message, so the useful text is only in the outer one.
                    Exception ex = new Exception(string.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                // Every exception, including the one built just above, leaves the method through
                // this rethrow; nothing is swallowed or replaced by a default value here.
                throw ex;
            }

            return results;
        }

        /// <summary>
        /// Returns the first cell of the sum procedure's first result set for a surface, one of its
        /// fields and a parent surface item. It uses the same decimal handling as
        /// GetSurfaceFieldAggregationPassed: a missing row, no columns or an unparsable value gives
        /// 0.
        /// </summary>
        public static decimal GetSurfaceAggregationSum(int surfaceId, int surfaceFieldId, int parentSurfaceItemId, bool useService = false)
        {
            decimal results = 0;
            oInteraction interaction = new oInteraction();

            try
            {
                List<oDynamicParam> parameters = new List<oDynamicParam>();
                oDynamicParam paramSurfaceId = new oDynamicParam();
                paramSurfaceId.paramDisplayName = "surfaceId";
                paramSurfaceId.paramObject = surfaceId;
                parameters.Add(paramSurfaceId);

                oDynamicParam paramSurfaceFieldId = new oDynamicParam();
                paramSurfaceFieldId.paramDisplayName = "surfaceFieldId";
                paramSurfaceFieldId.paramObject = surfaceFieldId;
                parameters.Add(paramSurfaceFieldId);

                oDynamicParam paramParentSurfaceItemId = new oDynamicParam();
                // Spelled parentSurfaceItemID here, which differs in case from ParentSurfaceItemId
                // in the child query methods below; this code does not normalize names, so each
                // spelling is sent as written.
                paramParentSurfaceItemId.paramDisplayName = "parentSurfaceItemID";
                paramParentSurfaceItemId.paramObject = parentSurfaceItemId;
                parameters.Add(paramParentSurfaceItemId);

                interaction.identityField = "recId";
                interaction.interactionType = enums.InteractionType.Select;
                interaction.interType = typeof(oSurface);
                interaction.interStoredProc = true;
                interaction.interStoredProcName = "sp_GetSurfaceAggrSum";
                interaction.interStoredProcParams = parameters;
                interaction = ProcesDynamicInteraction(interaction, _ConnectionKey, false, _tablePrefix, false, useService);

                if (interaction.interSucess)
                {
                    // The cell is parsed from its ToString text under the current culture. A
                    // numeric cell therefore round-trips in that culture, while a cell holding
                    // text must match the current culture's number format or the result becomes 0.
                    if (interaction.interSet.Tables[0].Rows.Count > 0 && interaction.interSet.Tables[0].Columns.Count > 0)
                    {
                        //take the aggregation value
                        if (!decimal.TryParse(interaction.interSet.Tables[0].Rows[0][0].ToString(), out results))
                            results = 0;
                    }
                }
                else
                {
                    // Failure ends in an exception instead of returning 0, so a caller sees 0 only
                    // from a successful run.
                    Exception ex = new Exception(string.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }                
            }
            catch(Exception ex)
            {
                throw ex;
            }

            return results;
        }

        /// <summary>
        /// Returns the row count that the published-data count procedure reports for a surface,
        /// user link, search and filter. It adds the current user's recId and the published select
        /// column list to the request. The value comes from a column named Count in the first row.
        /// The last parameter is named userService but sits where other methods pass useService.
        /// </summary>
        public static int GetPublishedSurfaceDataCount(int surfaceId, int userLink, string search, string filter = "", bool userService = false)
        {
            int count = 0;
            oInteraction interaction = new oInteraction();

            try
            {
                List<oDynamicParam> parameters = new List<oDynamicParam>();
                oDynamicParam paramSurfaceId = new oDynamicParam();
                paramSurfaceId.paramDisplayName = "SurfaceID";
                paramSurfaceId.paramObject = surfaceId;
                parameters.Add(paramSurfaceId);

                oDynamicParam paramUserLink = new oDynamicParam();
                paramUserLink.paramDisplayName = "UserLink";
                paramUserLink.paramObject = userLink;
                parameters.Add(paramUserLink);

                // filter defaults to an empty string and is sent as given; search has no default,
                // so a null passed by the caller is sent as null.
                oDynamicParam paramFilter = new oDynamicParam();
                paramFilter.paramDisplayName = "Filter";
                paramFilter.paramObject = filter;
                parameters.Add(paramFilter);

                oDynamicParam paramSearch = new oDynamicParam();
                paramSearch.paramDisplayName = "Search";
                paramSearch.paramObject = search;
                parameters.Add(paramSearch);

                // The user id is not a parameter of this method; it is read from
                // handler.ReturnUser() at call time. The count therefore follows the current user,
                // while the paged methods take userId from their caller.
                oDynamicParam paramUserId = new oDynamicParam();
                paramUserId.paramDisplayName = "UserId";
                paramUserId.paramObject = handler.ReturnUser().recId;
                parameters.Add(paramUserId);

                // The column list is built with both boolean arguments false, even when a paged
                // call for the same surface passes true for showAllColumns or showAllActiveFields.
                oDynamicParam paramCols = new oDynamicParam();
                paramCols.paramDisplayName = "Cols";
                paramCols.paramObject = surfaceHandler.BuildPublishedSelectColumns(surfaceId, false, false);
                parameters.Add(paramCols);

                interaction.identityField = "recId";
                interaction.interactionType = enums.InteractionType.Select;
                interaction.interType = typeof(oSurface);
                interaction.interStoredProc = true;
                interaction.interStoredProcName = "sp_GetPublishedSurfaceDataCount";
                interaction.interStoredProcParams = parameters;
                interaction = ProcesDynamicInteraction(interaction, _ConnectionKey, false, _tablePrefix, false, userService);

                if (interaction.interSucess)
                {
                    //fill
                    if (interaction.interSet.Tables.Count > 0)
                    {
                        foreach (DataRow dr in interaction.interSet.Tables[0].Rows)
                        {
                            // int.Parse throws in four cases: the Count cell is null (it renders
                            // as an empty string), it is not an integer, it is beyond Int32 range,
                            // or the table has no Count column. The catch below rethrows it. For
                            // example, a first row with Count 42 returns 42.
                            count = int.Parse(dr["Count"].ToString());
                            // Stops after the first row, so only that row's Count is used even
                            // when the procedure returns several rows.
                            break;
                        }
                    }
                }
                else
                {
                    Exception ex = new Exception(string.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return count;
        }

        /// <summary>
        /// Takes the same parameters and uses the same Count parsing as
        /// GetPublishedSurfaceDataCount, and differs only in running
        /// sp_GetPublishedSurfaceDataCountAll. The current user's recId and a column list built
        /// with both flags false are sent in the same way.
        /// </summary>
        public static int GetPublishedSurfaceDataCountAll(int surfaceId, int userLink, string search, string filter = "", bool userService = false)
        {
            int count = 0;
            oInteraction interaction = new oInteraction();

            try
            {
                List<oDynamicParam> parameters = new List<oDynamicParam>();
                oDynamicParam paramSurfaceId = new oDynamicParam();
                paramSurfaceId.paramDisplayName = "SurfaceID";
                paramSurfaceId.paramObject = surfaceId;
                parameters.Add(paramSurfaceId);

                oDynamicParam paramUserLink = new oDynamicParam();
                paramUserLink.paramDisplayName = "UserLink";
                paramUserLink.paramObject = userLink;
                parameters.Add(paramUserLink);

                oDynamicParam paramFilter = new oDynamicParam();
                paramFilter.paramDisplayName = "Filter";
                paramFilter.paramObject = filter;
                parameters.Add(paramFilter);

                oDynamicParam paramSearch = new oDynamicParam();
                paramSearch.paramDisplayName = "Search";
                paramSearch.paramObject = search;
                parameters.Add(paramSearch);

                oDynamicParam paramUserId = new oDynamicParam();
                paramUserId.paramDisplayName = "UserId";
                paramUserId.paramObject = handler.ReturnUser().recId;
                parameters.Add(paramUserId);

                oDynamicParam paramCols = new oDynamicParam();
                paramCols.paramDisplayName = "Cols";
                // Built with both flags false, as in the other published count method, so the two
                // count methods send identical column lists for the same surface.
                paramCols.paramObject = surfaceHandler.BuildPublishedSelectColumns(surfaceId, false, false);
                parameters.Add(paramCols);

                interaction.identityField = "recId";
                interaction.interactionType = enums.InteractionType.Select;
                interaction.interType = typeof(oSurface);
                interaction.interStoredProc = true;
                interaction.interStoredProcName = "sp_GetPublishedSurfaceDataCountAll";
                interaction.interStoredProcParams = parameters;
                interaction = ProcesDynamicInteraction(interaction, _ConnectionKey, false, _tablePrefix, false, userService);

                if (interaction.interSucess)
                {
                    //fill
                    if (interaction.interSet.Tables.Count > 0)
                    {
                        foreach (DataRow dr in interaction.interSet.Tables[0].Rows)
                        {
                            // Same first-row rule: with rows holding 3 and then 7 in Count, the
                            // result is 3; zero rows leave it at 0.
                            count = int.Parse(dr["Count"].ToString());
                            break;
                        }
                    }
                }
                else
                {
                    Exception ex = new Exception(string.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return count;
        }

        /// <summary>
        /// Returns the first result set of the paged published-data procedure as a DataTable. It
        /// sends paging values, order, search, user link, filter, the caller's userId, the
        /// ShowAllFields flag and a built column list. When externalConn is non-empty, it is used
        /// as the connection key in place of _ConnectionKey. A successful call with no result set
        /// returns a new DataTable with no columns or rows, not null.
        /// </summary>
        public static DataTable GetPublishedSurfaceDataPaged(int surfaceId, int startIndex, int MaxRows, string orderBy, string search, int userId, int userLink = 0, string filter = "", bool showAllColumns = false, bool useService = false, bool showAllActiveFields = false, string externalConn = "")
        {
            DataTable results = new DataTable();
            oInteraction interaction = new oInteraction();

            try
            {
                List<oDynamicParam> parameters = new List<oDynamicParam>();
                oDynamicParam paramSurfaceId = new oDynamicParam();
                paramSurfaceId.paramDisplayName = "SurfaceID";
                paramSurfaceId.paramObject = surfaceId;
                parameters.Add(paramSurfaceId);

                // startIndex and MaxRows are passed through without range checks; how they select
                // rows, and what zero or negative values do, is decided by the procedure.
                oDynamicParam paramStartIndex = new oDynamicParam();
                paramStartIndex.paramDisplayName = "StartIndex";
                paramStartIndex.paramObject = startIndex;
                parameters.Add(paramStartIndex);

                oDynamicParam paramMaxRows = new oDynamicParam();
                paramMaxRows.paramDisplayName = "MaxRows";
                paramMaxRows.paramObject = MaxRows;
                parameters.Add(paramMaxRows);

                // orderBy, search and filter are sent unchanged; the only defaulting here is the
                // empty-string default of filter.
                oDynamicParam paramOrderBy = new oDynamicParam();
                paramOrderBy.paramDisplayName = "OrderBy";
                paramOrderBy.paramObject = orderBy;
                parameters.Add(paramOrderBy);

                oDynamicParam paramSearch = new oDynamicParam();
                paramSearch.paramDisplayName = "Search";
                paramSearch.paramObject = search;
                parameters.Add(paramSearch);

                oDynamicParam paramUserLink = new oDynamicParam();
                paramUserLink.paramDisplayName = "UserLink";
                paramUserLink.paramObject = userLink;
                parameters.Add(paramUserLink);

                oDynamicParam paramFilter = new oDynamicParam();
                paramFilter.paramDisplayName = "Filter";
                paramFilter.paramObject = filter;
                parameters.Add(paramFilter);

                // userId comes from the caller here, whereas the published count methods read
                // handler.ReturnUser().recId themselves.
                oDynamicParam paramUserId = new oDynamicParam();
                paramUserId.paramDisplayName = "UserId";
                paramUserId.paramObject = userId;
                parameters.Add(paramUserId);

                // showAllColumns is used twice: it is sent as ShowAllFields and also passed to
                // BuildPublishedSelectColumns, so the flag and the column list change together.
                oDynamicParam paramShowAllColumns = new oDynamicParam();
                paramShowAllColumns.paramDisplayName = "ShowAllFields";
                paramShowAllColumns.paramObject = showAllColumns;
                parameters.Add(paramShowAllColumns);

                oDynamicParam paramCols = new oDynamicParam();
                paramCols.paramDisplayName = "Cols";
                // showAllActiveFields reaches the procedure only through the built column list; it
                // has no parameter of its own.
                paramCols.paramObject = surfaceHandler.BuildPublishedSelectColumns(surfaceId, showAllColumns, showAllActiveFields);
                parameters.Add(paramCols);

                interaction.identityField = "recId";
                interaction.interactionType = enums.InteractionType.Select;
                interaction.interType = typeof(oSurface);
                interaction.interStoredProc = true;
                interaction.interStoredProcName = "sp_GetPublishedSurfaceDataPaged";
                interaction.interStoredProcParams = parameters;
                // externalConn wins when it has any text, and null or empty falls back to
                // _ConnectionKey. The table prefix stays _tablePrefix in both cases.
                interaction = ProcesDynamicInteraction(interaction, (!String.IsNullOrEmpty(externalConn)) ? externalConn : _ConnectionKey , false, _tablePrefix, false, useService);

                if (interaction.interSucess)
                {
                    // The table is returned by reference and still belongs to interSet's DataSet,
                    // so a caller that wants to add it to another DataSet has to use a copy.
                    if (interaction.interSet.Tables.Count > 0)
                        results = interaction.interSet.Tables[0];
                }
                else
                {
                    Exception ex = new Exception(string.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return results;
        }

        /// <summary>
        /// Has the same parameters, connection choice and result handling as
        /// GetPublishedSurfaceDataPaged, and differs only in running
        /// sp_GetCustomOrderListDataPaged. Editing one method's parameter list without the other
        /// makes the two diverge.
        /// </summary>
        public static DataTable GetCustomOrderListDataPaged(int surfaceId, int startIndex, int MaxRows, string orderBy, string search, int userId, int userLink = 0, string filter = "", bool showAllColumns = false, bool useService = false, bool showAllActiveFields = false,string externalConn = "")
        {
            DataTable results = new DataTable();
            oInteraction interaction = new oInteraction();

            try
            {
                List<oDynamicParam> parameters = new List<oDynamicParam>();
                oDynamicParam paramSurfaceId = new oDynamicParam();
                paramSurfaceId.paramDisplayName = "SurfaceID";
                paramSurfaceId.paramObject = surfaceId;
                parameters.Add(paramSurfaceId);

                oDynamicParam paramStartIndex = new oDynamicParam();
                paramStartIndex.paramDisplayName = "StartIndex";
                paramStartIndex.paramObject = startIndex;
                parameters.Add(paramStartIndex);

                oDynamicParam paramMaxRows = new oDynamicParam();
                paramMaxRows.paramDisplayName = "MaxRows";
                paramMaxRows.paramObject = MaxRows;
                parameters.Add(paramMaxRows);

                oDynamicParam paramOrderBy = new oDynamicParam();
                paramOrderBy.paramDisplayName = "OrderBy";
                paramOrderBy.paramObject = orderBy;
                parameters.Add(paramOrderBy);

                oDynamicParam paramSearch = new oDynamicParam();
                paramSearch.paramDisplayName = "Search";
                paramSearch.paramObject = search;
                parameters.Add(paramSearch);

                oDynamicParam paramUserLink = new oDynamicParam();
                paramUserLink.paramDisplayName = "UserLink";
                paramUserLink.paramObject = userLink;
                parameters.Add(paramUserLink);

                oDynamicParam paramFilter = new oDynamicParam();
                paramFilter.paramDisplayName = "Filter";
                paramFilter.paramObject = filter;
                parameters.Add(paramFilter);

                oDynamicParam paramUserId = new oDynamicParam();
                paramUserId.paramDisplayName = "UserId";
                paramUserId.paramObject = userId;
                parameters.Add(paramUserId);

                oDynamicParam paramShowAllColumns = new oDynamicParam();
                paramShowAllColumns.paramDisplayName = "ShowAllFields";
                paramShowAllColumns.paramObject = showAllColumns;
                parameters.Add(paramShowAllColumns);

                oDynamicParam paramCols = new oDynamicParam();
                paramCols.paramDisplayName = "Cols";
                // Built from the same surfaceId and flags as the published paged call, so both
                // paged methods send identical column lists for identical inputs.
                paramCols.paramObject = surfaceHandler.BuildPublishedSelectColumns(surfaceId, showAllColumns, showAllActiveFields);
                parameters.Add(paramCols);

                interaction.identityField = "recId";
                interaction.interactionType = enums.InteractionType.Select;
                interaction.interType = typeof(oSurface);
                interaction.interStoredProc = true;
                interaction.interStoredProcName = "sp_GetCustomOrderListDataPaged";
                interaction.interStoredProcParams = parameters;
                // Same connection rule as the published paged method: a non-empty externalConn
                // replaces _ConnectionKey.
                interaction = ProcesDynamicInteraction(interaction, (!String.IsNullOrEmpty(externalConn)) ? externalConn : _ConnectionKey, false, _tablePrefix, false, useService);

                if (interaction.interSucess)
                {
                    if (interaction.interSet.Tables.Count > 0)
                        results = interaction.interSet.Tables[0];
                }
                else
                {
                    Exception ex = new Exception(string.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return results;
        }
        
        /// <summary>
        /// Works like GetPublishedSurfaceDataPaged but runs sp_GetPublishedSurfaceDataPagedAll. It
        /// has no externalConn and no showAllActiveFields choice, so it always uses _ConnectionKey
        /// and builds the column list with that flag false.
        /// </summary>
        public static DataTable GetPublishedSurfaceDataPagedAll(int surfaceId, int startIndex, int MaxRows, string orderBy, string search, int userId, int userLink = 0, string filter = "", bool showAllColumns = false, bool useService = false)
        {
            DataTable results = new DataTable();
            oInteraction interaction = new oInteraction();

            try
            {
                List<oDynamicParam> parameters = new List<oDynamicParam>();
                oDynamicParam paramSurfaceId = new oDynamicParam();
                paramSurfaceId.paramDisplayName = "SurfaceID";
                paramSurfaceId.paramObject = surfaceId;
                parameters.Add(paramSurfaceId);

                oDynamicParam paramStartIndex = new oDynamicParam();
                paramStartIndex.paramDisplayName = "StartIndex";
                paramStartIndex.paramObject = startIndex;
                parameters.Add(paramStartIndex);

                oDynamicParam paramMaxRows = new oDynamicParam();
                paramMaxRows.paramDisplayName = "MaxRows";
                paramMaxRows.paramObject = MaxRows;
                parameters.Add(paramMaxRows);

                oDynamicParam paramOrderBy = new oDynamicParam();
                paramOrderBy.paramDisplayName = "OrderBy";
                paramOrderBy.paramObject = orderBy;
                parameters.Add(paramOrderBy);

                oDynamicParam paramSearch = new oDynamicParam();
                paramSearch.paramDisplayName = "Search";
                paramSearch.paramObject = search;
                parameters.Add(paramSearch);

                oDynamicParam paramUserLink = new oDynamicParam();
                paramUserLink.paramDisplayName = "UserLink";
                paramUserLink.paramObject = userLink;
                parameters.Add(paramUserLink);

                oDynamicParam paramFilter = new oDynamicParam();
                paramFilter.paramDisplayName = "Filter";
                paramFilter.paramObject = filter;
                parameters.Add(paramFilter);

                oDynamicParam paramUserId = new oDynamicParam();
                paramUserId.paramDisplayName = "UserId";
                paramUserId.paramObject = userId;
                parameters.Add(paramUserId);

                oDynamicParam paramShowAllColumns = new oDynamicParam();
                paramShowAllColumns.paramDisplayName = "ShowAllFields";
                paramShowAllColumns.paramObject = showAllColumns;
                parameters.Add(paramShowAllColumns);

                oDynamicParam paramCols = new oDynamicParam();
                paramCols.paramDisplayName = "Cols";
                // The third argument is fixed to false here, where the other published paged
                // methods pass the caller's showAllActiveFields.
                paramCols.paramObject = surfaceHandler.BuildPublishedSelectColumns(surfaceId, showAllColumns, false);
                parameters.Add(paramCols);

                interaction.identityField = "recId";
                interaction.interactionType = enums.InteractionType.Select;
                interaction.interType = typeof(oSurface);
                interaction.interStoredProc = true;
                interaction.interStoredProcName = "sp_GetPublishedSurfaceDataPagedAll";
                interaction.interStoredProcParams = parameters;
                interaction = ProcesDynamicInteraction(interaction, _ConnectionKey, false, _tablePrefix, false, useService);

                if (interaction.interSucess)
                {
                    // With no result set, the empty DataTable created at the start of the method
                    // is returned.
                    if (interaction.interSet.Tables.Count > 0)
                        results = interaction.interSet.Tables[0];
                }
                else
                {
                    Exception ex = new Exception(string.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return results;
        }

        /// <summary>
        /// Returns the Count reported by the surface query count procedure for a surface, user
        /// link, search and filter. Unlike the published count methods, it sends neither a user id
        /// nor a column list, so neither handler.ReturnUser() nor BuildPublishedSelectColumns is
        /// called.
        /// </summary>
        public static int GetSurfaceQueryDataCount(int surfaceId, int userLink, string search, string filter = "", bool userService = false)
        {
            int count = 0;
            oInteraction interaction = new oInteraction();

            try
            {
                List<oDynamicParam> parameters = new List<oDynamicParam>();
                oDynamicParam paramSurfaceId = new oDynamicParam();
                paramSurfaceId.paramDisplayName = "SurfaceID";
                paramSurfaceId.paramObject = surfaceId;
                parameters.Add(paramSurfaceId);                

                oDynamicParam paramUserLink = new oDynamicParam();
                paramUserLink.paramDisplayName = "UserLink";
                paramUserLink.paramObject = userLink;
                parameters.Add(paramUserLink);

                oDynamicParam paramFilter = new oDynamicParam();
                paramFilter.paramDisplayName = "Filter";
                paramFilter.paramObject = filter;
                parameters.Add(paramFilter);

                oDynamicParam paramSearch = new oDynamicParam();
                paramSearch.paramDisplayName = "Search";
                paramSearch.paramObject = search;
                parameters.Add(paramSearch);

                interaction.identityField = "recId";
                interaction.interactionType = enums.InteractionType.Select;
                interaction.interType = typeof(oSurface);
                interaction.interStoredProc = true;
                interaction.interStoredProcName = "sp_GetSurfaceQueryDataCount";
                interaction.interStoredProcParams = parameters;
                // userService is forwarded in the position the other methods use for useService.
                interaction = ProcesDynamicInteraction(interaction, _ConnectionKey, false , _tablePrefix, false, userService);

                if (interaction.interSucess)
                {
                    //fill
                    if (interaction.interSet.Tables.Count > 0)
                    {
                        foreach (DataRow dr in interaction.interSet.Tables[0].Rows)
                        {
                            // The first row's Count is parsed strictly: null, text or out-of-range
                            // values throw and reach the caller through the catch below.
                            count = int.Parse(dr["Count"].ToString());
                            break;
                        }
                    }
                }
                else
                {
                    Exception ex = new Exception(string.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }

            catch (Exception ex)
            {
                throw ex;
            }

            return count;
        }               

        /// <summary>
        /// Returns the first result set of the query paged procedure. It sends the same paging,
        /// order, search, user link, filter, user id and ShowAllFields values as the published
        /// paged methods, but no Cols list. showAllColumns therefore reaches the procedure only as
        /// the ShowAllFields flag.
        /// </summary>
        public static DataTable GetSurfaceQueryDataPaged(int surfaceId, int startIndex, int MaxRows, string orderBy, string search, int userId, int userLink = 0, string filter = "", bool showAllColumns = false, bool useService = false)
        {
            DataTable results = new DataTable();
            oInteraction interaction = new oInteraction();

            try
            {
                List<oDynamicParam> parameters = new List<oDynamicParam>();
                oDynamicParam paramSurfaceId = new oDynamicParam();
                paramSurfaceId.paramDisplayName = "SurfaceID";
                paramSurfaceId.paramObject = surfaceId;
                parameters.Add(paramSurfaceId);

                oDynamicParam paramStartIndex = new oDynamicParam();
                paramStartIndex.paramDisplayName = "StartIndex";
                paramStartIndex.paramObject = startIndex;
                parameters.Add(paramStartIndex);

                oDynamicParam paramMaxRows = new oDynamicParam();
                paramMaxRows.paramDisplayName = "MaxRows";
                paramMaxRows.paramObject = MaxRows;
                parameters.Add(paramMaxRows);

                oDynamicParam paramOrderBy = new oDynamicParam();
                paramOrderBy.paramDisplayName = "OrderBy";
                paramOrderBy.paramObject = orderBy;
                parameters.Add(paramOrderBy);

                oDynamicParam paramSearch = new oDynamicParam();
                paramSearch.paramDisplayName = "Search";
                paramSearch.paramObject = search;
                parameters.Add(paramSearch);

                oDynamicParam paramUserLink = new oDynamicParam();
                paramUserLink.paramDisplayName = "UserLink";
                paramUserLink.paramObject = userLink;
                parameters.Add(paramUserLink);

                oDynamicParam paramFilter = new oDynamicParam();
                paramFilter.paramDisplayName = "Filter";
                paramFilter.paramObject = filter;
                parameters.Add(paramFilter);

                oDynamicParam paramUserId = new oDynamicParam();
                paramUserId.paramDisplayName = "UserId";
                paramUserId.paramObject = userId;
                parameters.Add(paramUserId);

                oDynamicParam paramShowAllColumns = new oDynamicParam();
                paramShowAllColumns.paramDisplayName = "ShowAllFields";
                paramShowAllColumns.paramObject = showAllColumns;
                parameters.Add(paramShowAllColumns);
              

                interaction.identityField = "recId";
                interaction.interactionType = enums.InteractionType.Select;
                interaction.interType = typeof(oSurface);
                interaction.interStoredProc = true;
                interaction.interStoredProcName = "sp_GetSurfaceQueryDataPaged";
                interaction.interStoredProcParams = parameters;
                // Always uses _ConnectionKey; query data has no externalConn override.
                interaction = ProcesDynamicInteraction(interaction, _ConnectionKey, false, _tablePrefix, false, useService);

                if (interaction.interSucess)
                {
                    // A successful call with no result set returns the empty DataTable created
                    // above instead of throwing.
                    if (interaction.interSet.Tables.Count > 0)
                        results = interaction.interSet.Tables[0];
                }
                else
                {
                    Exception ex = new Exception(string.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return results;
        }
        
        /// <summary>
        /// Has the same parameter list, connection and result handling as GetSurfaceQueryDataPaged,
        /// and differs only in running sp_GetSurfaceQueryDataPagedNoZeroes. Any row selection
        /// beyond paging is done inside that procedure, not in this method.
        /// </summary>
        public static DataTable GetSurfaceQueryDataPagedNoZeroes(int surfaceId, int startIndex, int MaxRows, string orderBy, string search, int userId, int userLink = 0, string filter = "", bool showAllColumns = false, bool useService = false)
        {
            DataTable results = new DataTable();
            oInteraction interaction = new oInteraction();

            try
            {
                List<oDynamicParam> parameters = new List<oDynamicParam>();
                oDynamicParam paramSurfaceId = new oDynamicParam();
                paramSurfaceId.paramDisplayName = "SurfaceID";
                paramSurfaceId.paramObject = surfaceId;
                parameters.Add(paramSurfaceId);

                oDynamicParam paramStartIndex = new oDynamicParam();
                paramStartIndex.paramDisplayName = "StartIndex";
                paramStartIndex.paramObject = startIndex;
                parameters.Add(paramStartIndex);

                oDynamicParam paramMaxRows = new oDynamicParam();
                paramMaxRows.paramDisplayName = "MaxRows";
                paramMaxRows.paramObject = MaxRows;
                parameters.Add(paramMaxRows);

                oDynamicParam paramOrderBy = new oDynamicParam();
                paramOrderBy.paramDisplayName = "OrderBy";
                paramOrderBy.paramObject = orderBy;
                parameters.Add(paramOrderBy);

                oDynamicParam paramSearch = new oDynamicParam();
                paramSearch.paramDisplayName = "Search";
                paramSearch.paramObject = search;
                parameters.Add(paramSearch);

                oDynamicParam paramUserLink = new oDynamicParam();
                paramUserLink.paramDisplayName = "UserLink";
                paramUserLink.paramObject = userLink;
                parameters.Add(paramUserLink);

                oDynamicParam paramFilter = new oDynamicParam();
                paramFilter.paramDisplayName = "Filter";
                paramFilter.paramObject = filter;
                parameters.Add(paramFilter);

                oDynamicParam paramUserId = new oDynamicParam();
                paramUserId.paramDisplayName = "UserId";
                paramUserId.paramObject = userId;
                parameters.Add(paramUserId);

                oDynamicParam paramShowAllColumns = new oDynamicParam();
                paramShowAllColumns.paramDisplayName = "ShowAllFields";
                paramShowAllColumns.paramObject = showAllColumns;
                parameters.Add(paramShowAllColumns);


                interaction.identityField = "recId";
                interaction.interactionType = enums.InteractionType.Select;
                interaction.interType = typeof(oSurface);
                interaction.interStoredProc = true;
                interaction.interStoredProcName = "sp_GetSurfaceQueryDataPagedNoZeroes";
                interaction.interStoredProcParams = parameters;
                interaction = ProcesDynamicInteraction(interaction, _ConnectionKey, false, _tablePrefix, false, useService);

                if (interaction.interSucess)
                {
                    // An empty DataTable here has no columns, so a caller reading a column by name
                    // must check Columns before indexing rows.
                    if (interaction.interSet.Tables.Count > 0)
                        results = interaction.interSet.Tables[0];
                }
                else
                {
                    Exception ex = new Exception(string.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return results;
        }

        /// <summary>
        /// Returns the first result set for one item of a surface, identified by surfaceId and
        /// surfaceItemId; no paging, search, user or column values are sent.
        /// </summary>
        public static DataTable GetSurfaceQueryItemData(int surfaceId, int surfaceItemId, bool userService = false)
        {
            DataTable results = new DataTable();
            oInteraction interaction = new oInteraction();

            try
            {
                List<oDynamicParam> parameters = new List<oDynamicParam>();
                oDynamicParam paramSurfaceId = new oDynamicParam();
                paramSurfaceId.paramDisplayName = "SurfaceID";
                paramSurfaceId.paramObject = surfaceId;
                parameters.Add(paramSurfaceId);

                oDynamicParam paramSurfaceItemId = new oDynamicParam();
                paramSurfaceItemId.paramDisplayName = "SurfaceItemID";
                paramSurfaceItemId.paramObject = surfaceItemId;
                parameters.Add(paramSurfaceItemId);

                interaction.identityField = "recId";
                interaction.interactionType = enums.InteractionType.Select;
                interaction.interType = typeof(oSurface);
                interaction.interStoredProc = true;
                interaction.interStoredProcName = "sp_GetSurfaceQueryItemData";
                interaction.interStoredProcParams = parameters;
                interaction = ProcesDynamicInteraction(interaction, _ConnectionKey, false, _tablePrefix, false, userService);

                // Tables[0] is read without a Tables.Count check, so unlike the paged methods this
                // path needs the procedure to return a result set. With none, the indexer throws
                // and the catch rethrows the exception.
                if (interaction.interSucess)
                    results = interaction.interSet.Tables[0];
                else
                {
                    Exception ex = new Exception(string.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }

            catch (Exception ex)
            {
                throw ex;
            }

            return results;
        }

        /// <summary>
        /// Forwards to the filter overload with an empty filter, keeping the caller's RowLimit and
        /// userService. A call with only two int arguments resolves here, because the string and
        /// bool overloads have no default for their third parameter.
        /// </summary>
        public static DataTable GetChildSurfaceQueryData(int surfaceId, int ParentSurfaceItemId, int RowLimit = 0, bool userService = false)
        {
            return GetChildSurfaceQueryData(surfaceId, ParentSurfaceItemId, "", RowLimit, userService);
        }

        /// <summary>
        /// Runs sp_GetChildSurfaceQueryData for the children of ParentSurfaceItemId within a
        /// surface, sending a row limit and a filter string. RowLimit defaults to 0 and is sent
        /// without checks; what 0 means is up to the procedure.
        /// </summary>
        public static DataTable GetChildSurfaceQueryData(int surfaceId, int ParentSurfaceItemId, string filter, int RowLimit = 0, bool userService = false)
        {
            DataTable results = new DataTable();
            oInteraction interaction = new oInteraction();

            try
            {
                List<oDynamicParam> parameters = new List<oDynamicParam>();
                oDynamicParam paramSurfaceId = new oDynamicParam();
                paramSurfaceId.paramDisplayName = "SurfaceID";
                paramSurfaceId.paramObject = surfaceId;
                parameters.Add(paramSurfaceId);

                oDynamicParam paramParentSurfaceItemId = new oDynamicParam();
                paramParentSurfaceItemId.paramDisplayName = "ParentSurfaceItemId";
                paramParentSurfaceItemId.paramObject = ParentSurfaceItemId;
                parameters.Add(paramParentSurfaceItemId);

                oDynamicParam paramRowLimit = new oDynamicParam();
                paramRowLimit.paramDisplayName = "RowLimit";
                paramRowLimit.paramObject = RowLimit;
                parameters.Add(paramRowLimit);

                oDynamicParam paramFilter = new oDynamicParam();
                paramFilter.paramDisplayName = "Filter";
                paramFilter.paramObject = filter;
                // Sends SurfaceID, ParentSurfaceItemId, RowLimit and Filter; the gridOnly overload
                // sends GridOnly in place of Filter to the same procedure.
                parameters.Add(paramFilter);                

                interaction.identityField = "recId";
                interaction.interactionType = enums.InteractionType.Select;
                interaction.interType = typeof(oSurface);
                interaction.interStoredProc = true;
                interaction.interStoredProcName = "sp_GetChildSurfaceQueryData";
                interaction.interStoredProcParams = parameters;
                interaction = ProcesDynamicInteraction(interaction, _ConnectionKey, false, _tablePrefix, false, userService);

                // Reads Tables[0] with no count check, as the item query does; the empty DataTable
                // created above is only returned if the call never reaches this line.
                if (interaction.interSucess)
                    results = interaction.interSet.Tables[0];
                else
                {
                    Exception ex = new Exception(string.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }

            catch (Exception ex)
            {
                throw ex;
            }

            return results;
        }

        /// <summary>
        /// Runs the same child procedure as the filter overload but sends a GridOnly flag instead
        /// of a Filter string. The third positional argument picks the overload: true or false
        /// lands here, a string or a null literal picks the filter overload, and an int picks the
        /// RowLimit-only overload.
        /// </summary>
        public static DataTable GetChildSurfaceQueryData(int surfaceId, int ParentSurfaceItemId, bool gridOnly, int RowLimit = 0, bool userService = false)
        {
            DataTable results = new DataTable();
            oInteraction interaction = new oInteraction();

            try
            {
                List<oDynamicParam> parameters = new List<oDynamicParam>();
                oDynamicParam paramSurfaceId = new oDynamicParam();
                paramSurfaceId.paramDisplayName = "SurfaceID";
                paramSurfaceId.paramObject = surfaceId;
                parameters.Add(paramSurfaceId);

                oDynamicParam paramParentSurfaceItemId = new oDynamicParam();
                paramParentSurfaceItemId.paramDisplayName = "ParentSurfaceItemId";
                paramParentSurfaceItemId.paramObject = ParentSurfaceItemId;
                parameters.Add(paramParentSurfaceItemId);

                oDynamicParam paramRowLimit = new oDynamicParam();
                paramRowLimit.paramDisplayName = "RowLimit";
                paramRowLimit.paramObject = RowLimit;
                parameters.Add(paramRowLimit);

                oDynamicParam paramGridOnly = new oDynamicParam();
                paramGridOnly.paramDisplayName = "GridOnly";
                paramGridOnly.paramObject = gridOnly;
                parameters.Add(paramGridOnly);

                interaction.identityField = "recId";
                interaction.interactionType = enums.InteractionType.Select;
                interaction.interType = typeof(oSurface);
                interaction.interStoredProc = true;
                interaction.interStoredProcName = "sp_GetChildSurfaceQueryData";
                interaction.interStoredProcParams = parameters;
                // Uses the shared _ConnectionKey and _tablePrefix, with no connection override for
                // child data.
                interaction = ProcesDynamicInteraction(interaction, _ConnectionKey, false, _tablePrefix, false, userService);

                // Result handling matches the filter overload: the first table is returned on
                // success, and any reported failure becomes a thrown exception.
                if (interaction.interSucess)
                    results = interaction.interSet.Tables[0];
                else
                {
                    Exception ex = new Exception(string.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }

            catch (Exception ex)
            {
                throw ex;
            }

            return results;
        }

        #endregion
    }
}
