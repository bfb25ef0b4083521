/*
 * Drives the debtors and subjectives procedures through their xData wrappers. Each test writes
 * account lines for its own Fixtures.Unique surface item through Line, then reads back numbers,
 * report rows or subjectives filtered to that item. The reports span every account, so assertions
 * pick out the test's items by surfaceItemId. Report totals are checked against sums over the same
 * report rather than against fixed figures.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace framework_business.tests
{
    /// <summary>
    /// The medical debtors' and subjectives' stored procedures (db/30_debtors.sql), through the
    /// xData.SalesAndPurchases/.AccountsAndDebtors methods that call them.
    /// </summary>
    public class DebtorsProcTests
    {
        /// <summary>
        /// Saves one account line with place of service 11 and a surname built from the item, so
        /// the report's surname column can be checked. An assistant reference is set only when an
        /// assisted amount is given.
        /// </summary>
        private static void Line(int item, DateTime date, string type, decimal amount, int sequence = 1, int invoiceNo = 0, string icd = "", decimal assisted = 0)
        {
            xData.SaveTyped("recId", typeof(oAccount), new oAccount { surfaceItemId = item, dateOfService = date, procedureType = type, amount = amount, sequence = sequence, invoiceNo = invoiceNo, icd1 = icd, placeOfService = 11, surname = "Age" + item, allocatedAssist = assisted, allocatedAssistReference = assisted == 0 ? "" : "AST" + item });
        }

        [Fact]
        public void InvoiceNumbersAndSequencesAdvance()
        {
            WebHost.Start();
            int item = Fixtures.Unique();
            DateTime date = new DateTime(2024, 3, 10, 9, 0, 0);

            // Asked before any line exists, GetInvoiceNo hands out a number for this item, day,
            // place of service and ICD code.
            int invoice = xData.GetInvoiceNo(date, item, 11, "M75.1");
            int sequence = xData.GetNextSequence(date, item);
            // The line is saved with the date part only, the invoice number and the ICD code, so
            // the later calls can find it.
            Line(item, date.Date, "TI", 100, sequence, invoice, "M75.1");

            Assert.Equal(1, sequence);
            Assert.True(invoice >= xData.GetNextInvNo() - 1);
            // Three hours later on the same day, with the ICD code in lower case, the same invoice
            // is still reused. The time of day and the code's case therefore do not split
            // invoices.
            Assert.Equal(invoice, xData.GetInvoiceNo(date.AddHours(3), item, 11, "m75.1"));
            // A different ICD code, or a different place of service, gets a higher number.
            Assert.True(xData.GetInvoiceNo(date, item, 11, "S42.0") > invoice);
            Assert.True(xData.GetInvoiceNo(date, item, 21, "M75.1") > invoice);
            // With one line saved on that day the next sequence is 2, while the following day
            // starts again at 1.
            Assert.Equal(2, xData.GetNextSequence(date, item));
            Assert.Equal(1, xData.GetNextSequence(date.AddDays(1), item));
        }

        [Fact]
        public void DebtorsAgeReportPutsWhatIsOwedInTheBucketOfItsAge()
        {
            WebHost.Start();
            DateTime asAt = new DateTime(1995, 6, 30);
            int young = Fixtures.Unique(), old = Fixtures.Unique(), settled = Fixtures.Unique();
            // Young's lines, at 5 and 45 days old, fall in Current and Days30.
            Line(young, asAt.AddDays(-5), "TI", 100);
            Line(young, asAt.AddDays(-45), "TI", 200);
            // This line is dated after the as-at date, and its 999 is expected in no bucket and
            // not in the balance.
            Line(young, asAt.AddDays(1), "TI", 999);
            Line(old, asAt.AddDays(-200), "TI", 50);
            Line(old, asAt.AddDays(-95), "TI", 300);
            Line(old, asAt.AddDays(-70), "TI", 80);
            // For old, the expected figures fit only if the PM credit of 120 is used on the oldest
            // debt first and the PA line of -500 is counted nowhere. The credit clears the 50 in
            // Days120 and takes 70 off the 300 in Days90, leaving 230, and 430 owed less 120 gives
            // a balance of 310.
            Line(old, asAt.AddDays(-10), "PM", -120);
            Line(old, asAt.AddDays(-10), "PA", -500, 2);
            // Settled's charge of 60 is cancelled by its payment of 60, so all its buckets and its
            // balance are zero.
            Line(settled, asAt.AddDays(-130), "TI", 60);
            Line(settled, asAt.AddDays(-20), "PM", -60);

            DataTable all = xData.CreateDebtorsAgeReport(asAt, 0);
            // With 2 as the second argument, the report is expected to leave out accounts with
            // nothing owing, as the settled item shows.
            DataTable owing = xData.CreateDebtorsAgeReport(asAt, 2);
            // The Accounts count and totals of this row must agree with the row count and column
            // sums of the full report for the same date.
            DataRow totals = xData.CreateDebtorsAgeReportResult(asAt, 0).Rows[0];
            // Takes the one report row of an item as its five age buckets followed by its balance.
            Func<DataTable, int, decimal[]> buckets = (t, item) => t.Rows.Cast<DataRow>().Where(r => (int)r["surfaceItemId"] == item)
                .Select(r => new[] { "Current", "Days30", "Days60", "Days90", "Days120", "Balance" }.Select(c => (decimal)r[c]).ToArray()).Single();

            Assert.Equal(new[] { 100m, 200m, 0m, 0m, 0m, 300m }, buckets(all, young));
            Assert.Equal(new[] { 0m, 0m, 80m, 230m, 0m, 310m }, buckets(all, old));
            Assert.Equal(new[] { 0m, 0m, 0m, 0m, 0m, 0m }, buckets(all, settled));
            Assert.Equal("Age" + old, all.Rows.Cast<DataRow>().First(r => (int)r["surfaceItemId"] == old)["surname"]);
            Assert.DoesNotContain(owing.Rows.Cast<DataRow>(), r => (int)r["surfaceItemId"] == settled);
            Assert.Equal(all.Rows.Count, (int)totals["Accounts"]);
            Assert.Equal(all.Rows.Cast<DataRow>().Sum(r => (decimal)r["Days90"]), (decimal)totals["Days90"]);
            Assert.Equal(all.Rows.Cast<DataRow>().Sum(r => (decimal)r["Balance"]), (decimal)totals["Balance"]);
        }

        [Fact]
        public void AssistedReportListsTheAssistantsLinesUpToTheDate()
        {
            WebHost.Start();
            int item = Fixtures.Unique();
            // Only the first and third lines carry an assisted amount. The plain line of 100 is
            // expected in neither result.
            Line(item, new DateTime(2024, 2, 1), "TI", 400, assisted: 40);
            Line(item, new DateTime(2024, 2, 2), "TI", 100);
            Line(item, new DateTime(2024, 5, 1), "TI", 500, assisted: 50);

            // With a cut-off between the first two lines and the third, only the line assisted
            // with 40 is listed, along with its reference.
            DataRow[] asAt = xData.CreateDebtorsAssistedReportResult(new DateTime(2024, 3, 1)).Rows.Cast<DataRow>().Where(r => (int)r["surfaceItemId"] == item).ToArray();
            // With no date given, the report also takes in the later line assisted with 50.
            DataRow[] today = xData.CreateDebtorsAssistedReportResult().Rows.Cast<DataRow>().Where(r => (int)r["surfaceItemId"] == item).ToArray();

            Assert.Equal(new[] { 40m }, asAt.Select(r => (decimal)r["allocatedAssist"]));
            Assert.Equal("AST" + item, asAt[0]["allocatedAssistReference"]);
            Assert.Equal(new[] { 40m, 50m }, today.Select(r => (decimal)r["allocatedAssist"]));
        }

        [Fact]
        public void SubjectivesOfASurfaceItemWithAndWithoutTheirNotes()
        {
            WebHost.Start();
            int patient = Fixtures.Unique();
            int complaint = xData.SaveTyped("recId", typeof(oMedicalPatientComplaints), new oMedicalPatientComplaints { surfaceItemId = patient, complaint = "Left shoulder", isActive = true });
            // The visit with the later sign-in is saved first, so the order of the results cannot
            // come from save order.
            int first = xData.SaveTyped("recId", typeof(oMedicalPatientVisitLog), new oMedicalPatientVisitLog { surfaceItemId = patient, signInDate = new DateTime(2024, 4, 2, 8, 0, 0), note = "Better" });
            int second = xData.SaveTyped("recId", typeof(oMedicalPatientVisitLog), new oMedicalPatientVisitLog { surfaceItemId = patient, signInDate = new DateTime(2024, 3, 1, 8, 0, 0), note = "Sore" });
            xData.SaveTyped("recId", typeof(oMedicalPatientSubjectivesLog), new oMedicalPatientSubjectivesLog { visitLogId = first, complaintId = complaint, score = 3 });
            xData.SaveTyped("recId", typeof(oMedicalPatientSubjectivesLog), new oMedicalPatientSubjectivesLog { visitLogId = second, complaintId = complaint, score = 8 });

            DataTable plain = xData.GetSubjectivesBySurfaceItemId(patient);
            DataTable withNotes = xData.GetSubjectivesAndNotesBySurfaceItemId(patient);

            // The plain result is ordered by visit date, earliest first. Each date is shown as
            // year-month-day without its time, and the note column is empty.
            Assert.Equal(new[] { "2024-03-01|8|Left shoulder|", "2024-04-02|3|Left shoulder|" }, plain.Rows.Cast<DataRow>().Select(r => r["date"] + "|" + r["score"] + "|" + r["complaint"] + "|" + r["note"]));
            // The variant with notes carries each visit's note in the same date order.
            Assert.Equal(new[] { "Sore", "Better" }, withNotes.Rows.Cast<DataRow>().Select(r => (string)r["note"]));
            Assert.Equal(complaint, (int)withNotes.Rows[0]["complaintID"]);
        }
    }
}
