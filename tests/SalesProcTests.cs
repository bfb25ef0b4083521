/*
 * Checks the numbering, account-listing and SMS-allocation procedures through the xData methods
 * that call them. Sale and Purchase save minimal visible rows for an account, with the date
 * defaulting to the fixed day. Ids reduces a result table to its recIds in row order, so each
 * comparison checks order as well as membership. The numbering tests read each next number, save a
 * row carrying it, and then expect the counter to be one higher.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace framework_business.tests
{
    /// <summary>
    /// The business procedures of db/20_sales.sql through the xData methods that call them: document
    /// numbers, account data and the SMS allocation of a customer.
    /// </summary>
    public class SalesProcTests
    {
        private static readonly DateTime day = new DateTime(2024, 3, 1);

        private static int Sale(int customer, string type, int invoiceNo = 0, int receiptNo = 0, int sequence = 0, decimal amount = 0, DateTime? date = null, int status = 0)
        {
            return xData.SaveTyped("recId", typeof(oSales), new oSales { surfaceItemId = customer, itemType = type, invoiceNo = invoiceNo, receiptNo = receiptNo, sequence = sequence, amount = amount, statusId = status, dateOfService = date ?? day, isVisible = true });
        }

        private static int Purchase(int supplier, string type, int invoiceNo = 0, int receiptNo = 0, int sequence = 0, decimal amount = 0, DateTime? date = null)
        {
            return xData.SaveTyped("recId", typeof(oPurchases), new oPurchases { surfaceItemId = supplier, itemType = type, invoiceNo = invoiceNo, receiptNo = receiptNo, sequence = sequence, amount = amount, dateOfService = date ?? day, isVisible = true });
        }

        /// <summary>
        /// Reads recId from each row in the order the procedure returned them.
        /// </summary>
        private static int[] Ids(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["recId"])).ToArray();
        }

        [Fact]
        public void SalesNumbersAdvance()
        {
            WebHost.Start();
            Fixtures.Setup();
            int customer = Fixtures.Unique();
            // Each number is read before its row is saved, because saving the row that carries it
            // is what moves the counter on.
            int invoice = xData.GetInvoiceNoSales("TI");
            int quote = xData.GetQuoteNoSales();
            int receipt = xData.GetNextRecNoSales();

            // Sequence counts an account's rows on one day: the invoice gets 1 and the payment 2,
            // while the quote uses its own sequence.
            Sale(customer, "TI", invoiceNo: invoice, sequence: xData.GetNextSequenceSales(day, customer));
            Sale(customer, "QT", invoiceNo: quote, sequence: xData.GetNextSequenceQuote(day, customer));
            Sale(customer, "PM", receiptNo: receipt, sequence: xData.GetNextSequenceSales(day, customer));

            Assert.Equal(invoice + 1, xData.GetInvoiceNoSales("TI"));
            Assert.Equal(quote + 1, xData.GetQuoteNoSales());
            // The invoice counter asked for type QT gives the same next number as the quote
            // counter.
            Assert.Equal(quote + 1, xData.GetInvoiceNoSales("QT"));
            Assert.Equal(receipt + 1, xData.GetNextRecNoSales());
            // The time of day is ignored: at 15:00 on the same day the next sequence is 3 after
            // two rows. A later day starts at 1, and the quote sequence is at 2 after one quote.
            Assert.Equal(3, xData.GetNextSequenceSales(day.AddHours(15), customer));
            Assert.Equal(1, xData.GetNextSequenceSales(day.AddDays(1), customer));
            Assert.Equal(2, xData.GetNextSequenceQuote(day, customer));
        }

        [Fact]
        public void PurchaseNumbersAdvanceAndShareTheQuoteSequence()
        {
            WebHost.Start();
            Fixtures.Setup();
            int supplier = Fixtures.Unique();
            int invoice = xData.GetInvoiceNoPurchases("TI");
            int quote = xData.GetQuoteNoPurchases();
            int receipt = xData.GetNextRecNoPurchases();

            Purchase(supplier, "TI", invoiceNo: invoice, sequence: xData.GetNextSequencePurchases(day, supplier));
            Purchase(supplier, "QT", invoiceNo: quote, sequence: xData.GetNextSequencePurchaseQuote(day, supplier));
            Purchase(supplier, "PM", receiptNo: receipt, sequence: xData.GetNextSequencePurchases(day, supplier));

            Assert.Equal(invoice + 1, xData.GetInvoiceNoPurchases("TI"));
            Assert.Equal(quote + 1, xData.GetQuoteNoPurchases());
            Assert.Equal(receipt + 1, xData.GetNextRecNoPurchases());
            // Two non-quote purchase rows that day make the next purchase sequence 3.
            Assert.Equal(3, xData.GetNextSequencePurchases(day, supplier));
            // The sales quote-sequence call also counts the purchase quote saved under the same
            // account id, so it gives 2.
            Assert.Equal(2, xData.GetNextSequenceQuote(day, supplier));
        }

        [Fact]
        public void SalesDataOfAnAccount()
        {
            WebHost.Start();
            int customer = Fixtures.Unique();
            // The status values are used by the last query below, which takes a list of allowed
            // statuses.
            int invoice = Sale(customer, "TI", amount: 100, date: new DateTime(2024, 1, 5), status: 5);
            int payment = Sale(customer, "PM", amount: -40, date: new DateTime(2024, 1, 20), status: 10);
            int quote = Sale(customer, "QT", amount: 500, date: new DateTime(2024, 2, 10), status: 2);
            // This row is saved at 16:00 on the window's last day to show that the end date covers
            // the whole day.
            int later = Sale(customer, "TI", amount: 50, date: new DateTime(2024, 2, 29, 16, 0, 0), status: 5);
            // A row for the next account id must not appear in any list.
            Sale(customer + 1, "TI", amount: 7);

            // The plain list skips the QT row, and rows come back in date order.
            Assert.Equal(new[] { invoice, payment, later }, Ids(xData.GetSalesData(customer, "", "", "", "")));
            Assert.Equal(new[] { invoice, payment, quote, later }, Ids(xData.GetSalesDataWithQuotes(customer, "", "", "", "")));
            // Types TI,QT together with the window keep only the quote and the late invoice,
            // because the earlier rows fall before the start date.
            Assert.Equal(new[] { quote, later }, Ids(xData.GetSalesDataWithQuotes(customer, "TI,QT", "2024-02-01", "2024-02-29", "")));
            // The status list 1,10 matches only the payment's status of 10.
            Assert.Equal(new[] { payment }, Ids(xData.GetSalesData(customer, "", "", "", "1,10")));
        }

        [Fact]
        public void PurchasesDataOfAnAccount()
        {
            WebHost.Start();
            int supplier = Fixtures.Unique();
            int invoice = Purchase(supplier, "TI", amount: 115, date: new DateTime(2024, 1, 5));
            Purchase(supplier, "QT", amount: 60, date: new DateTime(2024, 1, 6));
            int payment = Purchase(supplier, "PM", amount: -115, date: new DateTime(2024, 2, 1));

            // The type filter TI,PM drops the quote.
            Assert.Equal(new[] { invoice, payment }, Ids(xData.GetPurchasesData(supplier, "TI,PM", "", "", "")));
            // With empty types and an empty end date, only the start date applies, so just the
            // later payment remains.
            Assert.Equal(new[] { payment }, Ids(xData.GetPurchasesData(supplier, "", "2024-02-01", "", "")));
        }

        [Fact]
        public void SmsAllocationIsRecomputedFromTheLogDirectlyAndThroughTheService()
        {
            WebHost.Start();
            // A code unique to this test keeps other log rows out of the sums.
            string code = "SMS-" + Fixtures.Unique();
            Func<int, int, int> log = (type, qty) => xData.SaveTyped("recId", typeof(oSMSCreditLog), new oSMSCreditLog { customerCode = code, transactionType = type, qty = qty, transactionDate = DateTime.Now });
            Func<oSMSCredit> credit = () => (oSMSCredit)xData.GetTypedByCriteriaSpecific("recId", typeof(oSMSCredit), "customerCode", code)[0];
            // Allocated 100 + 50 = 150, and 30 used leaves 120 available. The 500 loaded counts
            // toward neither balance.
            log((int)pNums.SMSCreditTransactionType.Allocated, 100);
            log((int)pNums.SMSCreditTransactionType.Allocated, 50);
            log((int)pNums.SMSCreditTransactionType.Used, 30);
            log((int)pNums.SMSCreditTransactionType.Loaded, 500);

            Assert.True(xData.UpdateAllocatedSMS(code, false));
            Assert.Equal(150, credit().allocatedBalance);
            Assert.Equal(120, credit().availableBalance);

            log((int)pNums.SMSCreditTransactionType.Used, 20);
            // Both forms recompute from the whole log: after another 20 used, the allocation stays
            // at 150 and availability falls to 100.
            Assert.True(xData.UpdateAllocatedSMS(code));
            Assert.Equal(150, credit().allocatedBalance);
            Assert.Equal(100, credit().availableBalance);
            // Recomputing twice updates the one credit row for the code rather than adding
            // another.
            Assert.Single(xData.GetTypedByCriteriaSpecific("recId", typeof(oSMSCredit), "customerCode", code));
        }
    }
}
