/*
 * Reads a column range of a Google Sheets spreadsheet into a DataTable, and can also build a
 * DataTable from any list of objects by reflection. ReadGoogleSheetData creates a
 * GoogleSheetsHelper, fetches the range and hands the raw rows to IListToDatatable, which takes
 * column names from the row at headingIndex. The two static fields are replaced on every read, so
 * all callers share them.
 */
using framework_business.handlers;
using Google.Apis.Sheets.v4;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace framework_business.classes
{
    public class xGoogleSheetData
    {
        private static SpreadsheetsResource.ValuesResource _googleSheetValues;
        private static GoogleSheetsHelper googleSheetsHelper;
        public static DataTable ReadGoogleSheetData(string applicationName,string spreadSheetId, string sheetName, string startColumn, string endColumn, int headingIndex)
        {
            googleSheetsHelper = new GoogleSheetsHelper(applicationName);
            // For sheet "Stock" with columns "A" and "D", the range is "Stock!A:D": whole columns
            // with no row limit.
            string readRange = sheetName + "!" + startColumn + ":" + endColumn;
            _googleSheetValues = googleSheetsHelper.Service.Spreadsheets.Values;
            var request = _googleSheetValues.Get(spreadSheetId, readRange);
            var response = request.Execute();
            return IListToDatatable(response.Values.ToList(), headingIndex);
        }

        public static DataTable IListToDatatable(IList<IList<object>> values, int headingIndex)
        {
            var dataTable = new DataTable();
            try
            {
                //Adding the Columns
                for (var col = 0; col < values[headingIndex].Count; col++)
                {
                    // Null or blank heading cells add no column, and cells are later matched to
                    // columns by position. With headings Id, "", Name, the columns are Id and
                    // Name, and each data row's cells 0 and 1 fill them.
                    if (values[headingIndex][col] == null || String.IsNullOrEmpty(values[headingIndex][col].ToString()))
                    {
                    }
                    else
                        dataTable.Columns.Add(values[headingIndex][col].ToString());
                }

                //Adding the Rows
                foreach (var x in values)
                {
                    // IndexOf returns the row's position, and rows at or above the heading row are
                    // skipped, so anything before headingIndex is ignored.
                    if (values.IndexOf(x) <= headingIndex)
                        continue;

                    // Empty rows add no DataTable row.
                    if (x?.Count == 0)
                        continue;

                    var row = dataTable.NewRow();
                    for (var i = 0; i < dataTable.Columns.Count; i++)
                    {
                        // Rows are often shorter than the heading row, so missing cells leave
                        // their columns DBNull instead of throwing.
                        if (x.ElementAtOrDefault(i) == null)
                        {
                        }
                        else
                            row[i] = Convert.ToString(x[i]);
                    }

                    dataTable.Rows.Add(row);
                }
            }
            catch (Exception)
            {
                throw;
            }

            return dataTable;
        }

        public static DataTable ToDataTable<T>(List<T> items)
        {
            // Adds one column per public instance property, in the order GetProperties returns
            // them. The columns are string-typed, so property values are stored as strings.
            var dataTable = new DataTable(typeof(T).Name);

            //Get all the properties
            var properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (var prop in properties)
            {
                //Setting column names as Property names
                dataTable.Columns.Add(prop.Name);
            }
            foreach (var item in items)
            {
                var values = new object[properties.Length];
                for (var i = 0; i < properties.Length; i++)
                {
                    //inserting property values to datatable rows
                    values[i] = properties[i].GetValue(item, null);
                }
                dataTable.Rows.Add(values);
            }
            return dataTable;
        }
    }
}
