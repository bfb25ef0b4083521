/*
 * Checks that a sheet range is read into a DataTable from a local data folder. The test writes a
 * CSV under a sheet folder, writes a credentials file, points the two environment variables at
 * them, and reads columns A to C.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using framework_business.classes;
using Xunit;

namespace framework_business.tests
{
    public class GoogleSheetsTests
    {
        [Fact]
        public void SheetRangeIsReadIntoADataTable()
        {
            string folder = Path.Combine(Path.GetTempPath(), "sheets_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "sheet-1"));
            // The header row has four columns and the Blue row only two, so both the column
            // outside the range and the missing Code cell are exercised.
            File.WriteAllText(Path.Combine(folder, "sheet-1", "Colours.csv"), "Master Colour,Child Colour,Code,Note\nRed,Crimson,R1,\"has, comma\"\nBlue,Navy\n");
            string credentials = Path.Combine(folder, "credentials.json");
            File.WriteAllText(credentials, "{\"type\":\"authorized_user\",\"client_id\":\"x\",\"client_secret\":\"y\",\"refresh_token\":\"z\"}");
            // These variables are set for the whole process and are not cleared afterwards.
            Environment.SetEnvironmentVariable("GOOGLE_SHEETS_DATA_DIR", folder);
            Environment.SetEnvironmentVariable("GOOGLE_SHEETS_CREDENTIALS_FILE", credentials);

            DataTable table = xGoogleSheetData.ReadGoogleSheetData("tests", "sheet-1", "Colours", "A", "C", 0);

            // Only the columns in the range come back, so Note is dropped, and the header row
            // supplies the column names rather than a data row.
            Assert.Equal(new[] { "Master Colour", "Child Colour", "Code" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("Crimson", table.Rows[0]["Child Colour"]);
            // A row shorter than the range is expected to leave DBNull in its missing cells rather
            // than an empty string.
            Assert.Equal(DBNull.Value, table.Rows[1]["Code"]);
        }
    }
}
