/*
 * Exercises the typed data calls end to end. Each test starts WebHost, writes its own rows under a
 * fresh Fixtures.Unique surface or key through SaveItem or xData.SaveTyped, then reads them back
 * through a criteria call and asserts on the result. Criteria are given as a comma-separated list
 * of field names and a comma-separated list of values, paired by position. A leading tilde marks
 * an operator or function of the criteria mini-language. Because every read filters on the unique
 * key, rows left by other tests do not change the counts.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using Xunit;

namespace framework_business.tests
{
    /// <summary>
    /// Typed data access through xData/xDataAlt and the data engine, against the database
    /// behind the SQL Server stand-in.
    /// </summary>
    public class DataTests
    {
        /// <summary>
        /// Builds a surface item and returns the recId that SaveTyped hands back for it. The
        /// created time defaults to the current time, so only tests that filter on dates pass it.
        /// createdBy is the label the tests use to tell their rows apart.
        /// </summary>
        private static int SaveItem(int surfaceId, int createdBy, bool isActive = true, string links = "", DateTime? created = null)
        {
            oSurfaceItem item = new oSurfaceItem { surfaceId = surfaceId, createdBy = createdBy, isActive = isActive, surfaceLinkItems = links, dateCreated = created ?? DateTime.Now };
            return xData.SaveTyped("recId", typeof(oSurfaceItem), item);
        }

        private static int[] Ids(ArrayList items)
        {
            // Maps each returned row to its createdBy label, so an assertion can compare which
            // rows came back, and in what order, as a short list of numbers.
            return items.Cast<oSurfaceItem>().Select(i => i.createdBy).ToArray();
        }

        [Fact]
        public void SaveReturnsTheNewRecIdAndReadsBackInOrder()
        {
            WebHost.Start();
            int surface = Fixtures.Unique();

            // The apostrophe in the links value checks that text holding a quote survives the save
            // and the read unchanged.
            int first = SaveItem(surface, 1, links: "a's");
            int second = SaveItem(surface, 2);
            // isActive is matched with the value 1. Ordering by recId descending puts the second
            // save first, so items[1] is the first row.
            ArrayList items = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "surfaceId,isActive", surface + ",1", "recId DESC");

            // recIds are expected to be positive and to grow with each save.
            Assert.True(second > first && first > 0);
            Assert.Equal(new[] { second, first }, items.Cast<oSurfaceItem>().Select(i => i.recId));
            Assert.Equal("a's", ((oSurfaceItem)items[1]).surfaceLinkItems);
            Assert.True(((oSurfaceItem)items[1]).isActive);
        }

        [Fact]
        public void CriteriaMiniLanguage()
        {
            WebHost.Start();
            int surface = Fixtures.Unique();
            SaveItem(surface, 1, links: "x", created: new DateTime(2024, 5, 1, 9, 30, 0));
            SaveItem(surface, 2, links: "", created: new DateTime(2024, 5, 2, 9, 30, 0));
            SaveItem(surface, 3, isActive: false, links: "y", created: new DateTime(2024, 5, 3, 9, 30, 0));
            SaveItem(surface, 4, links: null, created: new DateTime(2024, 5, 4, 9, 30, 0));

            // ~<> is not-equal, so of the labels 1 to 4 only 3 drops out.
            Assert.Equal(new[] { 1, 2, 4 }, Ids(xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "surfaceId,createdBy", surface + ",~<>3", "createdBy")));
            // ~() takes a pipe-separated list, here matching 2 or 3.
            Assert.Equal(new[] { 2, 3 }, Ids(xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "surfaceId,createdBy", surface + ",~()2|3", "createdBy")));
            // ~> is greater-than, giving 3 and 4. Row 3 is inactive yet still returned, because
            // nothing here filters on isActive.
            Assert.Equal(new[] { 3, 4 }, Ids(xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "surfaceId,createdBy", surface + ",~>2", "createdBy")));
            // ISNULL with none before the pipe treats a null surfaceLinkItems as none, so only row
            // 4, saved with null links, matches. Row 2's empty string is not null and is left out.
            Assert.Equal(new[] { 4 }, Ids(xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "surfaceId,~ISNULLnone|surfaceLinkItems", surface + ",none")));
            // DATEONLY compares only the date part of dateCreated, so row 2's time of 9:30 still
            // matches a bare date value.
            Assert.Equal(new[] { 2 }, Ids(xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "surfaceId,~DATEONLYdateCreated", surface + ",2024-05-02")));
            // ISNOTNULL takes an empty value and keeps rows 1 to 3, including row 2, whose links
            // are an empty string rather than null.
            Assert.Equal(new[] { 1, 2, 3 }, Ids(xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "surfaceId,~ISNOTNULLsurfaceLinkItems", surface + ",", "createdBy")));
            // One field name given two values is expected to return just the four rows of this
            // surface.
            Assert.Equal(4, xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "surfaceId", surface + "," + (surface + 1)).Count);
        }

        [Fact]
        public void UpdateExistsAndDelete()
        {
            WebHost.Start();
            int surface = Fixtures.Unique();
            int id = SaveItem(surface, 1);
            int other = SaveItem(surface, 2);
            // Reads the saved row back by its recId so the update sends a full object in which
            // only createdBy changes, to 9.
            oSurfaceItem item = (oSurfaceItem)xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "recId", id.ToString())[0];
            item.createdBy = 9;

            Assert.True(xData.UpdateTyped("recId", id.ToString(), typeof(oSurfaceItem), item));
            Assert.True(xData.VerifyExists("recId", typeof(oSurfaceItem), "surfaceId,createdBy", surface + ",9"));
            // Deleting by recId and then checking existence again confirms that the row with
            // createdBy 9 is gone.
            Assert.True(xData.DeleteTyped("recId", id.ToString(), typeof(oSurfaceItem)));
            Assert.False(xData.VerifyExists("recId", typeof(oSurfaceItem), "surfaceId,createdBy", surface + ",9"));
            // Delete also accepts several key fields with paired values. surfaceId plus createdBy
            // 2 removes the other row, which the read by its recId then confirms.
            Assert.True(xData.DeleteTyped("surfaceId,createdBy", surface + ",2", typeof(oSurfaceItem)));
            Assert.Empty(xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "recId", other.ToString()));
        }

        [Fact]
        public void DistinctAndRecordLimit()
        {
            WebHost.Start();
            int surface = Fixtures.Unique();
            // Two rows share createdBy 5 so that the distinct read has to fold them into one.
            SaveItem(surface, 5);
            SaveItem(surface, 5);
            SaveItem(surface, 6);

            // Distinct over createdBy, ordered by createdBy, turns the labels 5, 5, 6 into 5, 6.
            ArrayList distinct = xData.GetTypedByCriteriaDistinct("recId", typeof(oSurfaceItem), "surfaceId", surface.ToString(), "createdBy", "createdBy");
            // The last argument caps the result at 2 of the surface's 3 rows.
            ArrayList top = xData.GetTypedByCriteriaSpecificTop("recId", typeof(oSurfaceItem), "surfaceId", surface.ToString(), "recId", 2);

            Assert.Equal(new[] { 5, 6 }, Ids(distinct));
            Assert.Equal(2, top.Count);
        }

        [Fact]
        public void RawQueriesUseTheirOwnSql()
        {
            WebHost.Start();
            // Makes sure an active setup row exists before the invoice number is built from the
            // account.
            Fixtures.Setup();
            int customer = Fixtures.Unique();
            // The two TI sales total 120.50. The QT line of 999 saved next is left out of every
            // expected balance.
            xData.SaveTyped("recId", typeof(oSales), new oSales { surfaceItemId = customer, itemType = "TI", amount = 100.50m, isVisible = true, dateOfService = new DateTime(2024, 3, 1) });
            xData.SaveTyped("recId", typeof(oSales), new oSales { surfaceItemId = customer, itemType = "QT", amount = 999m, isVisible = true, dateOfService = new DateTime(2024, 3, 1) });
            xData.SaveTyped("recId", typeof(oSales), new oSales { surfaceItemId = customer, itemType = "TI", amount = 20m, isVisible = true, dateOfService = new DateTime(2024, 4, 1) });
            int account = xData.SaveTyped("recId", typeof(oAccount), new oAccount { surfaceItemId = customer, invoiceNo = 42, dateOfTransaction = new DateTime(2024, 1, 15) });

            Assert.Equal(120.50m, xData.GetSalesBalance(customer));
            // With the cut-off date given, the later TI line of 20 falls outside it, leaving
            // 100.50.
            Assert.Equal(100.50m, xData.GetSalesBalance(customer, new DateTime(2024, 3, 31)));
            Assert.Equal("INV24000042", xData.BuildDebtorsInvoiceNumber(account));
        }

        [Fact]
        public void AltConnectionReadsTheSameWay()
        {
            WebHost.Start();
            int surface = Fixtures.Unique();
            int id = SaveItem(surface, 7);

            // The empty string leaves the order unset, and pal_ is passed as the table prefix. The
            // alternate connection is expected to find the row saved through xData.
            ArrayList items = xDataAlt.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "surfaceId", surface.ToString(), "", "pal_");

            Assert.Equal(id, ((oSurfaceItem)items[0]).recId);
        }

        [Fact]
        public void OrderItemsShowTheirPriceAndLineTotalWithCents()
        {
            WebHost.Start();
            int order = Fixtures.Unique();
            // 3 at 12.50 gives a line total of 37.50.
            xData.SaveTyped("recId", typeof(oOrderItems), new oOrderItems { orderId = order, qty = 3, unitPrice = 12.50m });

            oProductOrder line = (oProductOrder)xData.FetchProductOrderItems(order)[0];

            // Both amounts are expected with an R prefix and two decimal places.
            Assert.Equal("R12.50|R37.50", line.priceDisplay + "|" + line.totalDisplay);
        }

        [Fact]
        public void AFailingInteractionSurfacesItsMessage()
        {
            WebHost.Start();

            // An unknown prefix makes the read fail. The exception message is expected to name the
            // table formed from the prefix and the type, matched without regard to case.
            Exception error = Assert.ThrowsAny<Exception>(() => xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "recId", "1", "", "nosuch_"));

            Assert.Contains("nosuch_surfaceitem", error.Message, StringComparison.OrdinalIgnoreCase);
        }
    }
}
