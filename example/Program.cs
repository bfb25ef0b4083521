/*
 * Copies the site folder into a temporary folder, starts a web host on that copy, then runs
 * business calls against it in page order and prints each result. The order matters: an active
 * setup is ensured before a user is registered under its code, and the logged-in user is placed in
 * the session before later calls run. The surface is saved before its grid options and fields, and
 * the fields before the template build. The SMS section chains the send result into the status
 * check.
 */
using System;
using System.Collections;
using System.IO;
using System.Web;
using framework_business;
using framework_business.tests;

namespace example
{
    /// <summary>
    /// Starts the library the way the web site does: an HttpContext with a session whose "~/" is a
    /// copy of site/, the config file with the connection strings, mail folder and service
    /// endpoints; then calls a few jobs as pages would and prints what came back.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // The first argument names the site folder; without one, "site" is resolved against
            // the current directory.
            string site = Path.GetFullPath(args.Length > 0 ? args[0] : "site");
            string root = Path.Combine(Path.GetTempPath(), "fb-example", "site");
            foreach (string file in Directory.GetFiles(site, "*", SearchOption.AllDirectories))
            {
                // Cutting the source path plus one separator keeps each file's relative path, so
                // site/controls/a.ascx lands at root/controls/a.ascx; this assumes site has no
                // trailing separator.
                string target = Path.Combine(root, file.Substring(site.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                // Overwriting lets a rerun refresh the copy left by a previous run.
                File.Copy(file, target, true);
            }
            HttpContext context = WebHost.Start(root);

            // The company setup page: one active setup for the tenant.
            if (xData.GetTypedByCriteriaSpecific("recId", typeof(oSetup), "isActive", "1").Count == 0)
                xData.SaveTyped("recId", typeof(oSetup), new oSetup { isActive = true, code = "DEMO-1", customer = "Demo Practice", email = "office@demo-practice.co.za" });
            oSetup setup = handler.ReturnSetup();
            Console.WriteLine("setup: " + setup.code + " " + setup.customer);

            // Registration, then the login page.
            string email = "frontdesk@demo-practice.co.za";
            // Registration runs only when the user is absent, so reruns do not save a second user
            // or reset the password.
            if (!handler.CentralUserExists(email, setup.code))
                PasswordService.SetPassword(handler.SaveCentralUser(new oUser { email = email, name = "Rita", surname = "Reception", customerCode = setup.code, userType = 4, isActive = true }), "Dem0!Visits2026", true, email);
            ArrayList users = handler.FindLoginUsers(email, "Dem0!Visits2026");
            Console.WriteLine("login: " + users.Count + " user(s); wrong password: " + handler.FindLoginUsers(email, "wrong").Count + " user(s)");
            // Stores the first match under "user", the key the handlers' error paths read; an
            // empty result makes this index throw.
            context.Session["user"] = users[0];
            Console.WriteLine("session user: " + handler.ReturnUser().name + " " + handler.ReturnUser().surname);

            // A surface app: its fields, then the markup files the surface pages load.
            oSurface surface = new oSurface { name = "Visit" + DateTime.Now.ToString("HHmmss"), surface = "Visits", isActive = true, columnCount = 1 };
            // The returned id is written back because the grid options and every field reference
            // surface.recId.
            surface.recId = xData.SaveTyped("recId", typeof(oSurface), surface);
            xData.SaveTyped("recId", typeof(oSurfaceGridOptions), new oSurfaceGridOptions { surfaceId = surface.recId, allowAdd = true, allowEdit = true, pagingCount = 10 });
            // Fields nest through parentId: the tab's id parents the group and the group's id
            // parents the text field, so each save must finish before its child.
            int tab = xData.SaveTyped("recId", typeof(oSurfaceField), new oSurfaceField { surfaceId = surface.recId, surfaceFieldTypeId = (int)pNums.FieldType.Tab, surfaceFieldName = "Visit", surfaceFieldDisplay = "Visit", isActive = true, sequence = 1 });
            int group = xData.SaveTyped("recId", typeof(oSurfaceField), new oSurfaceField { surfaceId = surface.recId, surfaceFieldTypeId = (int)pNums.FieldType.Group, surfaceFieldName = "Visit_Details", surfaceFieldDisplay = "Details", parentId = tab, isActive = true, sequence = 2 });
            xData.SaveTyped("recId", typeof(oSurfaceField), new oSurfaceField { surfaceId = surface.recId, surfaceFieldTypeId = (int)pNums.FieldType.Text, surfaceFieldName = "Visit_Details_Reason", surfaceFieldDisplay = "Reason", parentId = group, isActive = true, isGrid = true, sequence = 3, length = 100 });
            Console.WriteLine("surface fields: " + xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId", surface.recId.ToString(), "sequence").Count);
            Console.WriteLine("surface app built: " + surfaceHandler.BuildSurfaceAppTemplate(surface, "~/controls/surface/surface.ascx", "~/controls/surface/"));
            // The time-stamped surface name keeps this run's generated files apart from earlier
            // runs.
            foreach (string file in Directory.GetFiles(Path.Combine(root, "controls", "surface"), surface.name + "*"))
                Console.WriteLine("  " + file + " (" + new FileInfo(file).Length + " bytes)");

            // An appointment reminder through the SMS gateway.
            long sms = xSendEasy.SendSMS("sms-user", "sms-pass", "(082) 123-4567", "Your visit is confirmed.");
            // The id returned by the send is what the status check looks up.
            Console.WriteLine("sms id: " + sms + ", status: " + xSendEasy.validateSMS("sms-user", "sms-pass", sms) + ", credits left: " + xSendEasy.queryCreditBalance("sms-user", "sms-pass"));
        }
    }
}
