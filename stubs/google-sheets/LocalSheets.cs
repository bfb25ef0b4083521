// Stand-in for Google.Apis.Sheets.v4 for tests, reading local CSV files.
//
// Where the sheets are (read on every Execute):
//   the environment variable GOOGLE_SHEETS_DATA_DIR when it is set and not empty,
//   else the appSetting "GoogleSheetsDataFolder" of the application's config file.
//   A relative folder is taken from the application base directory. Neither set: InvalidOperationException.
// Layout: <folder>/<spreadsheetId>/<sheetName>.csv, one file per sheet, RFC 4180 (comma, "" inside quotes,
//   quoted fields may hold commas and line breaks), UTF-8.
// Result, as the real API gives it: cells as strings, trailing empty cells of each row and trailing empty
//   rows dropped (empty rows inside the range stay as empty lists), Values null when nothing is there.
// Errors, as the real API gives them: GoogleApiException 404 for an unknown spreadsheet id,
//   400 "Unable to parse range" for an unknown sheet or a range that is not A1 notation.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Google.Apis.Sheets.v4.Data;

namespace Google.Apis.Sheets.v4
{
    internal static class LocalSheets
    {
        public const string FolderVariable = "GOOGLE_SHEETS_DATA_DIR";
        public const string FolderAppSetting = "GoogleSheetsDataFolder";

        public static string DataFolder()
        {
            var folder = Environment.GetEnvironmentVariable(FolderVariable);
            if (string.IsNullOrEmpty(folder))
                folder = ConfigurationManager.AppSettings[FolderAppSetting];
            if (string.IsNullOrEmpty(folder))
                throw new InvalidOperationException(
                    "Set " + FolderVariable + " or the appSetting " + FolderAppSetting + " to the folder of local sheets.");
            return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder));
        }

        public static ValueRange Read(string spreadsheetId, string range)
        {
            var a1 = A1Range.Parse(range);
            if (a1 == null)
                throw Error(HttpStatusCode.BadRequest, "Unable to parse range: " + range);

            var folder = DataFolder();
            if (!SafeName(spreadsheetId) || !Directory.Exists(Path.Combine(folder, spreadsheetId)))
                throw Error(HttpStatusCode.NotFound, "Requested entity was not found.");
            var file = Path.Combine(folder, spreadsheetId, a1.Sheet + ".csv");
            if (!SafeName(a1.Sheet) || !File.Exists(file))
                throw Error(HttpStatusCode.BadRequest, "Unable to parse range: " + range);

            var rows = ParseCsv(File.ReadAllText(file, Encoding.UTF8));
            var width = 0;
            foreach (var r in rows) width = Math.Max(width, r.Count);

            var values = new List<IList<object>>();
            var lastRow = Math.Min(a1.EndRow, rows.Count);
            for (var r = a1.StartRow; r <= lastRow; r++)
            {
                var cells = rows[r - 1];
                var row = new List<object>();
                var lastCol = Math.Min(a1.EndCol, cells.Count);
                for (var c = a1.StartCol; c <= lastCol; c++)
                    row.Add(cells[c - 1]);
                while (row.Count > 0 && (string)row[row.Count - 1] == "")
                    row.RemoveAt(row.Count - 1);
                values.Add(row);
            }
            while (values.Count > 0 && values[values.Count - 1].Count == 0)
                values.RemoveAt(values.Count - 1);

            var endRow = a1.EndRow == int.MaxValue ? Math.Max(rows.Count, a1.StartRow) : a1.EndRow;
            var endCol = a1.EndCol == int.MaxValue ? Math.Max(width, a1.StartCol) : a1.EndCol;
            return new ValueRange
            {
                Range = A1Range.SheetPart(a1.Sheet) + "!" + A1Range.ColumnName(a1.StartCol) + a1.StartRow
                        + (endCol == a1.StartCol && endRow == a1.StartRow ? "" : ":" + A1Range.ColumnName(endCol) + endRow),
                MajorDimension = "ROWS",
                Values = values.Count == 0 ? null : values
            };
        }

        private static bool SafeName(string name)
        {
            return !string.IsNullOrEmpty(name) && name != "." && name != ".."
                   && name.IndexOfAny(new[] { '/', '\\' }) < 0;
        }

        private static GoogleApiException Error(HttpStatusCode status, string message)
        {
            return new GoogleApiException("sheets", message) { HttpStatusCode = status };
        }

        /// <summary>RFC 4180 records; a line break after the last record ends it and adds none.</summary>
        public static List<List<string>> ParseCsv(string text)
        {
            var rows = new List<List<string>>();
            var row = new List<string>();
            var field = new StringBuilder();
            var quoted = false;
            var i = 0;
            if (text.Length > 0 && text[0] == '\uFEFF') i = 1;
            var start = i;
            for (; i < text.Length; i++)
            {
                var ch = text[i];
                if (quoted)
                {
                    if (ch != '"') field.Append(ch);
                    else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
                    else quoted = false;
                }
                else if (ch == '"' && field.Length == 0) quoted = true;
                else if (ch == ',') { row.Add(field.ToString()); field.Clear(); }
                else if (ch == '\r' || ch == '\n')
                {
                    if (ch == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                    row.Add(field.ToString()); field.Clear();
                    rows.Add(row); row = new List<string>();
                }
                else field.Append(ch);
            }
            if (field.Length > 0 || row.Count > 0 || quoted)
            {
                row.Add(field.ToString());
                rows.Add(row);
            }
            return rows;
        }
    }

    /// <summary>A range in A1 notation: "Sheet1!A:D", "Sheet1!A1:C10", "Sheet1!B2:D", "'My sheet'!A1", "Sheet1".</summary>
    internal class A1Range
    {
        public string Sheet;
        public int StartRow, StartCol, EndRow, EndCol; // 1-based; int.MaxValue means open-ended

        private static readonly Regex Cell = new Regex("^([A-Za-z]*)([0-9]*)$");

        public static A1Range Parse(string range)
        {
            if (string.IsNullOrWhiteSpace(range)) return null;
            range = range.Trim();
            string sheet, cells;
            if (range.StartsWith("'"))
            {
                var name = new StringBuilder();
                var i = 1;
                for (; i < range.Length; i++)
                {
                    if (range[i] != '\'') name.Append(range[i]);
                    else if (i + 1 < range.Length && range[i + 1] == '\'') { name.Append('\''); i++; }
                    else break;
                }
                if (i >= range.Length) return null;
                sheet = name.ToString();
                var rest = range.Substring(i + 1);
                if (rest.Length == 0) cells = null;
                else if (rest[0] == '!') cells = rest.Substring(1);
                else return null;
            }
            else
            {
                var bang = range.LastIndexOf('!');
                sheet = bang < 0 ? range : range.Substring(0, bang);
                cells = bang < 0 ? null : range.Substring(bang + 1);
            }
            if (sheet.Length == 0) return null;

            var a1 = new A1Range { Sheet = sheet, StartRow = 1, StartCol = 1, EndRow = int.MaxValue, EndCol = int.MaxValue };
            if (cells == null) return a1; // a bare sheet name is the whole sheet

            var parts = cells.Split(':');
            if (parts.Length > 2) return null;
            int startCol, startRow, endCol, endRow;
            if (!ParseCell(parts[0], out startCol, out startRow)) return null;
            if (parts.Length == 1) { endCol = startCol; endRow = startRow; }
            else if (!ParseCell(parts[1], out endCol, out endRow)) return null;

            a1.StartCol = startCol == 0 ? 1 : startCol;
            a1.StartRow = startRow == 0 ? 1 : startRow;
            a1.EndCol = endCol == 0 ? int.MaxValue : endCol;
            a1.EndRow = endRow == 0 ? int.MaxValue : endRow;
            if (a1.EndCol < a1.StartCol) { var t = a1.StartCol; a1.StartCol = a1.EndCol; a1.EndCol = t; }
            if (a1.EndRow < a1.StartRow) { var t = a1.StartRow; a1.StartRow = a1.EndRow; a1.EndRow = t; }
            return a1;
        }

        // Column and row are 0 when left out ("A" or "3").
        private static bool ParseCell(string text, out int col, out int row)
        {
            col = 0; row = 0;
            var m = Cell.Match(text.Trim());
            if (!m.Success || text.Trim().Length == 0) return false;
            foreach (var ch in m.Groups[1].Value.ToUpperInvariant())
            {
                col = col * 26 + (ch - 'A' + 1);
                if (col > 18278) return false; // past ZZZ
            }
            if (m.Groups[2].Value.Length > 0 && (!int.TryParse(m.Groups[2].Value, out row) || row == 0)) return false;
            return true;
        }

        public static string ColumnName(int col)
        {
            var name = "";
            for (; col > 0; col = (col - 1) / 26)
                name = (char)('A' + (col - 1) % 26) + name;
            return name;
        }

        public static string SheetPart(string sheet)
        {
            return Regex.IsMatch(sheet, "^[A-Za-z_][A-Za-z0-9_]*$") && !Regex.IsMatch(sheet, "^[A-Za-z]{1,3}[0-9]+$")
                ? sheet
                : "'" + sheet.Replace("'", "''") + "'";
        }
    }
}
