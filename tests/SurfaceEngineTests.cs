/*
 * Exercises the surface engine end to end against a real database and a disposable site folder.
 * Each test starts a web host over its own copy of site/, creates surface, field, lookup and item
 * records through the Surfaces helpers, then calls surfaceHandler or compositeHandler and checks
 * both the files written under the copy and the rows read back through xData. Order matters:
 * BuildSurfaceAppTemplate runs before PublishSurfaceApp in every publish test, and publishing runs
 * before the imports that write into the publ_ table. The private helpers locate and copy the
 * site, look up fields, read generated files, compile a generated class and query column types.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using framework_library.businessLogic.workbench;
using Xunit;

namespace framework_business.tests
{
    /// <summary>
    /// The surface engine builds a surface app's files, publishes it, imports rows and builds
    /// composites, inside an HttpContext whose "~/" is a copy of the repository's site/ folder.
    /// </summary>
    public class SurfaceEngineTests
    {
        /// <summary>
        /// A web context over a fresh copy of site/; returns the copy's folder.
        /// </summary>
        private static string StartSite()
        {
            // Walks upward from the test binary's folder until a parent holding a site/ folder
            // turns up; nothing else ends the loop, so at the filesystem root GetDirectoryName
            // returns null and the next Path.Combine throws.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "site")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            // A new GUID-named folder under temp for every call, so each test writes its generated
            // controls and classes into its own copy and the repository's site/ is only ever read.
            string root = Path.Combine(Path.GetTempPath(), "site_" + Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(Path.Combine(dir, "site"), "*", SearchOption.AllDirectories))
            {
                // Strips the source prefix plus the one separator after it to get the relative
                // path, e.g. ".../site/controls/surface/surface.ascx" becomes
                // "controls/surface/surface.ascx" under the new root.
                string target = Path.Combine(root, file.Substring(Path.Combine(dir, "site").Length + 1));
                // File.Copy does not create missing folders, so the target's folder is made first;
                // this is a no-op when it already exists.
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            // Must come before any handler call, since the handlers resolve "~/" paths and the
            // import test reads HttpContext.Current.Session right after this returns.
            WebHost.Start(root);
            return root;
        }

        private static oSurfaceField Field(oSurface surface, string name)
        {
            // Criteria columns and values are passed as parallel comma-joined lists, e.g.
            // "surfaceId,surfaceFieldName" with "12,Main_Details_Name"; indexing [0] throws when
            // no field matches.
            return (oSurfaceField)xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,surfaceFieldName", surface.recId + "," + name)[0];
        }

        private static string Read(string root, string path)
        {
            // Paths are relative to the site copy returned by StartSite, written with forward
            // slashes as in the callers.
            return File.ReadAllText(Path.Combine(root, path));
        }

        /// <summary>
        /// A surface "Demo..." with grid options, a tab, a group and fields of several types.
        /// </summary>
        private static oSurface DemoSurface(out oSurfaceField group)
        {
            oSurface surface = Surfaces.Make("Demo");
            // Grid options are stored as their own record keyed by surfaceId; bulk update is
            // switched on here, which the first test relies on when it expects a bulk validator in
            // the grid file.
            xData.SaveTyped("recId", typeof(oSurfaceGridOptions), new oSurfaceGridOptions { surfaceId = surface.recId, allowAdd = true, allowEdit = true, allowView = true, allowBulkUpdate = true, pagingCount = 10, viewIcon = "eye" });
            // Fields form a tree through the parent recId passed last: tab, then group, then leaf
            // fields; names carry the path as Tab_Group_Field, and those full names become the
            // control IDs and published column names asserted later.
            oSurfaceField tab = Surfaces.Field(surface, pNums.FieldType.Tab, "Main");
            oSurfaceField grp = Surfaces.Field(surface, pNums.FieldType.Group, "Main_Details", tab.recId);
            group = grp;
            Surfaces.Field(surface, pNums.FieldType.Text, "Main_Details_Name", grp.recId, isGrid: true);
            Surfaces.Field(surface, pNums.FieldType.Number, "Main_Details_Age", grp.recId, isGrid: true);
            Surfaces.Field(surface, pNums.FieldType.Date, "Main_Details_Born", grp.recId, set: f => f.surfaceDateTypeId = 1);
            // The picklist's lookupCategory is the surface's own recId, so its choices are the
            // lookups later made with Surfaces.Lookup(surface.recId, ...), such as "Red" and
            // "Blue".
            Surfaces.Field(surface, pNums.FieldType.Picklist, "Main_Details_Colour", grp.recId, isGrid: true, set: f => f.lookupCategory = surface.recId);
            Surfaces.Field(surface, pNums.FieldType.Checkbox, "Main_Details_Member", grp.recId);
            return surface;
        }

        [Fact]
        public void BuildSurfaceAppTemplateWritesTheFourControlFiles()
        {
            string root = StartSite();
            oSurfaceField group;
            oSurface surface = DemoSurface(out group);
            // A second surface used as the child of a grid field; it gets its own grid options and
            // one grid column.
            oSurface child = Surfaces.Make("Kids");
            xData.SaveTyped("recId", typeof(oSurfaceGridOptions), new oSurfaceGridOptions { surfaceId = child.recId, allowAdd = true, pagingCount = 5 });
            Surfaces.Field(child, pNums.FieldType.Text, "Kids_Details_Name", isGrid: true);
            // The grid field links to the child by name through relationalSurface, which is why
            // building the parent also writes the child's _grid file checked below.
            Surfaces.Field(surface, pNums.FieldType.Grid, "Main_Details_Kids", group.recId, set: f => f.relationalSurface = child.name);
            // A required, bulk-updatable date; the grid file is expected to carry a
            // RequiredFieldValidator with the "reqbulk_" prefix for it.
            Surfaces.Field(surface, pNums.FieldType.Date, "Main_Details_Due", group.recId, set: f => { f.surfaceDateTypeId = 1; f.required = true; f.enableBulkUpdate = true; });
            // An item is saved before the build, so the final assertion shows generating templates
            // leaves existing item data readable.
            int item = Surfaces.Item(surface, new Dictionary<oSurfaceField, object> { { Field(surface, "Main_Details_Name"), "Zed" } });

            // The first argument is the master template, the second the output folder; four
            // controls come out, named after the surface with no suffix and with "_grid", "_form"
            // and "_view".
            Assert.True(surfaceHandler.BuildSurfaceAppTemplate(surface, "~/controls/surface/surface.ascx", "~/controls/surface/"));

            string all = Read(root, "controls/surface/" + surface.name + ".ascx");
            string grid = Read(root, "controls/surface/" + surface.name + "_grid.ascx");
            string form = Read(root, "controls/surface/" + surface.name + "_form.ascx");
            string view = Read(root, "controls/surface/" + surface.name + "_view.ascx");
            Assert.Contains("<h2>Demo App</h2>", all);
            // The grid repeater ID is "rpt" + surface name + "0".
            Assert.Contains("<asp:Repeater ID=\"rpt" + surface.name + "0\"", grid);
            Assert.Contains("id=\"thMain_Details_Name\"", grid);
            Assert.Contains("<asp:TextBox ID=\"Main_Details_Name\"", form);
            Assert.Contains("ID=\"Main_Details_Age\"", form);
            Assert.Contains("ID=\"Main_Details_Born\"", form);
            Assert.Contains("<asp:DropDownList ID=\"Main_Details_Colour\"", form);
            Assert.Contains("<asp:CheckBox ID=\"Main_Details_Member\"", form);
            // A child grid inside the form is named "rpt" + child name + "Child0" + the grid
            // field's name.
            Assert.Contains("rpt" + child.name + "Child0Main_Details_Kids", form);
            Assert.Contains("<asp:RequiredFieldValidator ID=\"reqbulk_Main_Details_Due\"", grid);
            Assert.Contains("lblvMain_Details_Name", view);
            Assert.True(File.Exists(Path.Combine(root, "controls/surface/" + child.name + "_grid.ascx")));
            // No "<%--{Surface" placeholder marker may survive in the main control, so every such
            // token in the master has been replaced.
            Assert.DoesNotContain("<%--{Surface", all);
            Assert.Equal("Zed", xData.GetSurfaceQueryItemData(surface.recId, item).Rows[0]["Main_Details_Name"]);
        }

        /// <summary>
        /// Compiles a generated class file with mcs against the library; returns the assembly.
        /// </summary>
        private static System.Reflection.Assembly Compile(string file)
        {
            // The library is written beside the generated source, e.g. "oDemo.cs" becomes
            // "oDemo.dll".
            string output = Path.ChangeExtension(file, ".dll");
            // Runs the Mono C# compiler (mcs, which must be on PATH) as a library build that
            // references the assembly holding xData, so the generated class can use that
            // assembly's types.
            System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo("mcs", "-target:library -r:\"" + typeof(xData).Assembly.Location + "\" -out:\"" + output + "\" \"" + file + "\"") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (System.Diagnostics.Process mcs = System.Diagnostics.Process.Start(start))
            {
                // Both output streams are read to the end before waiting; the combined text
                // becomes the assertion message when the exit code is not zero.
                string messages = mcs.StandardOutput.ReadToEnd() + mcs.StandardError.ReadToEnd();
                mcs.WaitForExit();
                Assert.True(mcs.ExitCode == 0, messages);
            }
            // LoadFrom brings the built library into the test process so its generated type can be
            // inspected by reflection.
            return System.Reflection.Assembly.LoadFrom(output);
        }

        [Fact]
        public void PublishSurfaceAppMakesItsTableControlsAndClass()
        {
            string root = StartSite();
            oSurfaceField group;
            oSurface surface = DemoSurface(out group);
            // The lookup's recId is what the Colour field stores; the display text "Red" only
            // shows up when published data is read back.
            int red = Surfaces.Lookup(surface.recId, "Red");
            int item = Surfaces.Item(surface, new Dictionary<oSurfaceField, object> { { Field(surface, "Main_Details_Name"), "Zed" }, { Field(surface, "Main_Details_Age"), 33 }, { Field(surface, "Main_Details_Colour"), red }, { Field(surface, "Main_Details_Member"), true } });
            surfaceHandler.BuildSurfaceAppTemplate(surface, "~/controls/surface/surface.ascx", "~/controls/surface/");

            Assert.True(surfaceHandler.PublishSurfaceApp(surface));

            DataTable page = xData.GetPublishedSurfaceDataPaged(surface.recId, 0, 10, "", "", 0);
            // The published page returns the lookup's display text, e.g. "Zed|33|Red|" followed by
            // the item's id, while the compiled-class check below shows the column itself holds
            // the int id.
            Assert.Equal("Zed|33|Red|" + item, string.Join("|", page.Rows[0]["Main_Details_Name"], page.Rows[0]["Main_Details_Age"], page.Rows[0]["Main_Details_Colour"], page.Rows[0]["itemID"]));
            // Publishing writes custom copies of the controls under controls/surface_custom, with
            // class names built from that folder path and the surface name.
            Assert.Contains("controls_surface_custom_" + surface.name + "_grid", Read(root, "controls/surface_custom/" + surface.name + "_grid.ascx"));
            Assert.Contains("public partial class controls_surface_custom_" + surface.name + "_form", Read(root, "controls/surface_custom/" + surface.name + "_form.ascx.cs"));
            // The generated class sits in App_Code/objects as "o" + surface name, with no
            // namespace, so GetType finds it by that bare name.
            Type generated = Compile(Path.Combine(root, "App_Code/objects/o" + surface.name + ".cs")).GetType("o" + surface.name);
            // The "publ_" argument makes the typed read target the published table, and the row is
            // found by itemId.
            object row = xData.GetTypedByCriteriaSpecific("recId", generated, "itemId", item.ToString(), "", "publ_")[0];
            // The checkbox column comes back as a bool and the picklist column as the lookup's int
            // id, not its text.
            Assert.Equal(true, generated.GetProperty("Main_Details_Member").GetValue(row, null));
            Assert.Equal(red, generated.GetProperty("Main_Details_Colour").GetValue(row, null));
        }

        [Fact]
        public void ImportedRowsBecomeItemsOfTheSurfaceAndRowsOfItsPublishedTable()
        {
            StartSite();
            Fixtures.Setup();
            // A session user with recId 77 is set up; both imports record it as createdBy on the
            // items they create, as the last assertion checks.
            HttpContext.Current.Session["user"] = new oUser { recId = 77 };
            oSurfaceField group;
            oSurface surface = DemoSurface(out group);
            surfaceHandler.BuildSurfaceAppTemplate(surface, "~/controls/surface/surface.ascx", "~/controls/surface/");
            surfaceHandler.PublishSurfaceApp(surface);
            DataTable byName = new DataTable();
            // Columns named with full field names, plus a Nickname column that matches no field.
            foreach (string column in new[] { "Main_Details_Name", "Main_Details_Age", "Main_Details_Colour", "Main_Details_Member", "Main_Details_Born", "Nickname" })
                byName.Columns.Add(column);
            byName.Rows.Add("Ann", "41", "Blue", "yes", "2001-02-03", "Annie");
            DataTable byDisplay = new DataTable();
            // Columns named with only the last part of each field name, e.g. "Name" for
            // Main_Details_Name.
            foreach (string column in new[] { "Name", "Age", "Colour", "Member", "Born", "Nickname" })
                byDisplay.Columns.Add(column);
            byDisplay.Rows.Add("Bob", "52", "Blue", "no", "1999-12-31", "Bobby");

            // The item import takes the surface id and matches full field names; the published
            // import takes the surface object and the short names.
            Assert.True(surfaceHandler.ImportDataToSurface(byName, surface.recId));
            Assert.True(surfaceHandler.ImportDataToSurfacePublished(byDisplay, surface));

            DataRow item = xData.GetSurfaceData(surface.recId).Rows[0];
            // In item data "yes" is stored as 1, the picklist keeps the text "Blue" and the date
            // keeps its given form: "Ann|41|Blue|1|2001-02-03".
            Assert.Equal("Ann|41|Blue|1|2001-02-03", string.Join("|", item["Main_Details_Name"], item["Main_Details_Age"], item["Main_Details_Colour"], item["Main_Details_Member"], item["Main_Details_Born"]));
            // The Nickname column has no field, so it is not carried into the surface data.
            Assert.DoesNotContain("Nickname", Surfaces.Columns(item.Table));
            DataRow row = xData.GetPublishedSurfaceDataPaged(surface.recId, 0, 10, "", "", 0).Rows[0];
            Assert.Equal("Bob|52|Blue", string.Join("|", row["Main_Details_Name"], row["Main_Details_Age"], row["Main_Details_Colour"]));
            // The last argument orders by recId, so the items come back in creation order.
            ArrayList items = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "surfaceId", surface.recId.ToString(), "recId");
            // Two items, one per import, both created by user 77.
            Assert.Equal(new[] { 77, 77 }, items.Cast<oSurfaceItem>().Select(i => i.createdBy));
        }

        [Fact]
        public void AnImportedRowWithAnEmptyDateIsStoredWithSqlServersFirstDay()
        {
            StartSite();
            Fixtures.Setup();
            oSurfaceField group;
            oSurface surface = DemoSurface(out group);
            surfaceHandler.BuildSurfaceAppTemplate(surface, "~/controls/surface/surface.ascx", "~/controls/surface/");
            surfaceHandler.PublishSurfaceApp(surface);
            DataTable rows = new DataTable();
            foreach (string column in new[] { "Name", "Born" })
                rows.Columns.Add(column);
            rows.Rows.Add("Ann", "2001-02-03");
            // The middle row has an empty Born cell.
            rows.Rows.Add("Ben", "");
            rows.Rows.Add("Cid", "1999-12-31");

            Assert.True(surfaceHandler.ImportDataToSurfacePublished(rows, surface));

            DataTable stored = xData.GetCustomTypedTable("SELECT Main_Details_Name, Main_Details_Born FROM publ_" + surface.name + " ORDER BY itemID");
            // The empty date is stored as 1900-01-01, the day SQL Server's datetime takes for an
            // empty string; the other rows keep their dates, and ordering by itemID follows import
            // order.
            Assert.Equal(new[] { "Ann|2001-02-03", "Ben|1900-01-01", "Cid|1999-12-31" }, stored.Rows.Cast<DataRow>().Select(r => r[0] + "|" + ((DateTime)r[1]).ToString("yyyy-MM-dd")));
            // Three items means the row with the empty date was not skipped.
            Assert.Equal(3, xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "surfaceId", surface.recId.ToString()).Count);
        }

        [Fact]
        public void AYearOnlyDateHoldingAFullNumericDateDoesNotStopEitherImport()
        {
            StartSite();
            Fixtures.Setup();
            oSurfaceField group;
            oSurface surface = DemoSurface(out group);
            // A date field with type id 3, which this test's name treats as a year-only date.
            Surfaces.Field(surface, pNums.FieldType.Date, "Main_Details_Joined", group.recId, set: f => f.surfaceDateTypeId = 3);
            surfaceHandler.BuildSurfaceAppTemplate(surface, "~/controls/surface/surface.ascx", "~/controls/surface/");
            surfaceHandler.PublishSurfaceApp(surface);
            DataTable rows = new DataTable();
            // One table serves both imports: the full names feed ImportDataToSurface and the short
            // names feed ImportDataToSurfacePublished.
            foreach (string column in new[] { "Main_Details_Name", "Main_Details_Joined", "Name", "Joined" })
                rows.Columns.Add(column);
            // An eight-digit numeric date placed in the year-only field.
            rows.Rows.Add("Ann", "20190315", "Ann", "20190315");
            rows.Rows.Add("Ben", "2019", "Ben", "2019");

            Assert.True(surfaceHandler.ImportDataToSurface(rows, surface.recId));
            Assert.True(surfaceHandler.ImportDataToSurfacePublished(rows, surface));

            // Four items is two rows times two imports, so neither import stopped at the
            // eight-digit value.
            Assert.Equal(4, xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "surfaceId", surface.recId.ToString()).Count);
            DataTable stored = xData.GetCustomTypedTable("SELECT Main_Details_Name, Main_Details_Joined FROM publ_" + surface.name + " ORDER BY itemID");
            Assert.Equal(new[] { "Ann", "Ben" }, stored.Rows.Cast<DataRow>().Select(r => r[0]));
            // The bare "2019" is stored as the first of January of that year.
            Assert.Equal(new DateTime(2019, 1, 1), stored.Rows[1][1]);
        }

        [Fact]
        public void PublishingCopiesItemsWhoseCustomSourcePicklistHasNoRelationalObject()
        {
            StartSite();
            oSurfaceField group;
            oSurface surface = DemoSurface(out group);
            // A custom-source picklist with an empty relationalObject; publishing must still copy
            // the item, which the read-back of "Zed" confirms.
            Surfaces.Field(surface, pNums.FieldType.Picklist, "Main_Details_Source", group.recId, set: f => { f.isCustomSource = true; f.relationalObject = ""; });
            Surfaces.Item(surface, new Dictionary<oSurfaceField, object> { { Field(surface, "Main_Details_Name"), "Zed" } });
            surfaceHandler.BuildSurfaceAppTemplate(surface, "~/controls/surface/surface.ascx", "~/controls/surface/");

            Assert.True(surfaceHandler.PublishSurfaceApp(surface));

            DataTable page = xData.GetPublishedSurfaceDataPaged(surface.recId, 0, 10, "", "", 0);
            Assert.Equal("Zed", page.Rows[0]["Main_Details_Name"]);
        }

        [Fact]
        public void EachPicklistCellOfAPublishedImportGivesItsColumnOneValue()
        {
            StartSite();
            Fixtures.Setup();
            oSurfaceField group;
            oSurface surface = DemoSurface(out group);
            // A unique surname so the name lookup during import matches exactly one user.
            string surname = "Van Wyk" + Fixtures.Unique();
            int owner = handler.SaveCentralUser(new oUser { name = "Jan", surname = surname, email = "jan" + Fixtures.Unique() + "@clinic.co.za", customerCode = Fixtures.SetupCode, isActive = true });
            // The owner picklist draws its choices from pal_User, showing name and surname and
            // storing recId; the imported cell gives "surname, name".
            Surfaces.Field(surface, pNums.FieldType.Picklist, "Main_Details_Owner", group.recId, set: f => { f.isCustomSource = true; f.relationalObject = "pal_User"; f.relationalFields = "name,surname"; f.relationalValues = "recId"; });
            // Two lookups share the display "Red" in the same category, so the imported "Red" may
            // resolve to either id and the assertion accepts both.
            int red = Surfaces.Lookup(surface.recId, "Red"), otherRed = Surfaces.Lookup(surface.recId, "Red");
            surfaceHandler.BuildSurfaceAppTemplate(surface, "~/controls/surface/surface.ascx", "~/controls/surface/");
            surfaceHandler.PublishSurfaceApp(surface);
            DataTable rows = new DataTable();
            foreach (string column in new[] { "Name", "Colour", "Owner" })
                rows.Columns.Add(column);
            // Ann has an empty colour and an owner; Ben has a colour and an empty owner.
            rows.Rows.Add("Ann", "", surname + ", Jan");
            rows.Rows.Add("Ben", "Red", "");

            Assert.True(surfaceHandler.ImportDataToSurfacePublished(rows, surface));

            DataTable stored = xData.GetCustomTypedTable("SELECT Main_Details_Name, Main_Details_Colour, Main_Details_Owner FROM publ_" + surface.name + " ORDER BY itemID");
            // An empty picklist cell becomes an empty value, so the joined row reads "Ann||" plus
            // the owner's recId, resolved from the "surname, name" text.
            Assert.Equal("Ann||" + owner, string.Join("|", stored.Rows[0].ItemArray));
            Assert.Equal("Ben", stored.Rows[1][0]);
            // The cast to int requires one id, so a duplicated display text still yields a single
            // value.
            Assert.Contains((int)stored.Rows[1][1], new[] { red, otherRed });
        }

        [Fact]
        public void PublishingAChildSurfaceCopiesEveryRowOfItsQueryTable()
        {
            StartSite();
            oSurface child = Surfaces.Make("Child");
            oSurfaceField name = Surfaces.Field(child, pNums.FieldType.Text, "Kids_Details_Name", isGrid: true);
            // ParentSurfaceItemId ties child rows to parent items; here 5 and 6 are plain numbers
            // with no parent surface behind them.
            oSurfaceField parent = Surfaces.Field(child, pNums.FieldType.Number, "ParentSurfaceItemId");
            int first = Surfaces.Item(child, new Dictionary<oSurfaceField, object> { { name, "Kim" }, { parent, 5 } });
            int second = Surfaces.Item(child, new Dictionary<oSurfaceField, object> { { name, "Lee" }, { parent, 6 } });
            surfaceHandler.BuildSurfaceAppTemplate(child, "~/controls/surface/surface.ascx", "~/controls/surface/");

            Assert.True(surfaceHandler.PublishSurfaceApp(child));

            DataTable rows = xData.GetCustomTypedTable("SELECT itemID, ParentSurfaceItemId, Kids_Details_Name FROM publ_" + child.name + " ORDER BY itemID");
            // Both rows are copied with their own itemID and parent id, e.g. first + "|5|Kim".
            Assert.Equal(new[] { first + "|5|Kim", second + "|6|Lee" }, rows.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
        }

        [Fact]
        public void FabricTrimAndZipDetailsAreUpsertedOnCategoryTypeAndQuality()
        {
            // No site copy is needed here; this test writes no files.
            WebHost.Start();
            string category = "Cat" + Fixtures.Unique();
            DataTable rows = new DataTable();
            foreach (string column in new[] { "Category", "Type", "Quality_Reference", "Description", "Active" })
                rows.Columns.Add(column);
            rows.Rows.Add(category, "Plain", "Q1", "first", "True");

            // The second argument chooses the import; 1 is rejected with false, while the three
            // ids used next succeed.
            Assert.False(surfaceHandler.ImportFabricDetails(rows, 1));
            Assert.True(surfaceHandler.ImportFabricDetails(rows, 3043));
            Assert.True(surfaceHandler.ImportTrimDetails(rows, 3048));
            Assert.True(surfaceHandler.ImportZipDetails(rows, 3051));
            // Changing only the description and importing again must update the existing fabric
            // row, since category, type and quality reference are unchanged.
            rows.Rows[0]["Description"] = "second";
            Assert.True(surfaceHandler.ImportFabricDetails(rows, 3043));

            // Single() fails if the second import had inserted a second row for the category.
            oAdminFabricDetails fabric = (oAdminFabricDetails)xData.GetTypedByCriteriaSpecific("recId", typeof(oAdminFabricDetails), "FabricDetails_FabricDetails_Category", category, "", "publ_").Cast<object>().Single();
            oAdminTrimDetails trim = (oAdminTrimDetails)xData.GetTypedByCriteriaSpecific("recId", typeof(oAdminTrimDetails), "TrimDetails_TrimDetails_Category", category, "", "publ_")[0];
            oAdminZipDetails zip = (oAdminZipDetails)xData.GetTypedByCriteriaSpecific("recId", typeof(oAdminZipDetails), "ZipDetails_ZipDetails_Category", category, "", "publ_")[0];
            Assert.Equal("second", fabric.FabricDetails_FabricDetails_Description);
            // The generated fabric ID is above 100001, the "True" text is read as true, and an
            // itemID was assigned.
            Assert.True(fabric.FabricDetails_FabricDetails_FabricID > 100001 && fabric.FabricDetails_FabricDetails_Active && fabric.itemID > 0);
            Assert.True(trim.TrimDetails_TrimDetails_TrimID > 100001 && zip.ZipDetails_ZipDetails_ZipID > 100001);
        }

        [Fact]
        public void BuildCompositeTemplateMakesATabPerChildCanvas()
        {
            string root = StartSite();
            int parent = Fixtures.Unique();
            // Saved out of order, sequence 2 before 1, so the tab order asserted below must come
            // from sequence, not insertion order.
            xData.SaveTyped("recId", typeof(oCanvas), new oCanvas { parentId = parent, sequence = 2, name = "tabB", display = "Second" });
            xData.SaveTyped("recId", typeof(oCanvas), new oCanvas { parentId = parent, sequence = 1, name = "tabA", display = "First" });
            // The composite links to the parent canvas through canvasId, and its composite text
            // becomes the heading.
            oComposite composite = new oComposite { canvasId = parent, name = "Comp" + parent, composite = "Both tabs" };

            Assert.True(compositeHandler.BuildCompositeTemplate(composite, "~/controls/composite/composite.ascx", "~/controls/composite/"));

            string markup = Read(root, "controls/composite/" + composite.name + ".ascx");
            Assert.Contains("<h2>Both tabs</h2>", markup);
            Assert.True(markup.IndexOf("id =\"li_tabA\"") < markup.IndexOf("id =\"li_tabB\""));
            // Newlines are normalised to "\r\n" so the check holds on any platform; only the first
            // tab by sequence gets class "active".
            Assert.Contains("class=\"active\" \r\nid =\"li_tabA\"", markup.Replace(Environment.NewLine, "\r\n"));
            // Each child canvas gets a PlaceHolder named "plc" + its canvas name.
            Assert.Contains("<asp:PlaceHolder runat=\"server\" ID=\"plctabA\" />", markup);
            Assert.Contains("<asp:PlaceHolder runat=\"server\" ID=\"plctabB\" />", markup);
        }

        private static string ColumnType(oSurface surface, string column)
        {
            // Asks SQL Server's INFORMATION_SCHEMA for the column's type in the surface's publ_
            // table; a missing column gives no row and the helper returns null.
            DataTable columns = xData.GetCustomTypedTable("SELECT DATA_TYPE FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'publ_" + surface.name + "' AND COLUMN_NAME = '" + column + "'");
            return columns.Rows.Count == 0 ? null : columns.Rows[0][0].ToString();
        }

        [Fact]
        public void EachFieldTypeGetsItsFormControlAndItsPublishedColumnType()
        {
            string root = StartSite();
            oSurfaceField group;
            oSurface surface = DemoSurface(out group);
            // A decimal grid column with a vertical header; the grid file is expected to give its
            // header a height style and a rotated div.
            Surfaces.Field(surface, pNums.FieldType.Decimal, "Main_Details_Height", group.recId, isGrid: true, set: f => f.isVerticalHeader = true);
            Surfaces.Field(surface, pNums.FieldType.Time, "Main_Details_Arrival", group.recId);
            Surfaces.Field(surface, pNums.FieldType.RadioButtonList, "Main_Details_Size", group.recId, set: f => f.lookupCategory = surface.recId);
            Surfaces.Field(surface, pNums.FieldType.Caption, "Main_Details_Notes", group.recId);
            Surfaces.Field(surface, pNums.FieldType.MultiPicklist, "Main_Details_Tags", group.recId, set: f => f.lookupCategory = surface.recId);
            Surfaces.Field(surface, pNums.FieldType.CheckboxList, "Main_Details_Sports", group.recId, set: f => f.lookupCategory = surface.recId);
            // An address renders several text boxes numbered from 1, e.g. Main_Details_Home1, but
            // publishes as the single nvarchar column Main_Details_Home.
            Surfaces.Field(surface, pNums.FieldType.Address, "Main_Details_Home", group.recId);
            // A custom-source picklist publishes as nvarchar, unlike the lookup picklist Colour,
            // which publishes as int.
            Surfaces.Field(surface, pNums.FieldType.Picklist, "Main_Details_Shade", group.recId, set: f => { f.isCustomSource = true; f.relationalObject = "pal_SurfaceLookup"; f.relationalFields = "display"; f.relationalValues = "recId"; });
            // A grid pointing at a surface that does not exist still renders its div, and like the
            // group it gets no published column.
            Surfaces.Field(surface, pNums.FieldType.Grid, "Main_Details_Kids", group.recId, set: f => f.relationalSurface = "NoSuchSurface");

            surfaceHandler.BuildSurfaceAppTemplate(surface, "~/controls/surface/surface.ascx", "~/controls/surface/");
            surfaceHandler.PublishSurfaceApp(surface);

            string form = Read(root, "controls/surface/" + surface.name + "_form.ascx");
            // Each triple is a markup fragment expected in the form, the column name, and its SQL
            // type, or null where no column should exist.
            foreach (string[] expected in new[] {
                new[] { "<asp:TextBox ID=\"Main_Details_Name\"", "Main_Details_Name", "nvarchar" },
                new[] { "<asp:TextBox ID=\"Main_Details_Age\"", "Main_Details_Age", "int" },
                new[] { "palette-datepicker\" ID=\"Main_Details_Born\"", "Main_Details_Born", "datetime" },
                new[] { "<asp:DropDownList ID=\"Main_Details_Colour\"", "Main_Details_Colour", "int" },
                new[] { "<asp:CheckBox ID=\"Main_Details_Member\"", "Main_Details_Member", "bit" },
                new[] { "<asp:TextBox ID=\"Main_Details_Height\"", "Main_Details_Height", "decimal" },
                new[] { "palette-clockpicker\" ID=\"Main_Details_Arrival\"", "Main_Details_Arrival", "datetime" },
                new[] { "<asp:RadioButtonList ID=\"Main_Details_Size\"", "Main_Details_Size", "int" },
                new[] { "<asp:TextBox ID=\"Main_Details_Notes\"", "Main_Details_Notes", "nvarchar" },
                new[] { "<asp:ListBox SelectionMode=\"Multiple\" ID=\"Main_Details_Tags\"", "Main_Details_Tags", "nvarchar" },
                new[] { "<asp:Panel ID=\"Main_Details_Sports\"", "Main_Details_Sports", "nvarchar" },
                new[] { "<asp:TextBox ID=\"Main_Details_Home1\"", "Main_Details_Home", "nvarchar" },
                new[] { "<asp:DropDownList ID=\"Main_Details_Shade\"", "Main_Details_Shade", "nvarchar" },
                new[] { "id=\"divMain_Details_Kids\"", "Main_Details_Kids", null },
                new[] { "id=\"togMain_Details\"", "Main_Details", null } })
            {
                Assert.Contains(expected[0], form);
                Assert.Equal(expected[2], ColumnType(surface, expected[1]));
            }
            Assert.Contains("id=\"thMain_Details_Height\" runat=\"server\" style='height:", Read(root, "controls/surface/" + surface.name + "_grid.ascx"));
            Assert.Contains("<div class='hgs_rotate'", Read(root, "controls/surface/" + surface.name + "_grid.ascx"));
        }

        [Fact]
        public void PublishingCreatesTheTableOnceThenOnlyAddsColumns()
        {
            string root = StartSite();
            oSurfaceField group;
            oSurface surface = DemoSurface(out group);
            oSurfaceField tags = Surfaces.Field(surface, pNums.FieldType.MultiPicklist, "Main_Details_Tags", group.recId, set: f => f.lookupCategory = surface.recId);
            oSurfaceField shade = Surfaces.Field(surface, pNums.FieldType.Picklist, "Main_Details_Shade", group.recId, set: f => { f.isCustomSource = true; f.relationalObject = "pal_SurfaceLookup"; f.relationalFields = "display"; f.relationalValues = "recId"; });
            int red = Surfaces.Lookup(surface.recId, "Red"), blue = Surfaces.Lookup(surface.recId, "Blue");
            // The multi-picklist stores comma-joined lookup ids, e.g. "12,13", and the custom
            // picklist stores the id as text.
            int item = Surfaces.Item(surface, new Dictionary<oSurfaceField, object> { { Field(surface, "Main_Details_Name"), "Zed" }, { tags, red + "," + blue }, { shade, blue.ToString() } });
            surfaceHandler.BuildSurfaceAppTemplate(surface, "~/controls/surface/surface.ascx", "~/controls/surface/");
            Assert.True(surfaceHandler.PublishSurfaceApp(surface));
            // A new field is added after the table already exists.
            Surfaces.Field(surface, pNums.FieldType.Number, "Main_Details_Shoe", group.recId);

            // The second publish, with the flag set, must add an int column for the new field
            // while keeping the row copied the first time.
            Assert.True(surfaceHandler.PublishSurfaceApp(surface, true));

            Assert.Equal("int", ColumnType(surface, "Main_Details_Shoe"));
            DataTable rows = xData.GetCustomTypedTable("SELECT itemID, Main_Details_Tags, Main_Details_Shade FROM publ_" + surface.name);
            // Exactly one row with unchanged values, so republishing neither duplicated nor
            // rewrote the item.
            Assert.Equal(item + "|" + red + "," + blue + "|" + blue, string.Join("|", rows.Rows.Cast<DataRow>().Single().ItemArray));
            // Republishing leaves three code-behind backups, renamed with ".exclude", in
            // controls/surface_custom_backup.
            Assert.Equal(3, Directory.GetFiles(Path.Combine(root, "controls/surface_custom_backup"), surface.name + "_*.ascx.cs.exclude").Length);
            // The regenerated class gains a property for the new field.
            Assert.Contains("public int Main_Details_Shoe", File.ReadAllText(Path.Combine(root, "App_Code/objects/o" + surface.name + ".cs")));
        }
    }
}
