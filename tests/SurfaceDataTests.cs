/*
 * Builds surfaces, fields, lookups and items through the library's saves and checks the stored
 * procedures that list, count, page, aggregate and copy surface data. Surfaces makes a surface,
 * then its fields, then items whose values are stored per field in the slot matching the field
 * type. Tests that need a publ_ or query table create it after the fields and items exist, because
 * its columns and rows come from them. Unknown is an id that is never saved, used to check for
 * empty or zero results.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using framework_library;
using Xunit;

namespace framework_business.tests
{
    /// <summary>
    /// A surface with fields and items, made through the library's own saves.
    /// </summary>
    internal static class Surfaces
    {
        /// <summary>
        /// This counter is shared by every field made in the process, so sequence and gridSequence
        /// rise in creation order and grid columns follow the order the fields were made.
        /// </summary>
        private static int _sequence;

        public static oSurface Make(string prefix, string heading = "Demo App")
        {
            // The name adds a unique number to the prefix, so each surface, and the publ_ table
            // named after it, is distinct for each test.
            oSurface surface = new oSurface { name = prefix + Fixtures.Unique(), surface = heading, isActive = true, columnCount = 1, dateCreated = DateTime.Now };
            surface.recId = xData.SaveTyped("recId", typeof(oSurface), surface);
            return surface;
        }

        public static oSurfaceField Field(oSurface surface, pNums.FieldType type, string name, int parentId = 0, bool isGrid = false, Action<oSurfaceField> set = null)
        {
            // The display name is the text after the last underscore, e.g. Main_Details_Name shows
            // Name. With no underscore, LastIndexOf returns -1 and the whole name is used, as with
            // Main.
            oSurfaceField field = new oSurfaceField { surfaceId = surface.recId, surfaceFieldTypeId = (int)type, surfaceFieldName = name, surfaceFieldDisplay = name.Substring(name.LastIndexOf('_') + 1), parentId = parentId, isActive = true, isGrid = isGrid, sequence = ++_sequence, gridSequence = _sequence, length = 50 };
            // set runs before the save, e.g. to point a picklist at its lookup category.
            set?.Invoke(field);
            field.recId = xData.SaveTyped("recId", typeof(oSurfaceField), field);
            return field;
        }

        public static int Lookup(int category, string display)
        {
            return xData.SaveTyped("recId", typeof(oSurfaceLookup), new oSurfaceLookup { categoryId = category, display = display, isActive = true, sequence = 1 });
        }

        /// <summary>
        /// An item with one value per field, held in the slot of the field's type.
        /// </summary>
        public static int Item(oSurface surface, Dictionary<oSurfaceField, object> values, bool isActive = true)
        {
            // The item is saved first so that its recId can tie each value row to it.
            int item = xData.SaveTyped("recId", typeof(oSurfaceItem), new oSurfaceItem { surfaceId = surface.recId, isActive = isActive, dateCreated = DateTime.Now });
            foreach (KeyValuePair<oSurfaceField, object> value in values)
            {
                oSurfaceFieldData data = new oSurfaceFieldData { surfaceId = surface.recId, surfaceItemId = item, surfaceFieldID = value.Key.recId };
                // Each cast unboxes, so the value must be exactly the slot's type, an int for
                // Number and a decimal for Decimal; any other type throws InvalidCastException.
                switch ((pNums.FieldType)value.Key.surfaceFieldTypeId)
                {
                    case pNums.FieldType.Number: data.surfaceFieldValueNum = (int)value.Value; break;
                    case pNums.FieldType.Decimal: data.surfaceFieldValueDecimal = (decimal)value.Value; break;
                    case pNums.FieldType.Date: data.surfaceFieldValueDate = (DateTime)value.Value; break;
                    case pNums.FieldType.Checkbox: data.surfaceFieldValueBool = (bool)value.Value; break;
                    // A picklist given an int stores it as a lookup id, while a string falls
                    // through to the text slot.
                    case pNums.FieldType.Picklist when value.Value is int: data.surfaceFieldLookupID = (int)value.Value; break;
                    // Text, Tab and any other type go to the text slot, so their values must be
                    // strings.
                    default: data.surfaceFieldValueChar = (string)value.Value; break;
                }
                xData.SaveTyped("recId", typeof(oSurfaceFieldData), data);
            }
            return item;
        }

        public static List<string> Columns(DataTable table)
        {
            return table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToList();
        }
    }

    /// <summary>
    /// The stored procedures behind surface data, through the xData wrappers.
    /// </summary>
    public class SurfaceDataTests
    {
        private const int Unknown = -424242;

        [Fact]
        public void UnpublishedItemsAreCountedPagedWithASearchAndReadOneByOne()
        {
            WebHost.Start();
            oSurface surface = Surfaces.Make("Data");
            oSurfaceField name = Surfaces.Field(surface, pNums.FieldType.Text, "Main_Details_Name");
            oSurfaceField age = Surfaces.Field(surface, pNums.FieldType.Number, "Main_Details_Age");
            oSurfaceField colour = Surfaces.Field(surface, pNums.FieldType.Picklist, "Main_Details_Colour", set: f => f.lookupCategory = surface.recId);
            int red = Surfaces.Lookup(surface.recId, "Red");
            // Only the first item gets a colour, stored as the lookup id of Red.
            int alice = Surfaces.Item(surface, new Dictionary<oSurfaceField, object> { { name, "Alice" }, { age, 30 }, { colour, red } });
            Surfaces.Item(surface, new Dictionary<oSurfaceField, object> { { name, "Anna" }, { age, 25 } });
            Surfaces.Item(surface, new Dictionary<oSurfaceField, object> { { name, "Andy" }, { age, 41 } });
            // The inactive item must stay out of the counts and pages.
            Surfaces.Item(surface, new Dictionary<oSurfaceField, object> { { name, "Anton" } }, isActive: false);

            // The search an matches the two active names that start with An, but not the one
            // starting with Al, so the match ignores case. Sorted by name these two are Andy then
            // Anna, and index 1 of page size 1 gives Anna, so pages start at 0.
            DataTable page = xData.GetSurfaceDataPaged(surface.recId, 1, 1, "Main_Details_Name", "an", 0);
            DataTable item = xData.GetSurfaceItemData(surface.recId, alice);

            Assert.Equal(3, xData.GetSurfaceDataCount(surface.recId, 0));
            Assert.Equal(new[] { "Anna" }, page.Rows.Cast<DataRow>().Select(r => r["Main_Details_Name"].ToString()));
            Assert.Contains("Main_Details_Colour", Surfaces.Columns(item));
            // Values come back as text, so the number reads as 30 and the picklist as its display,
            // Red.
            Assert.Equal(new object[] { "Alice", "30", "Red" }, new[] { item.Rows[0]["Main_Details_Name"], item.Rows[0]["Main_Details_Age"], item.Rows[0]["Main_Details_Colour"] });
            Assert.Equal(0, xData.GetSurfaceDataCount(Unknown, 0));
            Assert.Equal(0, xData.GetSurfaceItemData(Unknown, alice).Rows.Count);
        }

        [Fact]
        public void AFieldAggregationSumsTheNamedValuesOfAnItem()
        {
            WebHost.Start();
            oSurface surface = Surfaces.Make("Aggr");
            oSurfaceField maths = Surfaces.Field(surface, pNums.FieldType.Number, "Marks_Term_Maths");
            oSurfaceField english = Surfaces.Field(surface, pNums.FieldType.Decimal, "Marks_Term_English");
            int item = Surfaces.Item(surface, new Dictionary<oSurfaceField, object> { { maths, 70 }, { english, 12.5m } });

            // Field names are joined with |, and 70 + 12.5 = 82.5 across the Number and Decimal
            // slots.
            Assert.Equal(82.5m, xData.GetSurfaceFieldAggregationSum(item, "Marks_Term_Maths|Marks_Term_English"));
            Assert.Equal(0m, xData.GetSurfaceFieldAggregationSum(Unknown, "Marks_Term_Maths"));
        }

        [Fact]
        public void APublishedSurfaceIsPagedAsItsSelectColumnsShowIt()
        {
            WebHost.Start();
            oSurface surface = Surfaces.Make("Publ");
            Surfaces.Field(surface, pNums.FieldType.Text, "Main_Details_Name", isGrid: true);
            Surfaces.Field(surface, pNums.FieldType.Picklist, "Main_Details_Colour", isGrid: true, set: f => f.lookupCategory = surface.recId);
            int red = Surfaces.Lookup(surface.recId, "Red");
            // The published table is created directly, with the grid fields as columns and Colour
            // holding a lookup id.
            xData.RunCustomQuery("CREATE TABLE [dbo].[publ_" + surface.name + "] ([itemID] int NOT NULL, [isActive] bit NULL, [surfaceId] int NOT NULL, [Main_Details_Name] varchar(50) NULL, [Main_Details_Colour] int NULL, [recId] int IDENTITY(1,1) NOT NULL, PRIMARY KEY CLUSTERED ([recId]))");
            // The third row is inactive and must not appear in the page.
            foreach (string row in new[] { "1, 1, 'Bob', " + red, "2, 1, 'Ben', NULL", "3, 0, 'Bea', NULL" })
                xData.RunCustomQuery("INSERT INTO publ_" + surface.name + " (itemID, isActive, Main_Details_Name, Main_Details_Colour, surfaceId) VALUES (" + row + ", " + surface.recId + ")");

            DataTable page = xData.GetPublishedSurfaceDataPaged(surface.recId, 0, 10, "Main_Details_Name", "", 0);

            // The columns come in field order for the grid fields, then itemID, recId, surfaceId
            // and isActive.
            Assert.Equal(new[] { "Main_Details_Name", "Main_Details_Colour", "itemID", "recId", "surfaceId", "isActive" }, Surfaces.Columns(page));
            // Sorted by name, Ben comes before Bob. Bob's colour id shows as Red and a null colour
            // shows as empty.
            Assert.Equal(new[] { "Ben|", "Bob|Red" }, page.Rows.Cast<DataRow>().Select(r => r[0] + "|" + r[1]));
            // The search red matches the lookup display, not the stored id, whatever its case.
            Assert.Equal(1, xData.GetPublishedSurfaceDataCount(surface.recId, 0, "red"));
            Assert.Equal(0, xData.GetPublishedSurfaceDataPaged(Unknown, 0, 10, "", "", 0).Rows.Count);
            Assert.Equal(0, xData.GetPublishedSurfaceDataCount(Unknown, 0, ""));
        }

        [Fact]
        public void AQueryTableIsCreatedSavedIntoReadAndDeletedFrom()
        {
            WebHost.Start();
            oSurface surface = Surfaces.Make("Query");
            oSurfaceField name = Surfaces.Field(surface, pNums.FieldType.Text, "Main_Details_Name");
            oSurfaceField born = Surfaces.Field(surface, pNums.FieldType.Date, "Main_Details_Born");
            oSurfaceField parent = Surfaces.Field(surface, pNums.FieldType.Number, "ParentSurfaceItemId");
            int first = Surfaces.Item(surface, new Dictionary<oSurfaceField, object> { { name, "Cara" }, { parent, 7 } });
            List<oDynamicParam> parameters = new List<oDynamicParam> { new oDynamicParam { paramDisplayName = "SurfaceID", paramObject = surface.recId }, new oDynamicParam { paramDisplayName = "UserLink", paramObject = 0 }, new oDynamicParam { paramDisplayName = "UserId", paramObject = 216 } };

            // The query table is built from the items saved so far, so it holds the first item.
            // The second item, saved next, is added only by SaveSurfaceItemToQueryTable.
            Assert.True(xData.ExecuteProc("sp_CreateSurfaceQueryTable", parameters));
            int second = Surfaces.Item(surface, new Dictionary<oSurfaceField, object> { { name, "Cleo" }, { born, new DateTime(2001, 2, 3) }, { parent, 7 } });
            Assert.True(xData.SaveSurfaceItemToQueryTable(surface.recId, second));
            DataTable row = xData.GetSurfaceQueryItemData(surface.recId, second);
            DataTable children = xData.GetChildSurfaceQueryData(surface.recId, 7, 0);

            Assert.Equal(2, xData.GetSurfaceQueryDataCount(surface.recId, 0, ""));
            // The date is returned as year-month-day text.
            Assert.Equal(new object[] { "Cleo", "2001-02-03" }, new[] { row.Rows[0]["Main_Details_Name"], row.Rows[0]["Main_Details_Born"] });
            // The children are the items whose ParentSurfaceItemId value is 7, in item order.
            Assert.Equal(new[] { first, second }, children.Rows.Cast<DataRow>().Select(r => (int)r["itemID"]));
            // Deleting the first item from the query table leaves a count of 1.
            Assert.True(xData.DeleteSurfaceItemFromQueryTable(surface.recId, first));
            Assert.Equal(1, xData.GetSurfaceQueryDataCount(surface.recId, 0, ""));
            Assert.Equal(0, xData.GetSurfaceQueryItemData(Unknown, second).Rows.Count);
            Assert.Equal(0, xData.GetSurfaceQueryDataCount(Unknown, 0, ""));
        }

        [Fact]
        public void ASurfaceWithNoValueFieldsGivesItsItemsAndAnUnknownOneEmptyPages()
        {
            WebHost.Start();
            oSurface surface = Surfaces.Make("Tabs");
            // A Tab field holds no value, so the surface has no value columns.
            Surfaces.Field(surface, pNums.FieldType.Tab, "Main");
            int item = Surfaces.Item(surface, new Dictionary<oSurfaceField, object>());
            // The publ_ table has only the fixed columns, with no column for a field.
            xData.RunCustomQuery("CREATE TABLE [dbo].[publ_" + surface.name + "] ([itemID] int NOT NULL, [isActive] bit NULL, [surfaceId] int NOT NULL, [recId] int IDENTITY(1,1) NOT NULL)");
            xData.RunCustomQuery("INSERT INTO publ_" + surface.name + " (itemID, isActive, surfaceId) VALUES (" + item + ", 1, " + surface.recId + ")");
            List<oDynamicParam> parameters = new List<oDynamicParam> { new oDynamicParam { paramDisplayName = "SurfaceID", paramObject = surface.recId }, new oDynamicParam { paramDisplayName = "UserLink", paramObject = 0 }, new oDynamicParam { paramDisplayName = "UserId", paramObject = 216 } };

            Assert.Equal(new[] { item }, xData.GetSurfaceDataPaged(surface.recId, 0, 10, "", "", 0).Rows.Cast<DataRow>().Select(r => (int)r["itemID"]));
            // Even with a search, an unknown surface gives no rows.
            Assert.Equal(0, xData.GetSurfaceDataPaged(Unknown, 0, 10, "", "x", 0).Rows.Count);
            Assert.Equal(new[] { item }, xData.GetPublishedSurfaceDataPaged(surface.recId, 0, 10, "", "", 0).Rows.Cast<DataRow>().Select(r => (int)r["itemID"]));
            // With no searchable columns, the search x matches nothing.
            Assert.Equal(0, xData.GetPublishedSurfaceDataCount(surface.recId, 0, "x"));
            // The query table can be built with no value columns and still holds the item.
            Assert.True(xData.ExecuteProc("sp_CreateSurfaceQueryTable", parameters));
            Assert.Equal(1, xData.GetSurfaceQueryDataCount(surface.recId, 0, ""));
        }
    }
}
