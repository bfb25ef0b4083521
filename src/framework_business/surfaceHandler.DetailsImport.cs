/*
 * Imports the rows of a DataTable into one of three admin detail tables (fabric, trim or zip),
 * with one method per table, and each method accepts only one fixed surface id. For every source
 * row, the method looks up an existing record by Category, Type and Quality_Reference. When a
 * match is found, it supplies recId, itemID and the detail id, so the record is updated. When
 * there is no match, the method first saves a new oSurfaceItem under the pal_ prefix, takes that
 * item's recId as itemID, and allocates the next detail id as the table maximum plus one. The
 * row's fields are then copied onto the object and written with UpdateTyped or SaveTyped under the
 * publ_ prefix.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using framework_library;
using framework_library.businessLogic.workbench;

namespace framework_business
{
    public partial class surfaceHandler
    {
        /// <summary>
        /// Rows are processed in order and each is written immediately, so rows written before a
        /// failure stay in the database. sourcedata must have the columns Category, Type,
        /// Quality_Reference, Description and Active; a missing column or a null table throws and
        /// is caught below.
        /// </summary>
        public static bool ImportFabricDetails( DataTable sourcedata, int surfaceId)
        {
            bool ok = false;
            try
            {
                // Any other surface id returns false without touching the database.
                if (surfaceId != 3043) { return false; }
                foreach (DataRow datarow in sourcedata.Rows)
                {
                    // A fresh object is created for each row, so no values carry over from the
                    // previous row.
                    oAdminFabricDetails obj = new oAdminFabricDetails();
                    obj.surfaceId = surfaceId;
                    obj.isActive = true;
                    //check if we have an existing record for the category,type and quality reference
                    string qry = string.Format("Select ItemId,RecId,FabricDetails_FabricDetails_FabricID FROM publ_AdminFabricDetails WHERE FabricDetails_FabricDetails_Category='{0}' And FabricDetails_FabricDetails_Type ='{1}' \r\n                                                And FabricDetails_FabricDetails_QualityReference='{2}'", datarow["Category"].ToString().Replace("'", "''"), datarow["Type"].ToString().Replace("'", "''"), datarow["Quality_Reference"].ToString().Replace("'", "''"));
                    // Single quotes in the three key values are doubled so they stay inside the
                    // SQL string literals; for example, Men's becomes Men''s. All three columns
                    // must match, so a row that differs in any one of them takes the create path.
                    var dtr = xData.GetCustomTypedTable(qry);
                    // The null-conditional check treats a null table the same as no rows, so
                    // either case creates a new record. If several records share the three keys,
                    // only the first returned row is used.
                    if (dtr?.Rows.Count > 0)
                    {
                        //we exists update the modified stuff
                        obj.FabricDetails_FabricDetails_FabricID = Convert.ToInt32(dtr.Rows[0]["FabricDetails_FabricDetails_FabricID"]);
                        // The query selects RecId, but the code reads recId. DataTable column
                        // lookup falls back to a case-insensitive match, so this resolves to the
                        // same column.
                        obj.recId = Convert.ToInt32(dtr.Rows[0]["recId"]);
                        obj.itemID = Convert.ToInt32(dtr.Rows[0]["ItemId"]);
                    }
                    else
                    {
                        //we dont exists create a new record
                        oSurfaceItem objItem = new oSurfaceItem();
                        // A new detail record needs a surface item first. The item's saved recId
                        // becomes the detail record's itemID, which links the two.
                        objItem.surfaceId = surfaceId;
                        objItem.isActive = true;
                        objItem.isDeleted = false;
                        // dateCreated takes the server's local time via DateTime.Now.
                        objItem.dateCreated = DateTime.Now;
                        objItem.createdBy = -1;
                        // The item is saved under the pal_ prefix, while the detail record is
                        // saved under publ_.
                        objItem.recId = xData.SaveTyped("recId", typeof(oSurfaceItem), objItem, "pal_");
                        obj.itemID = objItem.recId;

                        //gwt the next fabric id
                        string qry1 = "select ISNULL(MAX(isnull(FabricDetails_FabricDetails_FabricID,0)),100001) as FabricDetails_FabricDetails_FabricID from publ_AdminFabricDetails";
                        // This query returns one row. With no records, MAX is NULL, ISNULL
                        // substitutes 100001, and the new id is 100002. If records exist but every
                        // id is null, the inner isnull turns them into 0, so MAX is 0 and the new
                        // id is 1. If the current maximum is 100250, the new id is 100251.
                        var dtr1 = xData.GetCustomTypedTable(qry1);
                        if (dtr1?.Rows.Count > 0)
                        {
                            obj.FabricDetails_FabricDetails_FabricID = Convert.ToInt32(dtr1.Rows[0]["FabricDetails_FabricDetails_FabricID"]) + 1;
                        }
                        else
                        {
                            // This branch is reached only if the lookup yields a null table or no
                            // rows; the detail id is then 0.
                            obj.FabricDetails_FabricDetails_FabricID = 0;
                        }
                    }

                    // These fields are overwritten on both paths, so an update replaces the stored
                    // description and active flag with the source row's values. The key fields are
                    // copied as read, without the quote doubling used in the lookup.
                    obj.FabricDetails_FabricDetails_Category = datarow["Category"].ToString();
                    obj.FabricDetails_FabricDetails_Type = datarow["Type"].ToString();
                    obj.FabricDetails_FabricDetails_QualityReference = datarow["Quality_Reference"].ToString();
                    // Convert.ToString turns a DBNull description into an empty string instead of
                    // throwing.
                    obj.FabricDetails_FabricDetails_Description = Convert.ToString(datarow["Description"]);
                    // Convert.ToBoolean accepts a bool, a number or the strings true and false. A
                    // DBNull or unparseable value throws, which ends the loop at this row.
                    obj.FabricDetails_FabricDetails_Active= Convert.ToBoolean(datarow["Active"]);
                   
                    // Only the lookup path fills recId from a matched record, so a matched record
                    // is updated in place and any other row is inserted. The key returned by
                    // SaveTyped is stored back on obj.
                    if (obj.recId > 0)
                    {
                        ok = xData.UpdateTyped("recId", obj.recId.ToString(),typeof(oAdminFabricDetails), obj,"publ_");
                    }
                    else
                    {
                        obj.recId = xData.SaveTyped("recId",typeof(oAdminFabricDetails),obj,"publ_");
                    }
                }
                // This is set after the loop, so a run with no exception returns true regardless
                // of what UpdateTyped returned for individual rows.
                ok = true;
            }
            catch (Exception ex)
            {
                // The exception goes to the shared handler with the method name and is not
                // rethrown.
                exception.HandleException("surfaceHandler:", MethodBase.GetCurrentMethod().Name, ex);
            }
            // After a caught exception, this returns the value left by the last UpdateTyped call,
            // or false if no update ran before the failure.
            return ok;
        }
        /// <summary>
        /// Follows the same flow as ImportFabricDetails, but against the trim table and its
        /// columns, with its own fixed surface id.
        /// </summary>
        public static bool ImportTrimDetails(DataTable sourcedata, int surfaceId)
        {
            bool ok = false;
            try
            {
                // Any other surface id returns false before any query runs.
                if (surfaceId != 3048) { return false; }
                foreach (DataRow datarow in sourcedata.Rows)
                {
                    oAdminTrimDetails obj = new oAdminTrimDetails();
                    obj.surfaceId = surfaceId;
                    obj.isActive = true;
                    //check if we have an existing record for the category,type and quality reference
                    string qry = string.Format("Select ItemId,RecId,TrimDetails_TrimDetails_TrimID FROM publ_AdminTrimDetails WHERE TrimDetails_TrimDetails_Category='{0}' And TrimDetails_TrimDetails_Type ='{1}' \r\n                                                And TrimDetails_TrimDetails_QualityReference='{2}'", datarow["Category"].ToString().Replace("'", "''"), datarow["Type"].ToString().Replace("'", "''"), datarow["Quality_Reference"].ToString().Replace("'", "''"));
                    // The key values are matched with doubled quotes, as in the fabric import; a
                    // null table or no rows leads to creating a new record.
                    var dtr = xData.GetCustomTypedTable(qry);
                    if (dtr?.Rows.Count > 0)
                    {
                        //we exists update the modified stuff
                        obj.TrimDetails_TrimDetails_TrimID = Convert.ToInt32(dtr.Rows[0]["TrimDetails_TrimDetails_TrimID"]);
                        obj.recId = Convert.ToInt32(dtr.Rows[0]["recId"]);
                        obj.itemID = Convert.ToInt32(dtr.Rows[0]["ItemId"]);
                    }
                    else
                    {
                        //we dont exists create a new record
                        oSurfaceItem objItem = new oSurfaceItem();
                        objItem.surfaceId = surfaceId;
                        objItem.isActive = true;
                        objItem.isDeleted = false;
                        objItem.dateCreated = DateTime.Now;
                        objItem.createdBy = -1;
                        // The new surface item is saved under pal_, and its recId links the trim
                        // record through itemID.
                        objItem.recId = xData.SaveTyped("recId", typeof(oSurfaceItem), objItem, "pal_");
                        obj.itemID = objItem.recId;
                        //gwt the next trim id
                        string qry1 = "select ISNULL(MAX(isnull(TrimDetails_TrimDetails_TrimID,0)),100001) as TrimDetails_TrimDetails_TrimID from publ_AdminTrimDetails";
                        // Ids are allocated as in the fabric import: an empty table yields 100002,
                        // a table whose ids are all null yields 1, and otherwise the result is the
                        // maximum plus one.
                        var dtr1 = xData.GetCustomTypedTable(qry1);
                        if (dtr1?.Rows.Count > 0)
                        {
                            obj.TrimDetails_TrimDetails_TrimID = Convert.ToInt32(dtr1.Rows[0]["TrimDetails_TrimDetails_TrimID"]) + 1;
                        }
                        else
                        {
                            obj.TrimDetails_TrimDetails_TrimID = 0;
                        }
                    }

                    obj.TrimDetails_TrimDetails_Category = datarow["Category"].ToString();
                    obj.TrimDetails_TrimDetails_Type = datarow["Type"].ToString();
                    obj.TrimDetails_TrimDetails_QualityReference = datarow["Quality_Reference"].ToString();
                    obj.TrimDetails_TrimDetails_Description = Convert.ToString(datarow["Description"]);
                    // A DBNull or unreadable Active value throws here, and trim rows already
                    // written remain.
                    obj.TrimDetails_TrimDetails_Active = Convert.ToBoolean(datarow["Active"]);

                    // A matched record is updated; otherwise the record is inserted and its new
                    // key is kept on obj.
                    if (obj.recId > 0)
                    {
                        ok = xData.UpdateTyped("recId", obj.recId.ToString(), typeof(oAdminTrimDetails), obj, "publ_");
                    }
                    else
                    {
                        obj.recId = xData.SaveTyped("recId", typeof(oAdminTrimDetails), obj, "publ_");
                    }
                }
                // Reached only when every row completed without an exception.
                ok = true;
            }
            catch (Exception ex)
            {
                exception.HandleException("surfaceHandler:", MethodBase.GetCurrentMethod().Name, ex);
            }
            return ok;
        }
        /// <summary>
        /// Follows the same flow again for the zip table and its columns, with its own fixed
        /// surface id.
        /// </summary>
        public static bool ImportZipDetails(DataTable sourcedata, int surfaceId)
        {
            bool ok = false;
            try
            {
                // Any other surface id returns false without touching the database.
                if (surfaceId != 3051) { return false; }
                foreach (DataRow datarow in sourcedata.Rows)
                {
                    oAdminZipDetails obj = new oAdminZipDetails();
                    obj.surfaceId = surfaceId;
                    obj.isActive = true;
                    //check if we have an existing record for the category,type and quality reference
                    string qry = string.Format("Select ItemId,RecId,ZipDetails_ZipDetails_ZipID FROM publ_AdminZipDetails WHERE ZipDetails_ZipDetails_Category='{0}' And ZipDetails_ZipDetails_Type ='{1}' \r\n                                                And ZipDetails_ZipDetails_QualityReference='{2}'", datarow["Category"].ToString().Replace("'", "''"), datarow["Type"].ToString().Replace("'", "''"), datarow["Quality_Reference"].ToString().Replace("'", "''"));
                    // The lookup again requires all three key values to match exactly as quoted;
                    // only the first returned row is used.
                    var dtr = xData.GetCustomTypedTable(qry);
                    if (dtr?.Rows.Count > 0)
                    {
                        //we exists update the modified stuff
                        obj.ZipDetails_ZipDetails_ZipID = Convert.ToInt32(dtr.Rows[0]["ZipDetails_ZipDetails_ZipID"]);
                        obj.recId = Convert.ToInt32(dtr.Rows[0]["recId"]);
                        obj.itemID = Convert.ToInt32(dtr.Rows[0]["ItemId"]);
                    }
                    else
                    {
                        //we dont exists create a new record
                        oSurfaceItem objItem = new oSurfaceItem();
                        objItem.surfaceId = surfaceId;
                        objItem.isActive = true;
                        objItem.isDeleted = false;
                        objItem.dateCreated = DateTime.Now;
                        objItem.createdBy = -1;
                        objItem.recId = xData.SaveTyped("recId", typeof(oSurfaceItem), objItem, "pal_");
                        obj.itemID = objItem.recId;

                        //gwt the next zip id
                        string qry1 = "select ISNULL(MAX(isnull(ZipDetails_ZipDetails_ZipID,0)),100001) as ZipDetails_ZipDetails_ZipID from publ_AdminZipDetails";
                        // An empty zip table yields 100002 as the first id; a table whose ids are
                        // all null yields 1.
                        var dtr1 = xData.GetCustomTypedTable(qry1);
                        if (dtr1?.Rows.Count > 0)
                        {
                            obj.ZipDetails_ZipDetails_ZipID = Convert.ToInt32(dtr1.Rows[0]["ZipDetails_ZipDetails_ZipID"]) + 1;
                        }
                        else
                        {
                            obj.ZipDetails_ZipDetails_ZipID = 0;
                        }
                    }

                    obj.ZipDetails_ZipDetails_Category = datarow["Category"].ToString();
                    obj.ZipDetails_ZipDetails_Type = datarow["Type"].ToString();
                    obj.ZipDetails_ZipDetails_QualityReference = datarow["Quality_Reference"].ToString();
                    obj.ZipDetails_ZipDetails_Description = Convert.ToString(datarow["Description"]);
                    // Description falls back to an empty string on DBNull, but Active must convert
                    // to a bool or the import stops here.
                    obj.ZipDetails_ZipDetails_Active = Convert.ToBoolean(datarow["Active"]);

                    if (obj.recId > 0)
                    {
                        ok = xData.UpdateTyped("recId", obj.recId.ToString(), typeof(oAdminZipDetails), obj, "publ_");
                    }
                    else
                    {
                        // New zip records are inserted under publ_, linked through itemID to the
                        // pal_ surface item saved above.
                        obj.recId = xData.SaveTyped("recId", typeof(oAdminZipDetails), obj, "publ_");
                    }
                }
                ok = true;
            }
            catch (Exception ex)
            {
                exception.HandleException("surfaceHandler:", MethodBase.GetCurrentMethod().Name, ex);
            }
            // Returns false for a wrong surface id, true after a full run, or after an exception
            // whatever the last update set.
            return ok;
        }
    }
}
