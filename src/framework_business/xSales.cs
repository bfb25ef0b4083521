/*
 * Builds customer-facing sales documents (statements, invoices, quotes, receipts and credit notes)
 * as HTML from stored templates, converts them to a PDF file in the web application's upload
 * folder, and can e-mail that PDF and record it as a note with a file attachment.
 * CreateSalesDocument is the hub. It loads the active setup row and the sales rows for the
 * document type and fills the header placeholders, then calls the line, totals, footnote and
 * extra-note builders to fill the body. EmailSalesDocument runs CreateSalesDocument, sends the
 * file, and calls AddCreateStatementNote only after a successful send. Many branches depend on the
 * setup code from handler.ReturnSetup: CAPI-1 switches to separate item-final rows and column
 * layouts, and SHEN-1 changes spacing, columns and notes. The remaining helpers read customer
 * fields from surface item data by column-name suffix, format document numbers and rewrite stored
 * running balances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using framework_library;
using framework_business.objects.custom;

namespace framework_business
{
    /// <summary>
    /// Has only static methods and no fields, so calls share nothing except what is read from or
    /// written to storage through xData and the setup returned by handler.ReturnSetup.
    /// </summary>
    public class xSales
    {
        /// <summary>
        /// Saves a note of type Statement against noteEntityId, then copies the generated file into
        /// a folder named after the new note's recId and saves an attachment row that points at the
        /// copy. The note must be saved first because its recId becomes the attachment's entityId,
        /// the start of the copied file name and the folder name. statementPath and statementFile
        /// are joined by plain concatenation, so the path has to end with a separator, as the one
        /// produced by CreateSalesDocument is meant to.
        /// </summary>
        public static void AddCreateStatementNote(
      int noteEntityId,
      string noteTitle,
      string noteCaption,
      string statementPath,
      string statementFile,
      int userId,
      string fieldName)
        {
            try
            {
                oNote oNote = new oNote();
                // The note is filed under the Surface module and the attachment below under Notes;
                // the enum values' GetHashCode supplies the numeric ids stored in the rows.
                oNote.moduleId = pNums.Module.Surface.GetHashCode();
                oNote.typeId = pNums.NoteType.Statement.GetHashCode();
                oNote.entityId = noteEntityId;
                oNote.title = noteTitle;
                oNote.caption = noteCaption;
                oNote.dateSaved = DateTime.Now;
                oNote.userIdSaved = userId;
                oNote.isActive = true;
                oNote.fieldName = fieldName;
                // SaveTyped returns the key of the inserted row, and it is written back into
                // recId; every later step reads oNote.recId, so this save must come before the
                // attachment is built.
                oNote.recId = xData.SaveTyped("recId", typeof(oNote), (object)oNote, "pal_", false, (string)null);
                oAttachment oObject = new oAttachment();
                oObject.dateSaved = DateTime.Now;
                oObject.display = oNote.title;
                oObject.entityId = oNote.recId;
                // The stored name is the note recId, an underscore, nine random characters from
                // utils.RandomString and the source file's extension taken from its first dot
                // onward. For example, note recId 57 and source file Invoice_12_x.pdf give 57_,
                // then nine random characters, then .pdf. A source name with no dot makes IndexOf
                // return -1, Substring then throws, and control reaches the catch before any file
                // is copied.
                oObject.fileName = oObject.entityId.ToString() + "_" + framework_library.utils.RandomString(9, true) + statementFile.Substring(statementFile.IndexOf("."), statementFile.Length - statementFile.IndexOf("."));
                oObject.folderName = "note/" + oNote.recId.ToString();
                oObject.isActive = true;
                oObject.moduleId = pNums.Module.Notes.GetHashCode();
                oObject.typeId = pNums.AttachmentType.Document.GetHashCode();
                oObject.userIdSaved = oNote.userIdSaved;
                // The folder is mapped through HttpContext.Current, which is null outside a web
                // request, so this only runs inside one; validateFolder is called before the copy
                // so that the target directory is in place.
                string path = System.Web.HttpContext.Current.Server.MapPath("~/upload/" + oObject.folderName + "/file/");
                utils.validateFolder(path);
                // The file is copied before the attachment row is saved, so a failed copy writes
                // no attachment row, but the note saved above stays in place.
                File.Copy(statementPath + statementFile, path + oObject.fileName);
                oObject.recId = xData.SaveTyped("recId", typeof(oAttachment), (object)oObject, "pal_", false, (string)null);
            }
            catch (Exception ex)
            {
                // Errors go to HandleException with the userId as context. This method has no
                // rethrow of its own, so whether a caller sees the failure depends on
                // HandleException.
                framework_library.exception.HandleException("enquiry:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, (object)userId, true);
            }
        }

        /// <summary>
        /// Returns the HTML table of statement rows: an optional opening balance row followed by
        /// one row per non-quote item whose service date falls inside the period, each with its
        /// running balance. salesList must hold ovSalesView items because every loop casts to that
        /// type, and RunningBalance is written into those items, so the caller's list objects
        /// change.
        /// </summary>
        private static string BuildSalesStatementLines(
          oSales accountMain,
          ArrayList salesList,
          ovSalesView salesView,
          DateTime? statementDateFrom = null,
          DateTime? statementDateTo = null)
        {
            System.Text.StringBuilder accountLines = new System.Text.StringBuilder();
            try
            {
                // For every item dated before statementDateFrom, the opening figure adds Invoiced
                // and subtracts the absolute value of Received, so a payment stored with either
                // sign lowers the balance. For example, an invoice of 500 and a payment stored as
                // -200 before the period give 300. With no start date the opening balance stays 0
                // and no opening row is printed.
                decimal priorBalance = 0m;

                // Calculate opening balance (everything before statementDateFrom)
                if (statementDateFrom.HasValue)
                {
                    foreach (ovSalesView salesItem in salesList)
                    {
                        if (salesItem.dateOfService < statementDateFrom.Value)
                        {
                            priorBalance += salesItem.Invoiced - Math.Abs(salesItem.Received);
                        }
                    }
                }

                decimal runningBalance = 0m;
                // The running balance runs over the whole list in the order CreateSalesDocument
                // queried it (service date, then invoice number or item type), not only the
                // period, so the first period row already carries everything before it. Rows with
                // itemType QT are skipped here and below. Example: invoices of 500 and 300 with a
                // payment of -200 between them give 500, 300 and 600.
                foreach (ovSalesView salesItem in salesList)
                {
                    if (salesItem.itemType != "QT")
                    {
                        runningBalance += salesItem.Invoiced;
                        runningBalance += Math.Abs(salesItem.Received) * -1;
                        salesItem.RunningBalance = runningBalance;
                    }
                }

                // When the setup code is SHEN-1, two line breaks go before the table; the same
                // code also drops the discount column and the extra note elsewhere in this class.
                if (handler.ReturnSetup(false).code == "SHEN-1")
                {
                    accountLines.AppendLine("<br/>");
                    accountLines.AppendLine("<br/>");
                }

                // The header row has six columns, and every data row below, the opening balance
                // row included, writes exactly six cells to match it.
                accountLines.AppendLine("<table cellpadding='1' style='width:100%;'>");
                accountLines.AppendLine("<tr style='background-color: #F0F0F0;border-bottom: 1px solid #000000;'>");
                accountLines.AppendLine("<td style='width:15%;'><b>Date</b></td>");
                accountLines.AppendLine("<td style='width:25%;'><b>Activity</b></td>");
                accountLines.AppendLine("<td style='width:15%; text-align:center;'><b>Reference</b></td>");
                accountLines.AppendLine("<td style='width:15%; text-align:right;'><b>Amount</b></td>");
                accountLines.AppendLine("<td style='width:15%; text-align:right;'><b>Payments</b></td>");
                accountLines.AppendLine("<td style='width:15%; text-align:right;'><b>Balance ZAR</b></td>");
                accountLines.AppendLine("</tr>");

                // Opening balance row
                if (statementDateFrom.HasValue)
                {
                    // The opening row is dated with statementDateFrom itself and fills only the
                    // balance column, with two decimals from F2.
                    accountLines.AppendLine("<tr>");
                    accountLines.AppendLine("<td>" + statementDateFrom.Value.ToString("dd-MMM-yy") + "</td>");
                    accountLines.AppendLine("<td>Opening Balance</td>");
                    accountLines.AppendLine("<td style='text-align:center;'></td>");
                    accountLines.AppendLine("<td style='text-align:right;'></td>");
                    accountLines.AppendLine("<td style='text-align:right;'></td>");
                    accountLines.AppendLine(string.Format("<td style='text-align:right;'>{0:F2}</td>", priorBalance));
                    accountLines.AppendLine("</tr>");
                }

                // Period rows — within statementDateFrom..statementDateTo
                foreach (ovSalesView salesItem in salesList)
                {
                    // The comparisons against DateTime? are lifted, so they are false when a bound
                    // is null, and a statement built without both dates prints no period rows. The
                    // item's date at midnight is compared, so the end day is always included, but
                    // the start day only when statementDateFrom carries no time of day.
                    if (salesItem.itemType != "QT" &&
                        salesItem.dateOfService.Date >= statementDateFrom &&
                        salesItem.dateOfService.Date <= statementDateTo)
                    {
                        accountLines.AppendLine("<tr>");
                        accountLines.AppendLine("<td>" + salesItem.dateOfService.ToString("dd-MMM-yy") + "</td>");
                        accountLines.AppendLine("<td>" + salesItem.Display + "</td>");
                        accountLines.AppendLine("<td style='text-align:center;'>" + salesItem.reference + "</td>");
                        // Amount and Payments cells stay blank unless the value is above zero, so
                        // a payment stored as a negative Received shows no figure even though it
                        // still lowered the running balance.
                        if (salesItem.Invoiced > Decimal.Zero)
                            accountLines.AppendLine(string.Format("<td style='text-align:right;'>{0:F2}</td>", salesItem.Invoiced));
                        else
                            accountLines.AppendLine("<td style='text-align:right;'></td>");
                        if (salesItem.Received > Decimal.Zero)
                            accountLines.AppendLine(string.Format("<td style='text-align:right;'>{0:F2}</td>", salesItem.Received));
                        else
                            accountLines.AppendLine("<td style='text-align:right;'></td>");
                        accountLines.AppendLine(string.Format("<td style='text-align:right;'>{0:F2}</td>", salesItem.RunningBalance));
                        accountLines.AppendLine("</tr>");
                    }
                }
                accountLines.AppendLine("</table> ");
            }
            catch (Exception ex)
            {
                // Only the message survives this rethrow, prefixed with the method's name and a
                // colon. Callers that wrap again build chains such as
                // CreateSalesDocument:BuildSalesStatementLines: followed by the original message,
                // and most methods in this class use the same pattern.
                throw new Exception(
                    System.Reflection.MethodBase.GetCurrentMethod().Name + ":" + ex.Message);
            }
            return accountLines.ToString();
        }

        /// <summary>
        /// Returns a four-column table with one row per item in salesList, printing Received with
        /// two decimals for every row whatever its sign. CreateSalesDocument uses it for both
        /// receipts and credit notes, passing ovSalesView rows already narrowed to the one receipt
        /// number or credit note number.
        /// </summary>
        private static string BuildSalesReceiptLines(
            oSales accountMain,
            ArrayList salesList,
            ovSalesView salesView)
        {
            System.Text.StringBuilder accountLines = new System.Text.StringBuilder();
            try
            {
                accountLines.AppendLine("<table cellpadding='1' style='width:100%;'>");
                accountLines.AppendLine("<tr style='background-color: #F0F0F0;border-bottom: 1px solid #000000;'>");
                accountLines.AppendLine("<td style='width:15%;'><b>Date</b></td>");
                accountLines.AppendLine("<td style='width:55%;'><b>Description</b></td>");
                accountLines.AppendLine("<td style='width:15%; text-align:center;'><b>Reference</b></td>");
                accountLines.AppendLine("<td style='width:15%; text-align:right;'><b>Payments</b></td>");
                accountLines.AppendLine("</tr>");
                // Unlike the statement builder, no itemType or date filter is applied, so the
                // caller's query alone decides which rows appear.
                foreach (ovSalesView salesItem in salesList)
                {
                    accountLines.AppendLine("<tr>");
                    accountLines.AppendLine("<td>" + salesItem.dateOfService.ToString("dd-MMM-yy") + "</td>");
                    accountLines.AppendLine("<td>" + salesItem.Display + "</td>");
                    accountLines.AppendLine("<td style='text-align:center;'>" + salesItem.reference + "</td>");
                    accountLines.AppendLine(string.Format("<td style='text-align:right;'>{0:F2}</td>", salesItem.Received));
                    accountLines.AppendLine("</tr>");
                }
                accountLines.AppendLine("</table> ");
            }
            catch (Exception ex)
            {
                throw new Exception(
                    System.Reflection.MethodBase.GetCurrentMethod().Name + ":" + ex.Message);
            }
            return accountLines.ToString();
        }

        /// <summary>
        /// Builds one PDF for the document type and returns whether the conversion reported
        /// success. The steps run in a fixed order: load the setup and sales rows, pick the
        /// templates, fill the header placeholders, fill the body's {AccountLines}, {Totals},
        /// {FootNotes} and {AdditionalNotes}, then write the PDF. statementPath and statementFile
        /// are outputs only; their incoming values are overwritten just before conversion, and
        /// after a true result the caller joins them to reach the file.
        /// </summary>
        public static bool CreateSalesDocument(
          oSales salesMain,
          string webAddress,
          DateTime documentDate,
          DateTime? statementDateFrom,
          DateTime? statementDateTo,
          ref string statementPath,
          ref string statementFile,
          pNums.DocumentType docType,
          string documentNo = "")
        {
            try
            {
                bool salesDoc = false;
                // Company details come from the first oSetup row matched with isActive 1; indexing
                // [0] throws when there is none, which reaches the catch and is rethrown with this
                // method's name.
                oSetup company = (oSetup)xData.GetTypedByCriteriaSpecific("recId", typeof(oSetup), "isActive",
                    "1", "", "pal_", false, (string)null)[0];
                string templateHeader = string.Empty;
                string templateBody = string.Empty;
                ovSalesView salesView = new ovSalesView();
                ArrayList salesList = new ArrayList();
                ArrayList itemsFinal = null;
                // Each case sets salesView to the first ovSalesView row found, otherwise leaving
                // it a new empty object, and sets salesList to the rows fed to the line and totals
                // builders. salesList holds ovSalesView for statements, receipts and credit notes
                // and oSales for invoices and quotes, and the builders cast to the matching type.
                // salesMain is replaced by the matching row when one is found.
                switch (docType)
                {
                    case pNums.DocumentType.Statement:
                        // Statements load every ovSalesView row of the customer, ordered by
                        // service date and then by the invoice number as text or, when that number
                        // is not above zero, by the item type.
                        salesList = xData.GetTypedByCriteriaSpecific(
                            "recId", typeof(ovSalesView), "surfaceItemId",
                            salesMain.surfaceItemId.ToString(),
                            "dateOfService, CASE WHEN invoiceNo > 0 THEN CAST(invoiceNo AS VARCHAR(20)) ELSE itemType END ",
                            "pal_", false, (string)null);
                        if (salesList.Count > 0)
                            salesView = (ovSalesView)salesList[0];
                        // The loop takes only the first row of a query ordered by dateOfService
                        // DESC under the criteria value ~<>QT and stops, so salesMain becomes the
                        // latest such row; with no rows the passed salesMain is kept.
                        foreach (oSales oSales in xData.GetTypedByCriteriaSpecific(
                            "recId",
                            typeof(oSales),
                            "surfaceItemId,itemType",
                            salesMain.surfaceItemId.ToString() + ",~<>QT",
                            "dateOfService DESC",
                            "pal_",
                            false,
                            (string)null))
                        {
                            salesMain = oSales;
                            break;
                        }
                        break;
                    case pNums.DocumentType.Invoice:
                        // Under CAPI-1, invoice lines come from oSalesItemsFinal rows whose
                        // ParentSurfaceItemId equals salesMain.recId, not surfaceItemId as in the
                        // other queries. salesList stays empty in that branch, so salesView stays
                        // a new object.
                        if (handler.ReturnSetup(false).code == "CAPI-1")
                        {
                            itemsFinal = xData.GetTypedByCriteriaSpecific(
                            "recId", typeof(oSalesItemsFinal), "ParentSurfaceItemId",
                            salesMain.recId.ToString(),
                            "",
                            "publ_", false, (string)null);
                        }
                        else
                        {
                            salesList = xData.GetTypedByCriteriaSpecific(
                            "recId", typeof(ovSalesView), "surfaceItemId",
                            salesMain.surfaceItemId.ToString(),
                            "dateOfService, CASE WHEN invoiceNo > 0 THEN CAST(invoiceNo AS VARCHAR(20)) ELSE itemType END ",
                            "pal_", false, (string)null);
                        }
                        if (salesList.Count > 0)
                            salesView = (ovSalesView)salesList[0];
                        // salesList is then replaced by the TI rows whose invoiceNo equals
                        // documentNo, ordered by sequence, and the first becomes salesMain. Under
                        // CAPI-1 the body still uses itemsFinal, because the ?? in the body switch
                        // prefers it whenever it is not null.
                        salesList = xData.GetTypedByCriteriaSpecific(
                            "recId", typeof(oSales), "surfaceItemId,invoiceNo,itemType",
                            salesMain.surfaceItemId.ToString() + "," + documentNo + ",TI", "sequence",
                            "pal_", false, (string)null);
                        if (salesList.Count > 0)
                            salesMain = (oSales)salesList[0];
                        break;
                    case pNums.DocumentType.Quote:
                        if (handler.ReturnSetup(false).code == "CAPI-1")
                        {
                            // CAPI-1 quote lines come from oQuoteItemsFinal rows for this
                            // surfaceItemId whose isActive and status criteria are both 1, ordered
                            // by their sequence number field.
                            itemsFinal = xData.GetTypedByCriteriaSpecific(
                            "recId", typeof(oQuoteItemsFinal), "ParentSurfaceItemId,isActive,status",
                            salesMain.surfaceItemId.ToString() + ",1,1",
                            "QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalSequenceNumber",
                            "publ_", false, (string)null);
                        }
                        else
                        {
                            salesList = xData.GetTypedByCriteriaSpecific(
                            "recId", typeof(ovSalesView), "surfaceItemId",
                            salesMain.surfaceItemId.ToString(),
                            "dateOfService, CASE WHEN invoiceNo > 0 THEN CAST(invoiceNo AS VARCHAR(20)) ELSE itemType END ",
                            "pal_", false, (string)null);
                        }
                        if (salesList.Count > 0)
                            salesView = (ovSalesView)salesList[0];
                        // Only QT rows whose invoiceNo equals documentNo are kept, ordered by
                        // sequence.
                        salesList = xData.GetTypedByCriteriaSpecific(
                            "recId", typeof(oSales), "surfaceItemId,invoiceNo,itemType",
                            salesMain.surfaceItemId.ToString() + "," + documentNo + ",QT", "sequence",
                            "pal_", false, (string)null);
                        // For quotes, the first QT row becomes salesMain when any are found, and
                        // its vatRate drives the totals.
                        if (salesList.Count > 0)
                            salesMain = (oSales)salesList[0];
                        break;
                    case pNums.DocumentType.Receipt:
                        // Receipts narrow both queries to PM rows whose receiptNo equals
                        // documentNo. salesList keeps the ovSalesView rows for the receipt table,
                        // and the loop below takes the latest matching oSales row as salesMain, so
                        // its receiptNo and customer fields fill the header.
                        salesList = xData.GetTypedByCriteriaSpecific(
                            "recId", typeof(ovSalesView), "surfaceItemId,itemType,receiptNo",
                            salesMain.surfaceItemId.ToString() + ",PM," + documentNo,
                            "dateOfService, CASE WHEN invoiceNo > 0 THEN CAST(invoiceNo AS VARCHAR(20)) ELSE itemType END ",
                            "pal_", false, (string)null);
                        if (salesList.Count > 0)
                            salesView = (ovSalesView)salesList[0];
                        foreach (oSales oSales in xData.GetTypedByCriteriaSpecific(
                            "recId",
                            typeof(oSales),
                            "surfaceItemId,itemType,receiptNo",
                            salesMain.surfaceItemId.ToString() + ",PM," + documentNo,
                            "dateOfService DESC",
                            "pal_",
                            false,
                            (string)null))
                        {
                            salesMain = oSales;
                            break;
                        }
                        break;
                    case pNums.DocumentType.CreditNote:
                        // Credit notes use CN rows matched on invoiceNo. salesList is ordered by
                        // dateOfService ascending, and salesMain is taken from the latest match.
                        salesList = xData.GetTypedByCriteriaSpecific(
                            "recId", typeof(ovSalesView), "surfaceItemId,itemType,invoiceNo",
                            salesMain.surfaceItemId.ToString() + ",CN," + documentNo, "dateOfService", "pal_",
                            false, (string)null);
                        if (salesList.Count > 0)
                            salesView = (ovSalesView)salesList[0];
                        foreach (oSales oSales in xData.GetTypedByCriteriaSpecific(
                            "recId",
                            typeof(oSales),
                            "surfaceItemId,itemType,invoiceNo",
                            salesMain.surfaceItemId.ToString() + ",CN," + documentNo,
                            "dateOfService DESC",
                            "pal_",
                            false,
                            (string)null))
                        {
                            salesMain = oSales;
                            break;
                        }
                        break;
                }
                // Sales templates are read in templateName order. A template whose lower-cased
                // name contains header becomes the header; otherwise one containing body becomes
                // the body. When several match, the last in name order wins, and when none match
                // the text stays empty.
                foreach (oTemplate oTemplate in xData.GetTypedByCriteriaSpecific(
                    "recId",
                    typeof(oTemplate),
                    "templateTypeId",
                    pNums.TemplateType.Sales.GetHashCode().ToString(),
                    "templateName",
                    "pal_",
                    false,
                    (string)null))
                {
                    if (oTemplate.templateName.ToLower().Contains("header"))
                    {
                        templateHeader = oTemplate.templateContent;
                    }
                    else if (oTemplate.templateName.ToLower().Contains("body"))
                    {
                        templateBody = oTemplate.templateContent;
                    }
                }
                // For receipts the labels are swapped, so the {To} slot reads From and the {From}
                // slot reads To; every other type keeps them as written.
                templateHeader = templateHeader.Replace("{To}", docType == pNums.DocumentType.Receipt ? "From" : "To");
                templateHeader = templateHeader.Replace("{From}", docType == pNums.DocumentType.Receipt ? "To" : "From");
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // {contactDetails} becomes a bold heading followed by the company tel and email,
                // each ending in a line break.
                sb.Append("<b>Contact Details</b><br/>");
                sb.Append(company.tel + "<br/>");
                sb.Append(company.email + "<br/>");
                templateHeader = templateHeader.Replace("{contactDetails}", sb.ToString());
                // Each type writes its own label and number into {DocNum} and the current date
                // into {DocDate}; statements have no number, and the default case blanks both.
                // Numbers come from BuildNextTransactionNumber with that type's prefix and length;
                // for example, prefix INV, length 8 and invoiceNo 42 give INV00042. Receipts
                // number from receiptNo, the others from invoiceNo. {DocDate} uses DateTime.Now,
                // while {Date} below uses documentDate.
                switch (docType)
                {
                    case pNums.DocumentType.Statement:
                        templateHeader = templateHeader.Replace("{DocDate}",
                            "<span class='subheading'>Statement Date:</span><br/>" + DateTime.Now.ToString("yyyy/MM/dd") +
                            "<br/>");
                        templateHeader = templateHeader.Replace("{DocNum}", "");
                        break;
                    case pNums.DocumentType.Invoice:
                        templateHeader = templateHeader.Replace("{DocNum}",
                            "<span class='subheading'>Invoice Number:</span><br/>" +
                            BuildNextTransactionNumber(company.saleINVPrefix, company.saleINVNumLength,
                                salesMain.invoiceNo) + "<br/>");
                        templateHeader = templateHeader.Replace("{DocDate}",
                            "<span class='subheading'>Invoice Date:</span><br/>" + DateTime.Now.ToString("yyyy/MM/dd") +
                            "<br/>");
                        break;
                    case pNums.DocumentType.Quote:
                        templateHeader = templateHeader.Replace("{DocNum}",
                            "<span class='subheading'>Quote Number:</span><br/>" +
                            BuildNextTransactionNumber(company.saleQTEPrefix, company.saleQTENumLength,
                                salesMain.invoiceNo) + "<br/>");
                        templateHeader = templateHeader.Replace("{DocDate}",
                            "<span class='subheading'>Quote Date:</span><br/>" + DateTime.Now.ToString("yyyy/MM/dd") +
                            "<br/>");
                        break;
                    case pNums.DocumentType.Receipt:
                        templateHeader = templateHeader.Replace("{DocNum}",
                            "<span class='subheading'>Receipt Number:</span><br/>" +
                            BuildNextTransactionNumber(company.saleRCTPrefix, company.saleRCTNumLength,
                                salesMain.receiptNo) + "<br/>");
                        templateHeader = templateHeader.Replace("{DocDate}",
                            "<span class='subheading'>Receipt Date:</span><br/>" + DateTime.Now.ToString("yyyy/MM/dd") +
                            "<br/>");
                        break;
                    case pNums.DocumentType.CreditNote:
                        templateHeader = templateHeader.Replace("{DocNum}",
                            "<span class='subheading'>Credit Note Number:</span><br/>" +
                            BuildNextTransactionNumber(company.saleCRNPrefix, company.saleCRNNumLength,
                                salesMain.invoiceNo) + "<br/>");
                        templateHeader = templateHeader.Replace("{DocDate}",
                            "<span class='subheading'>Credit Note Date:</span><br/>" +
                            DateTime.Now.ToString("yyyy/MM/dd") + "<br/>");
                        break;
                    default:
                        templateHeader = templateHeader.Replace("{DocNum}", "").Replace("{DocDate}", "");
                        break;
                }
                // {AccountNumber} is filled from salesMain.accountNo for every document type.
                templateHeader = templateHeader.Replace("{AccountNumber}",
                    "<span class='subheading'>Account No:</span><br/>" + salesMain.accountNo + "<br/>");
                // A reference is shown only on invoices and quotes whose salesMain.reference is
                // not the empty string; otherwise the placeholder is removed. {Attention} below
                // likewise disappears when surname is the empty string.
                if ((docType == pNums.DocumentType.Invoice || docType == pNums.DocumentType.Quote) &&
                    salesMain.reference != string.Empty)
                    templateHeader = templateHeader.Replace("{Reference}",
                        "<span class='subheading'>Reference:</span><br/>" + salesMain.reference + "<br/>");
                else
                    templateHeader = templateHeader.Replace("{Reference}", "");
                string surname = salesMain.surname;
                if (surname == string.Empty)
                    templateHeader = templateHeader.Replace("{Attention}", "");
                else
                    templateHeader = templateHeader.Replace("{Attention}",
                        "<span class='subheading'>Attention:</span><br/>" + surname + "<br/>");
                // The address is rewritten on salesMain itself: newlines and ~|~ become line
                // breaks, and the markers ~1~ to ~6~ are dropped. Because the field is changed in
                // place, the later {oSales.postalAddress} replacement and the field-code merge
                // both see the converted text.
                salesMain.postalAddress = salesMain.postalAddress
                    .Replace("\n", "<br/>")
                    .Replace("~|~", "<br/>")
                    .Replace("~1~", "")
                    .Replace("~2~", "")
                    .Replace("~3~", "")
                    .Replace("~4~", "")
                    .Replace("~5~", "")
                    .Replace("~6~", "");
                // The sender name is the setup's customer field, extended with t/a and the trading
                // name when one is set and the name does not already contain t/a; Acme with
                // Widgets gives Acme t/a Widgets. The same text is used for the logo fallback
                // below.
                string settingTradingAs = company.customer;
                if (company.tradingAs != string.Empty && !settingTradingAs.Contains(" t/a "))
                    settingTradingAs = settingTradingAs + " t/a " + company.tradingAs;
                templateHeader = templateHeader.Replace("{FromName}", settingTradingAs);
                templateHeader = templateHeader.Replace("{FromAddress}", company.postalStreet + "<br/>" + company.postalSuburb + "<br/>" + company.postalCity + "<br/>" + company.postalProvinceState + "<br/>" + company.postalCountry + "<br/>" + company.postalCode);
                // The company VAT number is shown only when the setup marks the company as VAT
                // registered, and {SetupVATNumberLabel} is filled only in that branch, so
                // otherwise it is left in place at this step.
                if (company.vatRegistered)
                {
                    templateHeader = templateHeader.Replace("{FromTaxDisplayname}", "VAT Number:");
                    templateHeader = templateHeader.Replace("{FromTaxDisplayNumber}", company.vatRegistrationNumber);
                    templateHeader = templateHeader.Replace("{SetupVATNumberLabel}", "VAT Number:");
                }
                else
                {
                    templateHeader = templateHeader.Replace("{FromTaxDisplayNumber}", "");
                    templateHeader = templateHeader.Replace("{FromTaxDisplayname}", "");
                }

                string settingRegistered = string.Empty;
                // Under CAPI-1 the customer VAT value is looked up by trading name through
                // GetSalesCustomerVatNumber(string); otherwise salesMain.vatNum is used, which
                // SetSalesContact and SetSalesCustomer blank when it is Yes or No. The VAT line is
                // printed only when the value is neither empty nor No.
                if (handler.ReturnSetup(false).code == "CAPI-1")
                {
                    settingRegistered = GetSalesCustomerVatNumber(salesMain.name);
                }
                else
                {
                    settingRegistered = salesMain.vatNum;
                }

                if (settingRegistered != string.Empty && settingRegistered != "No")
                {
                    templateHeader = templateHeader.Replace("{ToTaxDisplayname}", "VAT Number:");
                    templateHeader = templateHeader.Replace("{ToTaxNumber}", settingRegistered);
                }
                else
                {
                    templateHeader = templateHeader.Replace("{ToTaxDisplayname}", "");
                    templateHeader = templateHeader.Replace("{ToTaxNumber}", "");
                }

                // {oSales.postalAddress} gets a further pass that turns commas into line breaks,
                // on top of the conversion above.
                templateHeader = templateHeader.Replace("{oSales.title}", salesMain.title);
                templateHeader = templateHeader.Replace("{oSales.name}", salesMain.name);
                templateHeader = templateHeader.Replace("{oSales.surname}", salesMain.surname);
                templateHeader = templateHeader.Replace("{oSales.postalAddress}",
                    salesMain.postalAddress.Replace(",", "<br/>"));
                // These generic merges run after the named placeholders above, so those are
                // already replaced before the field-code lists of the setup row and then salesMain
                // are applied.
                utils.MergeHTMData(ref templateHeader, utils.BuildFieldCodeList((object)company, true));
                utils.MergeHTMData(ref templateHeader, utils.BuildFieldCodeList((object)salesMain, true));
                // Invoices get the fixed heading TAX INVOICE; every other type uses the enum
                // member's name passed through utils.SplitWords and upper-cased.
                templateHeader = templateHeader.Replace("{heading}", docType == pNums.DocumentType.Invoice ? "TAX INVOICE" : utils.SplitWords(Enum.GetName(typeof(pNums.DocumentType), (object)docType.GetHashCode())).ToUpper());
                templateHeader = templateHeader.Replace("{Date}", documentDate.ToString("yyyy/MM/dd"));
                templateHeader = templateHeader.Replace("{WebAddress}", "");
                // webAddress is prefixed directly to /images/ and /upload/image/, so it should not
                // end with a slash.
                templateHeader = templateHeader.Replace("/images/", webAddress + "/images/");
                templateHeader = templateHeader.Replace("/upload/image/", webAddress + "/upload/image/");
                // Without an uploaded logo, the logo cell is swapped for a heading holding the
                // sender name, but only where the template has exactly a td of class heading
                // holding just {logo}; other markup keeps its {logo} text. With a logo, {logo}
                // becomes an 85-pixel-high image from /upload/image/.
                if (company.logoUploaded == string.Empty)
                    templateHeader = templateHeader.Replace("<td class=\"heading\">{logo}</td>",
                        "<td class=\"heading\" valign=\"middle\"><h2><span style=\"font-family:'MS Sans Serif'; \">" + settingTradingAs + "</span></h2></td>");
                else
                    templateHeader = templateHeader.Replace("{logo}", "<img src='" + webAddress + "/upload/image/" + company.logoUploaded + "' style=\"height:85px;\"/>");
                // The order here matters: for statements BuildSalesTotals reverses salesList in
                // place, so the line builder must run first to see rows in date order for the
                // running balance. Invoices and quotes use itemsFinal when the CAPI-1 branch
                // loaded it and salesList otherwise. Only quotes pass salesMain to
                // BuildSalesTotals, which makes its vatRate the VAT rate.
                switch (docType)
                {
                    case pNums.DocumentType.Statement:
                        templateBody = templateBody.Replace("{AccountLines}", BuildSalesStatementLines(salesMain, salesList, salesView, statementDateFrom, statementDateTo));
                        templateBody = templateBody.Replace("{Totals}", BuildSalesTotals(salesList, docType, statementDateTo, (oSales)null));
                        break;
                    case pNums.DocumentType.Invoice:
                        templateBody = templateBody.Replace("{AccountLines}", BuildSalesInvoiceLines(itemsFinal ?? salesList, pNums.TemplateType.Sales, true, (string)null, docType));
                        templateBody = templateBody.Replace("{Totals}", BuildSalesTotals(itemsFinal ?? salesList, docType, statementDateTo, (oSales)null));
                        break;
                    case pNums.DocumentType.Quote:
                        templateBody = templateBody.Replace("{AccountLines}", BuildSalesInvoiceLines(itemsFinal ?? salesList, pNums.TemplateType.Sales, true, (string)null, docType));
                        templateBody = templateBody.Replace("{Totals}", BuildSalesTotals(itemsFinal ?? salesList, docType, statementDateTo, salesMain));
                        break;
                    case pNums.DocumentType.Receipt:
                        templateBody = templateBody.Replace("{AccountLines}", BuildSalesReceiptLines(salesMain, salesList, salesView));
                        templateBody = templateBody.Replace("{Totals}", BuildSalesTotals(salesList, docType, statementDateTo, (oSales)null));
                        break;
                    case pNums.DocumentType.CreditNote:
                        templateBody = templateBody.Replace("{AccountLines}", BuildSalesReceiptLines(salesMain, salesList, salesView));
                        templateBody = templateBody.Replace("{Totals}", BuildSalesTotals(salesList, docType, statementDateTo, (oSales)null));
                        break;
                }
                // Footnotes always get salesList, never itemsFinal, so for invoices the due date
                // comes from the TI oSales rows even under CAPI-1; for statements the list arrives
                // already reversed.
                templateBody = templateBody.Replace("{FootNotes}", BuildFootNotes(salesList, company, docType));
                string AdditionalNotes = "<br/><br/><br/><br/><br/><br/><br/><br/>";
                // Receipts look up their extra note by receiptNo and every other type by
                // invoiceNo; both branches replace the initial run of line breaks.
                if (docType == pNums.DocumentType.Receipt) AdditionalNotes = BuildAdditionalNotes(docType, salesMain.receiptNo);
                else AdditionalNotes = BuildAdditionalNotes(docType, salesMain.invoiceNo);
                // SHEN-1 setups drop the extra note entirely.
                if (handler.ReturnSetup(false).code == "SHEN-1")
                {
                    templateBody = templateBody.Replace("{AdditionalNotes}", string.Empty);
                }
                else
                {
                    templateBody = templateBody.Replace("{AdditionalNotes}", AdditionalNotes);
                }

                // The PDF name is the enum member name, the customer's surfaceItemId and the
                // current time as yyyy-MM-dd-hh-mm, with hh on the 12-hour clock: Invoice_12_,
                // then that stamp, then .pdf.
                statementFile = System.Enum.GetName(typeof(pNums.DocumentType), (object)docType.GetHashCode()) + "_" +
                                salesMain.surfaceItemId.ToString() + "_" +
                                DateTime.Now.ToString("yyyy-MM-dd-hh-mm") + ".pdf";
                // As in AddCreateStatementNote, mapping the folder needs a current HTTP context,
                // and validateFolder runs before the file is written.
                statementPath = System.Web.HttpContext.Current.Server.MapPath("~/upload/documents/");
                utils.validateFolder(statementPath);
                string header = string.Empty;
                // This separate copy of the column header row, wrapped in a body element, is built
                // with the same arguments the invoice and quote line builder gets above and is
                // passed as the last conversion argument.
                header = "<body class='RadEditorContentStyle'>" + GetColumnHeaders(pNums.TemplateType.Sales, true, null) + "</body>";
                // The result of ConvertHTMLToPDFFile is returned unchanged, so false means the
                // conversion reported failure; exceptions instead reach the catch and are rethrown
                // with this method's name.
                salesDoc = utils.ConvertHTMLToPDFFile(templateBody, statementPath + statementFile, true,
                    templateHeader, "", true, "", header);
                return salesDoc;
            }
            catch (Exception ex)
            {
                throw new Exception(System.Reflection.MethodBase.GetCurrentMethod().Name + ":" + ex.Message);
            }
        }

        /// <summary>
        /// Wraps the setup's notes text for the document type in a one-cell table and replaces
        /// {oSetup.email} with the setup email. A document type without a case produces the empty
        /// table.
        /// </summary>
        public static string BuildFootNotes(ArrayList salesItemList, oSetup setup, pNums.DocumentType docType)
        {
            string AdditionalNotes = string.Empty;
            System.Text.StringBuilder AdditionalNotesBuilder = new System.Text.StringBuilder();
            AdditionalNotesBuilder.AppendLine("<table><tr><td>");
            switch (docType)
            {
                case pNums.DocumentType.Statement:
                    AdditionalNotesBuilder.AppendLine(setup.notesStatements);
                    break;
                case pNums.DocumentType.Invoice:
                    DateTime dateDue = new DateTime();
                    // The due date is the dateDue of the last item, so the list must hold oSales
                    // items; with an empty list it stays the default DateTime.
                    foreach (oSales sales in salesItemList)
                    {
                        dateDue = sales.dateDue;
                    }

                    // Under SHEN-1 the due date is written into the {DueDate} placeholder of
                    // setup.notesInvoices itself, which changes the setup object passed in, so
                    // later use of that object no longer finds the placeholder. Other setups print
                    // a bold Due Date line above the notes in the current culture's short date
                    // format.
                    if (handler.ReturnSetup(false).code == "SHEN-1")
                    {
                        setup.notesInvoices = setup.notesInvoices.Replace("{DueDate}", dateDue.ToString("dd-MMM-yy"));
                    }
                    else
                    {
                        AdditionalNotesBuilder.AppendLine("<b>Due Date: " + dateDue.ToShortDateString() + "</b></br>");
                    }

                    AdditionalNotesBuilder.AppendLine(setup.notesInvoices);
                    break;
                case pNums.DocumentType.Quote:
                    AdditionalNotesBuilder.AppendLine(setup.notesQuotes);
                    break;
                case pNums.DocumentType.Receipt:
                    AdditionalNotesBuilder.AppendLine(setup.notesReceipts);
                    break;
                case pNums.DocumentType.CreditNote:
                    AdditionalNotesBuilder.AppendLine(setup.notesCreditNotes);
                    break;
            }
            // The replacement runs on the whole builder, so it reaches the due-date line and the
            // table markup as well as the notes.
            AdditionalNotesBuilder.Replace("{oSetup.email}", setup.email);
            AdditionalNotesBuilder.AppendLine("</td></tr></table>");
            AdditionalNotes = AdditionalNotesBuilder.ToString();
            return AdditionalNotes;
        }

        /// <summary>
        /// Returns the header row from GetColumnHeaders, one row per item, and the closing table
        /// tag. There are three layouts: CAPI-1 invoices reading oSalesItemsFinal, CAPI-1 quotes
        /// reading oQuoteItemsFinal, and every other combination reading oSales. Each row must
        /// write as many cells as GetColumnHeaders wrote headings for the same setup code and
        /// templateType, so a change to one must be mirrored in the other. The items must match the
        /// chosen layout's type, because each loop casts to it.
        /// </summary>
        public static string BuildSalesInvoiceLines(
        ArrayList salesItemList,
        pNums.TemplateType templateType,
        bool isSupplierLocal,
        string currency,
        pNums.DocumentType docType = pNums.DocumentType.Statement)
        {
            System.Text.StringBuilder accountLines = new System.Text.StringBuilder();
            try
            {
                // The active setup row is read only for its vatRegistered flag and vatRate in the
                // oSales layout.
                oSetup jaldenor = (oSetup)xData.GetTypedByCriteriaSpecific("recId", typeof(oSetup), "isActive", "1", "", "pal_", false)[0];
                accountLines.AppendLine(GetColumnHeaders(templateType, isSupplierLocal, currency));

                // CAPI-1 invoice rows show the stored ZAR unit and total prices without any VAT
                // adjustment, next to the quantity required.
                if (handler.ReturnSetup(false).code == "CAPI-1" && docType.Equals(pNums.DocumentType.Invoice))
                {
                    foreach (oSalesItemsFinal salesItem in salesItemList)
                    {
                        decimal valueUnit = salesItem.SalesItemsFinal_SalesItemsFinal_SalesItemsFinalUnitPriceZAR;
                        decimal valueTotal = salesItem.SalesItemsFinal_SalesItemsFinal_SalesItemsFinalTotalPriceZAR;
                        accountLines.AppendLine("<tr style='border-bottom: 0.5px solid #F0F0F0;'>");
                        accountLines.AppendLine("<td>" + salesItem.SalesItemsFinal_SalesItemsFinal_SalesItemsFinalPartNumber + "</td>");
                        accountLines.AppendLine("<td>" + salesItem.SalesItemsFinal_SalesItemsFinal_SalesItemsFinalMasterPartNumber + "</td>");
                        accountLines.AppendLine("<td>" + salesItem.SalesItemsFinal_SalesItemsFinal_SalesItemsFinalDescription + "</td>");
                        accountLines.AppendLine("<td>" + salesItem.SalesItemsFinal_SalesItemsFinal_SalesItemsFinalBrand + "</td>");
                        accountLines.AppendLine("<td>" + salesItem.SalesItemsFinal_SalesItemsFinal_SalesItemsFinalCondition + "</td>");
                        accountLines.AppendLine("<td>" + salesItem.SalesItemsFinal_SalesItemsFinal_SalesItemsFinalLeadTime + "</td>");
                        accountLines.AppendLine("<td>" + salesItem.SalesItemsFinal_SalesItemsFinal_SalesItemsFinalWeightKG.ToString() + "</td>");
                        accountLines.AppendLine("<td style='text-align:center;'>" + salesItem.SalesItemsFinal_SalesItemsFinal_SalesItemsFinalQuantityRequired.ToString() + "</td>");
                        // Amounts are rounded to two places and formatted by
                        // utils.returnFormattedDecimal, and any non-breaking space in the result
                        // is turned into a comma.
                        accountLines.AppendLine("<td style='text-align:right;'>" + utils.returnFormattedDecimal(Convert.ToString(decimal.Round(valueUnit, 2)), false).Replace("\u00A0", ",") + "</td>");
                        accountLines.AppendLine("<td style='text-align:right;'>" + utils.returnFormattedDecimal(Convert.ToString(decimal.Round(valueTotal, 2)), false).Replace("\u00A0", ",") + "</td>");
                        accountLines.AppendLine("</tr>");
                    }
                }
                else if (handler.ReturnSetup(false).code == "CAPI-1" && docType.Equals(pNums.DocumentType.Quote))
                {
                    foreach (oQuoteItemsFinal salesItem in salesItemList)
                    {
                        decimal valueUnit = salesItem.QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalUnitPriceZAR;
                        decimal valueTotal = salesItem.QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalTotalPriceZAR;
                        // For purchase orders the cost price replaces the selling price:
                        // CostPriceFOREX when the supplier is not local and CostPriceZAR when it
                        // is, each multiplied by the available quantity. For example, a cost of
                        // 12.50 with 4 available gives 50.00.
                        if (templateType.Equals(pNums.TemplateType.PurchaseOrder))
                        {
                            if (!isSupplierLocal)
                            {
                                valueUnit = salesItem.CostPriceFOREX;
                                valueTotal = salesItem.CostPriceFOREX * salesItem.QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalQuantityAvailable;
                            }
                            else
                            {
                                valueUnit = salesItem.CostPriceZAR;
                                valueTotal = salesItem.CostPriceZAR * salesItem.QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalQuantityAvailable;
                            }
                        }
                        accountLines.AppendLine("<tr style='border-bottom: 0.5px solid #F0F0F0;'>");
                        accountLines.AppendLine("<td>" + salesItem.QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalPartNumber + "</td>");
                        accountLines.AppendLine("<td>" + salesItem.QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalMasterPartNumber + "</td>");
                        accountLines.AppendLine("<td>" + salesItem.QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalDescription + "</td>");
                        accountLines.AppendLine("<td>" + salesItem.QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalBrand + "</td>");
                        accountLines.AppendLine("<td>" + salesItem.QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalCondition + "</td>");

                        // These conditional cells mirror GetColumnHeaders: Lead Time only for
                        // Sales, the warehouse location under the Notes heading only for
                        // PurchaseOrder, then a quantity cell for every type.
                        if (templateType.Equals(pNums.TemplateType.Sales))
                            accountLines.AppendLine("<td>" + salesItem.QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalLeadTime + "</td>");

                        accountLines.AppendLine("<td>" + salesItem.QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalWeightKG.ToString() + "</td>");

                        if (templateType.Equals(pNums.TemplateType.PurchaseOrder))
                        {
                            accountLines.AppendLine("<td style='text-align:center;'>" + salesItem.WarehouseLocation + "</td>");
                        }

                        if (!templateType.Equals(pNums.TemplateType.StockPick))
                        {
                            accountLines.AppendLine("<td style='text-align:center;'>" + salesItem.QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalQuantityAvailable.ToString() + "</td>");
                        }
                        else
                        {
                            // For StockPick the item must really be an
                            // oPurchaseOrderPickingSlipQuoteItemFinal, since it is cast through
                            // object; any other item makes the cast throw, and the method rethrows
                            // with its name. The quantity cell then shows Available instead of the
                            // available quantity.
                            oPurchaseOrderPickingSlipQuoteItemFinal poPickingSlipItem = (oPurchaseOrderPickingSlipQuoteItemFinal)(object)salesItem;
                            accountLines.AppendLine("<td style='text-align:center;'>" + poPickingSlipItem.Available.ToString() + "</td>");
                        }

                        if (!templateType.Equals(pNums.TemplateType.StockPick))
                        {
                            accountLines.AppendLine("<td style='text-align:right;'>" + utils.returnFormattedDecimal(Convert.ToString(decimal.Round(valueUnit, 2)), false).Replace("\u00A0", ",") + "</td>");
                            accountLines.AppendLine("<td style='text-align:right;'>" + utils.returnFormattedDecimal(Convert.ToString(decimal.Round(valueTotal, 2)), false).Replace("\u00A0", ",") + "</td>");
                        }
                        else
                        {
                            // StockPick rows fill the five headings Warehouse, Bin, Picked,
                            // Outstanding and Tote /Bin with WarehouseLocation, Location,
                            // Available, the available quantity minus Available, and LocationBin.
                            // For example, 10 available and 7 picked show 3 outstanding.
                            accountLines.AppendLine("<td style='text-align:center;'>" + salesItem.WarehouseLocation + "</td>");
                            accountLines.AppendLine("<td style='text-align:center;'>" + salesItem.Location + "</td>");
                            oPurchaseOrderPickingSlipQuoteItemFinal poPickingSlipItem = (oPurchaseOrderPickingSlipQuoteItemFinal)(object)salesItem;
                            accountLines.AppendLine("<td style='text-align:center;'>" + (poPickingSlipItem.Available).ToString() + "</td>");
                            accountLines.AppendLine("<td style='text-align:center;'>" + (salesItem.QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalQuantityAvailable - poPickingSlipItem.Available).ToString() + "</td>");
                            accountLines.AppendLine("<td style='text-align:center;'>" + poPickingSlipItem.LocationBin + "</td>");
                        }
                        accountLines.AppendLine("</tr>");
                    }
                }
                else
                {
                    // The default layout builds each label from the item code, then shows
                    // quantity, unit price, an empty discount cell unless the setup code is
                    // SHEN-1, and the line total.
                    foreach (oSales sales in salesItemList)
                    {
                        decimal valueUnit = sales.unitFee;
                        decimal valueTotal = sales.amount;
                        // For a VAT-registered company the stored unitFee is treated as
                        // VAT-inclusive and scaled by 100 / (100 + rate), and the total is
                        // recomputed from that unit price and qty instead of the stored amount.
                        // With a rate of 15, a unitFee of 115 and qty 3 give 100 and 300;
                        // otherwise unitFee and amount are shown unchanged.
                        if (jaldenor.vatRegistered && jaldenor.vatRate > 0) 
                        {
                            valueUnit = (((decimal)100 / ((decimal)100 + jaldenor.vatRate)) * sales.unitFee);
                            valueTotal = valueUnit * sales.qty;
                        }
                        accountLines.AppendLine("<tr style='border-bottom: 0.5px solid #F0F0F0;'>");
                        string code = sales.itemCode;
                        // Every oSalesItem matched with this code and isDeleted 0 adds its
                        // description after a dash, so code A1 with description Widget gives A1 -
                        // Widget. With an empty itemCode the first description is added without a
                        // dash.
                        foreach (oSalesItem salesItem in xData.GetTypedByCriteriaSpecific(
                            "recId",
                            typeof(oSalesItem),
                            "code,isDeleted",
                            sales.itemCode + ",0",
                            "",
                            "pal_",
                            false,
                            (string)null))
                        {
                            if (code != string.Empty)
                                code += " - ";
                            code += salesItem.description;
                        }
                        accountLines.AppendLine("<td>" + code);
                        // The built code text, when there is one, is removed from the stored
                        // description, and whatever remains is shown smaller underneath. A single
                        // leading "-" is dropped first.
                        string extraInfo = (code == string.Empty ? sales.itemDescription : sales.itemDescription.Replace(code, string.Empty)).Trim();
                        if (extraInfo != string.Empty)
                        {
                            extraInfo = extraInfo.StartsWith("-") ? extraInfo.Substring(1) : extraInfo;
                            accountLines.AppendLine("<br /><span style='font-size: 0.8em;'>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + extraInfo + "</span>");
                        }
                        accountLines.AppendLine("</td>");
                        accountLines.AppendLine("<td style='text-align:left;'>" + sales.qty.ToString() + "</td>");
                        accountLines.AppendLine("<td style='text-align:left;'>" + utils.returnFormattedDecimal(Convert.ToString(decimal.Round(valueUnit, 2)), false).Replace("\u00A0", ",") + "</td>");
                        
                        // The empty discount cell is skipped for SHEN-1, matching
                        // GetColumnHeaders, which leaves out the Discount % heading for that code.
                        if (handler.ReturnSetup(false).code != "SHEN-1")
                        {
                            accountLines.AppendLine("<td style='text-align:left;'></td>");
                        }
                        accountLines.AppendLine("<td style='text-align:right;padding-right:8px;'>" + utils.returnFormattedDecimal(Convert.ToString(decimal.Round(valueTotal, 2)), false).Replace("\u00A0", ",") + "</td>");
                        accountLines.AppendLine("</tr>");
                    }
                }
                // This closes the table that GetColumnHeaders opened at the top of the result.
                accountLines.AppendLine("</table> ");
            }
            catch (Exception ex)
            {
                throw new Exception(
                    System.Reflection.MethodBase.GetCurrentMethod().Name + ":" + ex.Message);
            }
            return accountLines.ToString();
        }

        /// <summary>
        /// Returns the opening table tag and the header row only; the caller appends the data rows
        /// and the closing tag. The columns depend on the setup code and templateType. Under
        /// CAPI-1, currency appears in the amount heading only for a non-local supplier, and a null
        /// currency prints nothing there.
        /// </summary>
        public static string GetColumnHeaders(pNums.TemplateType templateType, bool isLocalSupplier, string currency)
        {
            System.Text.StringBuilder accountLines = new System.Text.StringBuilder();
            accountLines.AppendLine("<table cellpadding='1' style='width:100%;'>");
            accountLines.AppendLine("<tr style='background-color: #FAFAFA;border-bottom: 1px solid #777;'>");
            // CAPI-1 widths are percentages of the full table; for Sales the ten columns add up to
            // 100: 10+10+24+8+8+8+6+6+10+10.
            if (handler.ReturnSetup(false).code == "CAPI-1")
            {
                accountLines.AppendLine("<td class='subInfo' style='width:10%;'><b>Part No</b></td>");
                accountLines.AppendLine("<td class='subInfo' style='width:10%;'><b>Master No</b></td>");
                accountLines.AppendLine("<td class='subInfo' style='width:24%;'><b>Description</b></td>");
                accountLines.AppendLine("<td class='subInfo' style='width:8%;'><b>Brand</b></td>");
                accountLines.AppendLine("<td class='subInfo' style='width:8%;'><b>Condition</b></td>");

                if (templateType.Equals(pNums.TemplateType.Sales))
                    accountLines.AppendLine("<td class='subInfo' style='width:8%;'><b>Lead Time</b></td>");

                accountLines.AppendLine("<td class='subInfo' style='width:6%;'><b>KG</b></td>");

                if (templateType.Equals(pNums.TemplateType.PurchaseOrder))
                {
                    accountLines.AppendLine("<td class='subInfo' style='width:6%; text-align:center;'><b>Notes</b></td>");
                }

                accountLines.AppendLine("<td class='subInfo' style='width:6%; text-align:center;'><b>Qty</b></td>");

                // StockPick swaps the two price columns for five location and picking columns,
                // matching the StockPick cells in BuildSalesInvoiceLines.
                if (!templateType.Equals(pNums.TemplateType.StockPick))
                {
                    accountLines.AppendLine("<td class='subInfo' style='width:10%; text-align:right;'><b>Unit Price</b></td>");
                    if (!isLocalSupplier)
                        accountLines.AppendLine("<td class='subInfo' style='width:10%; text-align:right;'><b>Amount " + currency + "</b></td>");
                    else
                        accountLines.AppendLine("<td class='subInfo' style='width:10%; text-align:right;'><b>Amount ZAR</b></td>");
                }
                else
                {
                    accountLines.AppendLine("<td class='subInfo' style='width:10%; text-align:center;'><b>Warehouse</b></td>");
                    accountLines.AppendLine("<td class='subInfo' style='width:10%; text-align:center;'><b>Bin</b></td>");
                    accountLines.AppendLine("<td class='subInfo' style='width:10%; text-align:center;'><b>Picked</b></td>");
                    accountLines.AppendLine("<td class='subInfo' style='width:10%; text-align:center;'><b>Outstanding</b></td>");
                    accountLines.AppendLine("<td class='subInfo' style='width:10%; text-align:center;'><b>Tote /Bin</b></td>");
                }
            }
            else
            {
                // Outside CAPI-1 there are five columns, or four when the SHEN-1 code drops
                // Discount %.
                accountLines.AppendLine("<td class='subInfo' style='width:40%;'><b>Description</b></td>");
                accountLines.AppendLine("<td class='subInfo' style='width:15%;'><b>Quantity</b></td>");
                accountLines.AppendLine("<td class='subInfo' style='width:15%;'><b>Unit Price</b></td>");
                if (handler.ReturnSetup(false).code != "SHEN-1")
                {
                    accountLines.AppendLine("<td class='subInfo' style='width:15%;'><b>Discount %</b></td>");
                }
                accountLines.AppendLine("<td class='subInfo' style='width:15%;text-align:center;'><b>Amount ZAR</b></td>");
            }
            accountLines.AppendLine("</tr>");
            return accountLines.ToString();
        }

        /// <summary>
        /// Returns the totals block for the document type. Statements show one Balance Due from
        /// xData.GetSalesBalance and receipts only a line break; invoices, quotes and credit notes
        /// get a nett, VAT and total table, with a weight row added under CAPI-1 for invoices and
        /// quotes. For invoices and quotes, a given sale's vatRate sets the VAT even when the
        /// company is not VAT registered, and CreateSalesDocument passes sale only for quotes.
        /// </summary>
        private static string BuildSalesTotals(
            ArrayList salesItemList,
            pNums.DocumentType docType,
            DateTime? statementDateTo,
            oSales sale = null)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            try
            {
                string str = "ZAR";
                decimal Nett = 0m;
                decimal nVAT = 0m;
                decimal Total = 0m;
                decimal received = 0m;
                decimal balanceDue = 0m;
                decimal weight = 0m;
                int surfaceItemId = 0;
                oSetup jaldenor = (oSetup)xData.GetTypedByCriteriaSpecific("recId", typeof(oSetup), "isActive", "1", "", "pal_", false)[0];
                switch (docType)
                {
                    case pNums.DocumentType.Statement:
                        // A null or empty list still produces a Balance Due of 0.00 without any
                        // lookup.
                        if (salesItemList == null || salesItemList.Count <= 0)
                        {
                            decimal statementBalance = 0m;
                            sb.AppendLine("<table style=width:100%>");
                            sb.AppendLine("<tr><td style='width: 10%'>&nbsp;</td>");
                            sb.AppendLine("<td style='width: 90%; border-top:solid 1px #777; text-align:right; font-size:medium;'>");
                            sb.AppendLine(string.Format("<b>Balance Due: {0:F2}</b></td>", statementBalance));
                        }
                        else
                        {
                            // Reverse changes the caller's list in place, so the row that sorted
                            // last comes first; only its surfaceItemId is used, to ask
                            // GetSalesBalance for the balance up to statementDateTo.
                            salesItemList.Reverse();
                            ovSalesView salesView = (ovSalesView)salesItemList[0];
                            decimal statementBalance = xData.GetSalesBalance(salesView.surfaceItemId, statementDateTo, false);
                            sb.AppendLine("<br/><table style=width:100%>");
                            sb.AppendLine("<tr><td style='width: 10%'>&nbsp;</td>");
                            sb.AppendLine("<td style='width: 90%; border-top:solid 1px #777; text-align:right; font-size:medium;'>");
                            sb.AppendLine(string.Format("<b>Balance Due: {0:F2}</b></td>", statementBalance));
                        }
                        break;
                    case pNums.DocumentType.Receipt:
                        sb.AppendLine("<br/>");
                        break;
                    case pNums.DocumentType.Invoice:
                        // Under CAPI-1 Nett sums the stored ZAR totals, and weight adds weight
                        // times quantity required, so 2.5 kg times 4 gives 10 kg. Otherwise each
                        // oSales amount is added, taken VAT-exclusive when the company is VAT
                        // registered.
                        decimal value1 = 0m;
                        if (handler.ReturnSetup(false).code == "CAPI-1")
                        {
                            foreach (oSalesItemsFinal salesItem in salesItemList)
                            {
                                Nett += salesItem.SalesItemsFinal_SalesItemsFinal_SalesItemsFinalTotalPriceZAR;
                                weight += salesItem.SalesItemsFinal_SalesItemsFinal_SalesItemsFinalWeightKG * salesItem.SalesItemsFinal_SalesItemsFinal_SalesItemsFinalQuantityRequired;
                            }
                        }
                        else
                        {
                            foreach (oSales sales in salesItemList)
                            {
                                // With a rate of 15, amounts of 115 and 230 add up to a Nett of
                                // about 300, shown as 300.00; for a company not VAT registered the
                                // amounts are added unchanged.
                                Nett += jaldenor.vatRegistered && jaldenor.vatRate > Decimal.Zero ? 100 / (100 + jaldenor.vatRate) * sales.amount : sales.amount;
                                surfaceItemId = sales.surfaceItemId;
                            }
                        }
                        // VAT is Nett divided by 100 times the chosen rate, and Total is Nett plus
                        // VAT. With Nett 300 and a rate of 15, VAT is 45 and Total 345. With no
                        // sale and no VAT-registered company, VAT is zero and Total equals Nett.
                        if (sale != null)
                        {
                            value1 = Nett;
                            Total = value1 + nVAT;
                            nVAT = Nett / new decimal(100) * sale.vatRate;
                            Total = Nett + nVAT;
                        }
                        else if (jaldenor.vatRegistered && jaldenor.vatRate > Decimal.Zero)
                        {
                            value1 = Nett;
                            Total = value1 + nVAT;
                            nVAT = Nett / new decimal(100) * jaldenor.vatRate;
                            Total = Nett + nVAT;
                        }
                        else
                        {
                            value1 = Nett;
                            nVAT = Decimal.Zero;
                            Total = value1 + nVAT;
                        }
                        // received stays 0 for invoices, so balanceDue equals Total; it is printed
                        // only in the CAPI-1 block below.
                        balanceDue = Total + received;
                        sb.AppendLine("<br/><table style=width:100%>");
                        // The nett and VAT rows appear only when a rate applies, from sale or from
                        // the company; otherwise only the total row is written.
                        if (sale != null)
                        {
                            sb.AppendLine("<tr><td style='width: 10%'>&nbsp;</td>");
                            sb.AppendLine("<td style='width: 45%; border-top:solid 1px #777; text-align:right;'>");
                            sb.AppendLine("<b>Nett Amount</b></td>");
                            sb.AppendLine("<td style='width: 45%; border-top:solid 1px #777; text-align:right;'>");
                            sb.AppendLine(string.Format("<b>{0:N2}</b>", value1));
                            sb.AppendLine("</td></tr>");
                            sb.AppendLine("<tr><td>&nbsp;</td>");
                            sb.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                            sb.AppendLine("VAT @ " + sale.vatRate.ToString() + "%</td>");
                            sb.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                            sb.AppendLine(string.Format("{0:N2}", nVAT));
                            sb.AppendLine("</td></tr>");
                        }
                        else if (jaldenor.vatRegistered && jaldenor.vatRate > Decimal.Zero)
                        {
                            sb.AppendLine("<tr><td style='width: 10%'>&nbsp;</td>");
                            sb.AppendLine("<td style='width: 45%; border-top:solid 1px #777; text-align:right;'>");
                            sb.AppendLine("<b>Nett Amount</b></td>");
                            sb.AppendLine("<td style='width: 45%; border-top:solid 1px #777; text-align:right;'>");
                            sb.AppendLine(string.Format("<b>{0:N2}</b>", value1));
                            sb.AppendLine("</td></tr>");
                            sb.AppendLine("<tr><td>&nbsp;</td>");
                            sb.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                            sb.AppendLine("VAT @ " + jaldenor.vatRate.ToString() + "%</td>");
                            sb.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                            sb.AppendLine(string.Format("{0:N2}", nVAT));
                            sb.AppendLine("</td></tr>");
                        }
                        sb.AppendLine("<tr><td>&nbsp;</td>");
                        sb.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                        sb.AppendLine("<b>Total Amount " + str + "</b></td>");
                        sb.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                        sb.AppendLine(string.Format("<b>{0:N2}</b>", Total));
                        sb.AppendLine("</td></tr>");
                        // CAPI-1 invoices add the total weight in kg, a Total Payments row and an
                        // Amount Due row.
                        if (handler.ReturnSetup(false).code == "CAPI-1")
                        {
                            sb.AppendLine("<tr><td colspan='3'>&nbsp;</td></tr>");
                            sb.AppendLine("<tr><td>&nbsp;</td>");
                            sb.AppendLine("<td style='text-align:right;'>");
                            sb.AppendLine("<b>Total Weight</b></td>");
                            sb.AppendLine("<td style='text-align:right;'>");
                            sb.AppendLine(string.Format("<b>{0:N2} kg</b>", weight));
                            sb.AppendLine("</td></tr>");
                            sb.AppendLine("<tr><td colspan='3'>&nbsp;</td></tr>");
                            sb.AppendLine("<tr><td>&nbsp;</td>");
                            sb.AppendLine("<td>");
                            sb.AppendLine("Total Payments</td>");
                            sb.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                            sb.AppendLine(string.Format("{0:N2}", received));
                            sb.AppendLine("</td></tr>");
                            sb.AppendLine("<tr><td>&nbsp;</td>");
                            sb.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                            sb.AppendLine("<b>Amount Due " + str + "</b></td>");
                            sb.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                            sb.AppendLine(string.Format("<b>{0:N2}</b>", balanceDue));
                            sb.AppendLine("</td></tr>");
                            sb.AppendLine("</table>");
                        }
                        break;
                    case pNums.DocumentType.Quote:
                        // Quotes compute Nett, VAT and Total the same way as invoices, but under
                        // CAPI-1 weight uses the available quantity, and payments allocated to the
                        // quote lines are then added up.
                        if (handler.ReturnSetup(false).code == "CAPI-1")
                        {
                            foreach (oQuoteItemsFinal salesItem in salesItemList)
                            {
                                Nett += salesItem.QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalTotalPriceZAR;
                                weight += salesItem.QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalWeightKG * salesItem.QuoteItemsFinal_QuoteItemsFinal_QuoteItemsFinalQuantityAvailable;
                            }
                        }
                        else
                        {
                            foreach (oSales sales in salesItemList)
                            {
                                Nett += jaldenor.vatRegistered && jaldenor.vatRate > Decimal.Zero ? 100 / (100 + jaldenor.vatRate) * sales.amount : sales.amount;
                                surfaceItemId = sales.surfaceItemId;
                            }
                        }
                        if (sale != null)
                        {
                            value1 = Nett;
                            Total = value1 + nVAT;
                            nVAT = Nett / new decimal(100) * sale.vatRate;
                            Total = Nett + nVAT;
                        }
                        else if (jaldenor.vatRegistered && jaldenor.vatRate > Decimal.Zero)
                        {
                            value1 = Nett;
                            Total = value1 + nVAT;
                            nVAT = Nett / new decimal(100) * jaldenor.vatRate;
                            Total = Nett + nVAT;
                        }
                        else
                        {
                            value1 = Nett;
                            nVAT = Decimal.Zero;
                            Total = value1 + nVAT;
                        }
                        // Payments are the PM rows for the surfaceItemId taken from the last
                        // oSales line. Each comma-separated entry in a payment's
                        // allocatedReference names a line recId, optionally followed by a colon
                        // and an amount.
                        foreach (oSales oSales in xData.GetTypedByCriteriaSpecific(
                            "recId", typeof(oSales),
                            "surfaceItemId,itemType",
                            surfaceItemId.ToString() + ",PM",
                            "",
                            "pal_",
                            false,
                            (string)null))
                        {
                            foreach (string str1 in oSales.allocatedReference.Split(','))
                            {
                                foreach (oSales salesItem in salesItemList)
                                {
                                    if (str1.Contains(':'))
                                    {
                                        if (salesItem.recId.ToString() == str1.Substring(0, str1.IndexOf(':')))
                                            received += Convert.ToDecimal(str1.Substring(str1.IndexOf(':') + 1));
                                    }
                                    else if (salesItem.recId.ToString() == str1)
                                        received += salesItem.amount;
                                }
                            }
                        }
                        // balanceDue is Total less the allocated payments, so a Total of 345 with
                        // 250 received leaves 95.
                        balanceDue = Total - received;
                        sb.AppendLine("<br/><table style=width:100%>");
                        if (sale != null)
                        {
                            sb.AppendLine("<tr><td style='width: 10%'>&nbsp;</td>");
                            sb.AppendLine("<td style='width: 45%; border-top:solid 1px #777; text-align:right;'>");
                            // CAPI-1 labels the pre-VAT figure Subtotal instead of Nett Amount.
                            if (handler.ReturnSetup(false).code == "CAPI-1")
                            {
                                sb.AppendLine("<b>Subtotal</b></td>");
                            }
                            else
                            {
                                sb.AppendLine("<b>Nett Amount</b></td>");
                            }
                            sb.AppendLine("<td style='width: 45%; border-top:solid 1px #777; text-align:right;'>");
                            sb.AppendLine(string.Format("<b>{0:N2}</b>", value1));
                            sb.AppendLine("</td></tr>");
                            sb.AppendLine("<tr><td>&nbsp;</td>");
                            sb.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                            sb.AppendLine("VAT @ " + sale.vatRate.ToString() + "%</td>");
                            sb.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                            sb.AppendLine(string.Format("{0:N2}", nVAT));
                            sb.AppendLine("</td></tr>");
                        }
                        else if (jaldenor.vatRegistered && jaldenor.vatRate > Decimal.Zero)
                        {
                            sb.AppendLine("<tr><td style='width: 10%'>&nbsp;</td>");
                            sb.AppendLine("<td style='width: 45%; border-top:solid 1px #777; text-align:right;'>");
                            if (handler.ReturnSetup(false).code == "CAPI-1")
                            {
                                sb.AppendLine("<b>Subtotal</b></td>");
                            }
                            else
                            {
                                sb.AppendLine("<b>Nett Amount</b></td>");
                            }
                            sb.AppendLine("<td style='width: 45%; border-top:solid 1px #777; text-align:right;'>");
                            sb.AppendLine(string.Format("<b>{0:N2}</b>", value1));
                            sb.AppendLine("</td></tr>");
                            sb.AppendLine("<tr><td>&nbsp;</td>");
                            sb.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                            sb.AppendLine("VAT @ " + jaldenor.vatRate.ToString() + "%</td>");
                            sb.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                            sb.AppendLine(string.Format("{0:N2}", nVAT));
                            sb.AppendLine("</td></tr>");
                        }
                        sb.AppendLine("<tr><td>&nbsp;</td>");
                        sb.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                        sb.AppendLine("<b>Total Amount " + str + "</b></td>");
                        sb.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                        sb.AppendLine(string.Format("<b>{0:N2}</b>", Total));
                        sb.AppendLine("</td></tr>");
                        if (handler.ReturnSetup(false).code == "CAPI-1")
                        {
                            sb.AppendLine("<tr><td colspan='3'>&nbsp;</td></tr>");
                            sb.AppendLine("<tr><td>&nbsp;</td>");
                            sb.AppendLine("<td style='text-align:right;'>");
                            sb.AppendLine("<b>Total Weight</b></td>");
                            sb.AppendLine("<td style='text-align:right;'>");
                            sb.AppendLine(string.Format("<b>{0:N2} kg</b>", weight));
                            sb.AppendLine("</td></tr>");
                        }
                        sb.AppendLine("</table>");
                        break;
                    case pNums.DocumentType.CreditNote:
                        // Credit notes treat the summed Received of the ovSalesView rows as
                        // VAT-inclusive. The decimal built from 10000 with scale 2 is 100.00, so
                        // the nett part is Nett times 100 / (100 + rate), VAT is the rest, and
                        // Total comes back to the original sum. With a rate of 15 and Received of
                        // 115, nett is 100, VAT 15 and Total 115.
                        decimal value2 = default(decimal);
                        foreach (ovSalesView salesItem in salesItemList)
                        {
                            Nett += salesItem.Received;
                            surfaceItemId = salesItem.surfaceItemId;
                        }
                        if (jaldenor.vatRegistered && jaldenor.vatRate > Decimal.Zero)
                        {
                            value2 = (new decimal(10000, 0, 0, false, (byte)2) / (new decimal(10000, 0, 0, false, (byte)2) + jaldenor.vatRate) * Nett);
                            nVAT = Nett - new decimal(10000, 0, 0, false, (byte)2) / (new decimal(10000, 0, 0, false, (byte)2) + jaldenor.vatRate) * Nett;
                            Total = value2 + nVAT;
                        }
                        else
                        {
                            value2 = Nett;
                            nVAT = Decimal.Zero;
                            Total = value2 + nVAT;
                        }
                        balanceDue = Total + received;
                        sb.AppendLine("<br/><table style=width:100%>");
                        // CreateSalesDocument passes null here, so from that caller the VAT rows
                        // appear only for a VAT-registered company. Credit note figures use F2,
                        // without the group separators that N2 adds for invoices and quotes.
                        if (sale != null)
                        {
                            sb.AppendLine("<tr><td style='width: 10%'>&nbsp;</td>");
                            sb.AppendLine("<td style='width: 45%; border-top:solid 1px #777; text-align:right;'>");
                            sb.AppendLine("<b>Nett Amount</b></td>");
                            sb.AppendLine("<td style='width: 45%; border-top:solid 1px #777; text-align:right;'>");
                            sb.AppendLine(string.Format("<b>{0:F2}</b>", value2));
                            sb.AppendLine("</td></tr>");
                            sb.AppendLine("<tr><td>&nbsp;</td>");
                            sb.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                            sb.AppendLine("VAT @ " + sale.vatRate.ToString() + "%</td>");
                            sb.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                            sb.AppendLine(string.Format("{0:F2}", nVAT));
                            sb.AppendLine("</td></tr>");
                        }
                        else if (jaldenor.vatRegistered && jaldenor.vatRate > Decimal.Zero)
                        {
                            sb.AppendLine("<tr><td style='width: 10%'>&nbsp;</td>");
                            sb.AppendLine("<td style='width: 45%; border-top:solid 1px #777; text-align:right;'>");
                            sb.AppendLine("<b>Nett Amount</b></td>");
                            sb.AppendLine("<td style='width: 45%; border-top:solid 1px #777; text-align:right;'>");
                            sb.AppendLine(string.Format("<b>{0:F2}</b>", value2));
                            sb.AppendLine("</td></tr>");
                            sb.AppendLine("<tr><td>&nbsp;</td>");
                            sb.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                            sb.AppendLine("VAT @ " + jaldenor.vatRate.ToString() + "%</td>");
                            sb.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                            sb.AppendLine(string.Format("{0:F2}", nVAT));
                            sb.AppendLine("</td></tr>");
                        }
                        sb.AppendLine("<tr><td>&nbsp;</td>");
                        sb.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                        sb.AppendLine("<b>Total Amount " + str + "</b></td>");
                        sb.AppendLine("<td style='border-top:solid 1px #777; text-align:right;'>");
                        sb.AppendLine(string.Format("<b>{0:F2}</b>", Total));
                        sb.AppendLine("</td></tr>");
                        sb.AppendLine("</table>");
                        break;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(
                    System.Reflection.MethodBase.GetCurrentMethod().Name + ":" + ex.Message);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns a Note heading and the text of the first oSalesExtraNote whose type is the
        /// document type's numeric value and whose number matches, or an empty string when there is
        /// none. The break after the first row means at most one note is printed.
        /// </summary>
        private static string BuildAdditionalNotes(pNums.DocumentType docType, int number)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            try
            {
                foreach (oSalesExtraNote oSalesExtraNote in xData.GetTypedByCriteriaSpecific(
                    "recId",
                    typeof(oSalesExtraNote),
                    "type,number",
                    docType.GetHashCode().ToString() + "," + number.ToString(),
                    "",
                    "pal_",
                    false,
                    (string)null))
                {
                    // The heading is written only while the builder is still empty, so it appears
                    // once before the note text.
                    if (sb.Length == 0)
                        sb.AppendLine("<br/><b>Note:</b><br/>");
                    sb.AppendLine(oSalesExtraNote.note + "<br/><br/><br/>");
                    break;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(
                    System.Reflection.MethodBase.GetCurrentMethod().Name + ":" + ex.Message);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Creates the PDF and e-mails it as the single attachment. Only when SendAnEmail reports
        /// success does it record a note, holding a copy of the file, against
        /// account.surfaceItemId, with the subject as title and the body as caption. Returns false
        /// when either the PDF or the send fails, and rethrows exceptions with this method's name.
        /// </summary>
        public static bool EmailSalesDocument(
            oSales account,
            string configFrom,
            string subject,
            string emailTo,
            string emailCc,
            string emailBcc,
            string emailBody,
            string configWebAddress,
            int userId,
            DateTime documentDate,
            DateTime? statementDateFrom,
            DateTime? statementDateTo,
            pNums.DocumentType docType,
            string documentNo,
            string fromDisplayName,
            string noteSurfaceFieldName)
        {
            try
            {
                string statementFile = string.Empty;
                string statementPath = string.Empty;
                // The path and file name come back through the ref arguments and are joined to
                // give the attachment path.
                if (CreateSalesDocument(account, configWebAddress, documentDate, statementDateFrom, statementDateTo, ref statementPath, ref statementFile, docType, documentNo))
                {
                    string str = emailBody;
                    oEmail email = new oEmail();
                    email.Body = str;
                    email.Attachments.Add(statementPath + statementFile);
                    email.Subject = subject;
                    email.fromAddress = configFrom;
                    email.toAddress = emailTo;
                    email.ccAddress = emailCc;
                    email.bccAddress = emailBcc;
                    // The note is added only after a successful send, so a failed send leaves no
                    // note and no copied file.
                    if (communication.SendAnEmail(email, fromDisplayName))
                    {
                        AddCreateStatementNote(account.surfaceItemId, email.Subject, email.Body, statementPath, statementFile, userId, noteSurfaceFieldName);
                        return true;
                    }
                    return false;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw new Exception(
                    System.Reflection.MethodBase.GetCurrentMethod().Name + ":" + ex.Message);
            }
        }

        /// <summary>
        /// Fills an e-mail template for a sales document and returns it. When account is given, its
        /// fields are merged and the number and label are chosen from itemType: CN credit note, PM
        /// receipt, QT quote, TI invoice; any other itemType leaves both empty. The company name,
        /// e-mail, logo, date and image sources are filled in on every call.
        /// </summary>
        public static string BuildEmailTemplate(
          string emailTemplate,
          oSales account,
          oSetup setup,
          string configWebAddress)
        {
            try
            {
                string primaryCustomerName = "";
                string str = "";
                string documentType = "";
                if (account != null)
                {
                    // Quotes skip the contact lookup, so {Primary Contact Name} is blank for them.
                    primaryCustomerName = !"QT".Equals(account.itemType) ? GetSalesPrimaryContact(account.surfaceItemId) : string.Empty;
                    utils.MergeHTMData(ref emailTemplate, utils.BuildFieldCodeList((object)account, true));
                    switch (account.itemType)
                    {
                        case "CN":
                            str = BuildNextTransactionNumber(setup.saleCRNPrefix, setup.saleCRNNumLength, account.invoiceNo);
                            documentType = "Credit Note";
                            break;
                        case "PM":
                            str = BuildNextTransactionNumber(setup.saleRCTPrefix, setup.saleRCTNumLength, account.receiptNo);
                            documentType = "Receipt";
                            break;
                        case "QT":
                            str = BuildNextTransactionNumber(setup.saleQTEPrefix, setup.saleQTENumLength, account.invoiceNo);
                            documentType = "Quote";
                            break;
                        case "TI":
                            str = BuildNextTransactionNumber(setup.saleINVPrefix, setup.saleINVNumLength, account.invoiceNo);
                            documentType = "Invoice";
                            break;
                    }
                }
                // {Company Name} uses the same t/a rule as the PDF header.
                string settingCustomer = setup.customer;
                if (setup.tradingAs != string.Empty && !settingCustomer.Contains(" t/a "))
                    settingCustomer = settingCustomer + " t/a " + setup.tradingAs;
                // {Date} is always today here, unlike the PDF header, where {Date} comes from
                // documentDate.
                emailTemplate = emailTemplate.Replace("{Date}", DateTime.Now.ToString("yyyy/MM/dd"));
                // Only sources written exactly as src=" followed by /images/ or /upload/image/ are
                // made absolute; the quote is part of the match.
                emailTemplate = emailTemplate.Replace("src=\"/images/", "src=\"" + configWebAddress + "/images/");
                emailTemplate = emailTemplate.Replace("src=\"/upload/image/", "src=\"" + configWebAddress + "/upload/image/");
                // Without a logo, {Logo Name} and the quote after it become a closing quote plus
                // an inline style, which ends the attribute early and hides the element; otherwise
                // the logo file name takes the placeholder's place.
                if (setup.logoUploaded == string.Empty)
                    emailTemplate = emailTemplate.Replace("{Logo Name}\"", "\" style='display:none'");
                else
                    emailTemplate = emailTemplate.Replace("{Logo Name}", setup.logoUploaded);
                emailTemplate = emailTemplate.Replace("{Primary Contact Name}", primaryCustomerName);
                emailTemplate = emailTemplate.Replace("{Document Number}", str);
                emailTemplate = emailTemplate.Replace("{Document Type}", documentType);
                emailTemplate = emailTemplate.Replace("{Company Name}", settingCustomer);
                emailTemplate = emailTemplate.Replace("{Company E-mail Address}", setup.email);
            }
            catch (Exception ex)
            {
                // Errors go to HandleException with 0 as the context id; if it returns, the method
                // hands back the template as far as it was filled.
                exception.HandleException("sales:", System.Reflection.MethodBase.GetCurrentMethod().Name,
                    ex, (object)0, true);
            }
            return emailTemplate;
        }

        /// <summary>
        /// Returns the value of the column ending in _PrimaryPerson from the contact's surface item
        /// data, or an empty string when no such column exists. The surface item is read first
        /// because GetSurfaceItemData needs its surfaceId. With several rows or matching columns,
        /// the last one read wins. A missing surface item throws, and the message is rethrown
        /// prefixed with the method name.
        /// </summary>
        public static string GetSalesPrimaryContact(int contactSurfaceItemId)
        {
            string str = "";
            try
            {
                ArrayList arrayList = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "recId",
                    contactSurfaceItemId.ToString(), "", "pal_", false, (string)null);
                if (arrayList == null || arrayList.Count <= 0)
                    throw new Exception("Contact surface item not found.");
                oSurfaceItem oSurfaceItem = (oSurfaceItem)arrayList[0];
                DataTable surfaceItemData = xData.GetSurfaceItemData(oSurfaceItem.surfaceId, contactSurfaceItemId);
                foreach (DataRow row in surfaceItemData.Rows)
                {
                    foreach (DataColumn column in surfaceItemData.Columns)
                    {
                        if (column.ColumnName.EndsWith("_PrimaryPerson"))
                        {
                            str = row[column].ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(System.Reflection.MethodBase.GetCurrentMethod().Name + ":" + ex.Message);
            }
            return str;
        }

        /// <summary>
        /// The same lookup as GetSalesPrimaryContact, returning the raw _CustomerVATRegistered
        /// value for a surface item id, without the Yes and No blanking that SetSalesContact
        /// applies.
        /// </summary>
        private static string GetSalesCustomerVatNumber(int customerSurfaceItemId)
        {
            string str = string.Empty;
            try
            {
                ArrayList arrayList = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "recId",
                    customerSurfaceItemId.ToString(), "", "pal_", false, (string)null);
                if (arrayList == null || arrayList.Count <= 0)
                    throw new Exception("Customer surface item not found.");
                oSurfaceItem oSurfaceItem = (oSurfaceItem)arrayList[0];
                DataTable surfaceItemData = xData.GetSurfaceItemData(oSurfaceItem.surfaceId, customerSurfaceItemId);
                foreach (DataRow row in surfaceItemData.Rows)
                {
                    foreach (DataColumn column in surfaceItemData.Columns)
                    {
                        if (column.ColumnName.EndsWith("_CustomerVATRegistered"))
                        {
                            str = row[column].ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(System.Reflection.MethodBase.GetCurrentMethod().Name + ":" + ex.Message);
            }
            return str;
        }

        /// <summary>
        /// Looks the customer up by trading name through GetCustomerFromTradingName and returns the
        /// last _CustomerVATRegistered value found, or an empty string when nothing matches.
        /// CreateSalesDocument calls it under CAPI-1 with salesMain.name, which SetSalesContact and
        /// SetSalesCustomer store recased, so the result depends on how that data call compares
        /// names.
        /// </summary>
        public static string GetSalesCustomerVatNumber(string customername)
        {
            string str = string.Empty;
            try
            {
                DataTable surfaceItemData = xData.GetCustomerFromTradingName(customername, false);
                foreach (DataRow row in surfaceItemData.Rows)
                {
                    foreach (DataColumn column in surfaceItemData.Columns)
                    {
                        if (column.ColumnName.EndsWith("_CustomerVATRegistered"))
                        {
                            str = row[column].ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(System.Reflection.MethodBase.GetCurrentMethod().Name + ":" + ex.Message);
            }
            return str;
        }

        /// <summary>
        /// Calls sp_GetSalesCcEmailAddresses with parentSurfaceItemId and joins with semicolons the
        /// first column of every row that passes utils.validateEmail. For example, rows A, an
        /// invalid value and B give A;B; no valid rows give an empty string.
        /// </summary>
        public static string GetSalesCcEmailAddresses(int contactSurfaceItemId)
        {
            string str1 = "";
            try
            {
                List<oDynamicParam> oDynamicParamList = new List<oDynamicParam>();
                oDynamicParam oDynamicParam = new oDynamicParam();
                oDynamicParam.paramDisplayName = "parentSurfaceItemId";
                oDynamicParam.paramObject = (object)contactSurfaceItemId;
                oDynamicParamList.Add(oDynamicParam);
                foreach (DataRow row in xData.GetTypedTableByProc("recId", typeof(oSurfaceFieldData),
                    "sp_GetSalesCcEmailAddresses", oDynamicParamList, "pal_", false).Rows)
                {
                    string str2 = row[0].ToString();
                    if (utils.validateEmail(str2))
                    {
                        if (str1 == string.Empty)
                            str1 = str2;
                        else
                            str1 = str1 + ";" + str2;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(System.Reflection.MethodBase.GetCurrentMethod().Name + ":" + ex.Message);
            }
            return str1;
        }

        /// <summary>
        /// Builds an oSales for a contact from its surface item data by matching column name
        /// suffixes, then fills emailCC from GetSalesCcEmailAddresses. A missing surface item
        /// throws, and with no catch here the exception reaches the caller unchanged.
        /// </summary>
        public static oSales SetSalesContact(int itemId)
        {
            ArrayList arrayList = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "recId",
                itemId.ToString(), "", "pal_", false, (string)null);
            if (arrayList == null || arrayList.Count <= 0)
                throw new Exception("Contact surface item not found.");
            oSurfaceItem oSurfaceItem = (oSurfaceItem)arrayList[0];
            DataTable surfaceItemData = xData.GetSurfaceItemData(oSurfaceItem.surfaceId, itemId);
            oSales oSales = new oSales();
            oSales.surfaceItemId = itemId;
            foreach (DataRow row in surfaceItemData.Rows)
            {
                foreach (DataColumn column in surfaceItemData.Columns)
                {
                    // A trading name always wins, since it is written whenever its column is seen
                    // and the fallback below runs only while the name is empty. Names longer than
                    // one character are recased so only the first letter is upper-case: ACME LTD
                    // becomes Acme ltd.
                    if (column.ColumnName.EndsWith("_CustomerTradingName"))
                    {
                        oSales.name = row[column].ToString();
                        if (oSales.name.Length > 1)
                        {
                            oSales.name = oSales.name.Substring(0, 1).ToUpper() + oSales.name.Substring(1).ToLower();
                        }
                    }
                    // Any column ending in Name fills the name while it is still empty, so which
                    // column supplies the fallback depends on column order.
                    if (string.IsNullOrEmpty(oSales.name) && column.ColumnName.EndsWith("Name"))
                    {
                        oSales.name = row[column].ToString();
                        if (oSales.name.Length > 1)
                        {
                            oSales.name = oSales.name.Substring(0, 1).ToUpper() + oSales.name.Substring(1).ToLower();
                        }
                    }
                    if (column.ColumnName.EndsWith("_CustomerPrimaryEmail"))
                    {
                        oSales.email = row[column].ToString();
                    }
                    // The e-mail follows the same pattern: _CustomerPrimaryEmail always sets it,
                    // and a column ending in _Email fills it only while it is empty.
                    if (string.IsNullOrEmpty(oSales.email) && column.ColumnName.EndsWith("_Email"))
                    {
                        oSales.email = row[column].ToString();
                    }
                    // Only values other than Yes and No are kept as the VAT field, so a
                    // registration number survives while the bare flags become empty.
                    if (column.ColumnName.EndsWith("_CustomerVATRegistered"))
                    {
                        oSales.vatNum = row[column].ToString();
                        if (oSales.vatNum == "Yes" || oSales.vatNum == "No")
                            oSales.vatNum = "";
                    }
                    if (column.ColumnName.EndsWith("_CustomerPostalAddress"))
                        oSales.postalAddress = row[column].ToString();
                    if (column.ColumnName.EndsWith("_CustomerCode"))
                        oSales.accountNo = row[column].ToString();
                }
            }
            oSales.emailCC = GetSalesCcEmailAddresses(itemId);
            return oSales;
        }

        /// <summary>
        /// Works like SetSalesContact without the fallback name and e-mail columns, so a customer
        /// without _CustomerTradingName or _CustomerPrimaryEmail columns gets no name or e-mail
        /// from the data.
        /// </summary>
        public static oSales SetSalesCustomer(int itemId)
        {
            ArrayList arrayList = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "recId",
                itemId.ToString(), "", "pal_", false, (string)null);
            if (arrayList == null || arrayList.Count <= 0)
                throw new Exception("Customer surface item not found.");
            oSurfaceItem oSurfaceItem = (oSurfaceItem)arrayList[0];
            DataTable surfaceItemData = xData.GetSurfaceItemData(oSurfaceItem.surfaceId, itemId);
            oSales oSales = new oSales();
            oSales.surfaceItemId = itemId;
            foreach (DataRow row in surfaceItemData.Rows)
            {
                foreach (DataColumn column in surfaceItemData.Columns)
                {
                    if (column.ColumnName.EndsWith("_CustomerTradingName"))
                    {
                        oSales.name = row[column].ToString();
                        if (oSales.name.Length > 1)
                            oSales.name = oSales.name.Substring(0, 1).ToUpper() + oSales.name.Substring(1).ToLower();
                    }
                    if (column.ColumnName.EndsWith("_CustomerPrimaryEmail"))
                        oSales.email = row[column].ToString();
                    if (column.ColumnName.EndsWith("_CustomerVATRegistered"))
                    {
                        oSales.vatNum = row[column].ToString();
                        if (oSales.vatNum == "Yes" || oSales.vatNum == "No")
                            oSales.vatNum = "";
                    }
                    if (column.ColumnName.EndsWith("_CustomerPostalAddress"))
                        oSales.postalAddress = row[column].ToString();
                    if (column.ColumnName.EndsWith("_CustomerCode"))
                        oSales.accountNo = row[column].ToString();
                }
            }
            oSales.emailCC = GetSalesCcEmailAddresses(itemId);
            return oSales;
        }

        /// <summary>
        /// Builds a display number from a prefix, a minimum total length and a number, where zero
        /// or negative numbers become 1. The prefix is right-padded with zeros until prefix and
        /// digits reach the length, and nothing is padded when they already reach it. INV, 8 and 42
        /// give INV00042; INV, 4 and 42 give INV42; INV, 8 and 0 give INV00001.
        /// </summary>
        public static string BuildNextTransactionNumber(string prefix, int length, int nextNum)
        {
            try
            {
                if (nextNum <= 0)
                    nextNum = 1;
                string str = prefix;
                if (length > prefix.Length + nextNum.ToString().Length)
                    str = str.PadRight(length - nextNum.ToString().Length, '0');
                string str1 = str + nextNum.ToString();
                return str1;
            }
            catch (Exception ex)
            {
                throw new Exception(
                    System.Reflection.MethodBase.GetCurrentMethod().Name + ":" + ex.Message);
            }
        }

        /// <summary>
        /// Recomputes the stored runningBal of each sales row for a surface item as a cumulative
        /// sum of amount in dateOfService then sequence order, and writes every row back. Two sums
        /// are kept: one over the rows selected with the criteria value ~&lt;&gt;QT, and a fresh
        /// one, restarting at 0, over the QT rows. An empty id does nothing.
        /// </summary>
        public static void UpdateRunningTotals(string surfaceItemId)
        {
            decimal runningTotal = 0;
            if (surfaceItemId != string.Empty)
            {
                foreach (oSales sales in xData.GetTypedByCriteriaSpecific("recId", typeof(oSales), "surfaceItemId,itemType", surfaceItemId + ",~<>QT", "dateOfService,sequence", "pal_", false)) 
                {
                    // For example, amounts 100, -40 and 25 give running balances 100, 60 and 85.
                    // Each row is updated as soon as its balance is known, so a failure part way
                    // leaves the earlier rows already updated.
                    runningTotal += sales.amount;
                    sales.runningBal = runningTotal;
                    xData.UpdateTyped("recId", sales.recId.ToString(), typeof(oSales), sales, "pal_");
                }
                runningTotal = 0;
                foreach (oSales sales in xData.GetTypedByCriteriaSpecific("recId", typeof(oSales), "surfaceItemId,itemType", surfaceItemId + ",QT", "dateOfService,sequence", "pal_", false))
                {
                    runningTotal += sales.amount;
                    sales.runningBal = runningTotal;
                    xData.UpdateTyped("recId", sales.recId.ToString(), typeof(oSales), sales, "pal_");
                }
            }
        }
    }
}
