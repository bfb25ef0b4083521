/*
 * Checks that UpdateOrderStatus changes the status of only the order it is given. It uses two
 * neighbouring rows inserted with raw SQL under the same surface id and starting status.
 */
using System.Data;
using Xunit;

namespace framework_business.tests
{
    public class OrderTests
    {
        [Fact]
        public void UpdateOrderStatusChangesOnlyThatOrder()
        {
            WebHost.Start();
            int order = Fixtures.Unique();
            xData.RunCustomQuery("INSERT INTO publ_Orders (itemID, surfaceId, isActive, Orders_OrderDetails_OrderStatus) VALUES (" + order + ", 3070, 1, 1536), (" + (order + 1) + ", 3070, 1, 1536)");

            // The row with the next item id shares the surface id and starting status, so it keeps
            // its status only if the update is keyed on the item id.
            xData.UpdateOrderStatus(order, 1537, 3070);

            DataTable rows = xData.GetCustomTypedTable("SELECT itemID, Orders_OrderDetails_OrderStatus FROM publ_Orders WHERE itemID IN (" + order + ", " + (order + 1) + ") ORDER BY itemID");
            Assert.Equal(1537, rows.Rows[0]["Orders_OrderDetails_OrderStatus"]);
            Assert.Equal(1536, rows.Rows[1]["Orders_OrderDetails_OrderStatus"]);
        }
    }
}
