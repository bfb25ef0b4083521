// Stand-in for Google.Apis.Sheets.v4 for tests, reading local CSV files.
// The real client library is not served by NuGet. This holds only what the project calls:
// SheetsService(Initializer), SheetsService.Scope.Spreadsheets and Spreadsheets.Values.Get(id, range).Execute().
// Values are read from <folder>/<spreadsheetId>/<sheetName>.csv; LocalSheets.cs says how the folder is found.
// Nothing here opens a network connection.
using Google.Apis.Discovery;
using Google.Apis.Services;

namespace Google.Apis.Sheets.v4
{
    public class SheetsService : BaseClientService
    {
        public SheetsService(Initializer initializer) : base(initializer)
        {
            Spreadsheets = new SpreadsheetsResource(this);
        }

        public SpreadsheetsResource Spreadsheets { get; }

        public override string Name => "sheets";
        public override string BaseUri => "https://sheets.googleapis.com/";
        public override string BasePath => "";
        public override string BatchUri => "https://sheets.googleapis.com/batch";
        public override string BatchPath => "batch";
        public override System.Collections.Generic.IList<string> Features => new string[0];

        /// <summary>OAuth scopes; the stand-in takes them for the credential and checks none.</summary>
        public class Scope
        {
            public static string Spreadsheets = "https://www.googleapis.com/auth/spreadsheets";
        }
    }
}
