/*
 * Copies a surface's staged rows from its qt_ table into its publ_ table through one generated
 * T-SQL batch, and writes a C# class source file whose properties mirror the publ_ table's
 * columns. The import walks the same surface field list twice, once for the INSERT column list and
 * once for the matching SELECT expressions, so both lists must keep the same filter and order. The
 * class writer reads the publ_ table's column list through constructor.GetTableFields. Each method
 * returns false when an exception is caught and reported with the session user.
 */
using System;
using System.Collections;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using framework_library;
using Framework.Business.Frontend;

namespace framework_business
{
    public partial class surfaceHandler
    {
        /// <summary>
        /// Returns what xData.RunCustomQuery returns for the generated batch. Text values stored in
        /// qt_ are turned into published values: numbers default to 0, empty dates become NULL, and
        /// lookup text is replaced by related ids.
        /// </summary>
        private static bool ImportPublishedSurfaceDataToTable(oSurface _surface, ArrayList surfaceFields)
        {
            // Stays false when the batch fails or an exception is caught before the query runs.
            bool flag = false;
            try
            {

                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.AppendLine("DECLARE @Count As int ");
                // The whole INSERT sits inside an IF on this count, so it runs only when the publ_
                // table is empty. Running the method again on a filled table changes nothing.
                sb.AppendLine("SET @Count = (SELECT Count(*) FROM publ_" + _surface.name + ") ");
                sb.AppendLine("IF @Count = 0 ");
                sb.AppendLine("BEGIN ");
                sb.AppendLine("INSERT INTO [dbo].[publ_" + _surface.name + "] ( ");
                // These three fixed columns open both the column list and the SELECT list, so the
                // per-field entries that follow line up by position.
                sb.AppendLine("[itemID] ,[isActive] ,[surfaceId]  ");

                // Builds the INSERT column list. Fields whose names begin with "_" are skipped
                // here and in the SELECT loop, and a type id that matches no case below adds
                // nothing to either list, so the two lists keep the same count.
                foreach (oSurfaceField sf in surfaceFields)
                {
                    if (!sf.surfaceFieldName.StartsWith("_"))
                    {
                        pNums.FieldType surfaceFieldType = ((pNums.FieldType)Enum.ToObject(typeof(pNums.FieldType), sf.surfaceFieldTypeId));
                        switch (surfaceFieldType)
                        {
                            // Every handled type adds its bracketed column name unchanged. The
                            // switch has the same set of cases as the SELECT switch, so that a
                            // field appears in both lists or in neither.
                            case pNums.FieldType.Text:
                                sb.AppendLine(",[" + sf.surfaceFieldName + "]");
                                break;
                            case pNums.FieldType.Number:
                                sb.AppendLine(",[" + sf.surfaceFieldName + "]");
                                break;
                            case pNums.FieldType.Decimal:
                                sb.AppendLine(",[" + sf.surfaceFieldName + "]");
                                break;
                            case pNums.FieldType.Picklist:
                                sb.AppendLine(",[" + sf.surfaceFieldName + "]");
                                break;
                            case pNums.FieldType.MultiPicklist:
                                sb.AppendLine(",[" + sf.surfaceFieldName + "]");
                                break;
                            case pNums.FieldType.Date:
                                sb.AppendLine(",[" + sf.surfaceFieldName + "]");
                                break;
                            case pNums.FieldType.Time:
                                sb.AppendLine(",[" + sf.surfaceFieldName + "]");
                                break;
                            case pNums.FieldType.Checkbox:
                                sb.AppendLine(",[" + sf.surfaceFieldName + "]");
                                break;
                            case pNums.FieldType.RadioButtonList:
                                sb.AppendLine(",[" + sf.surfaceFieldName + "]");
                                break;
                            case pNums.FieldType.Caption:
                                sb.AppendLine(",[" + sf.surfaceFieldName + "]");
                                break;
                            case pNums.FieldType.FormulaField:
                                sb.AppendLine(",[" + sf.surfaceFieldName + "]");
                                break;
                            case pNums.FieldType.Address:
                                sb.AppendLine(",[" + sf.surfaceFieldName + "]");
                                break;
                            case pNums.FieldType.CheckboxList:
                                sb.AppendLine(",[" + sf.surfaceFieldName + "]");
                                break;
                            case pNums.FieldType.Image:
                                sb.AppendLine(",[" + sf.surfaceFieldName + "]");
                                break;
                            case pNums.FieldType.Label:
                                sb.AppendLine(",[" + sf.surfaceFieldName + "]");
                                break;
                            case pNums.FieldType.BarcodeScanner:
                                sb.AppendLine(",[" + sf.surfaceFieldName + "]");
                                break;
                        }
                    }
                }

                // Builds the SELECT expressions in the same order as the columns above. Each case
                // turns the stored qt_ text into the value for its publ_ column.
                sb.AppendLine(") SELECT [itemID] ,[isActive] ,[surfaceId] ");
                foreach (oSurfaceField sf in surfaceFields)
                {
                    if (!sf.surfaceFieldName.StartsWith("_"))
                    {
                        pNums.FieldType surfaceFieldType = ((pNums.FieldType)Enum.ToObject(typeof(pNums.FieldType), sf.surfaceFieldTypeId));
                        switch (surfaceFieldType)
                        {
                            case pNums.FieldType.Text:
                                sb.AppendLine(",[" + sf.surfaceFieldName + "]");
                                break;
                            case pNums.FieldType.Number:
                                // NULLIF maps an empty string to NULL, and ISNULL then maps NULL
                                // to 0. For example, '' becomes 0, while '12' passes through and
                                // is converted on insert.
                                sb.AppendLine(",ISNULL(NullIF([" + sf.surfaceFieldName + "],''),0)");
                                break;
                            case pNums.FieldType.Decimal:
                                sb.AppendLine(",ISNULL(NullIF([" + sf.surfaceFieldName + "],''),0)");
                                break;
                            case pNums.FieldType.Picklist:
                                // A custom-source picklist looks up its relationalValues column in
                                // the relationalObject table, matching the stored text. With no
                                // relational object it inserts NULL.
                                if (sf.isCustomSource)
                                {
                                    //Get custom source relational fields
                                    if (sf.relationalObject != string.Empty)
                                        sb.AppendLine(", (SELECT Top 1 " + sf.relationalValues + " FROM " + sf.relationalObject + " WHERE " + sf.relationalValues + " = [" + sf.surfaceFieldName + "])");
                                    else sb.AppendLine(",NULL");
                                }
                                else if (sf.relationalObject.Length > 0 && sf.relationalObject == "oSurface")
                                {
                                    // Picklists related to oSurface are copied as stored, with no
                                    // lookup.
                                    sb.AppendLine(",[" + sf.surfaceFieldName + "]");
                                }
                                else if (sf.relationalObject.Length > 0 && sf.relationalObject != "0")
                                {
                                    // The loop below keeps the values of the last returned row. If
                                    // the module query returns no rows, valueField stays empty.
                                    string valueField = string.Empty; string displayField = string.Empty;
                                    // Fetches the pal_ module record whose objectName equals the
                                    // related object name; its valueField column names the key
                                    // used in the lookup.
                                    DataTable dt = xData.GetTypedByCriteriaSpecificTable("recId", typeof(oModule), "objectName", sf.relationalObject, "", "pal_", false);
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        valueField = dr["valueField"].ToString();
                                        displayField = dr["displayField"].ToString();
                                    }
                                    // Users are matched by display text in pal_vUserShared. Other
                                    // objects are matched on valueField in a pal_ table named from
                                    // the object name minus its first character, so "oCustomer"
                                    // gives pal_Customer.
                                    if (sf.relationalObject == "oUser")
                                        sb.AppendLine(", (SELECT Top 1 " + valueField + " FROM pal_vUserShared WHERE userDisplay = [" + sf.surfaceFieldName + "])");
                                    else sb.AppendLine(", (SELECT Top 1 " + valueField + " FROM pal_" + sf.relationalObject.Substring(1) + " WHERE " + valueField + " = [" + sf.surfaceFieldName + "])");
                                }
                                else
                                {
                                    // Plain picklists resolve to the pal_SurfaceLookup recId whose
                                    // category matches and whose display equals the stored text.
                                    // TOP 1 picks one row when several match, and no match yields
                                    // NULL.
                                    sb.AppendLine(", (SELECT Top 1 recId FROM pal_SurfaceLookup WHERE categoryId = " + sf.lookupCategory + " AND display = [" + sf.surfaceFieldName + "])");
                                }
                                break;
                            case pNums.FieldType.MultiPicklist:
                                if (sf.isCustomSource)
                                {
                                    //Get custom source relational fields
                                    if (sf.relationalObject != string.Empty)
                                    {
                                        string displayFieldsSearch = string.Empty;
                                        // The comma-separated relationalFields are joined into one
                                        // SQL expression with spaces between them. For example,
                                        // "firstName,lastName" becomes "firstName + ' ' +
                                        // lastName", which is compared against each selected item.
                                        string[] arrDisplayFields = sf.relationalFields.Split(char.Parse(","));
                                        foreach (string df in arrDisplayFields)
                                        {
                                            if (displayFieldsSearch == string.Empty) displayFieldsSearch = df;
                                            else displayFieldsSearch += " + ' ' + " + df;
                                        }
                                        // "; " is collapsed to ";" and the stored text is split on
                                        // ";". The matching ids are gathered by FOR XML PATH(''),
                                        // and STUFF removes the leading comma. For example, 'Red;
                                        // Blue' matching ids 3 and 7 gives ',3,7' and then '3,7'.
                                        // '&amp;' is turned back into '&' before comparing. When
                                        // no item matches, the result is NULL.
                                        sb.AppendLine(",STUFF((SELECT ',' + CAST(" + sf.relationalValues + "  AS VARCHAR(MAX)) FROM " + sf.relationalObject + " CROSS APPLY(SELECT splitdata FROM dbo.SplitString((REPLACE([" + sf.surfaceFieldName + "], '; ', ';')), ';')) X WHERE " + displayFieldsSearch + " IN(Replace(X.splitdata, '&amp;', '&')) FOR XML PATH('')), 1, 1, '')");
                                    }
                                    else sb.AppendLine(",NULL");
                                }
                                else sb.AppendLine(",STUFF((SELECT ',' + CAST(recId  AS VARCHAR(MAX)) FROM pal_SurfaceLookup L CROSS APPLY(SELECT splitdata FROM dbo.SplitString((REPLACE([" + sf.surfaceFieldName + "], '; ', ';')), ';')) X WHERE display IN(Replace(X.splitdata, '&amp;', '&')) AND categoryId = " + sf.lookupCategory + " FOR XML PATH('')), 1, 1, '')");
                                break;
                            case pNums.FieldType.Date:
                                // An empty date string becomes NULL. A non-empty one is passed
                                // through for SQL Server to convert on insert.
                                sb.AppendLine(",ISNULL(NullIF([" + sf.surfaceFieldName + "],''),NULL)");
                                break;
                            case pNums.FieldType.Time:
                                sb.AppendLine(",ISNULL(NullIF([" + sf.surfaceFieldName + "],''),NULL)");
                                break;
                            case pNums.FieldType.Checkbox:
                                sb.AppendLine(",[" + sf.surfaceFieldName + "]");
                                break;
                            case pNums.FieldType.RadioButtonList:

                                // Radio lists follow the picklist rules, except that there is no
                                // oSurface pass-through and no user-view special case.
                                if (sf.isCustomSource)
                                {
                                    //Get custom source relational fields
                                    if (sf.relationalObject != string.Empty)
                                        sb.AppendLine(", (SELECT Top 1 " + sf.relationalValues + " FROM " + sf.relationalObject + " WHERE " + sf.relationalValues + " = [" + sf.surfaceFieldName + "])");
                                    else sb.AppendLine(",NULL");
                                }
                                else if (sf.relationalObject.Length > 0 && sf.relationalObject != "0")
                                {
                                    string valueField = string.Empty; string displayField = string.Empty;
                                    DataTable dt = xData.GetTypedByCriteriaSpecificTable("recId", typeof(oModule), "objectName", sf.relationalObject, "", "pal_", false);
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        valueField = dr["valueField"].ToString();
                                        displayField = dr["displayField"].ToString();
                                    }
                                    sb.AppendLine(", (SELECT Top 1 " + valueField + " FROM pal_" + sf.relationalObject.Substring(1) + " WHERE " + valueField + " = [" + sf.surfaceFieldName + "])");
                                }
                                else
                                {
                                    sb.AppendLine(", (SELECT Top 1 recId FROM pal_SurfaceLookup WHERE categoryId = " + sf.lookupCategory + " AND display = [" + sf.surfaceFieldName + "])");
                                }
                                break;
                            case pNums.FieldType.Caption:
                                sb.AppendLine(",[" + sf.surfaceFieldName + "]");
                                break;
                            case pNums.FieldType.FormulaField:
                                // Formula values default to 0 when empty, the same as numbers.
                                sb.AppendLine(",ISNULL(NullIF([" + sf.surfaceFieldName + "],''),0)");
                                break;
                            case pNums.FieldType.Address:
                                sb.AppendLine(",[" + sf.surfaceFieldName + "]");
                                break;
                            case pNums.FieldType.CheckboxList:
                                if (sf.isCustomSource)
                                {
                                    //Get custom source relational fields
                                    if (sf.relationalObject != string.Empty)
                                    {
                                        string displayFieldsSearch = string.Empty;
                                        string[] arrDisplayFields = sf.relationalFields.Split(char.Parse(","));
                                        foreach (string df in arrDisplayFields)
                                        {
                                            if (displayFieldsSearch == string.Empty) displayFieldsSearch = df;
                                            else displayFieldsSearch += " + ' ' + " + df;
                                        }
                                        sb.AppendLine(",STUFF((SELECT ',' + CAST(" + sf.relationalValues + "  AS VARCHAR(MAX)) FROM " + sf.relationalObject + " CROSS APPLY(SELECT splitdata FROM dbo.SplitString((REPLACE([" + sf.surfaceFieldName + "], '; ', ';')), ';')) X WHERE " + displayFieldsSearch + " IN(Replace(X.splitdata, '&amp;', '&')) FOR XML PATH('')), 1, 1, '')");
                                    }
                                    else sb.AppendLine(",NULL");
                                }
                                else sb.AppendLine(",STUFF((SELECT ',' + CAST(recId  AS VARCHAR(MAX)) FROM pal_SurfaceLookup L CROSS APPLY(SELECT splitdata FROM dbo.SplitString((REPLACE([" + sf.surfaceFieldName + "], ', ', ',')), ',')) X WHERE display IN(Replace(X.splitdata, '&amp;', '&')) AND categoryId = " + sf.lookupCategory + " FOR XML PATH('')), 1, 1, '')");
                                break;
                            case pNums.FieldType.Image:
                                sb.AppendLine(",[" + sf.surfaceFieldName + "]");
                                break;
                            case pNums.FieldType.Label:
                                sb.AppendLine(",[" + sf.surfaceFieldName + "]");
                                break;
                            case pNums.FieldType.BarcodeScanner:
                                sb.AppendLine(",[" + sf.surfaceFieldName + "]");
                                break;
                        }
                    }
                }

                // Rows come from the qt_ staging table of the same surface. END closes the IF
                // block opened by the empty-table check.
                sb.AppendLine(" FROM qt_" + _surface.name + " ");
                sb.AppendLine("END");

                // Whatever RunCustomQuery reports becomes the method's result.
                flag =  xData.RunCustomQuery(sb.ToString(), false);
            }
            catch (Exception ex)
            {
                // The error is passed to the shared handler with the method name and the session
                // user. flag keeps its value, and it can only be true here if the query had
                // already run.
                exception.HandleException("surfaceHandler:", System.Reflection.MethodInfo.GetCurrentMethod().Name, ex, HttpContext.Current.Session["user"], true);
            }
            return flag;
        }

        /// <summary>
        /// Writes o&lt;surface name&gt;.cs into App_Code/objects. The file holds one serializable
        /// class with a backing field and a get/set property for each column of the publ_ table.
        /// Returns true only after the file has been written and closed.
        /// </summary>
        private static bool CreateObjectFromSurface(oSurface _surface)
        {
            ArrayList arFields = new ArrayList();

            // MapPath goes through HttpContext.Current, so this method runs only inside a web
            // request.
            string location = HttpContext.Current.Server.MapPath("~/App_Code/objects/");
            string capTable = "publ_" + _surface.name;
            // The generated class and file take the surface name with an "o" prefix, so a surface
            // named "Orders" gives class oOrders in oOrders.cs.
            string capName = "o" + _surface.name;
            System.IO.FileInfo _oFile = new System.IO.FileInfo(location + capName);
            bool flag = false;

            try
            {
                // Runs on the target folder before the writer opens a file in it.
                utils.validateFolder(location);

                // Passing false as the append flag overwrites any existing file of the same name.
                System.IO.StreamWriter stream = new System.IO.StreamWriter(location + capName + ".cs", false);
                SqlCommand cmdFields = dataTier.CommandMethods.BeginSQLCommand();
                // Reads the publ_ table's columns as oTable entries; each entry's fieldName and
                // dataType drive one generated property.
                arFields = constructor.GetTableFields(capTable, ref cmdFields, false);
                stream.WriteLine("using System;");
                stream.WriteLine("using System.Collections.Generic;");
                stream.WriteLine("using System.Linq;");
                stream.WriteLine("using System.Text;");
                stream.WriteLine();
                stream.WriteLine("[Serializable]");
                stream.WriteLine("public class " + capName);
                stream.WriteLine("{");
                foreach (oTable field in arFields)
                {
                    string type = string.Empty; string data = string.Empty;
                    // Maps SQL type names, compared in lower case, to C# types and initial values.
                    // For example, money, decimal, numeric and float give decimal 0, real gives
                    // double, datetime and smalldatetime give DateTime.MinValue, and
                    // uniqueidentifier gives a fresh Guid per instance. Any other type, such as
                    // nvarchar, becomes string.
                    switch (field.dataType.ToLower())
                    {
                        case "int":
                            type = "int"; data = "0"; break;
                        case "bit":
                            type = "bool"; data = "false"; break;
                        case "money":
                            type = "decimal"; data = "0"; break;
                        case "decimal":
                            type = "decimal"; data = "0"; break;
                        case  "real":
                            type = "double"; data = "0"; break;
                        case "float":
                            type = "decimal"; data = "0"; break;
                        case "datetime":
                            type = "DateTime"; data = "DateTime.MinValue"; break;
                        case "smalldatetime":
                            type = "DateTime"; data = "DateTime.MinValue"; break;
                        case "numeric":
                            type = "decimal"; data = "0"; break;
                        case "image":
                            type = "Byte[]"; data = "new Byte[] { Byte.MinValue }"; break;
                        case "uniqueidentifier":
                            type = "Guid"; data = "Guid.NewGuid()"; break;
                        default:
                            type = "string"; data = "String.Empty"; break;
                    }
                    // For an int column itemID this writes "private int _itemID = 0;" and then a
                    // public itemID property that reads and writes that field.
                    stream.WriteLine("private " + type + " _" + field.fieldName + " = " + data + ";");
                    stream.WriteLine();
                    stream.WriteLine("public " + type + " " + field.fieldName);
                    stream.WriteLine("{");
                    stream.WriteLine("get {return this._" + field.fieldName + ";}");
                    stream.WriteLine("set {this._" + field.fieldName + " = value;}");
                    stream.WriteLine("}");
                    stream.WriteLine();
                }
                stream.WriteLine("}");

                // Closing flushes the class text to disk. flag is set only after every write and
                // the close have completed without an exception.
                stream.Close();

                flag = true;
            }
            catch (Exception ex)
            {
                exception.HandleException("surfaceHandler:", System.Reflection.MethodInfo.GetCurrentMethod().Name, ex, HttpContext.Current.Session["user"], true);
            }

            // False means an exception was caught and reported, so the file may be missing or
            // incomplete.
            return flag;
        }
    }
}
