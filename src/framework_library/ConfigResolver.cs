using System;
using System.Configuration;
using System.Data.SqlClient;

namespace framework_library
{
    /// <summary>
    /// Settings and connection strings from the application's config file. An app setting that
    /// is not in the config is taken from the environment (the .env loaded by EnvBootstrap).
    /// </summary>
    public static class ConfigResolver
    {
        public static string GetAppSetting(string key)
        {
            string value = ConfigurationManager.AppSettings[key];
            if (string.IsNullOrEmpty(value))
                value = Environment.GetEnvironmentVariable(key);
            return value;
        }

        /// <summary>
        /// A name that is not a configured connection string but is itself a connection string is
        /// used as given.
        /// </summary>
        public static string GetConnectionString(string name)
        {
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings[name];
            if (setting != null)
                return setting.ConnectionString;
            if (name != null && name.Contains("="))
                return name;
            throw new ConfigurationErrorsException("No connection string named '" + name + "' is configured.");
        }

        /// <summary>
        /// The connection comes back open; the caller disposes it.
        /// </summary>
        public static SqlConnection OpenConnection(string name)
        {
            SqlConnection connection = new SqlConnection(GetConnectionString(name));
            connection.Open();
            return connection;
        }
    }
}
