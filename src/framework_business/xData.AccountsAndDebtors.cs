/*
 * Reads account balances, debtor report tables and next invoice, receipt and sequence numbers, and
 * writes a few single-statement inserts, deletes and updates. Each public method except
 * UpdateOrderStatus fills a new oInteraction with either SQL text or a stored procedure name and
 * parameter list. It passes that to ProcesDynamicInteraction with the shared _ConnectionKey and
 * reads interSet, interSucess or interExceptions from the returned object. Failures become an
 * Exception whose message is the joined interExceptions. UpdateOrderStatus opens its own
 * SqlConnection instead, and EscapeSqlString prepares string values spliced into SQL text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using framework_library;

using System.Collections;
using System.Data.SqlTypes;
using framework_library.enums;

using Newtonsoft.Json;

namespace framework_business
{
    public partial class xData
    {
        /// <summary>
        /// Static and shared by every method here that calls ProcesDynamicInteraction, so changing
        /// it redirects all of them at once; UpdateOrderStatus reads the literal "conn" and is not
        /// affected.
        /// </summary>
        public static string _ConnectionKey { get; set; } = "conn";

        #region Cast Cost Updates

        #region Account Summaries
        /// <summary>
        /// Sums amount over the Account rows of one surface item, leaving out rows whose
        /// procedureType is 'PA' or 'CA'; the first cell of the first table is the result.
        /// </summary>
        public static decimal GetAccountBalance(int surfaceItemId, bool userService = false)
        {
            // Stays 0 when no row matches: SUM over no rows yields NULL, Convert.ToString of
            // DBNull gives an empty string, and decimal.TryParse then fails and writes 0.
            decimal balance = 0;

            oInteraction interaction = new oInteraction();
            try
            {
                interaction.identityField = "recId";
                interaction.interactionType = InteractionType.StoredProc;
                interaction.interType = typeof(oAccount);
                // The statement is carried in query rather than interStoredProcName, and
                // _tablePrefix is put in front of the table name, so the same code serves
                // differently prefixed schemas.
                interaction.query = "SELECT SUM(amount) As Balance FROM " + _tablePrefix + "Account Where ";
                interaction.query += "surfaceItemId = " + surfaceItemId.ToString() + " AND ";
                interaction.query += "procedureType <> 'PA' AND ";
                interaction.query += "procedureType <> 'CA' ";

                interaction = xData.ProcesDynamicInteraction(interaction, xData._ConnectionKey, userService: userService);

                // Both checks are needed before indexing Rows[0][0]; with no table or no row the
                // method falls through and returns 0 unless exceptions were reported.
                if (interaction.interSet.Tables.Count > 0 && interaction.interSet.Tables[0].Rows.Count > 0)
                {
                    decimal.TryParse(Convert.ToString(interaction.interSet.Tables[0].Rows[0][0]), out balance);
                }
                else
                {
                    // With no rows and an empty interExceptions list nothing is thrown, so the
                    // caller cannot tell "no result" from a zero balance.
                    if (interaction.interExceptions.Count > 0)
                    {
                        Exception exception = new Exception(String.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                        throw exception;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception, including the one built above, reaches the caller; the method
                // either returns a balance or throws.
                throw ex;
            }
            return balance;
        }
        #endregion


        #region Debtors Age Report
        /// <summary>
        /// Runs sp_DebtorsAgeReport with ServiceDate and BalanceFilter and returns the first result
        /// table as-is; interpreting the filter value is left to the procedure.
        /// </summary>
        public static DataTable CreateDebtorsAgeReport(DateTime serviceDate, int filter, bool userService = false)
        {
            DataTable dataTable = new DataTable();

            oInteraction interaction = new oInteraction();
            try
            {
                List<oDynamicParam> oParams = new List<oDynamicParam>();

                oDynamicParam oParam = new oDynamicParam();
                // paramDisplayName carries the procedure parameter name, so these strings must
                // match the procedure's declared parameters.
                oParam.paramDisplayName = "ServiceDate";
                oParam.paramObject = serviceDate;
                oParams.Add(oParam);

                oParam = new oDynamicParam();
                oParam.paramDisplayName = "BalanceFilter";
                oParam.paramObject = filter;
                oParams.Add(oParam);

                interaction.identityField = "recId";
                interaction.interactionType = InteractionType.StoredProc;
                interaction.interType = typeof(oAccount);
                interaction.interStoredProc = true;
                interaction.interStoredProcName = "sp_DebtorsAgeReport";
                interaction.interStoredProcParams = oParams;

                interaction = xData.ProcesDynamicInteraction(interaction, xData._ConnectionKey, userService: userService);

                // Only interSucess is checked here, and Tables[0] is then read directly, so a
                // successful call must return at least one table.
                if (interaction.interSucess)
                    dataTable = interaction.interSet.Tables[0];
                else
                {
                    // The message joins all reported errors with commas; with an empty list it is
                    // an empty string.
                    Exception exception = new Exception(String.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dataTable;
        }



        /// <summary>
        /// Same parameters and handling as CreateDebtorsAgeReport, but calls
        /// sp_DebtorsAgeReportResult; keep both in step when the parameter list changes.
        /// </summary>
        public static DataTable CreateDebtorsAgeReportResult(DateTime serviceDate, int filter, bool userService = false)
        {
            DataTable dataTable = new DataTable();

            oInteraction interaction = new oInteraction();
            try
            {
                List<oDynamicParam> oParams = new List<oDynamicParam>();

                oDynamicParam oParam = new oDynamicParam();
                oParam.paramDisplayName = "ServiceDate";
                oParam.paramObject = serviceDate;
                oParams.Add(oParam);

                oParam = new oDynamicParam();
                oParam.paramDisplayName = "BalanceFilter";
                oParam.paramObject = filter;
                oParams.Add(oParam);

                interaction.identityField = "recId";
                interaction.interactionType = InteractionType.StoredProc;
                interaction.interType = typeof(oAccount);
                interaction.interStoredProc = true;
                interaction.interStoredProcName = "sp_DebtorsAgeReportResult";
                interaction.interStoredProcParams = oParams;

                interaction = xData.ProcesDynamicInteraction(interaction, xData._ConnectionKey, userService: userService);

                if (interaction.interSucess)
                    dataTable = interaction.interSet.Tables[0];
                else
                {
                    Exception exception = new Exception(String.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dataTable;
        }


        /// <summary>
        /// Calls sp_DebtorsAssistedReportResult with no parameters, leaving interStoredProcParams
        /// at whatever the new oInteraction starts with.
        /// </summary>
        public static DataTable CreateDebtorsAssistedReportResult(bool userService = false)
        {
            DataTable dataTable = new DataTable();

            oInteraction interaction = new oInteraction();
            try
            {
                interaction.identityField = "recId";
                interaction.interactionType = InteractionType.StoredProc;
                interaction.interType = typeof(oAccount);
                interaction.interStoredProc = true;
                interaction.interStoredProcName = "sp_DebtorsAssistedReportResult";

                interaction = xData.ProcesDynamicInteraction(interaction, xData._ConnectionKey, userService: userService);

                if (interaction.interSucess)
                    dataTable = interaction.interSet.Tables[0];
                else
                {
                    Exception exception = new Exception(String.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dataTable;
        }



        /// <summary>
        /// Overload that sends the assist date under the parameter name ServiceDate to the same
        /// procedure as the parameterless version.
        /// </summary>
        public static DataTable CreateDebtorsAssistedReportResult(DateTime assistDate, bool userService = false)
        {
            DataTable dataTable = new DataTable();

            oInteraction interaction = new oInteraction();
            try
            {
                List<oDynamicParam> oParams = new List<oDynamicParam>();

                oDynamicParam oParam = new oDynamicParam();
                oParam.paramDisplayName = "ServiceDate";
                oParam.paramObject = assistDate;
                oParams.Add(oParam);

                interaction.identityField = "recId";
                interaction.interactionType = InteractionType.StoredProc;
                interaction.interType = typeof(oAccount);
                interaction.interStoredProc = true;
                interaction.interStoredProcName = "sp_DebtorsAssistedReportResult";
                interaction.interStoredProcParams = oParams;

                interaction = xData.ProcesDynamicInteraction(interaction, xData._ConnectionKey, userService: userService);

                if (interaction.interSucess)
                    dataTable = interaction.interSet.Tables[0];
                else
                {
                    Exception exception = new Exception(String.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dataTable;
        }
        #endregion


        #region Invoice No
        /// <summary>
        /// Returns one more than the highest invoiceNo in Account: an empty table gives
        /// IsNull(NULL, 0) + 1 = 1, and a highest value of 41 gives 42.
        /// </summary>
        public static int GetNextInvNo(bool userService = false)
        {
            int invoiceNo = 0;

            oInteraction interaction = new oInteraction();
            try
            {
                interaction.identityField = "recId";
                interaction.interactionType = InteractionType.StoredProc;
                interaction.interType = typeof(oAccount);
                // The number is read, not reserved; two calls made before a row using it is saved
                // return the same value.
                interaction.query = "SELECT IsNull(Max(invoiceNo), 0) + 1 As InvNo FROM " + _tablePrefix + "Account ";

                interaction = xData.ProcesDynamicInteraction(interaction, xData._ConnectionKey, userService: userService);

                if (interaction.interSet.Tables.Count > 0 && interaction.interSet.Tables[0].Rows.Count > 0)
                {
                    // If the cell cannot be parsed, TryParse writes 0, so 0 marks "no number
                    // obtained" rather than a valid invoice number.
                    int.TryParse(Convert.ToString(interaction.interSet.Tables[0].Rows[0][0]), out invoiceNo);
                }
                else
                {
                    if (interaction.interExceptions.Count > 0)
                    {
                        Exception exception = new Exception(String.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                        throw exception;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return invoiceNo;
        }



        /// <summary>
        /// Same scheme as GetNextInvNo but on receiptNo; the column alias InvNo does not matter
        /// because the value is read by position.
        /// </summary>
        public static int GetNextRecNo(bool userService = false)
        {
            int nextInvoiceNo = 0;

            oInteraction interaction = new oInteraction();
            try
            {
                interaction.identityField = "recId";
                interaction.interactionType = InteractionType.StoredProc;
                interaction.interType = typeof(oAccount);
                interaction.query = "SELECT IsNull(Max(receiptNo), 0) + 1 As InvNo FROM " + _tablePrefix + "Account ";

                interaction = xData.ProcesDynamicInteraction(interaction, xData._ConnectionKey, userService: userService);

                if (interaction.interSet.Tables.Count > 0 && interaction.interSet.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(Convert.ToString(interaction.interSet.Tables[0].Rows[0][0]), out nextInvoiceNo);
                }
                else
                {
                    if (interaction.interExceptions.Count > 0)
                    {
                        Exception exception = new Exception(String.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                        throw exception;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return nextInvoiceNo;
        }

        /// <summary>
        /// Asks sp_GetInvoiceNo for the invoice number matching service date, surface item, place
        /// of service and ICD-10 code, and returns the first cell of the first table.
        /// </summary>
        public static int GetInvoiceNo(DateTime dtDateOfService, int surfaceItemId, int placeOfService, string icd10, bool userService = false)
        {
            DataTable ds = new DataTable();
            int invoiceNo = 0;

            oInteraction interaction = new oInteraction();

            try
            {
                List<oDynamicParam> oParams = new List<oDynamicParam>();
                oDynamicParam oParam = new oDynamicParam();
                // These parameter names start in lower case, unlike the report procedures, and
                // must match sp_GetInvoiceNo exactly.
                oParam.paramDisplayName = "serviceDate";
                oParam.paramObject = dtDateOfService;
                oParams.Add(oParam);

                oParam = new oDynamicParam();
                oParam.paramDisplayName = "surfaceItemId";
                oParam.paramObject = surfaceItemId;
                oParams.Add(oParam);

                oParam = new oDynamicParam();
                oParam.paramDisplayName = "placeOfService";
                oParam.paramObject = placeOfService;
                oParams.Add(oParam);

                oParam = new oDynamicParam();
                oParam.paramDisplayName = "icd10";
                oParam.paramObject = icd10;
                oParams.Add(oParam);

                interaction.identityField = "recId";
                interaction.interactionType = InteractionType.StoredProc;
                interaction.interType = typeof(oAccount);
                interaction.interStoredProc = true;
                interaction.interStoredProcName = "sp_GetInvoiceNo";
                interaction.interStoredProcParams = oParams;

                interaction = xData.ProcesDynamicInteraction(interaction, xData._ConnectionKey, userService: userService);

                if (interaction.interSucess)
                {
                    ds = interaction.interSet.Tables[0];
                    // Convert.ToInt32 throws InvalidCastException on a DBNull cell, and Rows[0]
                    // throws when the table is empty, so the procedure must always return one
                    // non-null value.
                    invoiceNo = Convert.ToInt32(ds.Rows[0][0]);

                }
                else
                {
                    Exception exception = new Exception(String.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return invoiceNo;
        }

        /// <summary>
        /// Asks sp_GetNextSequence for the next sequence number for a service date and surface
        /// item; the value comes entirely from the procedure.
        /// </summary>
        public static int GetNextSequence(DateTime dtDateOfService, int surfaceItemId, bool userService = false)
        {
            DataTable ds = new DataTable();
            int nextSeq = 1;

            oInteraction interaction = new oInteraction();

            try
            {
                List<oDynamicParam> oParams = new List<oDynamicParam>();
                oDynamicParam oParam = new oDynamicParam();
                oParam.paramDisplayName = "serviceDate";
                oParam.paramObject = dtDateOfService;
                oParams.Add(oParam);

                oParam = new oDynamicParam();
                oParam.paramDisplayName = "surfaceItemId";
                oParam.paramObject = surfaceItemId;
                oParams.Add(oParam);

                interaction.identityField = "recId";
                interaction.interactionType = InteractionType.StoredProc;
                interaction.interType = typeof(oAccount);
                interaction.interStoredProc = true;
                interaction.interStoredProcName = "sp_GetNextSequence";
                interaction.interStoredProcParams = oParams;

                interaction = xData.ProcesDynamicInteraction(interaction, xData._ConnectionKey, userService: userService);

                if (interaction.interSucess)
                {
                    ds = interaction.interSet.Tables[0];
                    // A successful call overwrites nextSeq and a failed one throws, so the result
                    // is always the procedure's value.
                    nextSeq = Convert.ToInt32(ds.Rows[0][0]); ;

                }
                else
                {
                    Exception exception = new Exception(String.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return nextSeq;
        }



        /// <summary>
        /// Inserts one CookieConsent row with name, value and the current UTC time, and returns
        /// interSucess.
        /// </summary>
        public static bool LogCookieConsent(string cookieName, string cookieValue, bool userService = false)
        {
            bool isComplete = false;

            oInteraction interaction = new oInteraction();

            try
            {
                interaction.identityField = "recId";
                interaction.interactionType = InteractionType.ExecuteNonQuery;
                interaction.interType = typeof(oTariffRate);
                interaction.query = "INSERT INTO " + _tablePrefix + "CookieConsent ([ConsentName] ,[ConsentValue] ,[ConsentDateTime]) ";
                // Both strings pass through EscapeSqlString, so a name such as O'Brien becomes
                // O''Brien and stays inside its quotes; the timestamp is formatted by
                // DateTime.ToString under the current culture.
                interaction.query += string.Format("VALUES ('{0}','{1}','{2}')", EscapeSqlString(cookieName), EscapeSqlString(cookieValue), System.DateTime.Now.ToUniversalTime());

                // This call passes its arguments by position; the false, _tablePrefix and true
                // values are consumed by ProcesDynamicInteraction.
                interaction = xData.ProcesDynamicInteraction(interaction, xData._ConnectionKey, false, _tablePrefix, true, userService);

                if (interaction.interSucess)
                    isComplete = interaction.interSucess;
                else
                {
                    // A failed call with no reported exceptions returns false instead of throwing.
                    if (interaction.interExceptions.Count > 0)
                    {
                        Exception exception = new Exception(String.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                        throw exception;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return isComplete;
        }

        /// <summary>
        /// Deletes rows from qt_AdminCriticalPathMilestones that match the parent surface item,
        /// SurfaceId 3069 and the style id; the table name is written out rather than built from
        /// _tablePrefix.
        /// </summary>
        public static bool DeleteCriticalMilestone(string StyleID, int ParentSurfaceItemId, bool userService = false)
        {
            bool isComplete = false;

            oInteraction interaction = new oInteraction();

            try
            {
                interaction.identityField = "itemID";
                interaction.interactionType = InteractionType.Delete;
                interaction.interType = typeof(oTariffRate);
                interaction.query = "delete from qt_AdminCriticalPathMilestones ";
                // Only the string value is escaped; the integer is rendered with ToString, so it
                // can only contribute digits and a sign.
                interaction.query += " WHERE ParentSurfaceItemId = " + ParentSurfaceItemId.ToString() + " and SurfaceId=3069 and CriticalPathMilestones_MilestoneDetails_StyleID = '" + EscapeSqlString(StyleID) + "'";

                interaction = xData.ProcesDynamicInteraction(interaction, xData._ConnectionKey, false, _tablePrefix, true, userService);

                if (interaction.interSucess)
                    isComplete = interaction.interSucess;
                else
                {
                    if (interaction.interExceptions.Count > 0)
                    {
                        Exception exception = new Exception(String.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                        throw exception;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return isComplete;
        }



        /// <summary>
        /// Sets the zip size on publ_StyleZipSizes rows whose style size and itemID both match, and
        /// returns interSucess.
        /// </summary>
        public static bool UpdateStyleZipSizes(string stylesize, string zipsize, int itemId, bool userService = false)
        {
            bool isComplete = false;

            oInteraction interaction = new oInteraction();

            try
            {
                // Custom with no identityField set, unlike the other methods here; everything the
                // statement does is in the query text.
                interaction.interactionType = InteractionType.Custom;
                interaction.interType = typeof(oTariffRate);
                interaction.query = "UPDATE publ_StyleZipSizes SET StyleZipSizes_ZipSizeDetails_ZipSize = '" + EscapeSqlString(zipsize) + "' ";
                // A null stylesize stays null after EscapeSqlString and concatenates as nothing,
                // giving the condition StyleSize = '' rather than IS NULL.
                interaction.query += "WHERE StyleZipSizes_ZipSizeDetails_StyleSize = '" + EscapeSqlString(stylesize) + "' and itemID = " + itemId.ToString() + " ";

                interaction = xData.ProcesDynamicInteraction(interaction, xData._ConnectionKey, false, _tablePrefix, true, userService);

                if (interaction.interSucess)
                    isComplete = interaction.interSucess;
                else
                {
                    if (interaction.interExceptions.Count > 0)
                    {
                        Exception exception = new Exception(String.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                        throw exception;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return isComplete;
        }

        /// <summary>
        /// Sets Orders_OrderDetails_OrderStatus on the publ_Orders row with the given ItemID and
        /// surfaceId, using its own SqlConnection instead of ProcesDynamicInteraction, with no
        /// userService flag and no return value.
        /// </summary>
        public static void UpdateOrderStatus(int Id, int OrderStatus, int surfaceId)
        {
            SqlConnection sqlConnection = new SqlConnection(ConfigResolver.GetConnectionString("conn"));
            string sqlQuery = string.Empty;
            // All three values are already int, so Convert.ToInt32 leaves them unchanged and the
            // query text only ever contains digits and signs for them.
            sqlQuery = "update publ_Orders Set Orders_OrderDetails_OrderStatus = " + Convert.ToInt32(OrderStatus).ToString() + " where ItemID =" + Convert.ToInt32(Id).ToString() + " and surfaceId=" + Convert.ToInt32(surfaceId).ToString();
            SqlCommand cmd = new SqlCommand(sqlQuery, sqlConnection);
            sqlConnection.Open();
            // Any SqlException from the command reaches the caller directly, with no
            // interExceptions wrapping.
            cmd.ExecuteNonQuery();
            sqlConnection.Close();
        }
        #endregion

        #endregion

        #region private

        /// <summary>
        /// Builds a multi-line text of the type name, table prefix, optional JSON of obj, message
        /// and stack trace, and passes it to logWriter.LogInfo under methodName.
        /// </summary>
        private static void SaveErrorLogToFile
            (
            string methodName,
            Type type,
            string tablePrefix,
            Object obj,
            Exception ex
            )
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            builder.AppendLine(" Type: " + type.FullName);
            builder.AppendLine(" Table Prefix: " + tablePrefix);

            if (obj != null)
            {
                // obj is serialized with Json.NET, so the logged data is whatever its public
                // members serialize to; a null obj leaves the Data line out.
                builder.AppendLine(" Data: " + JsonConvert.SerializeObject(obj));
            }

            builder.AppendLine("Error Message: " + ex.Message);
            builder.AppendLine("Stack Trace: " + ex.StackTrace);

            logWriter.LogInfo(builder.ToString(), methodName, "");
        }

        /// <summary>
        /// Doubles every single quote so a value can sit inside a quoted SQL literal, for example
        /// it's becomes it''s; null is returned as null.
        /// </summary>
        private static string EscapeSqlString(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion
    }
}
