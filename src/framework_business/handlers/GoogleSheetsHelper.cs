/*
 * Builds an authorised Sheets API client on construction. It resolves the path in
 * GOOGLE_SHEETS_CREDENTIALS_FILE and reads that JSON key into a credential scoped to spreadsheet
 * access. The resulting SheetsService is exposed through Service. A missing variable or file
 * throws before any service exists.
 */
using System.IO;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Services;
using Google.Apis.Sheets.v4;

namespace framework_business.handlers
{
    public class GoogleSheetsHelper
    {
        private static readonly string[] Scopes = { SheetsService.Scope.Spreadsheets };
        public SheetsService Service { get; set; }

        private void InitializeService(string applicationName)
        {
            var credential = GetCredentialsFromFile();
            Service = new SheetsService(new BaseClientService.Initializer
            {
                HttpClientInitializer = credential,
                ApplicationName = applicationName
            });
        }

        private GoogleCredential GetCredentialsFromFile()
        {
            var filePath = System.Environment.GetEnvironmentVariable("GOOGLE_SHEETS_CREDENTIALS_FILE");
            if (string.IsNullOrEmpty(filePath))
                throw new System.InvalidOperationException(
                    "GOOGLE_SHEETS_CREDENTIALS_FILE must be set in .env or the process environment.");

            filePath = ResolveCredentialsPath(filePath);
            if (!File.Exists(filePath))
                throw new FileNotFoundException(
                    "Google Sheets credentials file not found at: " + filePath, filePath);

            using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                return GoogleCredential.FromStream(stream).CreateScoped(Scopes);
            }
        }

        private static string ResolveCredentialsPath(string filePath)
        {
            if (Path.IsPathRooted(filePath))
                return filePath;

            // A relative path is first tried beside the loaded env file, with leading dots and
            // slashes stripped. With LoadedPath C:\app\.env and "../keys/sa.json", the candidate
            // is C:\app\keys\sa.json.
            if (framework_library.EnvBootstrap.IsLoaded && !string.IsNullOrEmpty(framework_library.EnvBootstrap.LoadedPath))
            {
                var envDir = Path.GetDirectoryName(framework_library.EnvBootstrap.LoadedPath);
                if (!string.IsNullOrEmpty(envDir))
                {
                    var resolved = Path.GetFullPath(Path.Combine(envDir, filePath.TrimStart('.', '/', '\\')));
                    if (File.Exists(resolved))
                        return resolved;
                }
            }

            // Used when no env file is loaded or the candidate does not exist. This path is not
            // checked here, so GetCredentialsFromFile reports it as not found.
            return Path.GetFullPath(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, filePath));
        }


        public GoogleSheetsHelper(string applicationName)
        {
            InitializeService(applicationName);
        }
    }
}
