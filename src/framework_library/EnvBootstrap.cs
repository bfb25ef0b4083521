using System;
using System.IO;

namespace framework_library
{
    /// <summary>
    /// Loads KEY=VALUE lines of a .env file into the process environment. Variables that are
    /// already set keep their values.
    /// </summary>
    public static class EnvBootstrap
    {
        public static bool IsLoaded { get; private set; }

        public static string LoadedPath { get; private set; }

        /// <summary>
        /// Without a path, the .env beside the application is read. A missing file loads nothing.
        /// </summary>
        public static void Load(string path = null)
        {
            if (string.IsNullOrEmpty(path))
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".env");
            if (!File.Exists(path))
                return;

            foreach (string line in File.ReadAllLines(path))
            {
                string text = line.Trim();
                int equals = text.IndexOf('=');
                if (text.StartsWith("#") || equals <= 0)
                    continue;
                string key = text.Substring(0, equals).Trim();
                string value = text.Substring(equals + 1).Trim().Trim('"');
                if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(key)))
                    Environment.SetEnvironmentVariable(key, value);
            }
            LoadedPath = Path.GetFullPath(path);
            IsLoaded = true;
        }
    }
}
