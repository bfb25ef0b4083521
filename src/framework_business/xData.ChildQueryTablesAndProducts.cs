/*
 * Static data-access helpers on the partial xData class run stored procedures that read child
 * surface rows, keep per-surface query tables and item labels current, and fetch picklists and
 * parts-master data. Most database calls follow one sequence: build a list of named oDynamicParam
 * values, configure an oInteraction, pass it to ProcesDynamicInteraction, then read the first
 * result table or interList, or throw the joined interExceptions. Two product and page searches,
 * and the plan-rate seeding method, build SQL text themselves. CheckOrderBy screens
 * caller-supplied sort strings before they become OrderBy parameters or order clauses.
 * FetchProductOrderItems assembles display rows through GetTypedByCriteriaSpecific lookups, and
 * two version methods call a remote service client.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using framework_library;
using framework_library.enums;
using framework_business.framework_service;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System.Security.Policy;
using Google.Apis.Sheets.v4;
using Google.Apis.Sheets.v4.Data;
using Google.Apis.Auth;
using Google.Apis.Auth.OAuth2;

namespace framework_business {
    public partial class xData {

        #region database

        /// <summary>
        /// Gets the child surface query data
        /// </summary>
        /// <param name="surfaceId">The surface id.</param>
        /// <param name="ParentSurfaceItemId">The parent surface item id.</param>
        /// <param name="userService">if set to <c>true</c> [user service].</param>
        /// <returns>DataTable.</returns>
        public static DataTable GetChildSurfaceQueryDataNoZeroes(int surfaceId, int ParentSurfaceItemId, int RowLimit = 0, bool userService = false) {
            // Runs sp_GetChildSurfaceQueryDataNoZeroes for one surface and parent item and returns
            // its first result table. Each paramDisplayName below must match the procedure's
            // parameter name, because the list carries only names and values. RowLimit is
            // forwarded unchanged, including the default of 0.
            DataTable childTable = new DataTable();

            oInteraction i = new oInteraction();

            try {
                List<oDynamicParam> parameters = new List<oDynamicParam>();

                oDynamicParam p_surfaceId = new oDynamicParam();
                p_surfaceId.paramDisplayName = "SurfaceID";
                p_surfaceId.paramObject = surfaceId;
                parameters.Add(p_surfaceId);

                oDynamicParam p_ParentSurfaceItemId = new oDynamicParam();
                p_ParentSurfaceItemId.paramDisplayName = "ParentSurfaceItemId";
                p_ParentSurfaceItemId.paramObject = ParentSurfaceItemId;
                parameters.Add(p_ParentSurfaceItemId);

                oDynamicParam p_RowLimit = new oDynamicParam();
                p_RowLimit.paramDisplayName = "RowLimit";
                p_RowLimit.paramObject = RowLimit;
                parameters.Add(p_RowLimit);

                // Because interStoredProc is true, the result is read from interSet as a raw
                // DataTable rather than as typed objects, even though the interaction names
                // oSurface as its type.
                i.identityField = "recId";
                i.interactionType = InteractionType.GetTypedByCriteria;
                i.interType = typeof(oSurface);
                i.interStoredProc = true;
                i.interStoredProcName = "sp_GetChildSurfaceQueryDataNoZeroes";
                i.interStoredProcParams = parameters;

                // ProcesDynamicInteraction returns the interaction, and reassigning i is what
                // makes interSucess, interSet and interExceptions readable on the next lines.
                // Appending an empty string to _tablePrefix passes its text form.
                i = ProcesDynamicInteraction(i, _ConnectionKey, false, _tablePrefix + "", false, userService);

                // Only Tables[0] is kept, and any further result sets are dropped. On failure,
                // every message in interExceptions is comma-joined into one Exception: two
                // messages A and B become "A,B", wrapped around an empty inner exception.
                if (i.interSucess) { childTable = i.interSet.Tables[0]; }
                else {

                    Exception err = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw err;
                }
            }
            catch (Exception err){ throw err; }

            return childTable;
        }

        public static DataTable GetChildPublishedSurfaceData(int surfaceId, int ParentSurfaceItemId, int userId, int RowLimit = 0, string orderBy = "", bool userService = false, bool showAllActiveFields = false) {
            // The sort string is validated before any parameter is built, so an invalid value
            // throws ArgumentException without touching the database. An empty or whitespace value
            // passes through as it is.
            orderBy = CheckOrderBy(orderBy);
            DataTable childTable = new DataTable();

            oInteraction i = new oInteraction();

            try {
                List<oDynamicParam> parameters = new List<oDynamicParam>();

                oDynamicParam p_surfaceId = new oDynamicParam();
                p_surfaceId.paramDisplayName = "SurfaceID";
                p_surfaceId.paramObject = surfaceId;
                parameters.Add(p_surfaceId);

                oDynamicParam p_ParentSurfaceItemId = new oDynamicParam();
                p_ParentSurfaceItemId.paramDisplayName = "ParentSurfaceItemId";
                p_ParentSurfaceItemId.paramObject = ParentSurfaceItemId;
                parameters.Add(p_ParentSurfaceItemId);

                oDynamicParam p_RowLimit = new oDynamicParam();
                p_RowLimit.paramDisplayName = "RowLimit";
                p_RowLimit.paramObject = RowLimit;
                parameters.Add(p_RowLimit);

                oDynamicParam p_userId = new oDynamicParam();
                p_userId.paramDisplayName = "UserId";
                p_userId.paramObject = userId;
                parameters.Add(p_userId);

                oDynamicParam p_cols = new oDynamicParam();
                p_cols.paramDisplayName = "Cols";
                // The column list comes from surfaceHandler.BuildPublishedSelectColumns for this
                // surface, with a fixed false second argument and showAllActiveFields forwarded.
                // It is computed inside the try, so its exceptions leave through the same rethrow.
                p_cols.paramObject = surfaceHandler.BuildPublishedSelectColumns(surfaceId, false, showAllActiveFields);
                parameters.Add(p_cols);

                oDynamicParam p_orderBy = new oDynamicParam();
                p_orderBy.paramDisplayName = "OrderBy";
                p_orderBy.paramObject = orderBy;
                parameters.Add(p_orderBy);

                i.identityField = "recId";
                i.interactionType = InteractionType.GetTypedByCriteria;
                i.interType = typeof(oSurface);
                i.interStoredProc = true;
                i.interStoredProcName = "sp_GetChildPublishedSurfaceData";
                i.interStoredProcParams = parameters;
                i = ProcesDynamicInteraction(i, _ConnectionKey, false, _tablePrefix + "", false, userService);

                if (i.interSucess) { childTable = i.interSet.Tables[0]; }
                else {

                    Exception err = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw err;
                }
            }

            catch (Exception err){ throw err; }
            return childTable;
        }

        public static DataTable GetBindCriticalPathDetail(int surfaceId, int ParentSurfaceItemId, int userId, int RowLimit = 0, string orderBy = "", bool userService = false, bool showAllActiveFields = false) {
            // The caller's orderBy is overwritten before use, so rows always come back sorted by
            // milestone phase, then by sequence number, whatever value is passed. Apart from this
            // fixed sort, the parameters and procedure match GetChildPublishedSurfaceData.
            orderBy = "CriticalPathMilestones_MilestoneDetails_Phase,CriticalPathMilestones_MilestoneDetails_SequenceNumber";
            DataTable childTable = new DataTable();

            oInteraction i = new oInteraction();

            try {
                List<oDynamicParam> parameters = new List<oDynamicParam>();

                oDynamicParam p_surfaceId = new oDynamicParam();
                p_surfaceId.paramDisplayName = "SurfaceID";
                p_surfaceId.paramObject = surfaceId;
                parameters.Add(p_surfaceId);

                oDynamicParam p_ParentSurfaceItemId = new oDynamicParam();
                p_ParentSurfaceItemId.paramDisplayName = "ParentSurfaceItemId";
                p_ParentSurfaceItemId.paramObject = ParentSurfaceItemId;
                parameters.Add(p_ParentSurfaceItemId);

                oDynamicParam p_RowLimit = new oDynamicParam();
                p_RowLimit.paramDisplayName = "RowLimit";
                p_RowLimit.paramObject = RowLimit;
                parameters.Add(p_RowLimit);

                oDynamicParam p_userId = new oDynamicParam();
                p_userId.paramDisplayName = "UserId";
                p_userId.paramObject = userId;
                parameters.Add(p_userId);

                oDynamicParam p_cols = new oDynamicParam();
                p_cols.paramDisplayName = "Cols";
                p_cols.paramObject = surfaceHandler.BuildPublishedSelectColumns(surfaceId, false, showAllActiveFields);
                parameters.Add(p_cols);

                oDynamicParam p_orderBy = new oDynamicParam();
                p_orderBy.paramDisplayName = "OrderBy";
                p_orderBy.paramObject = orderBy;
                parameters.Add(p_orderBy);

                i.identityField = "recId";
                i.interactionType = InteractionType.GetTypedByCriteria;
                i.interType = typeof(oSurface);
                i.interStoredProc = true;
                // This shares sp_GetChildPublishedSurfaceData with GetChildPublishedSurfaceData,
                // so a change to that procedure's parameters must be mirrored in both methods.
                i.interStoredProcName = "sp_GetChildPublishedSurfaceData";
                i.interStoredProcParams = parameters;
                i = ProcesDynamicInteraction(i, _ConnectionKey, false, _tablePrefix + "", false, userService);

                if (i.interSucess) { childTable = i.interSet.Tables[0]; }
                else {

                    Exception err = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw err;
                }
            }

            catch (Exception err) { throw err; }
            return childTable;
        }

        public static DataTable GetChildSurfaceQueryDataSummarized(int surfaceId, int ParentSurfaceItemId, int RowLimit = 0, bool userService = false) {
            // Takes the same three parameters as the NoZeroes reader but runs the summarized
            // procedure. It sends no user id, column list or sort, and returns the first result
            // table.
            DataTable childTable = new DataTable();

            oInteraction i = new oInteraction();

            try {
                List<oDynamicParam> parameters = new List<oDynamicParam>();

                oDynamicParam p_surfaceId = new oDynamicParam();
                p_surfaceId.paramDisplayName = "SurfaceID";
                p_surfaceId.paramObject = surfaceId;
                parameters.Add(p_surfaceId);

                oDynamicParam p_ParentSurfaceItemId = new oDynamicParam();
                p_ParentSurfaceItemId.paramDisplayName = "ParentSurfaceItemId";
                p_ParentSurfaceItemId.paramObject = ParentSurfaceItemId;
                parameters.Add(p_ParentSurfaceItemId);

                oDynamicParam p_RowLimit = new oDynamicParam();
                p_RowLimit.paramDisplayName = "RowLimit";
                p_RowLimit.paramObject = RowLimit;
                parameters.Add(p_RowLimit);

                i.identityField = "recId";
                i.interactionType = InteractionType.GetTypedByCriteria;
                i.interType = typeof(oSurface);
                i.interStoredProc = true;
                i.interStoredProcName = "sp_GetChildSurfaceQueryDataSummarized";
                i.interStoredProcParams = parameters;

                i = ProcesDynamicInteraction(i, _ConnectionKey, false, _tablePrefix+"", false, userService);

                if (i.interSucess) { childTable = i.interSet.Tables[0]; }
                else {

                    Exception err = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw err;
                }
            }
            catch (Exception err){ throw err; }

            return childTable;
        }

        public static bool SaveSurfaceItemToQueryTable(int surfaceId, int surfaceItemId, bool updateLabels = false, bool userService = false) {
            // Returns true when the procedure succeeds and throws otherwise, so callers never
            // actually see false.
            bool saved = false;

            oInteraction i = new oInteraction();

            try {

                //Update any labels with the updated values
                if (updateLabels) {
                    // Label values are refreshed first, so sp_SetItemLabelValues has completed
                    // before the query-table save runs. If it throws, the save is never attempted
                    // and the exception reaches the caller.
                    SetItemLabelValues(surfaceId, surfaceItemId, userService);
                }

                List<oDynamicParam> parameters = new List<oDynamicParam>();

                oDynamicParam p_surfaceId = new oDynamicParam();
                p_surfaceId.paramDisplayName = "SurfaceID";
                p_surfaceId.paramObject = surfaceId;
                parameters.Add(p_surfaceId);

                // UserLink is fixed at 0 and UserId at 216 for every call, so callers cannot
                // choose them.
                oDynamicParam p_userLink = new oDynamicParam();
                p_userLink.paramDisplayName = "UserLink";
                p_userLink.paramObject = 0;
                parameters.Add(p_userLink);

                oDynamicParam p_userId = new oDynamicParam();
                p_userId.paramDisplayName = "UserId";
                p_userId.paramObject = 216;
                parameters.Add(p_userId);

                oDynamicParam p_surfaceItemId = new oDynamicParam();
                p_surfaceItemId.paramDisplayName = "ItemID";
                p_surfaceItemId.paramObject = surfaceItemId;
                parameters.Add(p_surfaceItemId);

                // ManageDataset sets no identityField or interType, because only the success flag
                // is used here and no rows are read back.
                i.interactionType = InteractionType.ManageDataset;
                i.interStoredProc = true;
                i.interStoredProcName = "sp_SaveSurfaceItemQueryTable";
                i.interStoredProcParams = parameters;

                i = ProcesDynamicInteraction(i, _ConnectionKey, false, _tablePrefix + "", false, userService);

                if (i.interSucess) { saved = i.interSucess; }
                else {

                    Exception err = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw err;
                }
            }
            catch (Exception err){ throw err; }

            return saved;
        }

        public static bool UpdateQueryTableRankData(oSurfaceField rankField, bool useService) {
            // Maps four members of the rank field onto the procedure's parameters: surfaceId,
            // surfaceFieldName as rankFieldName, actionSource as rankFieldSource, and actionValue
            // as rankFieldGroupBy. These parameter names are camel-case, unlike most in this file,
            // and must match the procedure exactly. A null rankField fails on the first member
            // access, and that exception is rethrown.
            bool saved = false;
            oInteraction i = new oInteraction();

            try {
                List<oDynamicParam> parameters = new List<oDynamicParam>();

                oDynamicParam p_surfaceId = new oDynamicParam();
                p_surfaceId.paramDisplayName = "surfaceId";
                p_surfaceId.paramObject = rankField.surfaceId;
                parameters.Add(p_surfaceId);

                oDynamicParam p_rankFieldName = new oDynamicParam();
                p_rankFieldName.paramDisplayName = "rankFieldName";
                p_rankFieldName.paramObject = rankField.surfaceFieldName;
                parameters.Add(p_rankFieldName);

                oDynamicParam p_rankFieldSource = new oDynamicParam();
                p_rankFieldSource.paramDisplayName = "rankFieldSource";
                p_rankFieldSource.paramObject = rankField.actionSource;
                parameters.Add(p_rankFieldSource);

                oDynamicParam p_rankFieldGroupBy = new oDynamicParam();
                p_rankFieldGroupBy.paramDisplayName = "rankFieldGroupBy";
                p_rankFieldGroupBy.paramObject = rankField.actionValue;
                parameters.Add(p_rankFieldGroupBy);

                i.interactionType = InteractionType.ManageDataset;
                i.interStoredProc = true;
                i.interStoredProcName = "sp_UpdateQueryTableRankData";
                i.interStoredProcParams = parameters;

                i = ProcesDynamicInteraction(i, _ConnectionKey, false, _tablePrefix + "", false, useService);

                // As with the other ManageDataset calls, success sets true and failure throws, so
                // false is never returned.
                if (i.interSucess) { saved = i.interSucess; }
                else {
                    Exception err = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw err;
                }
            }
            catch (Exception err) { throw err; }

            return saved;
        }

        public static bool UpdateAllocatedSMS(string customerCode, bool useService = true) {
            // Sends one CustomerCode parameter to the SMS allocation procedure. Unlike most
            // methods here, useService defaults to true.
            bool returnBool = false;

            oInteraction i = new oInteraction();

            try {
                List<oDynamicParam> parameters = new List<oDynamicParam>();

                oDynamicParam p_customerCode = new oDynamicParam();
                p_customerCode.paramDisplayName = "CustomerCode";
                p_customerCode.paramObject = customerCode;

                parameters.Add(p_customerCode);

                i.interactionType = InteractionType.ManageDataset;
                i.interStoredProc = true;
                i.interStoredProcName = "sp_UpdateSMSAllocatedForCustomer";
                i.interStoredProcParams = parameters;

                i = ProcesDynamicInteraction(i, _ConnectionKey, false, _tablePrefix + "", false, useService);

                if (i.interSucess) { returnBool = i.interSucess; }
                else {
                    Exception err = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw err;
                }
            }
            catch (Exception err) { throw err; }

            return returnBool;
        }

        public static bool SetItemLabelValues(int surfaceId, int surfaceItemId, bool useService) {
            // Sends the item and surface as srcItemId and srcSurfaceId.
            // SaveSurfaceItemToQueryTable calls this before its own save when updateLabels is set,
            // and it can also be called directly.
            bool saved = false;
            oInteraction i = new oInteraction();

            try {
                List<oDynamicParam> parameters = new List<oDynamicParam>();

                oDynamicParam p_srcItemId = new oDynamicParam();
                p_srcItemId.paramDisplayName = "srcItemId";
                p_srcItemId.paramObject = surfaceItemId;
                parameters.Add(p_srcItemId);

                oDynamicParam p_srcSurfaceId = new oDynamicParam();
                p_srcSurfaceId.paramDisplayName = "srcSurfaceId";
                p_srcSurfaceId.paramObject = surfaceId;
                parameters.Add(p_srcSurfaceId);

                i.interactionType = InteractionType.ManageDataset;
                i.interStoredProc = true;
                i.interStoredProcName = "sp_SetItemLabelValues";
                i.interStoredProcParams = parameters;

                i = ProcesDynamicInteraction(i, _ConnectionKey, false, _tablePrefix + "", false, useService);

                if (i.interSucess) { saved = i.interSucess; }
                else {

                    Exception err = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw err;
                }
            }
            catch (Exception err) { throw err; }

            return saved;
        }
        #endregion

        #region itemLabels
        public static bool SetItemLabelValuesSelf(int surfaceId, int surfaceItemId, bool useService) {
            // Takes the same two inputs as SetItemLabelValues but sends them as itemId and
            // surfaceId to a different procedure. The two parameter sets are not interchangeable.
            bool saved = false;
            oInteraction i = new oInteraction();

            try {
                List<oDynamicParam> parameters = new List<oDynamicParam>();

                oDynamicParam p_srcItemId = new oDynamicParam();
                p_srcItemId.paramDisplayName = "itemId";
                p_srcItemId.paramObject = surfaceItemId;
                parameters.Add(p_srcItemId);

                oDynamicParam p_srcSurfaceId = new oDynamicParam();
                p_srcSurfaceId.paramDisplayName = "surfaceId";
                p_srcSurfaceId.paramObject = surfaceId;
                parameters.Add(p_srcSurfaceId);

                i.interactionType = InteractionType.ManageDataset;
                i.interStoredProc = true;
                i.interStoredProcName = "sp_SetItemLabelValuesSelf";
                i.interStoredProcParams = parameters;

                i = ProcesDynamicInteraction(i, _ConnectionKey, false, _tablePrefix + "", false, useService);

                if (i.interSucess) { saved = i.interSucess; }
                else {

                    Exception err = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw err;
                }
            }
            catch (Exception err) { throw err; }

            return saved;
        }
        #endregion

        #region Surfaces
        public static bool DeleteSurfaceItemFromQueryTable(int surfaceId, int surfaceItemId, bool userService = false) {
            // Takes the same SurfaceID and ItemID pair as SaveSurfaceItemToQueryTable but runs the
            // delete procedure under InteractionType.Delete. It returns true or throws.
            bool saved = false;

            oInteraction i = new oInteraction();

            try {
                List<oDynamicParam> parameters = new List<oDynamicParam>();

                oDynamicParam p_surfaceId = new oDynamicParam();
                p_surfaceId.paramDisplayName = "SurfaceID";
                p_surfaceId.paramObject = surfaceId;
                parameters.Add(p_surfaceId);

                oDynamicParam p_surfaceItemId = new oDynamicParam();
                p_surfaceItemId.paramDisplayName = "ItemID";
                p_surfaceItemId.paramObject = surfaceItemId;
                parameters.Add(p_surfaceItemId);

                i.interactionType = InteractionType.Delete;
                i.interStoredProc = true;
                i.interStoredProcName = "sp_DeleteSurfaceItemQueryTable";
                i.interStoredProcParams = parameters;

                i = ProcesDynamicInteraction(i, _ConnectionKey, false, _tablePrefix + "", false, userService);

                if (i.interSucess) { saved = i.interSucess; }
                else {

                    Exception err = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw err;
                }
            }
            catch (Exception err) { throw err; }

            return saved;
        }

        public static DataTable GetSurfaceModulePicklist(int surfaceFieldId, bool userService = false, string externalConn = "") {
            // Reads the picklist rows for one surface field, optionally from another connection.
            DataTable dtData = new DataTable();

            oInteraction i = new oInteraction();

            try {
                List<oDynamicParam> parameters = new List<oDynamicParam>();

                oDynamicParam p_surfaceFieldId = new oDynamicParam();
                p_surfaceFieldId.paramDisplayName = "surfaceFieldId";
                p_surfaceFieldId.paramObject = surfaceFieldId;
                parameters.Add(p_surfaceFieldId);

                i.identityField = "recId";
                i.interactionType = InteractionType.GetTypedByCriteria;
                i.interType = typeof(oSurface);
                i.interStoredProc = true;
                i.interStoredProcName = "sp_GetSurfaceModulePicklist";
                i.interStoredProcParams = parameters;

                // A non-empty externalConn replaces _ConnectionKey for this call only. Null or ""
                // falls back to the default connection.
                i = ProcesDynamicInteraction(i, (!string.IsNullOrEmpty(externalConn) ? externalConn : _ConnectionKey), false, _tablePrefix + "", false, userService);

                // Unlike the child-data readers, this checks the table count, so a procedure that
                // returns no result set yields an empty DataTable instead of an index error.
                if (i.interSucess) {
                    if (i.interSet.Tables.Count > 0)
                        dtData = i.interSet.Tables[0];
                }
                else {

                    Exception err = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw err;
                }
            }
            catch (Exception err) { throw err; }

            return dtData;
        }
        #endregion

        #region Parts Masters
        public static int GetPartsMasterCount(string search, string itemVetted, string machine, string category, string subCategory, bool userService = false) {
            // Counts parts-master rows for five text filters. The search text is sent as
            // PartNumber, and each string is passed exactly as given, including null.
            int returnCount = 0;

            oInteraction i = new oInteraction();

            try {
                List<oDynamicParam> parameters = new List<oDynamicParam>();

                oDynamicParam p_partNumber = new oDynamicParam();
                p_partNumber.paramDisplayName = "PartNumber";
                p_partNumber.paramObject = search;
                parameters.Add(p_partNumber);

                oDynamicParam p_itemVetted = new oDynamicParam();
                p_itemVetted.paramDisplayName = "ItemVetted";
                p_itemVetted.paramObject = itemVetted;
                parameters.Add(p_itemVetted);

                oDynamicParam p_machine = new oDynamicParam();
                p_machine.paramDisplayName = "Machine";
                p_machine.paramObject = machine;
                parameters.Add(p_machine);

                oDynamicParam p_category = new oDynamicParam();
                p_category.paramDisplayName = "Category";
                p_category.paramObject = category;
                parameters.Add(p_category);

                oDynamicParam p_subCategory = new oDynamicParam();
                p_subCategory.paramDisplayName = "SubCategory";
                p_subCategory.paramObject = subCategory;
                parameters.Add(p_subCategory);
               

                i.identityField = "recId";
                i.interactionType = InteractionType.GetTypedByCriteria;
                i.interType = typeof(oSurface);
                i.interStoredProc = true;
                i.interStoredProcName = "sp_GetPartsMasterCount";
                i.interStoredProcParams = parameters;

                i = ProcesDynamicInteraction(i, _ConnectionKey, false, _tablePrefix + "", false, userService);

                if (i.interSucess) {
                    // Only the first row's Count column is read, and the loop breaks after it.
                    // With no tables or no rows, the result stays 0. Parsing goes through
                    // ToString, so a Count of 42 becomes "42" and then 42. A DBNull value (empty
                    // text) or a non-integer throws FormatException, which is rethrown.
                    if (i.interSet.Tables.Count > 0)
                    foreach (DataRow dr in i.interSet.Tables[0].Rows) {
                        returnCount = int.Parse(dr["Count"].ToString());
                        break;
                    }
                }
                else {

                    Exception err = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw err;
                }
            }
            catch (Exception err) { throw err; }

            return returnCount;
        }

        public static DataTable GetPartsMasterData(string search, string itemVetted, string machine, string category, string subCategory, bool useService = false) {
            // Takes the same five filters under the same parameter names as GetPartsMasterCount,
            // and returns the first result table, or an empty table when the procedure returns
            // none.
            DataTable returnDataTable = new DataTable();

            oInteraction i = new oInteraction();

            try {
                List<oDynamicParam> parameters = new List<oDynamicParam>();

                oDynamicParam p_partNumber = new oDynamicParam();
                p_partNumber.paramDisplayName = "PartNumber";
                p_partNumber.paramObject = search;
                parameters.Add(p_partNumber);

                oDynamicParam p_itemVetted = new oDynamicParam();
                p_itemVetted.paramDisplayName = "ItemVetted";
                p_itemVetted.paramObject = itemVetted;
                parameters.Add(p_itemVetted);

                oDynamicParam p_machine = new oDynamicParam();
                p_machine.paramDisplayName = "Machine";
                p_machine.paramObject = machine;
                parameters.Add(p_machine);

                oDynamicParam p_category = new oDynamicParam();
                p_category.paramDisplayName = "Category";
                p_category.paramObject = category;
                parameters.Add(p_category);

                oDynamicParam p_subCategory = new oDynamicParam();
                p_subCategory.paramDisplayName = "SubCategory";
                p_subCategory.paramObject = subCategory;
                parameters.Add(p_subCategory);
                


                i.identityField = "recId";
                i.interactionType = InteractionType.GetTypedByCriteria;
                i.interType = typeof(oSurface);
                i.interStoredProc = true;
                i.interStoredProcName = "sp_GetPartsMasterData";
                i.interStoredProcParams = parameters;
                i = ProcesDynamicInteraction(i, _ConnectionKey, false, _tablePrefix + "", false, useService);

                if (i.interSucess) {
                    if (i.interSet.Tables.Count > 0)
                        returnDataTable = i.interSet.Tables[0];
                }
                else {

                    Exception err = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw err;
                }
            }
            catch (Exception err) { throw err; }

            return returnDataTable;
        }

        public static DataTable GetPartsMasterData2(int surfaceId, int startIndex, int MaxRows, string orderBy, string search, int userId, int userLink = 0, string filter = "", bool showAllColumns = false, bool useService = false) {
            // Paged, sorted reader keyed by surface. orderBy is checked by CheckOrderBy before
            // anything else, and the remaining arguments are forwarded as named parameters.
            orderBy = CheckOrderBy(orderBy);
            DataTable returnDataTable = new DataTable();

            oInteraction i = new oInteraction();

            try {
                List<oDynamicParam> parameters = new List<oDynamicParam>();

                oDynamicParam p_surfaceId = new oDynamicParam();
                p_surfaceId.paramDisplayName = "SurfaceID";
                p_surfaceId.paramObject = surfaceId;
                parameters.Add(p_surfaceId);

                // The variable named p_RowLimit carries StartIndex, not a row limit. MaxRows
                // follows as the page size.
                oDynamicParam p_RowLimit = new oDynamicParam();
                p_RowLimit.paramDisplayName = "StartIndex";
                p_RowLimit.paramObject = startIndex;
                parameters.Add(p_RowLimit);

                oDynamicParam p_MaxRows = new oDynamicParam();
                p_MaxRows.paramDisplayName = "MaxRows";
                p_MaxRows.paramObject = MaxRows;
                parameters.Add(p_MaxRows);

                oDynamicParam p_orderBy = new oDynamicParam();
                p_orderBy.paramDisplayName = "OrderBy";
                p_orderBy.paramObject = orderBy;
                parameters.Add(p_orderBy);

                oDynamicParam p_search = new oDynamicParam();
                p_search.paramDisplayName = "Search";
                p_search.paramObject = search;
                parameters.Add(p_search);

                oDynamicParam p_userLink = new oDynamicParam();
                p_userLink.paramDisplayName = "UserLink";
                p_userLink.paramObject = userLink;
                parameters.Add(p_userLink);

                oDynamicParam p_filter = new oDynamicParam();
                p_filter.paramDisplayName = "Filter";
                p_filter.paramObject = filter;
                parameters.Add(p_filter);
                
                oDynamicParam p_userID = new oDynamicParam();
                p_userID.paramDisplayName = "UserId";
                p_userID.paramObject = userId;
                parameters.Add(p_userID);

                // showAllColumns is sent under the name ShowAllFields, which is the name the
                // procedure receives.
                oDynamicParam p_showAllFields = new oDynamicParam();
                p_showAllFields.paramDisplayName = "ShowAllFields";
                p_showAllFields.paramObject = showAllColumns;
                parameters.Add(p_showAllFields);

                i.identityField = "recId";
                i.interactionType = InteractionType.GetTypedByCriteria;
                i.interType = typeof(oSurface);
                i.interStoredProc = true;
                i.interStoredProcName = "sp_GetPartsMasterData2";
                i.interStoredProcParams = parameters;

                i = ProcesDynamicInteraction(i, _ConnectionKey, false, _tablePrefix + "", false, useService);

                if (i.interSucess) {
                    if (i.interSet.Tables.Count > 0)
                        returnDataTable = i.interSet.Tables[0];
                }
                else {
                    Exception err = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw err;
                }
            }
            catch (Exception err) { throw err; }

            return returnDataTable;
        }
        #endregion

        #region Webservices
        public static byte[] GetVersion(string customerCode, string licenceKey, string versionNo, string file) {
            // A new service client is created for each call from the configuration name
            // "Iframework_service" and closed once the call returns. If GetVersion throws, Close
            // is skipped and the exception propagates. The returned bytes are whatever the client
            // returns.
            byte[] retVal = null;
            try {
                Iframework_serviceClient client = new Iframework_serviceClient("Iframework_service");
                retVal = client.GetVersion(customerCode, licenceKey, versionNo, file);
                client.Close();

            }
            catch (Exception err) { throw err; }
            return retVal;
        }
        public static bool SaveVersion(byte[] versionData, string versionNo, string file) {
            // Sends the bytes with a version number and file name. Unlike GetVersion, it passes no
            // customer code or licence key. The client is closed only after a call that does not
            // throw.
            bool retVal = false;
            try {
                Iframework_serviceClient client = new Iframework_serviceClient("Iframework_service");
                retVal = client.SaveVersion(versionData, versionNo, file);
                client.Close();

            }
            catch (Exception err) { throw err; }
            return retVal;
        }
        #endregion

        #region Search
        public static ArrayList SearchPageContent(string keyword, string orderBy = "", bool userService = false) {
            // Searches active canvases by building the where clause as text rather than calling a
            // stored procedure, and returns interList instead of a table.
            ArrayList result = new ArrayList();

            oInteraction i = new oInteraction();
            try {
                // Single quotes are doubled so the keyword stays inside its quoted literal:
                // O'Brien becomes O''Brien. A null keyword becomes "", which gives '%%' patterns
                // that match any non-null value.
                string safeKeyword = (keyword ?? string.Empty).Replace("'", "''");
                i.identityField = "recId";
                i.interactionType = InteractionType.GetTypedByCriteria;
                i.interType = typeof(oCanvas);
                // A canvas matches on its own display or description, or through
                // pal_CanvasMetaData rows for the content module whose linked pal_Content title or
                // HTML contains the keyword. The module id is inserted as the text of
                // pNums.Module.Content.GetHashCode().
                i.whereClause = " (display LIKE '%" + safeKeyword + "%' OR description LIKE '%" + safeKeyword + "%' OR " +
                    "recId IN (Select canvasId FROM pal_CanvasMetaData Where moduleId = " + pNums.Module.Content.GetHashCode().ToString() +
                    " AND entityId IN (Select recId FROM pal_Content WHERE title LIKE '%" + safeKeyword + "%' OR contentHTML LIKE '%" + safeKeyword + "%'))) " +
                    "AND isActive = '1' ";
                // The sort is applied only when orderBy differs from string.Empty. A null orderBy
                // still reaches CheckOrderBy, which returns null unchanged, so orderClause is set
                // to null.
                if (orderBy != string.Empty) i.orderClause = CheckOrderBy(orderBy);
                i = ProcesDynamicInteraction(i, _ConnectionKey, false, _tablePrefix + "", true, userService);

                if (i.interSucess) { result = i.interList; }
                else {
                    Exception err = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw err;
                }
            }
            catch (Exception err) { throw err; }
            return result;
        }

        private static string CheckOrderBy(string orderBy) {
            // Null, empty and whitespace-only strings are returned as they are, without any check,
            // so the callers' empty defaults mean no sort.
            if (string.IsNullOrWhiteSpace(orderBy)) return orderBy;
            // A name is either a bracketed identifier containing any characters except a closing
            // bracket, or a bare identifier that starts with a letter or underscore and continues
            // with letters, digits, _, @, $ or #.
            const string name = @"(\[[^\]]+\]|[A-Za-z_][A-Za-z0-9_@$#]*)";
            // An item is one or more names joined by dots, optionally followed by whitespace and
            // ASC or DESC.
            string item = name + @"(\." + name + @")*(\s+(ASC|DESC))?";
            // The whole string must be a comma-separated list of items with optional surrounding
            // spaces. For example, "p.Name desc, [Unit Price]" matches because IgnoreCase accepts
            // desc, while "Name; x", "1" and "Name DESCENDING" all fail.
            string pattern = @"^\s*" + item + @"(\s*,\s*" + item + @")*\s*$";
            // A string that does not match throws ArgumentException naming orderBy. A string that
            // matches is returned untrimmed, exactly as passed.
            if (!Regex.IsMatch(orderBy, pattern, RegexOptions.IgnoreCase))
                throw new ArgumentException("Invalid sort order.", "orderBy");
            return orderBy;
        }
        #endregion

        #region Products
        public static ArrayList SearchProducts(string keyword, int catId, int typeId, int brandId, string orderBy = "", bool userService = false) {
            // Builds a text where clause over active products and returns the matching oProduct
            // list from interList.
            ArrayList result = new ArrayList();

            oInteraction i = new oInteraction();
            string where = string.Empty;

            try {
                // Quotes are doubled as in SearchPageContent. Because a null keyword is not equal
                // to string.Empty, null still adds the keyword block, with '%%' patterns.
                string safeKeyword = (keyword ?? string.Empty).Replace("'", "''");
                where = "isActive = '1'";
                if (keyword != string.Empty) where += "AND (name LIKE '%" + safeKeyword + "%'  OR display LIKE '%" + safeKeyword + "%' OR  fileName LIKE '%" + safeKeyword + "%' OR " +
                    "description LIKE '%" + safeKeyword + "%' OR specifications LIKE '%" + safeKeyword + "%') ";

                // Each id filter is added only when it is greater than zero. For example, catId 3,
                // typeId 0 and brandId 7 add catId = 3 and brandId = 7 and skip the type. The ids
                // are written as unquoted numbers.
                if (catId > 0) where += "AND (catId = " + catId.ToString() + ") ";
                if (typeId > 0) where += "AND (typeId = " + typeId.ToString() + ") ";
                if (brandId > 0) where += "AND (brandId = " + brandId.ToString() + ") ";


                i.identityField = "recId";
                i.interactionType = InteractionType.GetTypedByCriteria;
                i.interType = typeof(oProduct);
                i.whereClause = where;
                // The order clause is set only for non-empty orderBy, after the same CheckOrderBy
                // validation used elsewhere.
                if (orderBy != string.Empty) i.orderClause = CheckOrderBy(orderBy);
                i = ProcesDynamicInteraction(i, _ConnectionKey, false, _tablePrefix + "", true, userService);

                if (i.interSucess) { result = i.interList; }
                else {
                    Exception err = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception(""));
                    throw err;
                }
            }
            catch (Exception err) { throw err; }
            return result;
        }

        public static ArrayList FetchProductOrderItems(int orderId, bool userService = false) {
            // Loads the order's items, then for each item looks up its product, and that product's
            // category and brand, with separate GetTypedByCriteriaSpecific calls. That is one
            // query for the items plus up to three per item. When no product matches, name,
            // fileName, category, caption and brand stay unset.
            ArrayList result = new ArrayList();
            try {
                foreach(oOrderItems item in GetTypedByCriteriaSpecific("recId", typeof(oOrderItems), "orderId", orderId.ToString(), "", _tablePrefix, false, null)) {
                    oProductOrder obj = new oProductOrder();
                    obj.recId = item.recId;
                    // Prices are formatted to two decimals, every ".00" substring is removed, the
                    // text goes through utils.returnFormattedDecimal, and the result is prefixed
                    // with R. A price of 12 becomes "12.00", then "12"; a price of 12.5 keeps
                    // "12.50".
                    obj.priceDisplay = "R" + utils.returnFormattedDecimal(string.Format("{0:0.00}", item.unitPrice).Replace(".00", ""), false);
                    obj.productId = item.productId;
                    obj.qty = item.qty;
                    // The total is multiplied before formatting: a unit price of 2.50 and qty of 4
                    // give 10, then "10.00", then "10", before the same decimal formatting and R
                    // prefix.
                    obj.totalDisplay = "R" + utils.returnFormattedDecimal(string.Format("{0:0.00}", (item.unitPrice * item.qty)).Replace(".00", ""), false);
                    obj.unitPrice = item.unitPrice;
                    // Weight is the unit weight times qty, stored unformatted.
                    obj.totalWeight = item.unitWeight * item.qty;

                    foreach(oProduct product in GetTypedByCriteriaSpecific("recId", typeof(oProduct), "recId", item.productId.ToString(), "", _tablePrefix, false, null)) {
                        obj.name = product.display;
                        obj.fileName = product.fileName;
                        // Only the first matching category and the first matching brand are used.
                        // The breaks end those inner loops, not the product loop.
                        foreach(oProductCategory cat in GetTypedByCriteriaSpecific("recId", typeof(oProductCategory), "recId", product.catId.ToString(), "", _tablePrefix, false, null)) {
                            obj.category = cat.category;
                            obj.caption = cat.caption;
                            break;
                        }
                        foreach(oProductBrand brand in GetTypedByCriteriaSpecific("recId", typeof(oProductBrand), "recId", product.brandId.ToString(), "", _tablePrefix, false, null)) {
                            obj.brand = brand.brand;
                            break;
                        }
                    }

                    result.Add(obj);
                }
            }
            catch (Exception err) { throw err; }

            return result;
        }
        #endregion

        #region On-boarding
        public static bool CreateRatesForPlan(string planCode, bool userService = false) {
            // Seeds a plan with one pal_TariffRate row per pal_MedicalProcedure row, copying each
            // procedure code and setting the rate to 0.00.
            bool saved = false;
            oInteraction i = new oInteraction();

            try {
                i.identityField = "recId";
                i.interactionType = InteractionType.Custom;
                i.interType = typeof(oTariffRate);
                i.query = "INSERT INTO pal_TariffRate ([planCode] ,[procedureCode] ,[rate]) ";
                // The plan code is embedded as a quoted literal with its single quotes doubled. A
                // null plan code becomes an empty literal.
                i.query += "SELECT '" + (planCode ?? string.Empty).Replace("'", "''") + "' AS [planCode], code, 0.00 AS [rate] FROM pal_MedicalProcedure ";

                i = ProcesDynamicInteraction(i, _ConnectionKey, false, _tablePrefix + "", true, userService);

                // Unlike the other methods, a failed call throws only when interExceptions has
                // entries. A failure with no messages returns false.
                if (i.interSucess) { saved = i.interSucess; }
                else { if (i.interExceptions.Count > 0) { Exception err = new Exception(string.Join(",", i.interExceptions.ToArray()), new Exception("")); throw err; } }
            }
            catch (Exception err) { throw err; }

            return saved;
        }
        #endregion
    }
}
