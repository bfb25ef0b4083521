// Stand-in for Google.Apis.Sheets.v4 for tests, reading local CSV files.
// Spreadsheets.Values.Get(spreadsheetId, range).Execute() returns the cells of the A1 range
// from <folder>/<spreadsheetId>/<sheetName>.csv (see LocalSheets.cs). No network.
using Google.Apis.Sheets.v4.Data;

namespace Google.Apis.Sheets.v4
{
    public class SpreadsheetsResource
    {
        private readonly SheetsService service;

        public SpreadsheetsResource(SheetsService service)
        {
            this.service = service;
            Values = new ValuesResource(service);
        }

        public ValuesResource Values { get; }

        public class ValuesResource
        {
            private readonly SheetsService service;

            public ValuesResource(SheetsService service)
            {
                this.service = service;
            }

            /// <summary>Reads one range of values, e.g. "Sheet1!A:D", "Sheet1!A1:C10" or "Sheet1".</summary>
            public GetRequest Get(string spreadsheetId, string range)
            {
                return new GetRequest(service, spreadsheetId, range);
            }

            public class GetRequest
            {
                public GetRequest(SheetsService service, string spreadsheetId, string range)
                {
                    Service = service;
                    SpreadsheetId = spreadsheetId;
                    Range = range;
                }

                public SheetsService Service { get; }
                public string SpreadsheetId { get; }
                public string Range { get; }

                /// <summary>Reads the range from the local CSV file, as the API would return it.</summary>
                public ValueRange Execute()
                {
                    return LocalSheets.Read(SpreadsheetId, Range);
                }
            }
        }
    }
}
