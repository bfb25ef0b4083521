/*
 * Builds purchase documents for a supplier from rows saved through xData, then checks the PDF
 * text, the e-mail with its filed note, the supplier header and number padding. Start puts a setup
 * with purchase prefixes into the session and registers the header and body templates, so it must
 * run before any document is built. Purchase saves the rows, and Create builds one document,
 * checks its file name and folder, and returns the text the assertions search. Each test takes a
 * fresh supplier id from Fixtures.Unique, so rows saved by other tests stay out of its totals.
 */
using System;
using System.IO;
using System.Web;
using framework_library;
using Xunit;

namespace framework_business.tests
{
    /// <summary>
    /// Purchase documents as PDF and e-mail and the supplier header, on rows made through the
    /// library.
    /// </summary>
    public class PurchasesDocumentTests
    {
        /// <summary>
        /// The assertions look for the supplier name and the prefixed document number in place of
        /// these placeholders.
        /// </summary>
        private const string header = "<table><tr><td class=\"heading\">{logo}</td><td><h1>{heading}</h1></td></tr>"
            + "<tr><td>{TO}: {oPurchases.name}<br/>{VATNumberLabel} {oPurchases.vatNum}</td>"
            + "<td>{FROM}: {oSetup.customer}<br/>{QuoteNum}{ReceiptNum}{InvoiceNum}{CreditNoteNum}{StatementDate}{AccountNumber}{Reference}</td></tr></table>";
        /// <summary>
        /// The account lines and totals give the figure strings the tests match, such as quantity,
        /// unit fee and nett amount on one line.
        /// </summary>
        private const string body = "{AccountLines}{Totals}<div>{FootNotes}</div>{AdditionalNotes}";
        private static readonly DateTime day = new DateTime(2024, 3, 1);

        /// <summary>
        /// An HttpContext whose session holds the active setup with purchase prefixes, and the
        /// purchase templates; returns the site folder.
        /// </summary>
        private static string Start()
        {
            // WebHost.Start supplies the HttpContext whose Session and Server.MapPath the document
            // code reads, and Create's folder check depends on it.
            HttpContext context = WebHost.Start();
            // The prefixes go on the object returned by utils.CloneObject. Each number assertion
            // expects the prefix followed directly by the number, e.g. PINV then the invoice
            // number.
            oSetup setup = (oSetup)utils.CloneObject(Fixtures.Setup());
            setup.purchaseINVPrefix = "PINV";
            setup.purchaseQTEPrefix = "PQTE";
            setup.purchaseRCTPrefix = "PRCT";
            setup.purchaseCRNPrefix = "PCRN";
            // The setup is stored under the session key osetup and must be there before
            // CreatePurchasesDocument or EmailPurchasesDocument runs.
            context.Session["osetup"] = setup;
            Documents.Template(pNums.TemplateType.Purchases, "Purchases header", header);
            Documents.Template(pNums.TemplateType.Purchases, "Purchases body", body);
            // The site root is returned for tests that read files written under upload, such as
            // the copy attached to the e-mailed note.
            return context.Server.MapPath("~/");
        }

        /// <summary>
        /// Saves one visible row and returns its recId. Every row gets the same supplier name and
        /// account number, a due date thirty days after the row date, and an item code of C plus
        /// the sequence. amount is the VAT-inclusive total, while unitFee is per unit, e.g. qty 2
        /// at 115 with amount 230.
        /// </summary>
        private static int Purchase(int supplier, string type, decimal amount, DateTime date, int invoiceNo = 0, int receiptNo = 0, int sequence = 1, decimal qty = 1, decimal unitFee = 0, string description = "", string allocated = "")
        {
            return xData.SaveTyped("recId", typeof(oPurchases), new oPurchases { surfaceItemId = supplier, itemType = type, amount = amount, dateOfService = date, invoiceNo = invoiceNo, receiptNo = receiptNo, sequence = sequence, qty = qty, unitFee = unitFee, itemCode = "C" + sequence, itemDescription = description, allocatedReference = allocated, isVisible = true, dateDue = date.AddDays(30), name = "Bolt Supplies", accountNo = "BOLT01" });
        }

        /// <summary>
        /// Dates the document on the fixed day and passes number as text. Only the statement uses
        /// from and to. The folder and file name come back through the ref arguments.
        /// </summary>
        private static string Create(int supplier, pNums.DocumentType type, int number, DateTime? from = null, DateTime? to = null)
        {
            string path = "", file = "";
            Assert.True(xPurchases.CreatePurchasesDocument(new oPurchases { surfaceItemId = supplier }, "", day, from, to, ref path, ref file, type, number.ToString()));
            // The file name is the document type, the supplier id and a timestamp to the minute,
            // with parts joined by dashes, then .pdf.
            Assert.Matches("^" + type + "_" + supplier + @"_\d{4}-\d\d-\d\d-\d\d-\d\d\.pdf$", file);
            Assert.Equal(HttpContext.Current.Server.MapPath("~/upload/documents/"), path);
            return Documents.Text(Path.Combine(path, file));
        }

        [Fact]
        public void InvoicePdfLessItsAllocatedPayments()
        {
            Start();
            int supplier = Fixtures.Unique();
            // The tax-invoice number is taken first so that both lines share it as one invoice.
            int no = xData.GetInvoiceNoPurchases("TI");
            // Amounts include VAT at 15%: 230 gives 200 nett, so a unit fee of 115 shows as 100.00
            // and qty 2 as 200.00; 57.50 gives 50 nett.
            int bolts = Purchase(supplier, "TI", 230, day, invoiceNo: no, qty: 2, unitFee: 115, description: "Bolts");
            int nuts = Purchase(supplier, "TI", 57.50m, day, invoiceNo: no, sequence: 2, unitFee: 57.50m, description: "Nuts");
            // The two payments are allocated to the two lines, one as recId plus amount and one as
            // a bare recId. Both are expected to count, so Total Payments is 115 + 57.50 = 172.50.
            Purchase(supplier, "PM", -115, new DateTime(2024, 3, 5), receiptNo: 1, allocated: bolts + ":115.00");
            Purchase(supplier, "PM", -57.50m, new DateTime(2024, 3, 6), receiptNo: 2, allocated: nuts.ToString());

            string text = Create(supplier, pNums.DocumentType.Invoice, no);

            Assert.Contains("TAX INVOICE", text);
            Assert.Contains("PINV" + no, text);
            Assert.Contains("Bolt Supplies", text);
            Assert.Contains("2.0000 100.00 200.00", text);
            Assert.Contains("1.0000 50.00 50.00", text);
            // Traced: nett 200 + 50 = 250, VAT 37.50, total 287.50, less payments of 172.50 leaves
            // 115.00 due.
            Assert.Contains("Nett Amount 250.00 VAT @ 15.0000% 37.50 Total Amount ZAR 287.50 Total Payments 172.50 Amount Due ZAR 115.00", text);
            // The expected due date is the rows' dateDue, thirty days after the fixed day, in the
            // current culture's short date format.
            Assert.Contains("Due Date: " + day.AddDays(30).ToShortDateString(), text);
        }

        [Fact]
        public void QuotePdf()
        {
            Start();
            int supplier = Fixtures.Unique();
            // Quotes draw their number from their own counter and are shown with the PQTE prefix.
            int no = xData.GetQuoteNoPurchases();
            Purchase(supplier, "QT", 115, day, invoiceNo: no, unitFee: 115, description: "Washers");

            string text = Create(supplier, pNums.DocumentType.Quote, no);

            Assert.Contains("PQTE" + no, text);
            Assert.Contains("1.0000 100.00 100.00", text);
            // The 115 inclusive amount splits into 100 nett and 15 VAT.
            Assert.Contains("Nett Amount 100.00 VAT @ 15.0000% 15.00 Total Amount ZAR 115.00", text);
        }

        [Fact]
        public void StatementPdf()
        {
            Start();
            int supplier = Fixtures.Unique();
            // These rows fall before the window, and the invoice of 100 less the payment of 40
            // forms the opening balance of 60.
            Purchase(supplier, "TI", 100, new DateTime(2024, 1, 5), invoiceNo: 1);
            Purchase(supplier, "PM", -40, new DateTime(2024, 1, 20), receiptNo: 1);
            Purchase(supplier, "TI", 50, new DateTime(2024, 2, 10), invoiceNo: 2, description: "February bolts");
            // This quote falls inside the window but must stay off the statement, which the
            // absence of 500.00 checks.
            Purchase(supplier, "QT", 500, new DateTime(2024, 2, 11), invoiceNo: 3);

            // A statement takes no document number, only a from/to window whose start date heads
            // the opening-balance line.
            string text = Create(supplier, pNums.DocumentType.Statement, 0, new DateTime(2024, 2, 1), new DateTime(2024, 2, 29));

            Assert.Contains("STATEMENT", text);
            Assert.Contains("01-Feb-24 Opening Balance 60.00", text);
            // Running balance: the opening 60 plus the 50 invoice gives 110, which is also the
            // balance due.
            Assert.Contains("10-Feb-24 February bolts 50.00 110.00", text);
            Assert.Contains("Balance Due: 110.00", text);
            Assert.DoesNotContain("500.00", text);
        }

        [Fact]
        public void ReceiptPdf()
        {
            Start();
            int supplier = Fixtures.Unique();
            // The receipt number comes from the receipt counter and is stored in receiptNo, not
            // invoiceNo.
            int no = xData.GetNextRecNoPurchases();
            Purchase(supplier, "PM", -40, new DateTime(2024, 1, 20), receiptNo: no, description: "EFT payment");

            string text = Create(supplier, pNums.DocumentType.Receipt, no);

            Assert.Contains("PRCT" + no, text);
            // On a receipt the supplier name is expected after FROM, which is where the header
            // template puts the setup's customer.
            Assert.Contains("FROM: Bolt Supplies", text);
            // The payment of -40 is expected to show as a positive 40.00.
            Assert.Contains("20-Jan-24 EFT payment 40.00", text);
        }

        [Fact]
        public void CreditNotePdf()
        {
            Start();
            int supplier = Fixtures.Unique();
            // Credit notes take their number from the invoice-number call with type CN.
            int no = xData.GetInvoiceNoPurchases("CN");
            Purchase(supplier, "CN", -115, new DateTime(2024, 1, 20), invoiceNo: no, description: "Returned bolts");

            string text = Create(supplier, pNums.DocumentType.CreditNote, no);

            Assert.Contains("PCRN" + no, text);
            // The -115 credit is shown unsigned and, like an invoice, splits into 100 nett and 15
            // VAT.
            Assert.Contains("Returned bolts 115.00", text);
            Assert.Contains("Nett Amount 100.00 VAT @ 15.0000% 15.00 Total Amount ZAR 115.00", text);
        }

        [Fact]
        public void EmailFilesANoteWithACopy()
        {
            string site = Start();
            int supplier = Fixtures.Unique();
            int no = xData.GetQuoteNoPurchases();
            Purchase(supplier, "QT", 115, day, invoiceNo: no, unitFee: 115, description: "Washers");
            string subject = "Purchase order PQTE" + no;

            // The fourth argument is expected as the mail's To, the fifth as its Cc, and the HTML
            // body as the caption of the note filed for the supplier.
            Assert.True(xPurchases.EmailPurchasesDocument(new oPurchases { surfaceItemId = supplier }, "office@test-practice.co.za", subject, "orders@bolt.co.za", "buyer@test-practice.co.za", "", "<p>Please supply.</p>", "", 7, day, null, null, pNums.DocumentType.Quote, no.ToString(), "Test Practice", "Supplier_Notes_Notes"));

            string mail = Documents.Mail(subject);
            Assert.Contains("To: orders@bolt.co.za", mail);
            Assert.Contains("Cc: buyer@test-practice.co.za", mail);
            // The attachment is named like a created document: the type, the supplier id, then the
            // timestamp.
            Assert.Contains("filename=Quote_" + supplier + "_", mail);
            // The note is found by entity and note type and is expected to be filed as a Statement
            // note, even though the document is a quote.
            oNote note = (oNote)xData.GetTypedByCriteriaSpecific("recId", typeof(oNote), "entityId,typeId", supplier + "," + (int)pNums.NoteType.Statement)[0];
            Assert.Equal("<p>Please supply.</p>", note.caption);
            // The attachment belongs to the Notes module and the note's recId. Its folderName,
            // note/ plus the recId, matches where the file is stored on disk.
            oAttachment attachment = (oAttachment)xData.GetTypedByCriteriaSpecific("recId", typeof(oAttachment), "entityId,moduleId", note.recId + "," + (int)pNums.Module.Notes)[0];
            Assert.Equal("note/" + note.recId, attachment.folderName);
            // Reading the stored file back shows it is the quote PDF, because it holds the
            // prefixed quote number.
            Assert.Contains("PQTE" + no, Documents.Text(Path.Combine(site, "upload", "note", note.recId.ToString(), "file", attachment.fileName)));
        }

        [Fact]
        public void SupplierHeaderFromTheContactItem()
        {
            WebHost.Start();
            // The supplier's own fields are on one item, and the contact name is given in mixed
            // case to check normalisation.
            int supplier = Documents.SurfaceItem(Fixtures.Unique(), "Supplier_Details_ContactName=mcDONALD", "Supplier_Details_Email=orders@bolt.co.za",
                "Supplier_Details_VATRegistered=4999999999", "Supplier_Details_PostalAddress=2 Dock Road", "Supplier_Details_AccountCode=BOLT01");
            // A child item points at the supplier through ParentSurfaceItemId and carries a second
            // e-mail address.
            Documents.SurfaceItem(Fixtures.Unique(), "ParentSurfaceItemId=" + supplier, "Contact_Details_Email=sales@bolt.co.za");

            oPurchases header = xPurchases.SetPurchasesContact(supplier);

            // The name is expected with only its first letter upper case and the rest lower case.
            Assert.Equal("Mcdonald", header.name);
            Assert.Equal("orders@bolt.co.za", header.email);
            Assert.Equal("4999999999", header.vatNum);
            Assert.Equal("2 Dock Road", header.postalAddress);
            Assert.Equal("BOLT01", header.accountNo);
            // The child contact's address becomes the copy address, while the supplier's own
            // address stays the main one.
            Assert.Equal("sales@bolt.co.za", header.emailCC);
        }

        [Fact]
        public void TransactionNumbersArePaddedBetweenPrefixAndNumber()
        {
            // Length is the total width including the prefix: width 9 with PINV leaves five
            // digits, so 42 becomes 00042.
            Assert.Equal("PINV00042", xPurchases.BuildNextTransactionNumber("PINV", 9, 42));
            // When the prefix and number already reach the width, nothing is padded or cut: PINV42
            // is six characters for a width of 5.
            Assert.Equal("PINV42", xPurchases.BuildNextTransactionNumber("PINV", 5, 42));
            // A negative number is expected to become 1, padded to four digits after the
            // two-letter prefix to reach width 6.
            Assert.Equal("PQ0001", xPurchases.BuildNextTransactionNumber("PQ", 6, -3));
        }
    }
}
