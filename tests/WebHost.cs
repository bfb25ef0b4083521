/*
 * Creates a standalone ASP.NET context for tests: a fresh temp folder serves as the site root,
 * with the test host's config copied in as Web.config. A SimpleWorkerRequest subclass maps "~/"
 * paths into that folder. A writable InProc session is attached, and the context becomes
 * HttpContext.Current.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;

namespace framework_business.tests
{
    /// <summary>
    /// Does the web site's part for a test: an HttpContext with an InProc session whose "~/" maps
    /// to a folder of the test's own.
    /// </summary>
    public static class WebHost
    {
        /// <summary>
        /// A worker request for "/default.aspx" with an empty query, whose response output is
        /// discarded.
        /// </summary>
        private class Request : SimpleWorkerRequest
        {
            private readonly string _root;

            public Request(string root) : base("/", root, "default.aspx", "", new StringWriter())
            {
                _root = root;
            }

            public override string MapPath(string virtualPath)
            {
                // For example, "~/admin/x.aspx" maps to root\admin\x.aspx on Windows.
                return Path.Combine(_root, virtualPath.TrimStart('~', '/').Replace('/', Path.DirectorySeparatorChar));
            }
        }

        public static HttpContext Start(string root = null)
        {
            // Without a root argument, each call gets a new folder, so one test's files never
            // reach another's.
            root = root ?? Path.Combine(Path.GetTempPath(), "site_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            File.Copy(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, Path.Combine(root, "Web.config"), true);
            // Points the domain's virtual root at "/" and its physical root at the folder,
            // matching the worker request.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", root);
            AppDomain.CurrentDomain.SetData(".:!MonoAspNetHostedApp!:.", "yes");
            HttpContext context = new HttpContext(new Request(root));
            // The session has id "test", a 20-minute timeout, is new and is not read-only, so
            // tests can set keys such as "user".
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("test", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            // Each call replaces the previous context, so handler sees only the current test's
            // session.
            HttpContext.Current = context;
            return context;
        }
    }
}
