/*
 * Serves the central data service's operations. Interactions go unchanged to a new
 * dynamicInteraction on each call. Release files are read and written under
 * releasesFolder/versionNo/file through ReturnReleasePath. Each Async method runs its synchronous
 * twin on the calling thread and wraps the result in a completed task.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using framework_business;
using framework_business.framework_service;
using framework_library;

namespace framework_service
{
    /// <summary>
    /// The central data service: runs interactions sent by the web sites on its own connection
    /// strings, and hands out release files to licensed customers.
    /// </summary>
    public class dataService : Iframework_service
    {
        public byte[] ProcessInteraction(byte[] interactionData, string connectionKey, bool isTransactional, string tablePrefix, bool isCollection)
        {
            return new dynamicInteraction().ProcessInteraction(interactionData, connectionKey, isTransactional, tablePrefix, isCollection);
        }

        /// <summary>
        /// The file of a release, for a caller whose licence key decodes to its customer code;
        /// anyone else gets nothing.
        /// </summary>
        public byte[] GetVersion(string customerCode, string licenceKey, string versionNo, string file)
        {
            try
            {
                // The check short-circuits, so an empty customer code never reaches the licence
                // decoder. The match is an ordinal, case-sensitive string compare.
                if (string.IsNullOrEmpty(customerCode) || licenceHandler.GetLicence(licenceKey).customerCode != customerCode)
                    return null;
                string path = ReturnReleasePath(versionNo, file);
                // A missing file returns null, just as a refused licence does, so callers cannot
                // tell the two apart.
                return File.Exists(path) ? File.ReadAllBytes(path) : null;
            }
            catch (Exception ex)
            {
                // Any failure, including one from decoding the key, is logged with the customer
                // code and answered with null rather than a fault.
                exception.HandleException("framework_service:", "GetVersion", ex, customerCode, true);
                return null;
            }
        }

        public bool SaveVersion(byte[] versionData, string versionNo, string file)
        {
            string path = ReturnReleasePath(versionNo, file);
            // The version folder goes through validateFolder first, because File.WriteAllBytes
            // does not create directories. An existing file is overwritten, and with no catch, IO
            // errors reach the caller.
            utils.validateFolder(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, versionData);
            return true;
        }

        public Task<byte[]> ProcessInteractionAsync(byte[] interactionData, string connectionKey, bool isTransactional, string tablePrefix, bool isCollection)
        {
            // An exception escapes from this call itself, not as a faulted task, because
            // ProcessInteraction runs before Task.FromResult.
            return Task.FromResult(ProcessInteraction(interactionData, connectionKey, isTransactional, tablePrefix, isCollection));
        }

        public Task<byte[]> GetVersionAsync(string customerCode, string licenceKey, string versionNo, string file)
        {
            return Task.FromResult(GetVersion(customerCode, licenceKey, versionNo, file));
        }

        public Task<bool> SaveVersionAsync(byte[] versionData, string versionNo, string file)
        {
            return Task.FromResult(SaveVersion(versionData, versionNo, file));
        }

        /// <summary>
        /// releasesFolder/versionNo/file.
        /// </summary>
        private static string ReturnReleasePath(string versionNo, string file)
        {
            // Example: releasesFolder C:\rel, version 2.1 and file app.zip give
            // C:\rel\2.1\app.zip.
            return Path.Combine(ConfigResolver.GetAppSetting("releasesFolder"), versionNo, file);
        }
    }
}
