/*
 * Turns stored purchase rows into PDF statements, invoices, quotes, receipts and credit notes,
 * emails them, and records each sent file as a note with an attachment. EmailPurchasesDocument
 * calls CreatePurchasesDocument. That method loads the rows for the document type, fills the
 * header template's placeholders, fills the body through the line, totals, footnote and extra-note
 * builders, and writes a PDF under ~/upload/documents/. It hands the folder and file name back
 * through ref parameters. If sending works, AddCreateStatementNote saves a note and copies the PDF
 * beside it. One ArrayList is loaded once and passed to every builder; the type of its elements
 * depends on the document type, and the statement totals reverse it in place. Smaller helpers fill
 * the email template, read contact fields and cc addresses, and format document numbers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Security.Policy;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using framework_library;

namespace framework_business
{
    /// <summary>
    /// Holds only static methods and keeps no state between calls. Several methods resolve paths
    /// with HttpContext.Current.Server.MapPath, so they only work while an ASP.NET request is being
    /// handled. Company settings come from handler.ReturnSetup() each time they are needed.
    /// </summary>
    public class xPurchases
    {
        /// <summary>
        /// Saves a Statement-type note against the surface item, then an attachment record pointing
        /// at a copy of the generated file. The note must be saved first, because its new recId
        /// becomes the attachment's entityId, file name prefix and folder.
        /// </summary>
        public static void AddCreateStatementNote(int noteEntityId, string noteTitle, string noteCaption,
                                                     string statementPath, string statementFile, int userId, string fieldName)
        {



            try
            {
                //Add note details
                oNote note = new oNote();
                // GetHashCode on an int-backed enum returns its numeric value, so the enum's
                // integer is what gets stored. The note is filed under the Surface module, while
                // the attachment below uses the Notes module.
                note.moduleId = pNums.Module.Surface.GetHashCode();

                note.typeId = pNums.NoteType.Statement.GetHashCode();
                note.entityId = noteEntityId;
                note.title = noteTitle;
                note.caption = noteCaption;
                note.dateSaved = DateTime.Now;
                note.userIdSaved = userId;
                note.isActive = true;
                note.fieldName = fieldName;
                // SaveTyped returns the key of the new row, and that key is written back so the
                // attachment below can refer to it.
                note.recId = xData.SaveTyped("recId", typeof(oNote), note, "pal_", false, null);

                oAttachment newFileRecord = new oAttachment();
                newFileRecord.dateSaved = System.DateTime.Now;

                newFileRecord.display = note.title;
                newFileRecord.entityId = note.recId;
                // Keeps everything from the first dot of the source name onward as the extension.
                // For example, recId 310 and "Invoice_57_x.pdf" give "310_" plus nine random
                // characters plus ".pdf". A source name with no dot makes IndexOf return -1,
                // Substring then throws, and the catch below handles it.
                newFileRecord.fileName = newFileRecord.entityId.ToString() + "_" + framework_library.utils.RandomString(9, true) + statementFile.Substring(statementFile.IndexOf("."), statementFile.Length - statementFile.IndexOf("."));
                // This relative folder is stored on the record and is also used below to build the
                // physical path ~/upload/note/{recId}/file/.
                newFileRecord.folderName = "note/" + note.recId.ToString();
                newFileRecord.isActive = true;
                newFileRecord.moduleId = pNums.Module.Notes.GetHashCode();
                newFileRecord.typeId = pNums.AttachmentType.Document.GetHashCode();

                newFileRecord.userIdSaved = note.userIdSaved;

                //create the folder if it does not exist
                string folderPath = HttpContext.Current.Server.MapPath("~/upload/" + newFileRecord.folderName + "/file/");
                // Makes sure the target directory exists before the copy; File.Copy does not
                // create missing folders.
                utils.validateFolder(folderPath);
                // File.Copy without the overwrite flag throws if the target already exists. The
                // copy happens before the attachment row is saved, so a failed copy leaves a note
                // with no attachment record rather than a record pointing at a missing file.
                System.IO.File.Copy(statementPath + statementFile, folderPath + newFileRecord.fileName);

                //Save the file uploaded
                newFileRecord.recId = xData.SaveTyped("recId", typeof(oAttachment), newFileRecord, "pal_", false, null);

            }
            catch (Exception ex)
            {
                // The exception is passed to the shared handler and not rethrown, so a caller such
                // as EmailPurchasesDocument still gets its own result even when saving the note or
                // copying the file fails.
                exception.HandleException("enquiry:", MethodBase.GetCurrentMethod().Name, ex, userId, true);

            }

        }


        /// <summary>
        /// Builds the statement table: a header row, an optional opening-balance row, then one row
        /// per non-quote entry dated inside the range. It sets RunningBalance on the view objects
        /// it is given, so the rows in purchasesList are changed as well as read. The accountMain
        /// and purchasesView parameters are not read here.
        /// </summary>
        static string BuildPurchasesStatementLines(oPurchases accountMain, ArrayList purchasesList, ovPurchasesView purchasesView,
                                                                       DateTime? statementDateFrom = null, DateTime? statementDateTo = null)
        {

            StringBuilder accountLines = new StringBuilder();
            decimal openBalance;
            openBalance = 0;
            try
            {
                // The opening balance adds up the earlier rows as the running balance below does:
                // invoiced amounts less payments, whatever their stored sign.
                if (statementDateFrom != null)  //Calc the openbalance 
                {
                    // Every row dated before the start date counts here, whatever its item type.
                    // For example, an earlier row with Invoiced 100 and Received -40 adds 100 - 40
                    // = 60, and the same numbers with Received 40 give the same 60.
                    foreach (ovPurchasesView purchasesAccountView in purchasesList)
                    {
                        if (purchasesAccountView.dateOfService < statementDateFrom)
                        {
                            openBalance = openBalance + purchasesAccountView.Invoiced - Math.Abs(purchasesAccountView.Received);
                        }

                    }

                }

                decimal lineBalance;
                lineBalance = 0;

                // The running balance starts at zero and covers every non-quote row in list order,
                // including rows before the start date. A row's balance is therefore the total to
                // date, not the total since the opening balance. For example, rows (100, 0) then
                // (0, 30) carry balances 100 and 70.
                foreach (ovPurchasesView purchasesAccountView in purchasesList)
                {

                    // Rows whose itemType is "QT" never change the running balance and are never
                    // printed.
                    if (purchasesAccountView.itemType != "QT")
                    {
                        lineBalance = lineBalance + purchasesAccountView.Invoiced;
                        lineBalance = lineBalance + Math.Abs(purchasesAccountView.Received) * -1;
                        purchasesAccountView.RunningBalance = lineBalance;
                    }
                }

                accountLines.AppendLine("<table cellpadding='1' style='width:100%;'>");

                accountLines.AppendLine("<tr style='background-color: #F0F0F0;border-bottom: 1px solid #000000;'>");
                accountLines.AppendLine("<td style='width:15%;'><b>Date</b></td>");
                accountLines.AppendLine("<td style='width:25%;'><b>Activity</b></td>");
                accountLines.AppendLine("<td style='width:15%; text-align:center;'><b>Reference</b></td>");
                accountLines.AppendLine("<td style='width:15%; text-align:right;'><b>Amount</b></td>");
                accountLines.AppendLine("<td style='width:15%; text-align:right;'><b>Payments</b></td>");
                accountLines.AppendLine("<td style='width:15%; text-align:right;'><b>Balance ZAR</b></td>");
                accountLines.AppendLine("</tr>");

                // The opening row shows only the start date and the balance worked out above; its
                // amount and payment cells stay empty.
                if (statementDateFrom != null)
                {
                    accountLines.AppendLine("<tr>");
                    accountLines.AppendLine("<td>" + ((DateTime)statementDateFrom).ToString("dd-MMM-yy") + "</td>");
                    accountLines.AppendLine("<td>Opening Balance</td>");
                    accountLines.AppendLine("<td style='text-align:center;'></td>");
                    accountLines.AppendLine("<td style='text-align:right;'></td>");
                    accountLines.AppendLine("<td style='text-align:right;'></td>");
                    accountLines.AppendLine("<td style='text-align:right;'>" + String.Format("{0:F2}", openBalance) + "</td>");
                    accountLines.AppendLine("</tr>");
                }

                foreach (ovPurchasesView purchasesAccountView in purchasesList)
                {
                    if (purchasesAccountView.itemType != "QT")
                    {
                        // Both bounds are inclusive and compare whole dates only. If either bound
                        // is null, comparing with a null DateTime? is false in C#, so no rows are
                        // printed at all.
                        if (purchasesAccountView.dateOfService.Date >= statementDateFrom &&
                            purchasesAccountView.dateOfService.Date <= statementDateTo)
                        {

                            accountLines.AppendLine("<tr>");
                            accountLines.AppendLine("<td>" + purchasesAccountView.dateOfService.ToString("dd-MMM-yy") + "</td>");
                            accountLines.AppendLine("<td>" + purchasesAccountView.Display + "</td>");
                            accountLines.AppendLine("<td style='text-align:center;'>" + purchasesAccountView.reference + "</td>");
                            // Only positive amounts are shown. Zero or negative Invoiced or
                            // Received values leave their cell empty, although they still counted
                            // toward RunningBalance above.
                            if (purchasesAccountView.Invoiced > 0)
                                accountLines.AppendLine("<td style='text-align:right;'>" + String.Format("{0:F2}", purchasesAccountView.Invoiced) + "</td>");
                            else
                                accountLines.AppendLine("<td style='text-align:right;'></td>");
                            if (purchasesAccountView.Received > 0)
                                accountLines.AppendLine("<td style='text-align:right;'>" + String.Format("{0:F2}", purchasesAccountView.Received) + "</td>");
                            else
                                accountLines.AppendLine("<td style='text-align:right;'></td>");
                            accountLines.AppendLine("<td style='text-align:right;'>" + String.Format("{0:F2}", purchasesAccountView.RunningBalance) + "</td>");

                            accountLines.AppendLine("</tr>");
                        }
                    }
                }
                accountLines.AppendLine("</table> ");
            }
            catch (Exception ex)
            {
                // Rethrown as a plain Exception whose message is the method name, a colon and the
                // original message; the original exception is not attached as the inner exception.
                throw new Exception(MethodBase.GetCurrentMethod().Name + ":" + ex.Message);
            }

            return accountLines.ToString();

        }

        /// <summary>
        /// Builds a four-column table listing every row it is given, with no date or type filter.
        /// It is used for both receipts and credit notes. The accountMain and purchasesView
        /// parameters are not read.
        /// </summary>
        static string BuildPurchasesReceiptLines(oPurchases accountMain, ArrayList purchasesList, ovPurchasesView purchasesView)
        {

            StringBuilder accountLines = new StringBuilder();
            try
            {
                accountLines.AppendLine("<table cellpadding='1' style='width:100%;'>");

                accountLines.AppendLine("<tr style='background-color: #F0F0F0;border-bottom: 1px solid #000000;'>");
                accountLines.AppendLine("<td style='width:15%;'><b>Date</b></td>");
                accountLines.AppendLine("<td style='width:55%;'><b>Description</b></td>");
                accountLines.AppendLine("<td style='width:15%; text-align:center;'><b>Reference</b></td>");
                accountLines.AppendLine("<td style='width:15%; text-align:right;'><b>Payments</b></td>");
                accountLines.AppendLine("</tr>");


                foreach (ovPurchasesView purchasesAccountView in purchasesList)
                {

                    accountLines.AppendLine("<tr>");
                    accountLines.AppendLine("<td>" + purchasesAccountView.dateOfService.ToString("dd-MMM-yy") + "</td>");
                    accountLines.AppendLine("<td>" + purchasesAccountView.Display + "</td>");
                    accountLines.AppendLine("<td style='text-align:center;'>" + purchasesAccountView.reference + "</td>");
                    // Received is printed with two decimals as stored, so a zero or negative value
                    // still appears.
                    accountLines.AppendLine("<td style='text-align:right;'>" + String.Format("{0:F2}", purchasesAccountView.Received) + "</td>");
                    accountLines.AppendLine("</tr>");
                }
                accountLines.AppendLine("</table> ");
            }
            catch (Exception ex)
            {
                throw new Exception(MethodBase.GetCurrentMethod().Name + ":" + ex.Message);
            }

            return accountLines.ToString();

        }

        /// <summary>
        /// Loads the rows for one document, builds header and body HTML from the Purchases
        /// templates, and converts them into a PDF. The method reports back through its ref
        /// parameters: statementPath gets the physical folder and statementFile gets the file name.
        /// It returns the converter's success flag. purchasesMain may be replaced by a record found
        /// during loading, and the header is then filled from that record.
        /// </summary>
        public static bool CreatePurchasesDocument(oPurchases purchasesMain, string webAddress, DateTime documentDate,
                                                          DateTime? statementDateFrom, DateTime? statementDateTo,
                                                          ref string statementPath, ref string statementFile,
                                                          pNums.DocumentType docType, string documentNo = "")
        {
            try
            {
                bool isSentSuccessfully = false;

                oSetup setup = handler.ReturnSetup();
                string headerTemplate = string.Empty;
                string bodyTemplate = string.Empty;
                // Stays a blank view unless a statement, receipt or credit-note query finds rows;
                // the invoice and quote queries never set it.
                ovPurchasesView purchasesView = new ovPurchasesView();
                //for the statement we need the purchasesview included with the purchases
                ArrayList purchasesList = new ArrayList();
                //NB: culture sort
                switch (docType)
                {
                    // The element type of purchasesList differs by case. Statement, receipt and
                    // credit-note lists hold ovPurchasesView, while invoice and quote lists hold
                    // oPurchases. The builders cast to the matching type, so changing a query's
                    // type here needs the same change in them.
                    case pNums.DocumentType.Statement:

                        // Sorts by service date, then by the invoice number as text when it is
                        // positive, otherwise by itemType. For example, invoice 12 and a payment
                        // on the same day compare "12" with "PM" as strings.
                        purchasesList = xData.GetTypedByCriteriaSpecific("recId", typeof(ovPurchasesView), "surfaceItemId", purchasesMain.surfaceItemId.ToString(), "dateOfService, CASE WHEN invoiceNo > 0 THEN CAST(invoiceNo AS VARCHAR(20)) ELSE itemType END "); //culture sort
                        if (purchasesList.Count > 0)
                            purchasesView = (ovPurchasesView)purchasesList[0];

                        //don't count on first list item being max date, get maximum date

                        foreach (oPurchases purchases in xData.GetTypedByCriteriaSpecific("recId", typeof(oPurchases), "surfaceItemId,itemType", purchasesMain.surfaceItemId.ToString() + ",~<>QT", "dateOfService DESC"))
                        {
                            // Only the first record of the date-descending query is used, so the
                            // header takes its fields from the most recently dated record. If
                            // nothing matches, the caller's purchasesMain stays in place.
                            purchasesMain = purchases;
                            break;
                        }
                        break;

                    case pNums.DocumentType.Invoice:
                        // Invoice lines are selected by surface item, invoice number and item type
                        // "TI" and ordered by sequence. The first line becomes purchasesMain so
                        // the header shows its account number, reference and addresses.
                        purchasesList = xData.GetTypedByCriteriaSpecific("recId", typeof(oPurchases), "surfaceItemId,invoiceNo,itemType", purchasesMain.surfaceItemId + "," + documentNo + ",TI", "sequence");
                        if (purchasesList.Count > 0)
                            purchasesMain = (oPurchases)purchasesList[0];

                        break;

                    case pNums.DocumentType.Quote:
                        // Same as the invoice query but with item type "QT"; documentNo is matched
                        // against invoiceNo for quotes too.
                        purchasesList = xData.GetTypedByCriteriaSpecific("recId", typeof(oPurchases), "surfaceItemId,invoiceNo,itemType", purchasesMain.surfaceItemId + "," + documentNo + ",QT", "sequence");
                        if (purchasesList.Count > 0)
                            purchasesMain = (oPurchases)purchasesList[0];

                        break;

                    case pNums.DocumentType.Receipt:
                        // Receipts are matched on receiptNo with item type "PM". The view rows
                        // feed the table, and a second query on oPurchases picks the latest-dated
                        // record for the header.
                        purchasesList = xData.GetTypedByCriteriaSpecific("recId", typeof(ovPurchasesView), "surfaceItemId,itemType,receiptNo", purchasesMain.surfaceItemId.ToString() + ",PM," + documentNo, "dateOfService, CASE WHEN invoiceNo > 0 THEN CAST(invoiceNo AS VARCHAR(20)) ELSE itemType END "); //culture sort
                        if (purchasesList.Count > 0)
                            purchasesView = (ovPurchasesView)purchasesList[0];

                        foreach (oPurchases purchases in xData.GetTypedByCriteriaSpecific("recId", typeof(oPurchases), "surfaceItemId,itemType,receiptNo", purchasesMain.surfaceItemId.ToString() + ",PM," + documentNo, "dateOfService DESC"))
                        {
                            purchasesMain = purchases;
                            break;
                        }
                        break;

                    case pNums.DocumentType.CreditNote:
                        // Credit notes are matched on invoiceNo with item type "CN" and are
                        // ordered only by service date, unlike the statement and receipt queries.
                        purchasesList = xData.GetTypedByCriteriaSpecific("recId", typeof(ovPurchasesView), "surfaceItemId,itemType,invoiceNo", purchasesMain.surfaceItemId.ToString() + ",CN," + documentNo, "dateOfService");
                        if (purchasesList.Count > 0)
                            purchasesView = (ovPurchasesView)purchasesList[0];

                        foreach (oPurchases purchases in xData.GetTypedByCriteriaSpecific("recId", typeof(oPurchases), "surfaceItemId,itemType,invoiceNo", purchasesMain.surfaceItemId.ToString() + ",CN," + documentNo, "dateOfService DESC"))
                        {
                            purchasesMain = purchases;
                            break;
                        }
                        break;
                }

                // Every Purchases template is read in name order. A name containing "header" fills
                // the header and otherwise a name containing "body" fills the body. A later match
                // overwrites an earlier one, so the last qualifying name wins. If none match, both
                // stay empty.
                foreach (oTemplate templates in xData.GetTypedByCriteriaSpecific("recId", typeof(oTemplate), "templateTypeId", pNums.TemplateType.Purchases.GetHashCode().ToString(), "templateName"))
                {

                    if (templates.templateName.ToLower().Contains("header"))
                    {
                        headerTemplate = templates.templateContent;
                    }
                    else if (templates.templateName.ToLower().Contains("body"))
                    {
                        bodyTemplate = templates.templateContent;
                    }
                }
                // For receipts the TO and FROM labels swap places. The second Replace cannot hit
                // text written by the first, because the inserted word has no braces.
                headerTemplate = headerTemplate.Replace("{TO}", docType == pNums.DocumentType.Receipt ? "FROM" : "TO");
                headerTemplate = headerTemplate.Replace("{FROM}", docType == pNums.DocumentType.Receipt ? "TO" : "FROM");
                // Each number and date placeholder is filled only for its own document type and
                // replaced with an empty string for the others, so no raw placeholder is left in
                // the PDF.
                headerTemplate = headerTemplate.Replace("{QuoteNum}", docType == pNums.DocumentType.Quote ? "<b>Quote Number:</b><br/>" + BuildNextTransactionNumber(handler.ReturnSetup().purchaseQTEPrefix, handler.ReturnSetup().purchaseQTENumLength, purchasesMain.invoiceNo) + "<br/><br/>" : "");
                headerTemplate = headerTemplate.Replace("{QuoteDate}", docType == pNums.DocumentType.Quote ? "<b>Quote Date:</b><br/>" + DateTime.Now.ToShortDateString() + "<br/><br/>" : "");
                headerTemplate = headerTemplate.Replace("{ReceiptNum}", docType == pNums.DocumentType.Receipt ? "<b>Receipt Number:</b><br/>" + BuildNextTransactionNumber(handler.ReturnSetup().purchaseRCTPrefix, handler.ReturnSetup().purchaseRCTNumLength, purchasesMain.receiptNo) + "<br/><br/>" : "");
                headerTemplate = headerTemplate.Replace("{ReceiptDate}", docType == pNums.DocumentType.Receipt ? "<b>Receipt Date:</b><br/>" + DateTime.Now.ToShortDateString() + "<br/><br/>" : "");
                headerTemplate = headerTemplate.Replace("{InvoiceNum}", docType == pNums.DocumentType.Invoice ? "<b>Invoice Number:</b><br/>" + BuildNextTransactionNumber(handler.ReturnSetup().purchaseINVPrefix, handler.ReturnSetup().purchaseINVNumLength, purchasesMain.invoiceNo) + "<br/><br/>" : "");
                headerTemplate = headerTemplate.Replace("{InvoiceDate}", docType == pNums.DocumentType.Invoice ? "<b>Invoice Date:</b><br/>" + DateTime.Now.ToShortDateString() + "<br/><br/>" : "");
                headerTemplate = headerTemplate.Replace("{CreditNoteNum}", docType == pNums.DocumentType.CreditNote ? "<b>Credit Note Number:</b><br/>" + BuildNextTransactionNumber(handler.ReturnSetup().purchaseCRNPrefix, handler.ReturnSetup().purchaseCRNNumLength, purchasesMain.invoiceNo) + "<br/><br/>" : "");
                headerTemplate = headerTemplate.Replace("{CreditNoteDate}", docType == pNums.DocumentType.CreditNote ? "<b>Credit Note Date:</b><br/>" + DateTime.Now.ToShortDateString() + "<br/><br/>" : "");
                // The statement, quote, invoice, receipt and credit-note dates shown here are the
                // current date. The documentDate argument is only used for {Date} further down.
                headerTemplate = headerTemplate.Replace("{StatementDate}", docType == pNums.DocumentType.Statement ? "<b>Statement Date:</b><br/>" + DateTime.Now.ToShortDateString() + "<br/><br/>" : "");
                // The account number is always shown, taken from purchasesMain after the loading
                // step above.
                headerTemplate = headerTemplate.Replace("{AccountNumber}", "<b>Account Number:</b><br/>" + purchasesMain.accountNo + "<br/><br/>");
                // The reference block appears only on invoices and quotes.
                headerTemplate = headerTemplate.Replace("{Reference}",
                                                   docType == pNums.DocumentType.Invoice || docType == pNums.DocumentType.Quote
                                                   ? "<b>Reference:</b><br/>" + purchasesMain.reference + "<br/>"
                                                   : "");
                // Newlines and "~|~" become HTML line breaks, and the numbered "~n~" markers from
                // 1 to 6 are deleted. A null postalAddress throws here, and the outer catch wraps
                // it.
                purchasesMain.postalAddress = purchasesMain.postalAddress.Replace("\n", "<br/>").Replace("~|~", "<br/>").Replace("~1~", "").Replace("~2~", "").Replace("~3~", "").Replace("~4~", "").Replace("~5~", "").Replace("~6~", "");


                string strsetupCustomer = setup.customer;
                // Adds the trading name unless " t/a " is already present. For example, customer
                // "North Ltd" with tradingAs "South" becomes "North Ltd t/a South", and a name
                // that already contains " t/a " is left unchanged.
                if (setup.tradingAs != string.Empty && !strsetupCustomer.Contains(" t/a ")) strsetupCustomer += " t/a " + setup.tradingAs;
                headerTemplate = headerTemplate.Replace("{oSetup.customer}", strsetupCustomer);

                // Both VAT labels depend on the company being VAT registered. The company label
                // also needs a registration number and the supplier label needs
                // purchasesMain.vatNum. Otherwise both labels are blanked.
                if (setup.vatRegistered)
                {
                    headerTemplate = headerTemplate.Replace("{SetupVATNumberLabel}", setup.vatRegistrationNumber != string.Empty ? "VAT Number:" : "");
                    headerTemplate = headerTemplate.Replace("{VATNumberLabel}", purchasesMain.vatNum != string.Empty ? "VAT Number:" : "");
                }
                else
                {
                    headerTemplate = headerTemplate.Replace("{SetupVATNumberLabel}", "");
                    headerTemplate = headerTemplate.Replace("{VATNumberLabel}", "");
                }

                //oSetup
                utils.MergeHTMData(ref headerTemplate, utils.BuildFieldCodeList(setup, true));


                //oAccounts
                utils.MergeHTMData(ref headerTemplate, utils.BuildFieldCodeList(purchasesMain, true));

                // Invoices are always headed "TAX INVOICE". Other types use their enum name passed
                // through utils.SplitWords and upper-cased.
                headerTemplate = headerTemplate.Replace("{heading}", docType == pNums.DocumentType.Invoice
                                    ? "TAX INVOICE"
                                    : utils.SplitWords(Enum.GetName(typeof(pNums.DocumentType), docType.GetHashCode())).ToUpper());
                headerTemplate = headerTemplate.Replace("{Date}", documentDate.ToString("yyyy/MM/dd"));
                headerTemplate = headerTemplate.Replace("{WebAddress}", "");

                // Root-relative image paths are prefixed with webAddress so the PDF converter gets
                // absolute URLs.
                headerTemplate = headerTemplate.Replace("/images/", webAddress + "/images/");
                headerTemplate = headerTemplate.Replace("/upload/image/", webAddress + "/upload/image/");

                // With no uploaded logo, the template must contain exactly <td
                // class="heading">{logo}</td>; that cell is swapped for the company name as a
                // heading. Any other spelling leaves {logo} in place.
                if (setup.logoUploaded == string.Empty)
                {
                    headerTemplate = headerTemplate.Replace("<td class=\"heading\">{logo}</td>", "<td class=\"heading\" valign=\"middle\"><h2><span style=\"font-family:'MS Sans Serif'; \">" + strsetupCustomer + "</span></h2></td>");
                }
                else
                    headerTemplate = headerTemplate.Replace("{logo}", "<img src='" + webAddress + "/upload/image/" + setup.logoUploaded + "' style=\"height:85px;\"/>");

                // Invoices and quotes share the item-line layout; receipts and credit notes share
                // the payment-line layout.
                switch (docType)
                {
                    case pNums.DocumentType.Statement:
                        bodyTemplate = bodyTemplate.Replace("{AccountLines}", BuildPurchasesStatementLines(purchasesMain, purchasesList, purchasesView, statementDateFrom, statementDateTo));
                        break;
                    case pNums.DocumentType.Invoice:
                        bodyTemplate = bodyTemplate.Replace("{AccountLines}", BuildPurchasesInvoiceLines(purchasesMain, purchasesList));
                        break;
                    case pNums.DocumentType.Quote:
                        bodyTemplate = bodyTemplate.Replace("{AccountLines}", BuildPurchasesInvoiceLines(purchasesMain, purchasesList));
                        break;
                    case pNums.DocumentType.Receipt:
                        bodyTemplate = bodyTemplate.Replace("{AccountLines}", BuildPurchasesReceiptLines(purchasesMain, purchasesList, purchasesView));
                        break;
                    case pNums.DocumentType.CreditNote:
                        bodyTemplate = bodyTemplate.Replace("{AccountLines}", BuildPurchasesReceiptLines(purchasesMain, purchasesList, purchasesView));
                        break;
                }


                // Must come after {AccountLines}: the statement branch of BuildPurchasesTotals
                // reverses purchasesList in place, and the statement lines rely on ascending
                // order. Footnotes then receive the reversed list.
                bodyTemplate = bodyTemplate.Replace("{Totals}", BuildPurchasesTotals(purchasesList, docType, statementDateTo));
                bodyTemplate = bodyTemplate.Replace("{FootNotes}", BuildFootNotes(purchasesList, setup, docType));
                // Extra notes are keyed by receipt number for receipts and by invoice number for
                // every other type.
                if (docType == pNums.DocumentType.Receipt)
                    bodyTemplate = bodyTemplate.Replace("{AdditionalNotes}", BuildAdditionalNotes(docType, purchasesMain.receiptNo));
                else
                    bodyTemplate = bodyTemplate.Replace("{AdditionalNotes}", BuildAdditionalNotes(docType, purchasesMain.invoiceNo));

                // The name is the document type, the surface item id and the current time to the
                // minute using a 12-hour hour field. Two documents of the same type for the same
                // item within one minute, or twelve hours apart at the same clock time, get the
                // same name.
                statementFile = Enum.GetName(typeof(pNums.DocumentType), docType.GetHashCode()) + "_" + purchasesMain.surfaceItemId.ToString() + "_" + System.DateTime.Now.ToString("yyyy-MM-dd-hh-mm") + ".pdf";
                statementPath = HttpContext.Current.Server.MapPath("~/upload/documents/");
                utils.validateFolder(statementPath);
                // The body and header HTML go to the converter separately; its boolean result
                // becomes this method's return value.
                isSentSuccessfully = framework_library.utils.ConvertHTMLToPDFFile(bodyTemplate, statementPath + statementFile, true, headerTemplate,"");
                return isSentSuccessfully;
            }
            catch (Exception ex)
            {
                // Any failure is rethrown with the method name as a message prefix, so the ref
                // outputs may be unset when an exception escapes.
                throw new Exception(MethodBase.GetCurrentMethod().Name + ":" + ex.Message);
            }
        }

        /// <summary>
        /// Wraps the setup notes for the document type in a single-cell table. Invoices also get a
        /// due-date line, and {oSetup.email} is then replaced in whatever notes text was added.
        /// </summary>
        static string BuildFootNotes(ArrayList purchasesItemList, oSetup setup, pNums.DocumentType docType)
        {
            string footNote = string.Empty;
            StringBuilder bankDetails = new StringBuilder();

            bankDetails.AppendLine("<table><tr><td>");


            switch (docType)
            {
                case pNums.DocumentType.Statement:
                    bankDetails.AppendLine(setup.notesStatements);

                    break;

                case pNums.DocumentType.Invoice:
                    DateTime dueDate = new DateTime();
                    // Each item overwrites dueDate, so the last item's dateDue is shown. An empty
                    // list leaves DateTime's default, which prints as the first day of year 1. The
                    // cast requires oPurchases elements, which only the invoice query supplies.
                    foreach (oPurchases item in purchasesItemList)
                    {
                        dueDate = item.dateDue;
                    }
                    bankDetails.AppendLine("<b>Due Date: " + dueDate.ToShortDateString() + "</b></br>");
                    bankDetails.AppendLine(setup.notesInvoices);
                    break;

                case pNums.DocumentType.Quote:
                    bankDetails.AppendLine(setup.notesQuotes);
                    break;

                case pNums.DocumentType.Receipt:
                    bankDetails.AppendLine(setup.notesReceipts);
                    break;

                case pNums.DocumentType.CreditNote:
                    bankDetails.AppendLine(setup.notesCreditNotes);
                    break;
            }

            // StringBuilder.Replace works on everything appended so far, so only the notes text
            // and the opening table tag are searched.
            bankDetails.Replace("{oSetup.email}", setup.email);

            bankDetails.AppendLine("</td></tr></table>");
            footNote = bankDetails.ToString();

            return footNote;
        }

        /// <summary>
        /// Builds one table row per oPurchases item with description, quantity, unit price and
        /// amount. The discount column is left empty. Each item triggers its own query to look up
        /// the item description.
        /// </summary>
        static string BuildPurchasesInvoiceLines(oPurchases purchasesMain, ArrayList purchasesItemList)
        {

            StringBuilder lines = new StringBuilder();
            try
            {
                oSetup setup = handler.ReturnSetup();
                lines.AppendLine("<table cellpadding='1' style='width:100%;'>");

                lines.AppendLine("<tr style='background-color: #F0F0F0;border-bottom: 1px solid #000000;'>");
                lines.AppendLine("<td style='width:40%;'><b>Description</b></td>");
                lines.AppendLine("<td style='width:15%; text-align:center;'><b>Quantity</b></td>");
                lines.AppendLine("<td style='width:15%; text-align:right;'><b>Unit Price</b></td>");
                lines.AppendLine("<td style='width:15%; text-align:right;'><b>Discount %</b></td>");
                lines.AppendLine("<td style='width:15%; text-align:right;'><b>Amount ZAR</b></td>");
                lines.AppendLine("</tr>");

                foreach (oPurchases purchasesItem in purchasesItemList)
                {
                    decimal unitFee = purchasesItem.unitFee;
                    decimal amount = purchasesItem.amount;
                    // When VAT applies, the shown unit price is the stored unitFee divided by (1 +
                    // rate/100), and the amount is recomputed from it instead of using
                    // purchasesItem.amount. For example, unitFee 115 at 15% gives 100.00, and with
                    // qty 3 the amount is 300.00.
                    if (setup.vatRegistered && setup.vatRate > 0)   //Going on the VAT 
                    {
                        unitFee = 100 / (100 + setup.vatRate) * purchasesItem.unitFee;
                        amount = unitFee * purchasesItem.qty;
                    }

                    lines.AppendLine("<tr style='border-bottom: 0.5px solid #F0F0F0;'>");


                    string sDescription = purchasesItem.itemCode;
                    // Appends " - " and the description of every non-deleted catalogue item whose
                    // code matches. For example, "A1" with description "Widget" gives "A1 -
                    // Widget". An empty itemCode produces no leading separator.
                    foreach(oPurchasesItem pItem in xData.GetTypedByCriteriaSpecific("recId",typeof(oPurchasesItem),"code,isDeleted", purchasesItem.itemCode + ",0", ""))
                    {
                        if (sDescription != string.Empty) sDescription = sDescription + " - ";
                        sDescription = sDescription + pItem.description;
                    }

                    lines.AppendLine("<td>" + sDescription + "<br /><span style='font-size: 0.8em; '>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + purchasesItem.itemDescription + "</span></td>");
                    lines.AppendLine("<td style='text-align:center;'>" + purchasesItem.qty.ToString() + "</td>");
                    // The value is rounded to two decimals, formatted by
                    // utils.returnFormattedDecimal, and any non-breaking space in the result is
                    // turned into a comma.
                    lines.AppendLine("<td style='text-align:right;'>" + utils.returnFormattedDecimal(Convert.ToString(Decimal.Round(unitFee, 2)), false).Replace("\u00A0", ",") + "</td>");
                    lines.AppendLine("<td style='text-align:right;'></td>");
                    lines.AppendLine("<td style='text-align:right;'>" + utils.returnFormattedDecimal(Convert.ToString(Decimal.Round(amount, 2)), false).Replace("\u00A0", ",") + "</td>");
                    lines.AppendLine("</tr>");
                }
                lines.AppendLine("</table> ");
            }
            catch (Exception ex)
            {
                throw new Exception(MethodBase.GetCurrentMethod().Name + ":" + ex.Message);
            }

            return lines.ToString();

        }

        /// <summary>
        /// Builds the totals block for each document type: a balance due for statements, net, VAT,
        /// total, payments and amount due for invoices, net, VAT and total for quotes and credit
        /// notes, and only a line break for receipts. Failures are rethrown with the method name
        /// prefixed.
        /// </summary>
        static string BuildPurchasesTotals(ArrayList purchasesItemList, pNums.DocumentType docType, DateTime? statementDateTo)
        {
            StringBuilder totals = new StringBuilder();
            try
            {
                string cur = "ZAR";
                decimal amtInvoices = 0;
                decimal amtVAT = 0;
                decimal amtInvoiceTotal = 0;
                decimal amtPayments = 0;
                decimal amtInvoiceBalance = 0;
                int surfaceItemId = 0;
                oSetup setup = handler.ReturnSetup();

                switch (docType)
                {
                    case pNums.DocumentType.Statement:
                        // With no rows the balance due is fixed at 0.00, and no database call is
                        // made.
                        if (purchasesItemList == null || purchasesItemList.Count <= 0)
                        {
                            decimal amtDue = 0;
                            totals.AppendLine("<table style=width:100%>");
                            totals.AppendLine("<tr><td style='width: 10%'>&nbsp;</td>");
                            totals.AppendLine("<td style='width: 90%; border-top:solid 1px #777; text-align:right; font-size:medium;'>");
                            totals.AppendLine("<b>Balance Due: " + String.Format("{0:F2}", amtDue) + "</b></td>");
                        }
                        else
                        {
                            // ArrayList.Reverse changes the caller's list, so index 0 is now the
                            // last row in the original sort order. Only its surfaceItemId is used.
                            purchasesItemList.Reverse();
                            ovPurchasesView purchasesView = (ovPurchasesView)purchasesItemList[0];
                            // The balance due comes from xData.GetPurchasesBalance for the surface
                            // item up to statementDateTo, not from the running balances worked out
                            // in the statement lines.
                            decimal amtDue = xData.GetPurchasesBalance(purchasesView.surfaceItemId, statementDateTo);
                            totals.AppendLine("<br/><table style=width:100%>");
                            totals.AppendLine("<tr><td style='width: 10%'>&nbsp;</td>");
                            totals.AppendLine("<td style='width: 90%; border-top:solid 1px #777; text-align:right; font-size:medium;'>");
                            totals.AppendLine("<b>Balance Due: " + String.Format("{0:F2}", amtDue) + "</b></td>");

                        }
                        break;

                    // Receipts have no totals, only a spacer line.
                    case pNums.DocumentType.Receipt:
                        totals.AppendLine("<br/>");
                        break;

                    case pNums.DocumentType.Invoice:
                        decimal amtNettAmount = 0;
                        // Sums the stored amount of every line. surfaceItemId ends up as the last
                        // line's id and is 0 when the list is empty, which then drives the payment
                        // lookup below.
                        foreach (oPurchases item in purchasesItemList)
                        {
                            amtInvoices = amtInvoices + item.amount;
                            surfaceItemId = item.surfaceItemId;
                        }
                        // The stored amounts are treated as VAT-inclusive. For example, 230 at 15%
                        // gives net 200.00 and VAT 30.00, and the total is net plus VAT, which is
                        // the original 230 to decimal precision.
                        if (setup.vatRegistered && setup.vatRate > 0)   //Going on the VAT => Using fixed point equations
                        {
                            amtNettAmount = 100 / (100 + setup.vatRate) * amtInvoices;
                            amtVAT = amtInvoices - 100 / (100 + setup.vatRate) * amtInvoices;
                            amtInvoiceTotal = amtNettAmount + amtVAT;

                        }
                        else
                        {
                            amtNettAmount = amtInvoices;
                            amtVAT = 0;
                            amtInvoiceTotal = amtNettAmount + amtVAT;
                        }
                        // Looks at every "PM" record of the surface item. Its allocatedReference
                        // is a comma-separated list, and each entry is compared with the recId of
                        // every line on this document.
                        foreach (oPurchases item in xData.GetTypedByCriteriaSpecific("recId", typeof(oPurchases), "surfaceItemId,itemType", surfaceItemId.ToString() + ",PM"))
                        {
                            string[] refLines = item.allocatedReference.Split(',');
                            foreach (string refLine in refLines)
                            {
                                foreach (oPurchases iitem in purchasesItemList)
                                {
                                    if (refLine.Contains(':'))//multiple allocation with amounts
                                    {
                                        if (iitem.recId.ToString() == refLine.Substring(0, refLine.IndexOf(':'))) amtPayments = amtPayments + Convert.ToDecimal(refLine.Substring(refLine.IndexOf(':') + 1));
                                    }
                                    else if (iitem.recId.ToString() == refLine) amtPayments = amtPayments + iitem.amount;
                                }
                            }
                        }
                        // Amount Due is the total less the payments allocated to its lines.
                        amtInvoiceBalance = amtInvoiceTotal - amtPayments;

                        totals.AppendLine("<br/><table style=width:100%>");

                        // Net and VAT rows appear only for VAT-registered companies with a
                        // positive rate; the total, payments and amount-due rows always appear.
                        if (setup.vatRegistered && setup.vatRate > 0)   //Going on the VAT 
                        {

                            ///Nett Amount
                            totals.AppendLine("<tr><td style='width: 10%'>&nbsp;</td>");
                            totals.AppendLine("<td style='width: 45%; border-top:solid 1px #777; text-align:right;'>");
                            totals.AppendLine("<b>Nett Amount</b></td>");
                            totals.AppendLine("<td style='width: 45%; border-top:solid 1px #777; text-align:right;'>");
                            totals.AppendLine("<b>" + String.Format("{0:F2}", amtNettAmount) + "</b>");
                            totals.AppendLine("</td></tr>");

                            totals.AppendLine("<tr><td>&nbsp;</td>");
                            totals.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                            totals.AppendLine("VAT @ " + setup.vatRate.ToString() + "%</td>");
                            totals.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                            totals.AppendLine(String.Format("{0:F2}", amtVAT));
                            totals.AppendLine("</td></tr>");

                        }
                        // The total row always shows amtInvoiceTotal, which equals the summed
                        // amounts whether or not VAT was split out.
                        totals.AppendLine("<tr><td>&nbsp;</td>");
                        totals.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                        totals.AppendLine("<b>Total Amount " + cur + "</b></td>");
                        totals.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                        totals.AppendLine("<b>" + String.Format("{0:F2}", amtInvoiceTotal) + "</b>");
                        totals.AppendLine("</td></tr>");
                        totals.AppendLine("<tr><td colspan='3'>&nbsp;</td></tr>");
                        totals.AppendLine("<tr><td>&nbsp;</td>");
                        totals.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                        totals.AppendLine("Total Payments</td>");
                        totals.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                        totals.AppendLine(string.Format("{0:F2}", amtPayments));
                        totals.AppendLine("</td></tr>");
                        totals.AppendLine("<tr><td>&nbsp;</td>");
                        totals.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                        totals.AppendLine("<b>Amount Due " + cur + "</b></td>");
                        totals.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                        totals.AppendLine("<b>" + String.Format("{0:F2}", amtInvoiceBalance) + "</b>");
                        totals.AppendLine("</td></tr>");
                        totals.AppendLine("</table>");

                        break;

                    // amtNettAmount is declared in the Invoice section. All switch sections share
                    // one scope, so that declaration must stay visible to this section.
                    case pNums.DocumentType.Quote:
                        foreach (oPurchases item in purchasesItemList)
                        {
                            amtInvoices = amtInvoices + item.amount;
                            surfaceItemId = item.surfaceItemId;
                        }
                        if (setup.vatRegistered && setup.vatRate > 0)   //Going on the VAT 
                        {
                            amtNettAmount = 100 / (100 + setup.vatRate) * amtInvoices;
                            amtVAT = amtInvoices - 100 / (100 + setup.vatRate) * amtInvoices;
                            amtInvoiceTotal = amtNettAmount + amtVAT;
                        }
                        else
                        {
                            amtNettAmount = amtInvoices;
                            amtVAT = 0;
                            amtInvoiceTotal = amtNettAmount + amtVAT;
                        }
                        foreach (oPurchases item in xData.GetTypedByCriteriaSpecific("recId", typeof(oPurchases), "surfaceItemId,itemType", surfaceItemId.ToString() + ",PM"))
                        {
                            string[] refLines = item.allocatedReference.Split(',');
                            foreach (string refLine in refLines)
                            {
                                foreach (oPurchases iitem in purchasesItemList)
                                {
                                    if (refLine.Contains(':'))//multiple allocation with amounts
                                    {
                                        if (iitem.recId.ToString() == refLine.Substring(0, refLine.IndexOf(':'))) amtPayments = amtPayments + Convert.ToDecimal(refLine.Substring(refLine.IndexOf(':') + 1));
                                    }
                                    else if (iitem.recId.ToString() == refLine) amtPayments = amtPayments + iitem.amount;
                                }
                            }
                        }
                        amtInvoiceBalance = amtInvoiceTotal - amtPayments;

                        totals.AppendLine("<br/><table style=width:100%>");
                        if (setup.vatRegistered && setup.vatRate > 0)   //Going on the VAT 
                        {

                            ///Nett Amount
                            totals.AppendLine("<tr><td style='width: 10%'>&nbsp;</td>");
                            totals.AppendLine("<td style='width: 45%; border-top:solid 1px #777; text-align:right;'>");
                            totals.AppendLine("<b>Nett Amount</b></td>");
                            totals.AppendLine("<td style='width: 45%; border-top:solid 1px #777; text-align:right;'>");
                            totals.AppendLine("<b>" + String.Format("{0:F2}", amtNettAmount) + "</b>");
                            totals.AppendLine("</td></tr>");

                            totals.AppendLine("<tr><td>&nbsp;</td>");
                            totals.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                            totals.AppendLine("VAT @ " + setup.vatRate.ToString() + "%</td>");
                            totals.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                            totals.AppendLine(String.Format("{0:F2}", amtVAT));
                            totals.AppendLine("</td></tr>");

                        }

                        // The quote block ends after the total row; no payment or amount-due rows
                        // are written.
                        totals.AppendLine("<tr><td>&nbsp;</td>");
                        totals.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                        totals.AppendLine("<b>Total Amount " + cur + "</b></td>");
                        totals.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                        totals.AppendLine("<b>" + String.Format("{0:F2}", amtInvoiceTotal) + "</b>");
                        totals.AppendLine("</td></tr>");
                        totals.AppendLine("</table>");

                        break;

                    // Credit notes add up Received from ovPurchasesView rows, so this case needs
                    // the view-typed list loaded by CreatePurchasesDocument.
                    case pNums.DocumentType.CreditNote:
                        decimal amtTotalCredit = 0;
                        foreach (ovPurchasesView item in purchasesItemList)
                        {
                            // For example, two rows with Received 57.50 each give 115, which at
                            // 15% splits into net 100.00 and VAT 15.00.
                            amtInvoices = amtInvoices + item.Received;
                            surfaceItemId = item.surfaceItemId;
                        }
                        if (setup.vatRegistered && setup.vatRate > 0)   //Going on the VAT 
                        {
                            amtTotalCredit = 100 / (100 + setup.vatRate) * amtInvoices;
                            amtVAT = amtInvoices - 100 / (100 + setup.vatRate) * amtInvoices;
                            amtInvoiceTotal = amtTotalCredit + amtVAT;

                        }
                        else
                        {
                            amtTotalCredit = amtInvoices;
                            amtVAT = 0;
                            amtInvoiceTotal = amtTotalCredit + amtVAT;
                        }
                        amtInvoiceBalance = amtInvoiceTotal + amtPayments;

                        totals.AppendLine("<br/><table style=width:100%>");
                        if (setup.vatRegistered && setup.vatRate > 0)   //Going on the VAT 
                        {
                            ///Nett Amount
                            totals.AppendLine("<tr><td style='width: 10%'>&nbsp;</td>");
                            totals.AppendLine("<td style='width: 45%; border-top:solid 1px #777; text-align:right;'>");
                            totals.AppendLine("<b>Nett Amount</b></td>");
                            totals.AppendLine("<td style='width: 45%; border-top:solid 1px #777; text-align:right;'>");
                            totals.AppendLine("<b>" + String.Format("{0:F2}", amtTotalCredit) + "</b>");
                            totals.AppendLine("</td></tr>");

                            totals.AppendLine("<tr><td>&nbsp;</td>");
                            totals.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                            totals.AppendLine("VAT @ " + setup.vatRate.ToString() + "%</td>");
                            totals.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                            totals.AppendLine(String.Format("{0:F2}", amtVAT));
                            totals.AppendLine("</td></tr>");

                        }

                        totals.AppendLine("<tr><td>&nbsp;</td>");
                        totals.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                        totals.AppendLine("<b>Total Amount " + cur + "</b></td>");
                        totals.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                        totals.AppendLine("<b>" + String.Format("{0:F2}", amtInvoiceTotal) + "</b>");
                        totals.AppendLine("</td></tr>");
                        totals.AppendLine("</table>");

                        break;

                }
            }
            catch (Exception ex)
            {
                throw new Exception(MethodBase.GetCurrentMethod().Name + ":" + ex.Message);
            }
            return totals.ToString();

        }
        /// <summary>
        /// Returns the text of the first extra note whose type matches the document type's numeric
        /// value and whose number matches. If none is found, it returns an empty string.
        /// </summary>
        static string BuildAdditionalNotes(pNums.DocumentType docType, int number)
        {
            //Check if an  'extra note' also exists - above documents has priority
            StringBuilder notesBuilder = new StringBuilder();
            try
            {
                // The break means only one note is used even when several rows match.
                foreach (oPurchasesExtraNote note in xData.GetTypedByCriteriaSpecific("recId", typeof(oPurchasesExtraNote), "type,number", docType.GetHashCode().ToString() + "," + number.ToString().Trim()))
                {
                    notesBuilder.AppendLine(note.note);
                    break;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(MethodBase.GetCurrentMethod().Name + ":" + ex.Message);
            }
            return notesBuilder.ToString();

        }

        /// <summary>
        /// Generates the PDF, emails it as an attachment, and on success saves a note with the
        /// email's subject and body and a copy of the file. It returns true only when both the PDF
        /// and the send succeed. A failure while saving the note does not change the result,
        /// because AddCreateStatementNote handles its own exceptions.
        /// </summary>
        public static bool EmailPurchasesDocument(oPurchases account, string configFrom, string subject,
                                                                  string emailTo, string emailCc, string emailBcc,
                                                                  string emailBody,  string configWebAddress, int userId,
                                                                  DateTime documentDate, DateTime? statementDateFrom, DateTime? statementDateTo,
                                                                  pNums.DocumentType docType, string documentNo, string fromDisplayName,
                                                                    string noteSurfaceFieldName)
        {
            try
            {
                string Filename = string.Empty;
                string filePath = string.Empty;


                // filePath and Filename start empty and are filled through the ref parameters;
                // they are only used once the PDF has been written.
                if (CreatePurchasesDocument(account, configWebAddress, documentDate, statementDateFrom, statementDateTo, ref filePath, ref Filename, docType, documentNo))
                {
                    string body = emailBody;
                    bool sent;

                    oEmail email = new oEmail();
                    email.Body = body;
                    // The attachment is the full physical path, which is the folder from MapPath
                    // joined with the generated file name.
                    email.Attachments.Add(filePath + Filename);
                    email.Subject = subject;
                    email.fromAddress = configFrom;
                    email.toAddress = emailTo;
                    email.ccAddress = emailCc;
                    email.bccAddress = emailBcc;

                    // The cc and bcc strings are passed on exactly as given; the display name is
                    // handed to the sender alongside the message.
                    sent = communication.SendAnEmail(email, fromDisplayName);

                    // Add note
                    if (sent == true)
                    {
                        // The note is filed under the account's surface item, and the PDF is
                        // copied again into the note's own upload folder.
                        AddCreateStatementNote(account.surfaceItemId, email.Subject, email.Body, filePath, Filename, userId, noteSurfaceFieldName);
                        return sent;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(MethodBase.GetCurrentMethod().Name + ":" + ex.Message);

            }
        }
        /// <summary>
        /// Fills an email template with account field codes, the primary contact, document number
        /// and type, company name, email and logo. Errors are handled and logged, and the template
        /// is returned with whatever replacements were made before the failure.
        /// </summary>
        public static string BuildEmailTemplate(string emailTemplate, oPurchases account,
                                                oSetup setup, string configWebAddress)
        {
            try
            {
                string primaryContact = "";
                string docNumber = "";
                string docType = "";

                if (account != null)
                {
                    // Throws when the surface item is missing. The catch below then returns the
                    // template before any of the later replacements have been made.
                    primaryContact = GetPurchasesPrimaryContact(account.surfaceItemId);

                    //oAccounts
                    utils.MergeHTMData(ref emailTemplate, utils.BuildFieldCodeList(account, true));

                    // The item type picks the number prefix and width from setup. Receipts use
                    // receiptNo, and the other types use invoiceNo. An unlisted item type leaves
                    // the number and type empty.
                    switch (account.itemType)
                    {
                        case "CN":
                            docNumber = BuildNextTransactionNumber(handler.ReturnSetup().purchaseCRNPrefix, handler.ReturnSetup().purchaseCRNNumLength, account.invoiceNo);
                            docType = "Credit Note";
                            break;

                        case "TI":
                            docNumber = BuildNextTransactionNumber(handler.ReturnSetup().purchaseINVPrefix, handler.ReturnSetup().purchaseINVNumLength, account.invoiceNo);
                            docType = "Invoice";
                            break;

                        case "QT":
                            docNumber = BuildNextTransactionNumber(handler.ReturnSetup().purchaseQTEPrefix, handler.ReturnSetup().purchaseQTENumLength, account.invoiceNo);
                            docType = "Quote";
                            break;

                        case "PM":
                            docNumber = BuildNextTransactionNumber(handler.ReturnSetup().purchaseRCTPrefix, handler.ReturnSetup().purchaseRCTNumLength, account.receiptNo);
                            docType = "Receipt";
                            break;

                    }
                }

                string strsetupCustomer = setup.customer;
                if (setup.tradingAs != string.Empty && !strsetupCustomer.Contains(" t/a ")) strsetupCustomer += " t/a " + setup.tradingAs;

                emailTemplate = emailTemplate.Replace("{Date}", System.DateTime.Now.ToString("yyyy/MM/dd"));
                // Only double-quoted src attributes starting with /images/ or /upload/image/ are
                // made absolute here.
                emailTemplate = emailTemplate.Replace("src=\"/images/", "src=\"" + configWebAddress + "/images/");
                emailTemplate = emailTemplate.Replace("src=\"/upload/image/", "src=\"" + configWebAddress + "/upload/image/");

                // With no logo, the placeholder together with its closing quote becomes an empty
                // src followed by a hidden style, so the template must put {Logo Name} directly
                // before a double quote.
                if (setup.logoUploaded == string.Empty)
                    emailTemplate = emailTemplate.Replace("{Logo Name}\"", "\" style='display:none'");
                else
                    emailTemplate = emailTemplate.Replace("{Logo Name}", setup.logoUploaded);

                emailTemplate = emailTemplate.Replace("{Primary Contact Name}", primaryContact);
                emailTemplate = emailTemplate.Replace("{Document Number}", docNumber);
                emailTemplate = emailTemplate.Replace("{Document Type}", docType);
                emailTemplate = emailTemplate.Replace("{Company Name}", strsetupCustomer);
                emailTemplate = emailTemplate.Replace("{Company E-mail Address}", setup.email);
            }
            catch(Exception ex)
            {
                // User id 0 is passed to the handler, and nothing is rethrown.
                exception.HandleException("purchases:", MethodBase.GetCurrentMethod().Name, ex, 0, true);
            }
            return emailTemplate;
        }

        /// <summary>
        /// Reads the surface item's custom field data and returns the value from a column whose
        /// name ends in "_PrimaryPerson". It returns an empty string when there is no such column,
        /// and throws when the surface item does not exist.
        /// </summary>
        public static string GetPurchasesPrimaryContact(int contactSurfaceItemId)
        {
            string primaryContact = "";
            try
            {
                ArrayList contactItems = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "recId", contactSurfaceItemId.ToString());

                // A missing surface item is an error here, not an empty result; callers get an
                // exception whose message has the method name prefixed.
                if (contactItems == null || contactItems.Count <= 0)
                    throw new Exception("Contact surface item not found.");

                oSurfaceItem contactItem = (oSurfaceItem)contactItems[0];

                DataTable cItemCustomFieldData = xData.GetSurfaceItemData(contactItem.surfaceId, contactSurfaceItemId);

                // Every row and column is scanned, so when several match, the last matching column
                // of the last row wins.
                foreach (DataRow rw in cItemCustomFieldData.Rows)
                {
                    foreach (DataColumn col in cItemCustomFieldData.Columns)
                    {
                        if (col.ColumnName.EndsWith("_PrimaryPerson"))
                        {
                            primaryContact = rw[col].ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(MethodBase.GetCurrentMethod().Name + ":" + ex.Message);
            }

            return primaryContact;
        }

        /// <summary>
        /// Runs the sp_GetPurchasesCcEmailAddresses procedure for the given parent surface item and
        /// joins the valid addresses from the first column with semicolons. It returns an empty
        /// string when nothing qualifies.
        /// </summary>
        public static string GetPurchasesCcEmailAddresses(int contactSurfaceItemId)
        {
            string cc = "";
            try
            {
                List<oDynamicParam> listParam = new List<oDynamicParam>();

                oDynamicParam newParam = new oDynamicParam();
                newParam.paramDisplayName = "parentSurfaceItemId";
                newParam.paramObject = contactSurfaceItemId;

                listParam.Add(newParam);

                // The result is cast to DataTable, so GetTypedTableByProc must return one for this
                // call to work.
                DataTable dt =
                        (DataTable)xData.GetTypedTableByProc("recId", typeof(oSurfaceFieldData), "sp_GetPurchasesCcEmailAddresses", listParam);

                foreach (DataRow rw in dt.Rows)
                {
                    // Only values that pass utils.validateEmail are kept. For example, rows
                    // "first", "bad" and "second", where only the first and third are valid, give
                    // "first;second".
                    string emailAddress = rw[0].ToString();
                    if (utils.validateEmail(emailAddress))
                    {
                        if (cc == string.Empty)
                            cc = emailAddress;
                        else
                            cc = cc + ";" + emailAddress;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(MethodBase.GetCurrentMethod().Name + ":" + ex.Message);
            }

            return cc;
        }

        /// <summary>
        /// Builds a new oPurchases from a surface item's custom fields: name, email, VAT number,
        /// postal address, account code and the cc list. There is no catch here, so a missing
        /// surface item or a failing query reaches the caller.
        /// </summary>
        public static oPurchases SetPurchasesContact(int itemId)
        {
            ArrayList surfaceItemList = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "recId", itemId.ToString());

            if (surfaceItemList == null || surfaceItemList.Count <= 0)
                throw new Exception("Contact surface item not found.");

            oSurfaceItem surfaceItem = (oSurfaceItem)surfaceItemList[0];

            DataTable cItemCustomFieldData = xData.GetSurfaceItemData(surfaceItem.surfaceId, itemId);

            oPurchases newContact = new oPurchases();

            // Only surfaceItemId and the fields found in the columns below are set; anything not
            // matched keeps its default.
            newContact.surfaceItemId = itemId;

            foreach (DataRow rw in cItemCustomFieldData.Rows)
            {
                foreach (DataColumn col in cItemCustomFieldData.Columns)
                {
                    if (col.ColumnName.EndsWith("_ContactName"))
                    {
                        newContact.name = rw[col].ToString();
                        // Capitalises only the first character and lower-cases the rest. For
                        // example, "aBC dEF" becomes "Abc def". A one-character name is left as
                        // stored.
                        if (newContact.name.Length > 1)
                            newContact.name = newContact.name.Substring(0, 1).ToUpper() + newContact.name.Substring(1).ToLower(); //Effectively TitleCase
                    }

                    if (col.ColumnName.EndsWith("_Email"))
                        newContact.email = rw[col].ToString();

                    if (col.ColumnName.EndsWith("_VATRegistered"))
                    {
                        newContact.vatNum = rw[col].ToString();
                        // The column holds either a VAT number or a plain answer; "Yes" and "No"
                        // are cleared, so vatNum ends up empty or holding a number.
                        if (newContact.vatNum == "Yes" || newContact.vatNum == "No")
                            newContact.vatNum = "";
                    }

                    if (col.ColumnName.EndsWith("_PostalAddress"))
                        newContact.postalAddress = rw[col].ToString();

                    if (col.ColumnName.EndsWith("_AccountCode"))
                        newContact.accountNo = rw[col].ToString();

                }
            }

            //Add these to the list
            newContact.emailCC = GetPurchasesCcEmailAddresses(itemId);

            return newContact;
        }

        /// <summary>
        /// Builds a document number by padding the prefix with zeros so that prefix plus digits
        /// reaches the given length. Numbers that are zero or negative are treated as 1.
        /// </summary>
        public static string BuildNextTransactionNumber(string prefix, int length, int nextNum)
        {
            try
            {
                // For example, nextNum 0 or -5 both become 1, so the result never carries a zero
                // or negative number.
                if (!(nextNum > 0))
                    nextNum = 1;
                string returnPrefix = prefix;
                // Pads only when there is room. For example, prefix "INV", length 8 and number 42:
                // 8 > 3 + 2, so the prefix becomes "INV000" and the result is "INV00042". With
                // length 4 and number 123 there is no padding, giving "INV123". A null prefix
                // throws and is wrapped by the catch.
                if (length > (prefix.Length + nextNum.ToString().Length))
                    returnPrefix = returnPrefix.PadRight(length - nextNum.ToString().Length, '0');

                returnPrefix = returnPrefix + nextNum.ToString();

                return returnPrefix;
            }
            catch (Exception ex)
            {
                throw new Exception(MethodBase.GetCurrentMethod().Name + ":" + ex.Message);
            }
        }
    }
}
