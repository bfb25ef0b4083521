/*
 * Tests the sales document paths of xSales end to end: each test saves oSales rows, and for the
 * tenant layout line rows in publ_ tables, then calls the library and checks the result. PDF tests
 * go through Start, which puts the active setup in the session and stores the header and body
 * templates, and through Create, which makes the document and returns its text from pdftotext with
 * white space collapsed, so the expected strings are single-spaced. The other tests check customer
 * and contact headers, running balances, number padding and stock pick columns, and the e-mail
 * path, which saves a note with the PDF attached. Fixtures.Unique gives each test its own customer
 * key, so rows left behind by other tests or earlier runs do not match.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using framework_business.objects.custom;
using framework_library;
using Xunit;

namespace framework_business.tests
{
    /// <summary>
    /// Sales documents as PDF (default layout and CAPI-1) and e-mail, numbering, running totals
    /// and the customer header, on rows made through the library.
    /// </summary>
    public class SalesDocumentTests
    {
        /// <summary>
        /// Header template with the placeholders the document builder fills in; the expected texts
        /// like "From: Acme Traders" and "VAT Number:" come from these cells once they are filled.
        /// </summary>
        private const string header = "<table><tr><td class=\"heading\">{logo}</td><td><h1>{heading}</h1></td></tr>"
            + "<tr><td>{To}: {oSales.name}<br/>{oSales.postalAddress}<br/>{ToTaxDisplayname} {ToTaxNumber}</td>"
            + "<td>{From}: {FromName}<br/>{DocNum}{DocDate}{AccountNumber}{Reference}{Attention}</td></tr></table>";
        /// <summary>
        /// Body template: the lines table, the totals block, then the notes; the assertions on
        /// "Nett Amount … Total Amount" read the {Totals} part.
        /// </summary>
        private const string body = "{AccountLines}{Totals}<div>{FootNotes}</div>{AdditionalNotes}";
        /// <summary>
        /// Fixed document date, 1 March 2024, so due dates and numbering do not depend on the
        /// clock; the due date checked in InvoicePdf is this plus 30 days, 31 March 2024.
        /// </summary>
        private static readonly DateTime day = new DateTime(2024, 3, 1);

        /// <summary>
        /// An HttpContext with the active setup in the session (under another code for a tenant
        /// layout) and the sales templates; returns the site folder.
        /// </summary>
        private static string Start(string layout = null)
        {
            // Gives a current HttpContext with a session and server paths, which the library reads
            // through HttpContext.Current.
            HttpContext context = WebHost.Start();
            // The session gets a clone of the active setup, so the layout code below is set on
            // that clone.
            oSetup setup = (oSetup)utils.CloneObject(Fixtures.Setup());
            // With no layout the code stays TEST-1 and the default layout is used; "CAPI-1"
            // selects the tenant layout.
            setup.code = layout ?? setup.code;
            context.Session["osetup"] = setup;
            // Template only writes when the stored content differs, so each test can call this
            // without piling up rows.
            Documents.Template(pNums.TemplateType.Sales, "Sales header", header);
            Documents.Template(pNums.TemplateType.Sales, "Sales body", body);
            // Site root on disk, used by the e-mail test to find the note attachment.
            return context.Server.MapPath("~/");
        }

        /// <summary>
        /// Saves one sales row for the customer and returns its recId; amounts are VAT-inclusive at
        /// 15%, and every row shares the same name, account and address so the header text is the
        /// same in all tests.
        /// </summary>
        private static int Sale(int customer, string type, decimal amount, DateTime date, int invoiceNo = 0, int receiptNo = 0, int sequence = 1, decimal qty = 1, decimal unitFee = 0, string code = "", string description = "")
        {
            return xData.SaveTyped("recId", typeof(oSales), new oSales { surfaceItemId = customer, itemType = type, amount = amount, dateOfService = date, invoiceNo = invoiceNo, receiptNo = receiptNo, sequence = sequence, qty = qty, unitFee = unitFee, itemCode = code, itemDescription = description, isVisible = true, vatRate = 15, dateDue = date.AddDays(30), name = "Acme Traders", accountNo = "ACME01", postalAddress = "1 Main Road,Cape Town" });
        }

        /// <summary>
        /// Makes the document through the library, checks where it was written and returns its
        /// collapsed text; main defaults to a row holding only the customer key.
        /// </summary>
        private static string Create(int customer, pNums.DocumentType type, int number, DateTime? from = null, DateTime? to = null, oSales main = null)
        {
            string path = "", file = "";
            // path and file are filled by the library through ref; the call must report success
            // before they are read.
            Assert.True(xSales.CreateSalesDocument(main ?? new oSales { surfaceItemId = customer }, "", day, from, to, ref path, ref file, type, number.ToString()));
            // File name is type, customer and a minute timestamp, e.g.
            // Invoice_123_2024-03-01-10-15.pdf.
            Assert.Matches("^" + type + "_" + customer + @"_\d{4}-\d\d-\d\d-\d\d-\d\d\.pdf$", file);
            // The document must land in upload/documents under the site root.
            Assert.Equal(Path.Combine(HttpContext.Current.Server.MapPath("~/upload/documents/"), file), Path.Combine(path, file));
            return Documents.Text(Path.Combine(path, file));
        }

        [Fact]
        public void InvoicePdf()
        {
            Start();
            int customer = Fixtures.Unique();
            // Takes the next TI number from the library so the document number matches the rows
            // saved below.
            int no = xData.GetInvoiceNoSales("TI");
            // 230 incl. VAT for 2 × 115; the document is expected to show these ex VAT: 2 × 100.00
            // = 200.00.
            Sale(customer, "TI", 230, day, invoiceNo: no, qty: 2, unitFee: 115, code: "W1", description: "Widget");
            Sale(customer, "TI", 57.50m, day, invoiceNo: no, sequence: 2, unitFee: 57.50m, code: "S1", description: "Service");
            // A zero-amount row with only a description must still print as a line.
            Sale(customer, "TI", 0, day, invoiceNo: no, sequence: 3, description: "Delivery included");

            string text = Create(customer, pNums.DocumentType.Invoice, no);

            Assert.Contains("TAX INVOICE", text);
            Assert.Contains("INV" + no, text);
            Assert.Contains("Acme Traders", text);
            Assert.Contains("2.0000 100.00 200.00", text);
            Assert.Contains("1.0000 50.00 50.00", text);
            Assert.Contains("Delivery included", text);
            // 200 + 50 = 250 nett, 15% gives 37.50, total 287.50, which is the sum of the saved
            // amounts 230 + 57.50.
            Assert.Contains("Nett Amount 250.00 VAT @ 15.0000% 37.50 Total Amount ZAR 287.50", text);
            Assert.Contains("Due Date: " + day.AddDays(30).ToShortDateString(), text);
        }

        [Fact]
        public void QuotePdf()
        {
            Start();
            int customer = Fixtures.Unique();
            int no = xData.GetQuoteNoSales();
            Sale(customer, "QT", 115, day, invoiceNo: no, unitFee: 115, code: "W1", description: "Widget");

            string text = Create(customer, pNums.DocumentType.Quote, no);

            Assert.Contains("QTE" + no, text);
            Assert.Contains("Acme Traders", text);
            Assert.Contains("1.0000 100.00 100.00", text);
            Assert.Contains("Nett Amount 100.00 VAT @ 15.0000% 15.00 Total Amount ZAR 115.00", text);
        }

        [Fact]
        public void StatementPdf()
        {
            Start();
            int customer = Fixtures.Unique();
            // January rows: invoice 100 and payment -40 fall before the statement period.
            Sale(customer, "TI", 100, new DateTime(2024, 1, 5), invoiceNo: 1);
            Sale(customer, "PM", -40, new DateTime(2024, 1, 20), receiptNo: 1);
            Sale(customer, "TI", 50, new DateTime(2024, 2, 10), invoiceNo: 2, description: "February invoice");
            // A quote inside the period must stay out of the statement.
            Sale(customer, "QT", 500, new DateTime(2024, 2, 11), invoiceNo: 3);

            // Period is February 2024; the opening balance is what came before it: 100 - 40 = 60.
            string text = Create(customer, pNums.DocumentType.Statement, 0, new DateTime(2024, 2, 1), new DateTime(2024, 2, 29));

            Assert.Contains("STATEMENT", text);
            Assert.Contains("01-Feb-24 Opening Balance 60.00", text);
            // Each period line shows its amount and the balance after it: 60 + 50 = 110.
            Assert.Contains("10-Feb-24 February invoice 50.00 110.00", text);
            Assert.Contains("Balance Due: 110.00", text);
            Assert.DoesNotContain("500.00", text);
        }

        [Fact]
        public void ReceiptPdf()
        {
            Start();
            int customer = Fixtures.Unique();
            // Receipt numbers come from their own counter, not the invoice one.
            int no = xData.GetNextRecNoSales();
            Sale(customer, "PM", -40, new DateTime(2024, 1, 20), receiptNo: no, description: "EFT payment");

            string text = Create(customer, pNums.DocumentType.Receipt, no);

            Assert.Contains("RCT" + no, text);
            Assert.Contains("From: Acme Traders", text);
            // The payment is saved as -40 but printed as a positive 40.00.
            Assert.Contains("20-Jan-24 EFT payment 40.00", text);
        }

        [Fact]
        public void CreditNotePdf()
        {
            Start();
            int customer = Fixtures.Unique();
            int no = xData.GetInvoiceNoSales("CN");
            // Credit note saved negative, -115 incl. VAT.
            Sale(customer, "CN", -115, new DateTime(2024, 1, 20), invoiceNo: no, description: "Returned widget");

            string text = Create(customer, pNums.DocumentType.CreditNote, no);

            Assert.Contains("CRN" + no, text);
            Assert.Contains("Returned widget 115.00", text);
            // Totals print as positive: 115 / 1.15 = 100 nett, 15 VAT.
            Assert.Contains("Nett Amount 100.00 VAT @ 15.0000% 15.00 Total Amount ZAR 115.00", text);
        }

        [Fact]
        public void InvoicePdfCapi()
        {
            Start("CAPI-1");
            int customer = Fixtures.Unique();
            // Key of the main sales row; the line rows below point to it through
            // ParentSurfaceItemId.
            int order = Fixtures.Unique();
            int no = xData.GetInvoiceNoSales("TI");
            string tradingName = "Acme " + Fixtures.Unique();
            // The customer item on a surface of its own; the test expects its VATRegistered value
            // to be printed as the VAT number.
            Documents.SurfaceItem(Fixtures.Unique(), "Customer_Details_CustomerTradingName=" + tradingName, "Customer_Details_CustomerVATRegistered=4123456789");
            // Main row amount 517.50 is what the totals block must print as the total.
            xData.SaveTyped("recId", typeof(oSales), new oSales { surfaceItemId = customer, itemType = "TI", invoiceNo = no, amount = 517.50m, name = tradingName, isVisible = true, dateOfService = day });
            // Line rows go to the publ_ tables, the prefix passed as the last argument; 4 × 2.5 kg
            // = 10 kg here.
            xData.SaveTyped("recId", typeof(oSalesItemsFinal), new oSalesItemsFinal { itemID = order + 1, surfaceId = 1, isActive = true, ParentSurfaceItemId = order, SalesItemsFinal_SalesItemsFinal_SalesItemsFinalPartNumber = "P-100", SalesItemsFinal_SalesItemsFinal_SalesItemsFinalDescription = "Pump", SalesItemsFinal_SalesItemsFinal_SalesItemsFinalWeightKG = 2.5m, SalesItemsFinal_SalesItemsFinal_SalesItemsFinalQuantityRequired = 4, SalesItemsFinal_SalesItemsFinal_SalesItemsFinalUnitPriceZAR = 100, SalesItemsFinal_SalesItemsFinal_SalesItemsFinalTotalPriceZAR = 400 }, "publ_");
            xData.SaveTyped("recId", typeof(oSalesItemsFinal), new oSalesItemsFinal { itemID = order + 2, surfaceId = 1, isActive = true, ParentSurfaceItemId = order, SalesItemsFinal_SalesItemsFinal_SalesItemsFinalPartNumber = "P-200", SalesItemsFinal_SalesItemsFinal_SalesItemsFinalDescription = "Valve", SalesItemsFinal_SalesItemsFinal_SalesItemsFinalWeightKG = 1, SalesItemsFinal_SalesItemsFinal_SalesItemsFinalQuantityRequired = 1, SalesItemsFinal_SalesItemsFinal_SalesItemsFinalUnitPriceZAR = 50, SalesItemsFinal_SalesItemsFinal_SalesItemsFinalTotalPriceZAR = 50 }, "publ_");

            // main carries recId = order so the CAPI-1 layout can pick up the two line rows linked
            // to it.
            string text = Create(customer, pNums.DocumentType.Invoice, no, main: new oSales { recId = order, surfaceItemId = customer });

            Assert.Contains("INV" + no, text);
            Assert.Contains("VAT Number: 4123456789", text);
            Assert.Contains("P-100 Pump 2.50 4 100.00 400.00", text);
            Assert.Contains("P-200 Valve 1.00 1 50.00 50.00", text);
            // 400 + 50 = 450 nett, VAT 67.50, total 517.50; weight 4 × 2.5 + 1 × 1 = 11.00 kg;
            // with no payments the amount due equals the total.
            Assert.Contains("Nett Amount 450.00 VAT @ 15.0000% 67.50 Total Amount ZAR 517.50 Total Weight 11.00 kg Total Payments 0.00 Amount Due ZAR 517.50", text);
        }

        [Fact]
        public void QuotePdfCapi()
        {
            Start("CAPI-1");
            int customer = Fixtures.Unique();
            int no = xData.GetQuoteNoSales();
            xData.SaveTyped("recId", typeof(oSales), new oSales { surfaceItemId = customer, itemType = "QT", invoiceNo = no, amount = 460, vatRate = 15, isVisible = true, dateOfService = day });
            // Quote lines here hang off the customer key itself, not a main row key.
            xData.SaveTyped("recId", typeof(oQuoteItemsFinal), new oQuoteItemsFinal { itemID = customer + 1, surfaceId = 1, isActive = true, ParentSurfaceItemId = customer, QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalPartNumber = "P-300", QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalDescription = "Motor", QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalWeightKG = 3, QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalQuantityAvailable = 2, QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalUnitPriceZAR = 200, QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalTotalPriceZAR = 400 }, "publ_");
            // Second line with a large price that must not appear.
            xData.SaveTyped("recId", typeof(oQuoteItemsFinal), new oQuoteItemsFinal { itemID = customer + 2, surfaceId = 1, isActive = true, ParentSurfaceItemId = customer, QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalPartNumber = "P-999", QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalTotalPriceZAR = 999 }, "publ_");
            // Only the P-300 row gets status 1; the quote is expected to list just that row.
            xData.RunCustomQuery("UPDATE publ_QuoteItemsFinal SET status = 1 WHERE itemID = " + (customer + 1));

            string text = Create(customer, pNums.DocumentType.Quote, no);

            Assert.Contains("QTE" + no, text);
            Assert.Contains("P-300 Motor 3.00 2 200.00 400.00", text);
            Assert.DoesNotContain("P-999", text);
            // Quote totals say Subtotal rather than Nett Amount; 400 + 15% = 460, weight 3 × 2 =
            // 6.00 kg.
            Assert.Contains("Subtotal 400.00 VAT @ 15.0000% 60.00 Total Amount ZAR 460.00 Total Weight 6.00 kg", text);
        }

        [Fact]
        public void EmailFilesANoteWithACopy()
        {
            string site = Start();
            int customer = Fixtures.Unique();
            int no = xData.GetInvoiceNoSales("TI");
            Sale(customer, "TI", 115, day, invoiceNo: no, unitFee: 115, code: "W1");
            string subject = "Invoice INV" + no;

            // Sends from the practice address to the customer; the mail ends up as an .eml file in
            // the pickup folder, and a note under the field name Customer_Notes_Notes is saved for
            // the customer.
            Assert.True(xSales.EmailSalesDocument(new oSales { surfaceItemId = customer }, "office@test-practice.co.za", subject, "accounts@acme.co.za", "", "", "<p>Please find your invoice attached.</p>", "", 7, day, null, null, pNums.DocumentType.Invoice, no.ToString(), "Test Practice", "Customer_Notes_Notes"));

            // Found by subject; Documents.Mail fails unless exactly one mail has it, so the number
            // in the subject keeps runs apart.
            string mail = Documents.Mail(subject);
            Assert.Contains("To: accounts@acme.co.za", mail);
            // The attachment name starts with Invoice_ and the customer key, quoted or not.
            Assert.Matches("name=\"?Invoice_" + customer + "_", mail);
            // The note is filed under NoteType.Statement for the customer, whatever the document
            // type.
            oNote note = (oNote)xData.GetTypedByCriteriaSpecific("recId", typeof(oNote), "entityId,typeId", customer + "," + (int)pNums.NoteType.Statement)[0];
            Assert.Equal(subject, note.title);
            Assert.Equal("Customer_Notes_Notes", note.fieldName);
            // The attachment belongs to the note through the Notes module.
            oAttachment attachment = (oAttachment)xData.GetTypedByCriteriaSpecific("recId", typeof(oAttachment), "entityId,moduleId", note.recId + "," + (int)pNums.Module.Notes)[0];
            Assert.Equal("note/" + note.recId, attachment.folderName);
            // Stored as the note id, an underscore and nine lower-case letters or digits.
            Assert.Matches("^" + note.recId + "_[a-z0-9]{9}\\.pdf$", attachment.fileName);
            // The attached copy sits under upload/note/{id}/file and must be the same invoice.
            Assert.Contains("INV" + no, Documents.Text(Path.Combine(site, "upload", "note", note.recId.ToString(), "file", attachment.fileName)));
        }

        [Fact]
        public void CustomerHeaderFromTheCustomerItem()
        {
            WebHost.Start();
            // Customer item fields; the address keeps its ~|~ separator in the header.
            int customer = Documents.SurfaceItem(Fixtures.Unique(), "Customer_Details_CustomerTradingName=ACME LTD", "Customer_Details_CustomerPrimaryEmail=accounts@acme.co.za",
                "Customer_Details_CustomerVATRegistered=Yes", "Customer_Details_CustomerPostalAddress=1 Main Road~|~Cape Town", "Customer_Details_CustomerCode=ACME01");
            int contacts = Fixtures.Unique();
            // Contacts live on another surface and are tied to the customer through
            // ParentSurfaceItemId.
            Documents.SurfaceItem(contacts, "ParentSurfaceItemId=" + customer, "Contact_Details_Email=jane@acme.co.za");
            // An entry that is not an address must be dropped from the CC list.
            Documents.SurfaceItem(contacts, "ParentSurfaceItemId=" + customer, "Contact_Details_Email=not an address");
            Documents.SurfaceItem(contacts, "ParentSurfaceItemId=" + customer, "Contact_Details_Email=sam@acme.co.za");

            oSales header = xSales.SetSalesCustomer(customer);

            Assert.Equal(customer, header.surfaceItemId);
            // Names are expected with the first letter upper case and the rest lower: ACME LTD
            // becomes Acme ltd.
            Assert.Equal("Acme ltd", header.name);
            Assert.Equal("accounts@acme.co.za", header.email);
            // A VATRegistered value of "Yes" is not a number and must leave vatNum empty.
            Assert.Equal("", header.vatNum);
            Assert.Equal("1 Main Road~|~Cape Town", header.postalAddress);
            Assert.Equal("ACME01", header.accountNo);
            // Valid contact addresses joined with ';' in saved order.
            Assert.Equal("jane@acme.co.za;sam@acme.co.za", header.emailCC);
        }

        [Fact]
        public void ContactHeaderFallsBackToAnyNameAndEmail()
        {
            WebHost.Start();
            // A contact with no customer fields; name, email and VAT number are to be taken from
            // the contact's own fields.
            int contact = Documents.SurfaceItem(Fixtures.Unique(), "Contact_Details_FullName=JOHN SMITH", "Contact_Details_Email=john@acme.co.za", "Contact_Details_CustomerVATRegistered=4123456789");

            oSales header = xSales.SetSalesContact(contact);

            Assert.Equal("John smith", header.name);
            Assert.Equal("john@acme.co.za", header.email);
            Assert.Equal("4123456789", header.vatNum);
            // No linked contacts give an empty CC, not null.
            Assert.Equal("", header.emailCC);
        }

        [Fact]
        public void RunningTotalsKeepQuotesApart()
        {
            WebHost.Start();
            int customer = Fixtures.Unique();
            int invoice = Sale(customer, "TI", 100, new DateTime(2024, 1, 5));
            int quote = Sale(customer, "QT", 500, new DateTime(2024, 1, 6));
            int payment = Sale(customer, "PM", -40, new DateTime(2024, 1, 20));

            // Recomputes runningBal over all the customer's rows in date order.
            xSales.UpdateRunningTotals(customer.ToString());

            Func<int, decimal> balance = id => ((oSales)xData.GetTypedByCriteriaSpecific("recId", typeof(oSales), "recId", id.ToString())[0]).runningBal;
            Assert.Equal(100m, balance(invoice));
            // The quote is skipped in the customer balance: 100 - 40 = 60, not 560.
            Assert.Equal(60m, balance(payment));
            // The quote's own balance is only its amount, 500.
            Assert.Equal(500m, balance(quote));
        }

        [Fact]
        public void TransactionNumbersArePaddedBetweenPrefixAndNumber()
        {
            // The width counts the prefix: INV plus five digits makes eight characters.
            Assert.Equal("INV00042", xSales.BuildNextTransactionNumber("INV", 8, 42));
            // When the number already fills the width no zeros are added.
            Assert.Equal("INV42", xSales.BuildNextTransactionNumber("INV", 5, 42));
            // The expectation is that number 0 yields 1, padded to six characters.
            Assert.Equal("QT0001", xSales.BuildNextTransactionNumber("QT", 6, 0));
        }

        [Fact]
        public void StockPickCountsStandUnderTheirHeadings()
        {
            Start("CAPI-1");
            // 10 available, 3 picked, so 7 are still outstanding.
            oPurchaseOrderPickingSlipQuoteItemFinal item = new oPurchaseOrderPickingSlipQuoteItemFinal { QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalQuantityAvailable = 10, Available = 3, WarehouseLocation = "W1", Location = "B7", LocationBin = "T2" };

            // Builds the stock pick lines table as HTML for one item.
            string html = xSales.BuildSalesInvoiceLines(new ArrayList { item }, pNums.TemplateType.StockPick, true, null, pNums.DocumentType.Quote);

            // Splits the HTML into rows of cell texts with inner tags stripped; row 0 holds the
            // headings, row 1 the item.
            string[][] rows = Regex.Matches(html, "<tr.*?</tr>", RegexOptions.Singleline).Cast<Match>()
                .Select(r => Regex.Matches(r.Value, "<td[^>]*>(.*?)</td>", RegexOptions.Singleline).Cast<Match>().Select(c => Regex.Replace(c.Groups[1].Value, "<[^>]+>", "")).ToArray()).ToArray();
            // Columns are found by heading, so the test holds whatever order the columns come in.
            Assert.Equal("3", rows[1][Array.IndexOf(rows[0], "Picked")]);
            Assert.Equal("7", rows[1][Array.IndexOf(rows[0], "Outstanding")]);
            Assert.Equal("T2", rows[1][Array.IndexOf(rows[0], "Tote /Bin")]);
        }
    }
}
