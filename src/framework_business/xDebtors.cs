/*
 * Builds patient account statements as HTML from stored account lines and templates, turns them
 * into a PDF, emails it and records the send as a note with the PDF attached. It also maps
 * surface-item form data into an account header and builds billing lines, with modifier lines, for
 * the SHOU-1 setup. EmailAccountStatement drives the main path. It calls CreateStatement or
 * CreateStatementIndividualInvoices, and both render their line table through BuildAccountLines
 * and return the PDF folder and name through ref parameters. After a successful send it passes
 * those to AddCreateStatementNote. Branches depend on handler.ReturnSetup(false).code, and the PDF
 * and note steps need a live HTTP request.
 */
using framework_library;
using System;
using System.Reflection;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Text;
using System.Web;
using System.IO;

namespace framework_business
{
    /// <summary>
    /// Has only static methods and no fields. All state passes through parameters, the database
    /// calls on xData and the oAccount objects handed in, which several methods change in place.
    /// </summary>
    public class xDebtors
    {
        /// <summary>
        /// Records a sent statement. It saves a Statement note against noteEntityId, copies the PDF
        /// at statementPath + statementFile into that note's upload folder, then saves an
        /// attachment record for the copy. The note is saved first because its new recId names both
        /// the attachment's folder and its file. statementPath is joined to statementFile by plain
        /// concatenation, so it must end with a separator.
        /// </summary>
        public static void AddCreateStatementNote(int noteEntityId, string noteTitle, string noteCaption, string statementPath, string statementFile, int userId, string fieldName)
        {
            try
            {
                oNote objNote = new oNote();

                // The note is filed under the Surface module with the Statement note type.
                // EmailAccountStatement passes the surface item id as noteEntityId.
                objNote.moduleId = ((int)pNums.Module.Surface);
                objNote.typeId = ((int)pNums.NoteType.Statement);
                objNote.entityId = noteEntityId;
                objNote.title = noteTitle;
                objNote.caption = noteCaption;
                objNote.dateSaved = DateTime.Now;
                objNote.userIdSaved = userId;
                objNote.isActive = true;
                objNote.fieldName = fieldName;

                // SaveTyped's return value is stored back on the note, because the attachment
                // below uses it as entityId, in its folder name and in its file name.
                objNote.recId = xData.SaveTyped("recId", typeof(oNote), objNote, "pal_", false, null);

                oAttachment objAttachment = new oAttachment();

                objAttachment.dateSaved = DateTime.Now;
                objAttachment.display = objNote.title;
                objAttachment.entityId = objNote.recId;
                // The file name is the note id, an underscore, nine characters from
                // utils.RandomString, then statementFile from its first dot onward. Example: note
                // recId 57 and statementFile 'Statement_12_x.pdf' give '57_' plus 9 characters
                // plus '.pdf'. If statementFile has no dot, IndexOf returns -1, Substring throws,
                // and control goes to the catch before anything is copied.
                objAttachment.fileName = objAttachment.entityId.ToString() + "_" + utils.RandomString(9, true) + statementFile.Substring(statementFile.IndexOf("."), statementFile.Length - statementFile.IndexOf("."));
                objAttachment.folderName = "note/" + objNote.recId.ToString();
                objAttachment.isActive = true;
                // The attachment is filed under the Notes module and points at the note's recId,
                // not at the surface item.
                objAttachment.moduleId = ((int)pNums.Module.Notes);
                objAttachment.typeId = ((int)pNums.AttachmentType.Document);
                objAttachment.userIdSaved = objNote.userIdSaved;

                // HttpContext.Current supplies the Server used to map the virtual path, so this
                // needs an active request. The target is ~/upload/note/<recId>/file/, and
                // utils.validateFolder runs on it before the copy writes there.
                string strFilepath = HttpContext.Current.Server.MapPath("~/upload/" + objAttachment.folderName + "/file/");
                utils.validateFolder(strFilepath);
                // File.Copy with two arguments throws if the target file already exists; the
                // random part of the name keeps names for the same note apart. If the copy throws,
                // the note record stays saved but no attachment record is written.
                System.IO.File.Copy(statementPath + statementFile, strFilepath + objAttachment.fileName);

                // The attachment record is saved last, so it exists only when the file copy went
                // through.
                objAttachment.recId = xData.SaveTyped("recId", typeof(oAttachment), objAttachment, "pal_", false, null);
            }
            catch (Exception ex)
            {
                // Failures here go to exception.HandleException together with the user id, instead
                // of being rewrapped like the other methods in this class.
                exception.HandleException("enquiry:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, userId, true);
            }
        }

        /// <summary>
        /// Renders the account lines as an HTML table: a header row, one row per printable line,
        /// and a closing liability-totals row. It first rewrites runningBal on every line that is
        /// not PA or CA as a cumulative sum in list order, so accountList must already be in date
        /// order; the callers load it sorted by dateOfService then sequence. Lines are then
        /// optionally trimmed back to the last settled point (fromZero) and filtered by date and
        /// visibility. The table is split into pages every lineCount printed rows. Both the passed
        /// oAccount objects and, with fromZero, the passed ArrayList's order are changed.
        /// </summary>
        private static string BuildAccountLines(oAccount accountMain, ArrayList accountList, int balforward, DateTime statementDate, 
            bool useDateRange, DateTime statementDateFrom, DateTime statementDateTo, bool includeHidden, int lineCount, bool fromZero, bool includeInvoiceNo)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                bool blnPrint = true;
                decimal decPatLiableTotal = 0;
                decimal decMedLiableTotal = 0;
                // decRunningBal holds the runningBal of the latest printable line hidden behind
                // the brought-forward cut-off. It is the figure the 'Balance brought forward' row
                // shows.
                decimal decRunningBal = 0;
                // intRunningTotal is used as a day count: the cut-off date is statementDate minus
                // this many days.
                int intRunningTotal = 0;
                DateTime dteRunningDate = DateTime.MinValue;
                bool blnRunning = false;
                // intCount counts printable lines in running-balance mode, so the cut-off date is
                // computed once. intProcCount counts every line that is not PA or CA.
                // intPrintCount counts rows actually written and drives the page breaks.
                int intCount = 0;
                int intProcCount = 0;
                int intPrintCount = 0;
                string patientLine = string.Empty;

                // A positive balforward turns on running-balance mode, with balforward read as
                // days before statementDate. Zero or a negative value keeps every printable line
                // in the table and adds no brought-forward row.
                if (balforward > 0) // Balance brought forward
                {
                    blnRunning = true;
                    intRunningTotal = balforward;
                }

                //Create Running Balance
                decimal decRunningTotal = 0;
                // The running balance is summed over every line that is not PA or CA and written
                // into each line's runningBal. Example: amounts 100, -40 and 60 give runningBal
                // 100, 60 and 120. PA and CA lines keep whatever runningBal they had and are
                // skipped by every later loop in this method.
                foreach (oAccount r in accountList)
                {
                    if ((r.procedureType != "PA") && (r.procedureType != "CA"))
                    {
                        decRunningTotal = decRunningTotal + r.amount;
                        r.runningBal = decRunningTotal;
                    }
                }

                // Keeps only the newest stretch of lines since the balance last came back to zero
                // or below. The list is walked newest first. A line whose balance rounds to 0.00
                // or less with a non-zero amount ends the walk and is left out, provided a
                // positive balance or an earlier such line has already been seen. Hidden lines are
                // dropped unless includeHidden is set, and PA and CA lines are dropped as well.
                if (fromZero)
                {
                    bool blnFoundZero = false;
                    ArrayList tempList = new ArrayList();
                    // ArrayList.Reverse works in place, so this also reverses the caller's list.
                    // The kept lines go into tempList, which is reversed back to oldest first
                    // below.
                    accountList.Reverse();

                    foreach (oAccount r in accountList)
                    {
                        if ((r.procedureType != "PA") && (r.procedureType != "CA"))
                        {
                            bool blnShow = true;

                            // Round without digits rounds to a whole number using banker's
                            // rounding, so a balance of 0.40 does not count as positive here and
                            // 0.60 does. This test runs before the visibility check, so hidden
                            // lines can set the flag.
                            if (decimal.Round(r.runningBal) > 0) blnFoundZero = true;

                            if (!includeHidden)
                            {
                                if (!r.isVisible) blnShow = false;
                            }

                            if (blnShow)
                            {
                                // Example: amounts 100, -100, 50 and 30 give balances 100, 0, 50
                                // and 80. Walking back, 80 sets the flag and the 80 and 50 lines
                                // are kept; the 0 line with amount -100 then breaks the walk,
                                // leaving the 50 and 30 lines. With only 100 and -100, the 0 line
                                // comes first with the flag unset, so it is kept and sets the
                                // flag, and the 100 line is kept too.
                                if ((decimal.Round(r.runningBal, 2) <= 0) && (decimal.Round(r.amount, 2) != 0))
                                {
                                    if (!blnFoundZero) blnFoundZero = true;
                                    else break;
                                }

                                tempList.Add(r);
                            }
                        }
                    }

                    tempList.Reverse();
                    accountList = tempList;
                }

                // The two header layouts differ only in the Inv-No column and the percentage
                // widths. The same header is written again after each page break, so a column
                // change has to be matched there and in the brought-forward, data and totals rows.
                sb.AppendLine("<table cellpadding='1' cellspacing='0' border='1' style='width:100%; border: 1px solid #000000;'>");

                sb.AppendLine("<tr style='background-color: #F0F0F0;'>");

                if (includeInvoiceNo)
                {
                    sb.AppendLine("<td style='width:5%;'><b>Date</b></td>");
                    sb.AppendLine("<td style='width:9%;'><b>Inv-No</b></td>");
                    sb.AppendLine("<td style='width:14%;'><b>Patient</b></td>");
                    sb.AppendLine("<td style='width:7%;'><b>Code</b></td>");
                    sb.AppendLine("<td style='width:7%;'><b>ICD10</b></td>");
                    sb.AppendLine("<td style='width:16%;'><b>Description</b></td>");
                    sb.AppendLine("<td style='width:4%;'><b>P.O.S</b></td>");
                    sb.AppendLine("<td style='width:4%;'><b>NAPPI</b></td>");
                    sb.AppendLine("<td style='text-align:center;width:4%;'><b>Qty</b></td>");
                    sb.AppendLine("<td style='text-align:right;width:7%;'><b>Med-Liable</b></td>");
                    sb.AppendLine("<td style='text-align:right;width:7%;'><b>Pnt-Liable</b></td>");
                    sb.AppendLine("<td style='text-align:right;width:8%;'><b>Amount</b></td>");
                    sb.AppendLine("<td style='text-align:right;width:8%;'><b>Balance</b></td>");
                }
                else
                {
                    sb.AppendLine("<td style='width:6%;'><b>Date</b></td>");
                    sb.AppendLine("<td style='width:14%;'><b>Patient</b></td>");
                    sb.AppendLine("<td style='width:8%;'><b>Code</b></td>");
                    sb.AppendLine("<td style='width:8%;'><b>ICD10</b></td>");
                    sb.AppendLine("<td style='width:17%;'><b>Description</b></td>");
                    sb.AppendLine("<td style='width:5%;'><b>P.O.S</b></td>");
                    sb.AppendLine("<td style='width:5%;'><b>NAPPI</b></td>");
                    sb.AppendLine("<td style='text-align:center;width:5%;'><b>Qty</b></td>");
                    sb.AppendLine("<td style='text-align:right;width:8%;'><b>Med-Liable</b></td>");
                    sb.AppendLine("<td style='text-align:right;width:8%;'><b>Pnt-Liable</b></td>");
                    sb.AppendLine("<td style='text-align:right;width:8%;'><b>Amount</b></td>");
                    sb.AppendLine("<td style='text-align:right;width:8%;'><b>Balance</b></td>");
                }

                sb.AppendLine("</tr>");

                // Each line that is not PA or CA is tested for printing. It may feed the
                // brought-forward value, adds to the liability totals under the rules below, and
                // is written as a row if still printable.
                foreach (oAccount r in accountList) //Account Lines
                {
                    if ((r.procedureType != "PA") && (r.procedureType != "CA"))
                    {
                        intProcCount++;

                        blnPrint = true; //Normal Loop

                        // Dates are compared without time. With useDateRange the service date must
                        // lie between statementDateFrom and statementDateTo inclusive; otherwise
                        // it must be on or before statementDate.
                        if (useDateRange)
                        {
                            if ((r.dateOfService.Date < statementDateFrom.Date) || (r.dateOfService.Date > statementDateTo.Date)) blnPrint = false;
                        }
                        else
                        {
                            if (r.dateOfService.Date > statementDate.Date) blnPrint = false;
                        }

                        if (!includeHidden)
                        {
                            if (!r.isVisible) blnPrint = false;
                        }

                        // In running-balance mode the cut-off is fixed at the first printable
                        // line. Example: balforward 30 gives a cut-off 30 days before
                        // statementDate. Printable lines on or before the cut-off are not written,
                        // but each one's runningBal replaces decRunningBal, so the last of them
                        // becomes the brought-forward figure.
                        if ((blnRunning) && (blnPrint))  //Running Balance Loop
                        {
                            intCount++;

                            if (intCount == 1)
                            {
                                dteRunningDate = statementDate.AddDays(-intRunningTotal);
                            }

                            if (r.dateOfService.Date <= dteRunningDate.Date)
                            {
                                decRunningBal = r.runningBal;
                                blnPrint = false;

                                // If every printable line falls before the cut-off, no normal row
                                // would ever print the brought-forward row, so it is written here
                                // after the last line that is not PA or CA.
                                if (intProcCount == accountList.Cast<oAccount>().Count(a => (a.procedureType != "PA") && (a.procedureType != "CA")))
                                {
                                    // A brought-forward value that rounds to 0.00 produces no row.
                                    if (decimal.Round(decRunningBal, 2) != 0)
                                    {
                                        sb.AppendLine("<tr>");

                                        // The blank cells keep this row aligned with the header,
                                        // including the optional invoice column.
                                        sb.AppendLine("<td></td>"); //Date

                                        if (includeInvoiceNo) sb.AppendLine("<td></td>"); //Invoice Number

                                        sb.AppendLine("<td></td>"); //Patient
                                        sb.AppendLine("<td></td>"); //Code
                                        sb.AppendLine("<td></td>"); //IDC10
                                        sb.AppendLine("<td>Balance brought forward</td>"); //Description
                                        sb.AppendLine("<td style='text-align:center;'></td>"); //POS
                                        sb.AppendLine("<td style='text-align:right;'></td>"); //NAPPI
                                        sb.AppendLine("<td style='text-align:center;'></td>"); //Qty
                                        sb.AppendLine("<td style='text-align:right;'></td>"); //Med Liable
                                        sb.AppendLine("<td style='text-align:right;'></td>"); //Pat Liable
                                        sb.AppendLine("<td style='text-align:right;'></td>"); //Amount
                                        // Any non-breaking space in returnFormattedDecimal's text
                                        // becomes a comma. Every money cell in the table uses the
                                        // same conversion.
                                        sb.AppendLine("<td style='text-align:right;'>" + utils.returnFormattedDecimal(Convert.ToString(decimal.Round(decRunningBal, 2)), false).Replace("\u00A0", ",") + "</td>"); //Balance

                                        sb.AppendLine("</tr>");
                                    }
                                }
                            }
                        }

                        // The two layouts total differently. With invoice numbers, only printed
                        // lines count, so date-filtered, hidden and pre-cut-off lines are left
                        // out. Without them, every visible line counts whatever its date, and
                        // hidden lines are not totalled even when includeHidden prints them.
                        if (includeInvoiceNo)
                        {
                            if (blnPrint) //include everything in totals if viewing with invoice numbers
                            {
                                decPatLiableTotal += r.liablePat;
                                decMedLiableTotal += r.liableMed;
                            }
                        }
                        else
                        {
                            if (r.isVisible) //Add only visible lines
                            {
                                decPatLiableTotal += r.liablePat;
                                decMedLiableTotal += r.liableMed;
                            }
                        }

                        if (blnPrint) //write lines in Normal (NOT Running Balance Loop)
                        {
                            intPrintCount++;

                            // The brought-forward row is written once, just before the first
                            // printed line, using the decRunningBal gathered from the hidden lines
                            // before it.
                            if ((blnRunning) && (intPrintCount == 1)) //Add Running Balance line once
                            {
                                if (decimal.Round(decRunningBal, 2) != 0)
                                {
                                    sb.AppendLine("<tr>");

                                    sb.AppendLine("<td></td>"); //Date

                                    if (includeInvoiceNo) sb.AppendLine("<td></td>"); //Invoice Number

                                    sb.AppendLine("<td></td>"); //Patient
                                    sb.AppendLine("<td></td>"); //Code
                                    sb.AppendLine("<td></td>"); //ICD10
                                    sb.AppendLine("<td>Balance brought forward</td>"); //Description

                                    sb.AppendLine("<td style='text-align:center;'></td>"); //POS
                                    sb.AppendLine("<td style='text-align:right;'></td>"); //NAPPI
                                    sb.AppendLine("<td style='text-align:right;'></td>");
                                    sb.AppendLine("<td style='text-align:right;'></td>");
                                    sb.AppendLine("<td style='text-align:right;'></td>");
                                    sb.AppendLine("<td style='text-align:right;'></td>");
                                    sb.AppendLine("<td style='text-align:right;'>" + utils.returnFormattedDecimal(Convert.ToString(decimal.Round(decRunningBal, 2)), false).Replace("\u00A0", ",") + "</td>");

                                    sb.AppendLine("</tr>");
                                }
                            }

                            // Breaks happen when the printed count reaches 1 to 5 times lineCount,
                            // before that row is written. With lineCount 20, the first table holds
                            // 19 line rows, the 20th starts the second page, and after 100 rows no
                            // further breaks occur. A lineCount of 0 or less never matches, so the
                            // table is not split.
                            if ((intPrintCount == lineCount) || (intPrintCount == (lineCount * 2)) || (intPrintCount == (lineCount * 3)) || (intPrintCount == (lineCount * 4)) || (intPrintCount == (lineCount * 5)))
                            {
                                // Each break closes the current table, inserts a CSS page-break
                                // marker and reopens a table with the same header row as at the
                                // top.
                                sb.AppendLine("</table> ");
                                sb.AppendLine("<div style=\"page-break-before: always;\"></div>");
                                sb.AppendLine("<table cellpadding='1' cellspacing='0' border='1' style='width:100%; border: 1px solid #000000;'> ");
                                sb.AppendLine("<tr style='background-color: #F0F0F0;'>");

                                if (includeInvoiceNo)
                                {
                                    sb.AppendLine("<td style='width:5%;'><b>Date</b></td>");
                                    sb.AppendLine("<td style='width:9%;'><b>Inv-No</b></td>");
                                    sb.AppendLine("<td style='width:14%;'><b>Patient</b></td>");
                                    sb.AppendLine("<td style='width:7%;'><b>Code</b></td>");
                                    sb.AppendLine("<td style='width:7%;'><b>ICD10</b></td>");
                                    sb.AppendLine("<td style='width:16%;'><b>Description</b></td>");
                                    sb.AppendLine("<td style='width:4%;'><b>P.O.S</b></td>");
                                    sb.AppendLine("<td style='width:4%;'><b>NAPPI</b></td>");
                                    sb.AppendLine("<td style='text-align:center;width:4%;'><b>Qty</b></td>");
                                    sb.AppendLine("<td style='text-align:right;width:7%;'><b>Med-Liable</b></td>");
                                    sb.AppendLine("<td style='text-align:right;width:7%;'><b>Pnt-Liable</b></td>");
                                    sb.AppendLine("<td style='text-align:right;width:8%;'><b>Amount</b></td>");
                                    sb.AppendLine("<td style='text-align:right;width:8%;'><b>Balance</b></td>");
                                }
                                else
                                {
                                    sb.AppendLine("<td style='width:6%;'><b>Date</b></td>");
                                    sb.AppendLine("<td style='width:14%;'><b>Patient</b></td>");
                                    sb.AppendLine("<td style='width:8%;'><b>Code</b></td>");
                                    sb.AppendLine("<td style='width:8%;'><b>ICD10</b></td>");
                                    sb.AppendLine("<td style='width:17%;'><b>Description</b></td>");
                                    sb.AppendLine("<td style='width:5%;'><b>P.O.S</b></td>");
                                    sb.AppendLine("<td style='width:5%;'><b>NAPPI</b></td>");
                                    sb.AppendLine("<td style='text-align:center;width:5%;'><b>Qty</b></td>");
                                    sb.AppendLine("<td style='text-align:right;width:8%;'><b>Med-Liable</b></td>");
                                    sb.AppendLine("<td style='text-align:right;width:8%;'><b>Pnt-Liable</b></td>");
                                    sb.AppendLine("<td style='text-align:right;width:8%;'><b>Amount</b></td>");
                                    sb.AppendLine("<td style='text-align:right;width:8%;'><b>Balance</b></td>");
                                }

                                sb.AppendLine("</tr>");
                            }

                            sb.AppendLine("<tr>");

                            // An asterisk after the date marks a line whose claimSent flag is set.
                            if (r.claimSent)
                            {
                                sb.AppendLine("<td>" + r.dateOfService.ToString("dd-MMM-yy") + "*</td>");
                            }
                            else
                            {
                                sb.AppendLine("<td>" + r.dateOfService.ToString("dd-MMM-yy") + "</td>");
                            }

                            if (includeInvoiceNo) sb.AppendLine("<td>" + r.invoiceNo.ToString() + "</td>"); //Invoice Number

                            // The tests read the line's own patient fields, but the text comes
                            // from accountMain, so each line only decides which of accountMain's
                            // parts appear. Example: with the line's title and code set, the
                            // result is accountMain's code, title and first name in that order. A
                            // line birth year after 1901 appends accountMain's date of birth as
                            // dd/MM/yyyy.
                            patientLine = string.Empty;
                            patientLine = accountMain.patientName;

                            if (r.patientTitle != string.Empty) patientLine = accountMain.patientTitle + " " + patientLine;
                            if (r.patientCode != string.Empty) patientLine = accountMain.patientCode + " " + patientLine;
                            if (r.patientSurname != string.Empty) patientLine = patientLine + " " + accountMain.patientSurname;
                            if (r.birthDate.Year > 1901) patientLine = patientLine + " (D.O.B: " + accountMain.birthDate.ToString("dd/MM/yyyy") + ")";

                            sb.AppendLine("<td>" + HttpUtility.HtmlEncode(patientLine) + "</td>");

                            // Modifier lines show their modifier1 code in this column. Codes 0008,
                            // 0009 and 0011 add modifier2 in brackets, and 0018 adds modifier2 and
                            // modifier3 with H and W prefixes.
                            if (r.modifier1 != string.Empty)
                            {
                                sb.AppendLine("<td>");
                                sb.AppendLine(HttpUtility.HtmlEncode(r.modifier1));
                                switch (r.modifier1)
                                {
                                    case "0008":
                                    case "0009":
                                    case "0011":
                                        sb.AppendLine(" (" + HttpUtility.HtmlEncode(r.modifier2) + ")");
                                        break;
                                    case "0018":
                                        sb.AppendLine(" (H" + HttpUtility.HtmlEncode(r.modifier2) + " W" + HttpUtility.HtmlEncode(r.modifier3) + ")");
                                        break;
                                }

                                sb.AppendLine("</td>");
                            }
                            else
                            {
                                // Without a modifier, a consumable code takes priority. Otherwise
                                // the procedure code is cut at its first space, so 'ABC DEF' shows
                                // as 'ABC'.
                                if (r.consumableCode.Trim() == string.Empty)
                                {
                                    if (r.procedureCode.Contains(" "))
                                        sb.AppendLine("<td>" + HttpUtility.HtmlEncode(r.procedureCode.Remove(r.procedureCode.IndexOf(" "))) + "</td>"); //Procedure Code
                                    else
                                        sb.AppendLine("<td>" + HttpUtility.HtmlEncode(r.procedureCode) + "</td>"); //Procedure Code
                                }
                                else
                                {
                                    sb.AppendLine("<td>" + HttpUtility.HtmlEncode(r.consumableCode) + "</td>"); //Consumable Code
                                }
                            }


                            // The ICD codes and external cause share one cell. Each field after
                            // icd1 is written with its own ' / ' prefix, whether or not the
                            // earlier fields were present.
                            sb.AppendLine("<td>");

                            if (r.icd1 != string.Empty) sb.AppendLine(" " + HttpUtility.HtmlEncode(r.icd1));
                            if (r.icd2 != string.Empty) sb.AppendLine(" / " + HttpUtility.HtmlEncode(r.icd2));
                            if (r.icd3 != string.Empty) sb.AppendLine(" / " + HttpUtility.HtmlEncode(r.icd3));
                            if (r.icd4 != string.Empty) sb.AppendLine(" / " + HttpUtility.HtmlEncode(r.icd4));
                            if (r.icd5 != string.Empty) sb.AppendLine(" / " + HttpUtility.HtmlEncode(r.icd5));
                            if (r.externalCause != string.Empty) sb.AppendLine(" / " + HttpUtility.HtmlEncode(r.externalCause));

                            sb.AppendLine("</td>");

                            // Modifier lines show the procedure code and description, except 0011,
                            // which shows fixed text; other lines show the description only.
                            // utils.stripSpecialCharacters runs before HTML encoding, and
                            // modifier4 is appended when set.
                            if (r.modifier1 != string.Empty)
                            {
                                if (r.modifier1 == "0011") //Emergency Procedure
                                {
                                    sb.AppendLine("<td style='vertical-align:top;'>" + HttpUtility.HtmlEncode(r.modifier1) + "- Emergency Procedure");
                                }
                                else
                                {
                                    sb.AppendLine("<td style='vertical-align:top;'>" + HttpUtility.HtmlEncode(r.procedureCode) + "-" + HttpUtility.HtmlEncode(utils.stripSpecialCharacters(r.procedureDescription)));
                                }
                            }
                            else
                                sb.AppendLine("<td style='vertical-align:top;'>" + HttpUtility.HtmlEncode(utils.stripSpecialCharacters(r.procedureDescription)));

                            if (r.modifier4 != string.Empty) sb.AppendLine(" " + HttpUtility.HtmlEncode(r.modifier4));

                            sb.AppendLine("</td>");

                            sb.AppendLine("<td style='vertical-align:top;'>");

                            // For the GLOB-1 and GLOB-2 setups, this cell shows the site column
                            // from the query data of the line's surface item, one entry per
                            // matching surface item row. Other setups print the numeric
                            // placeOfService. The setup is fetched again for every printed line.
                            if ((handler.ReturnSetup(false).code == "GLOB-1") || (handler.ReturnSetup(false).code == "GLOB-2"))
                            {
                                foreach (oSurfaceItem r2 in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "recId", r.surfaceItemId.ToString(), "", "pal_", false, null))
                                {
                                    DataTable dt = xData.GetSurfaceQueryItemData(r2.surfaceId, r2.recId, false);

                                    // A null table, no rows or a missing site column add nothing
                                    // for that surface item.
                                    if (dt != null)
                                        if (dt.Rows.Count > 0)
                                            if (dt.Columns["PatientType_PatientTypeandPracticeLocation_Site"] != null)
                                                sb.AppendLine(HttpUtility.HtmlEncode(dt.Rows[0]["PatientType_PatientTypeandPracticeLocation_Site"].ToString()));
                                }
                            }
                            else
                            {
                                sb.AppendLine(r.placeOfService.ToString());
                            }

                            sb.AppendLine("</td>");

                            sb.AppendLine("<td style='vertical-align:top;'>");
                            sb.AppendLine(HttpUtility.HtmlEncode(r.procedureNAPPI));
                            sb.AppendLine("</td>");

                            sb.AppendLine("<td style='text-align:center;'>" + r.qty.ToString() + "</td>");
                            // Money cells are rounded to two places before formatting. runningBal
                            // here is the value written by the cumulative pass at the top of the
                            // method.
                            sb.AppendLine("<td style='text-align:right;'>" + utils.returnFormattedDecimal(Convert.ToString(decimal.Round(r.liableMed, 2)), false).Replace("\u00A0", ",") + "</td>");
                            sb.AppendLine("<td style='text-align:right;'>" + utils.returnFormattedDecimal(Convert.ToString(decimal.Round(r.liablePat, 2)), false).Replace("\u00A0", ",") + "</td>");
                            sb.AppendLine("<td style='text-align:right;'>" + utils.returnFormattedDecimal(Convert.ToString(decimal.Round(r.amount, 2)), false).Replace("\u00A0", ",") + "</td>");
                            sb.AppendLine("<td style='text-align:right;'>" + utils.returnFormattedDecimal(Convert.ToString(decimal.Round(r.runningBal, 2)), false).Replace("\u00A0", ",") + "</td>");

                            sb.AppendLine("</tr>");
                        }
                    }
                }

                // The description cell spans three columns (Description, P.O.S and NAPPI),
                // followed by one blank cell for Qty. This gives the row the same column count as
                // the header in both layouts.
                sb.AppendLine("<tr>"); //Accumulated Totals

                sb.AppendLine("<td></td>"); //Date

                if (includeInvoiceNo) sb.AppendLine("<td></td>"); //Invoice Number

                sb.AppendLine("<td></td>"); //Patient
                sb.AppendLine("<td></td>"); //Code
                sb.AppendLine("<td></td>"); //ICD10
                sb.AppendLine("<td colspan=\"3\">Total patient/med aid liable</td>"); //Description       
                sb.AppendLine("<td></td>"); //Qty
                sb.AppendLine("<td style='text-align:right;'>" + utils.returnFormattedDecimal(Convert.ToString(decimal.Round(decMedLiableTotal, 2)), false).Replace("\u00A0", ",") + "</td>"); //Med-Liable
                sb.AppendLine("<td style='text-align:right;'>" + utils.returnFormattedDecimal(Convert.ToString(decimal.Round(decPatLiableTotal, 2)), false).Replace("\u00A0", ",") + "</td>"); //Pat-Liable
                sb.AppendLine("<td style='text-align:right;'></td>"); //Amount
                sb.AppendLine("<td style='text-align:right;'></td>"); //Balance

                sb.AppendLine("</tr>");

                // The returned string is inserted by the callers into a template's {AccountLines}
                // placeholder.
                sb.AppendLine("</table> ");

                return sb.ToString();
            }
            catch (Exception ex)
            {
                // Failures are rethrown as a plain Exception whose message is the method name, a
                // colon and the inner message; the original exception is not attached. The other
                // rewrapping catches in this class follow the same pattern.
                throw new Exception(MethodBase.GetCurrentMethod().Name + ":" + ex.Message);
            }
        }

        /// <summary>
        /// Produces one statement PDF for accountMain.surfaceItemId and returns the converter's
        /// success flag, giving the folder and file name back through statementPath and
        /// statementFile. It loads the lines and takes the practice from the first one. It then
        /// fills the header template from practice and account fields and renders the lines into
        /// the body's {AccountLines}. Balance and message fields go into the body, and body and
        /// header go to the PDF converter. With invoicesOnlyList, only TI lines are loaded, the
        /// heading reads Invoice Summary, the invoice-list body is preferred and the table gains
        /// the invoice column.
        /// </summary>
        public static bool CreateStatement(oAccount accountMain, string webAddress, string emailBodyMessage, int balforward, 
            bool showHidden, int lineCount, bool fromZero, DateTime statementDate, 
            bool useDateRange, DateTime statementDateFrom, DateTime statementDateTo, ref string statementPath, ref string statementFile, bool invoicesOnlyList = false)
        {
            try
            {
                bool bOK = false;
                oMedicalPractice practDet = new oMedicalPractice();

                string sTemplateHeader = string.Empty;
                string sTemplateBody = string.Empty;
                ArrayList alAccountLines = new ArrayList();

                // Lines come sorted by dateOfService then sequence, the order BuildAccountLines
                // needs for its cumulative balance.
                if (invoicesOnlyList) alAccountLines = xData.GetTypedByCriteriaSpecific("recId", typeof(oAccount), "surfaceItemId,procedureType", accountMain.surfaceItemId.ToString() + ",TI", "dateOfService,sequence", "pal_", false, null);
                else alAccountLines = xData.GetTypedByCriteriaSpecific("recId", typeof(oAccount), "surfaceItemId", accountMain.surfaceItemId.ToString(), "dateOfService,sequence", "pal_", false, null);

                //Account Lines
                foreach (oAccount r in alAccountLines)
                {
                    // Only the first line is examined: the practice is looked up by its
                    // practiceNo, and both loops stop after one pass. With no lines or no matching
                    // practice, practDet stays a newly constructed oMedicalPractice.
                    foreach (oMedicalPractice r2 in xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalPractice), "recId", r.practiceNo.ToString(), "", "pal_", false, null))
                    {
                        practDet = r2;
                        break;
                    }
                    break;
                }

                //Templates
                foreach (oTemplate r in xData.GetTypedByCriteriaSpecific("recId", typeof(oTemplate), "templateTypeId", ((int)pNums.TemplateType.Debtors).ToString(), "templateName", "pal_", false, null))
                {
                    // Templates arrive ordered by name and are matched case-insensitively. The
                    // header is the last one whose name contains 'header' but not 'individual'.
                    // With invoicesOnlyList, a 'body invoice list' template is taken even over a
                    // body found earlier. Other body templates without 'individual' are taken only
                    // while no body is set, so the first by name wins. Without invoicesOnlyList,
                    // an invoice-list body can still be taken by that last test if it sorts first.
                    if ((r.templateName.ToLower().Contains("header")) && (!r.templateName.ToLower().Contains("individual")))
                    {
                        sTemplateHeader = r.templateContent;
                    }
                    else if ((invoicesOnlyList) && (r.templateName.ToLower().Contains("body invoice list"))) //Write invoice only
                    {
                        sTemplateBody = r.templateContent;
                    }
                    else if ((sTemplateBody == string.Empty) && (r.templateName.ToLower().Contains("body")) && (!r.templateName.ToLower().Contains("individual")))
                    {
                        sTemplateBody = r.templateContent;
                    }
                }

                //Fix Address
                accountMain.postalAddress = HttpUtility.HtmlEncode(accountMain.postalAddress).Replace("\n", "<br/>");
                // The address is HTML-encoded first; then newlines and the markers '~1~' to '~6~'
                // become <br/>, and '~|~' is removed. Example: 'A~1~B~|~' becomes 'A<br/>B'. The
                // result is stored back on accountMain, which holds HTML after this call.
                accountMain.postalAddress = accountMain.postalAddress.Replace("~|~", "");
                for (int iii = 1; iii < 7; iii++)
                {
                    accountMain.postalAddress = accountMain.postalAddress.Replace("~" + iii.ToString() + "~", "<br/>");
                }

                //Header Details
                if (practDet.vatNum == string.Empty) practDet.vatNum = "N/A";

                //Replace Fields
                utils.MergeHTMData(ref sTemplateHeader, utils.BuildFieldCodeList(practDet, true));
                // Field codes are merged from the practice first and then from the account, into
                // the header only; the body gets just the specific placeholders below. The vatNum
                // was set to 'N/A' above when empty, so that field never merges as blank.
                utils.MergeHTMData(ref sTemplateHeader, utils.BuildFieldCodeList(accountMain, true));

                //Replace System Fields
                sTemplateHeader = sTemplateHeader.Replace("{Heading}", (invoicesOnlyList) ? "Invoice Summary" : "Statement");
                // {Date} comes from statementDate in yyyy/MM/dd form, not from the current date.
                // {WebAddress} is inserted as given.
                sTemplateHeader = sTemplateHeader.Replace("{Date}", statementDate.ToString("yyyy/MM/dd"));
                sTemplateHeader = sTemplateHeader.Replace("{WebAddress}", webAddress);

                string strReferring = string.Empty;

                // Lines are scanned newest recId first. The first one with a referring doctor
                // overwrites accountMain's referring doctor and number; when none has one,
                // accountMain's own values decide whether the block appears. This query ignores
                // invoicesOnlyList and the date filters.
                foreach (oAccount r2 in xData.GetTypedByCriteriaSpecific("recId", typeof(oAccount), "surfaceItemId", accountMain.surfaceItemId.ToString(), "recId DESC", "pal_", false, null))
                {
                    if (r2.referringDoctor != string.Empty)
                    {
                        accountMain.referringDoctor = r2.referringDoctor;
                        accountMain.referringDocNo = r2.referringDocNo;
                        break;
                    }
                }

                // An empty referring doctor leaves strReferring empty, so {refer} is simply
                // removed from the header.
                if (accountMain.referringDoctor != string.Empty)
                {
                    StringBuilder sbRef = new StringBuilder();
                    sbRef.AppendLine("<br/><b>Referring Dr:</b>");
                    sbRef.AppendLine(HttpUtility.HtmlEncode(accountMain.referringDoctor) + "<br/>");
                    sbRef.AppendLine("<b>Referring Dr Practice Nr:</b> " + HttpUtility.HtmlEncode(accountMain.referringDocNo.ToString()));
                    strReferring = sbRef.ToString();
                }

                sTemplateHeader = sTemplateHeader.Replace("{refer}", strReferring);

                //Replace Practice Setup Specifics
                if ((handler.ReturnSetup(false).code == "GLOB-1") || (handler.ReturnSetup(false).code == "GLOB-2"))
                {
                    // For GLOB-1 and GLOB-2, the header placeholder named after this surface field
                    // is replaced with the field's stored value for this surface item,
                    // HTML-encoded. In other setups the placeholder stays in the template.
                    foreach (oSurfaceField r in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceFieldName", "PatientInformation_MedicalAidifapplicable_MainMembersName", "", "pal_", false, null))
                    {
                        foreach (oSurfaceFieldData r2 in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceFieldData), "surfaceFieldID,surfaceItemId", r.recId.ToString() + "," + accountMain.surfaceItemId.ToString(), "", "pal_", false, null))
                        {
                            sTemplateHeader = sTemplateHeader.Replace("{" + r.surfaceFieldName + "}", HttpUtility.HtmlEncode(r2.surfaceFieldValueChar));
                        }
                    }
                }

                // blnReportInvoiceOnly equals invoicesOnlyList. It turns on BuildAccountLines'
                // invoice column and its printed-lines-only totals.
                bool blnReportInvoiceOnly = (invoicesOnlyList) ? true : false;

                // Only the body's {AccountLines} receives the table. BuildAccountLines rewrites
                // runningBal on these lines and, with fromZero, reverses alAccountLines in place,
                // so the list is no longer in date order after this call.
                sTemplateBody = sTemplateBody.Replace("{AccountLines}", BuildAccountLines(accountMain, alAccountLines,
                        balforward, statementDate, useDateRange, statementDateFrom, statementDateTo, showHidden, lineCount, fromZero, blnReportInvoiceOnly));

                //Balance
                decimal decBal = xData.GetAccountBalance(accountMain.surfaceItemId, false);

                // The balance comes from xData.GetAccountBalance for the whole surface item, not
                // from the filtered table, so it can differ from the last Balance cell. A
                // {Balance} placeholder gets it alone; otherwise the template's excl, VAT and incl
                // placeholders are filled.
                if (sTemplateBody.Contains("{Balance}")) //Single 'Balance' Field
                {
                    sTemplateBody = sTemplateBody.Replace("{Balance}", utils.returnFormattedDecimal(Convert.ToString(decBal), true));
                }
                else   //Show Excl / VAT / Incl Balances
                {
                    // The split uses the practice VAT rate. Example: balance 230 at vatRate 15
                    // gives excl 100/115 × 230 = 200, VAT 230 − 200 = 30 and incl 230.
                    decimal decBalExcl = (100.00m / (100.00m + (decimal)practDet.vatRate)) * decBal;
                    decimal decBalVAT = decBal - (100.00m / (100.00m + (decimal)practDet.vatRate) * decBal);

                    sTemplateBody = sTemplateBody.Replace("{ExclBalance}", utils.returnFormattedDecimal(Convert.ToString(decBalExcl), true));
                    sTemplateBody = sTemplateBody.Replace("{VATBalance}", utils.returnFormattedDecimal(Convert.ToString(decBalVAT), true));
                    sTemplateBody = sTemplateBody.Replace("{InclBalance}", utils.returnFormattedDecimal(Convert.ToString(decBal), true));
                }

                //For Attention
                string strPatientMessage = string.Empty;

                // The 'For Attention' line HTML-encodes the patient's names but appends
                // emailBodyMessage as HTML without encoding. An empty message removes
                // {PatientMessage}.
                if (emailBodyMessage != string.Empty)
                {
                    strPatientMessage = "<strong>For Attention " + HttpUtility.HtmlEncode(accountMain.patientName) + " " + HttpUtility.HtmlEncode(accountMain.patientSurname) + "</strong><br/>";
                    strPatientMessage = strPatientMessage + emailBodyMessage;
                }

                sTemplateBody = sTemplateBody.Replace("{PatientMessage}", strPatientMessage);

                //Make the PDF
                statementFile = "Statement_" + accountMain.surfaceItemId.ToString() + "_" + DateTime.Now.ToString("yyyy-MM-dd-hh-mm") + ".pdf";

                // The file name is 'Statement_', the surface item id and the current time to the
                // minute in the pattern yyyy-MM-dd-hh-mm, where hh is the 12-hour hour. The folder
                // is ~/upload/documents/ mapped through the current request. Both are handed back
                // through the ref parameters.
                statementPath = HttpContext.Current.Server.MapPath("~/upload/documents/");
                utils.validateFolder(statementPath);

                // The header HTML goes to the converter as its own argument, apart from the body.
                // The method returns the converter's result directly.
                bOK = utils.ConvertHTMLToPDFFile(sTemplateBody, statementPath + statementFile, true, sTemplateHeader, string.Empty, true, "", "");

                return bOK;
            }
            catch (Exception ex)
            {
                throw new Exception(MethodBase.GetCurrentMethod().Name + ":" + ex.Message);
            }
        }

        /// <summary>
        /// Produces one PDF with a separate block per invoice number, each with its own heading,
        /// line table and VAT-split total. Only visible TI lines for the surface item are loaded.
        /// The template named with 'body' and 'individual' is repeated per invoice and held in
        /// sTemplateHeader. The one named with 'header' and 'individual' wraps all blocks through
        /// {Body} and is held in sTemplateBody. Invoices whose first line fails the date test are
        /// left out. The PDF uses the same folder and name pattern as CreateStatement.
        /// </summary>
        public static bool CreateStatementIndividualInvoices(oAccount accountMain, string webAddress, string emailBodyMessage, int balforward,
            bool showHidden, int lineCount, bool fromZero, DateTime statementDate,
            bool useDateRange, DateTime statementDateFrom, DateTime statementDateTo, ref string statementPath, ref string statementFile)
        {
            try
            {
                bool bOK = false;
                oMedicalPractice practDet = new oMedicalPractice();

                string sTemplateHeader = string.Empty;
                string sTemplateBody = string.Empty;
                ArrayList alAccountLines = new ArrayList();

                //read records
                alAccountLines = xData.GetTypedByCriteriaSpecific("recId", typeof(oAccount), "surfaceItemId,isVisible,procedureType", accountMain.surfaceItemId.ToString() + ",1,TI", "dateOfService,sequence", "pal_", false, null);

                //Account Lines
                foreach (oAccount r in alAccountLines)
                {
                    // As in CreateStatement, the practice comes from the first loaded line only
                    // and stays newly constructed when there are no lines.
                    foreach (oMedicalPractice r2 in xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalPractice), "recId", r.practiceNo.ToString(), "", "pal_", false, null))
                    {
                        practDet = r2;
                        break;
                    }
                    break;
                }

                foreach (oTemplate r in xData.GetTypedByCriteriaSpecific("recId", typeof(oTemplate), "templateTypeId", ((int)pNums.TemplateType.Debtors).ToString(), "templateName", "pal_", false, null))
                {
                    // For each role, the last match by name wins. A template matching neither pair
                    // leaves that string empty.
                    if ((r.templateName.ToLower().Contains("body")) && (r.templateName.ToLower().Contains("individual"))) sTemplateHeader = r.templateContent;
                    else if ((r.templateName.ToLower().Contains("header")) && (r.templateName.ToLower().Contains("individual"))) sTemplateBody = r.templateContent;
                }

                //Fix Address
                accountMain.postalAddress = HttpUtility.HtmlEncode(accountMain.postalAddress).Replace("\n", "<br/>");
                // The address gets the same conversion as in CreateStatement and is again stored
                // back on accountMain.
                accountMain.postalAddress = accountMain.postalAddress.Replace("~|~", "");
                for (int iii = 1; iii < 7; iii++)
                {
                    accountMain.postalAddress = accountMain.postalAddress.Replace("~" + iii.ToString() + "~", "<br/>");
                }

                //Header Details
                if (practDet.vatNum == string.Empty)
                    practDet.vatNum = "N/A";

                //Replace Fields
                utils.MergeHTMData(ref sTemplateHeader, utils.BuildFieldCodeList(practDet, true));
                // The field merges and the {Date}, {WebAddress}, {refer} and {PatientMessage}
                // replacements are applied once to the per-invoice template before the loop, so
                // every block carries the same values. {Heading}, {AccountLines}, the surface
                // field and the balance fields are filled per invoice.
                utils.MergeHTMData(ref sTemplateHeader, utils.BuildFieldCodeList(accountMain, true));

                //Replace System Fields
                sTemplateHeader = sTemplateHeader.Replace("{Date}", statementDate.ToString("yyyy/MM/dd"));
                sTemplateHeader = sTemplateHeader.Replace("{WebAddress}", webAddress);

                string strReferring = string.Empty;

                // The referring doctor is chosen the same way as in CreateStatement: newest line
                // with one wins, across all lines of the surface item.
                foreach (oAccount r2 in xData.GetTypedByCriteriaSpecific("recId", typeof(oAccount), "surfaceItemId", accountMain.surfaceItemId.ToString(), "recId DESC", "pal_", false, null))
                {
                    if (r2.referringDoctor != string.Empty)
                    {
                        accountMain.referringDoctor = r2.referringDoctor;
                        accountMain.referringDocNo = r2.referringDocNo;
                        break;
                    }
                }

                if (accountMain.referringDoctor != string.Empty)
                {
                    StringBuilder sbRef = new StringBuilder();
                    sbRef.AppendLine("<br/><b>Referring Dr:</b>");
                    sbRef.AppendLine(HttpUtility.HtmlEncode(accountMain.referringDoctor) + "<br/>");
                    sbRef.AppendLine("<b>Referring Dr Practice Nr:</b> " + HttpUtility.HtmlEncode(accountMain.referringDocNo.ToString()));
                    strReferring = sbRef.ToString();
                }

                sTemplateHeader = sTemplateHeader.Replace("{refer}", strReferring);

                //For Attention
                string strPatientMessage = string.Empty;

                if (emailBodyMessage != string.Empty)
                {
                    strPatientMessage = "<strong>For Attention " + HttpUtility.HtmlEncode(accountMain.patientName) + " " + HttpUtility.HtmlEncode(accountMain.patientSurname) + "</strong><br/>";
                    strPatientMessage = strPatientMessage + emailBodyMessage;
                }

                // {PatientMessage} goes into the per-invoice template, so the message repeats in
                // every invoice block.
                sTemplateHeader = sTemplateHeader.Replace("{PatientMessage}", strPatientMessage);

                //FILL BODY
                StringBuilder sbFull = new StringBuilder();

                // Gets the distinct invoice numbers from the loaded lines; each is rendered from
                // the lines that share it.
                IEnumerable<int> cats = (from acc in alAccountLines.Cast<oAccount>().ToList() select acc.invoiceNo).Distinct();
                foreach (int invoice in cats)
                {

                    /*ADD HEADER HTML*/
                    string header = sTemplateHeader;
                    // A page-break div goes before every block except the first one appended.
                    // Invoices skipped by the date test do not count, since only the length of the
                    // built string is checked.
                    if (sbFull.ToString().Length > 0)
                        header = "<div style=\"page-break-after: always;\">&nbsp;</div>" + header;

                    /*ADD BODY HTML*/
                    oAccount[] inv = alAccountLines.Cast<oAccount>().Where(acc => acc.invoiceNo == invoice).ToArray();

                    // The invoice's lines are copied into a new ArrayList, so BuildAccountLines'
                    // reversing stays within this invoice. runningBal still changes on the
                    // oAccount objects shared with alAccountLines.
                    ArrayList filtered = new ArrayList(inv);

                    if(filtered.Count > 0)
                    {
                        // Only the first line's date decides whether the invoice falls in the date
                        // range, or without one whether it is on or before statementDate.
                        if ((useDateRange) ? ((((oAccount)filtered[0]).dateOfService.Date >= statementDateFrom.Date) && (((oAccount)filtered[0]).dateOfService.Date <= statementDateTo.Date)) : (((oAccount)filtered[0]).dateOfService.Date <= statementDate.Date))
                        {
                            // VAT uses the first line's own vatRate, not the practice rate. The
                            // heading is 'Invoice ' plus xData.BuildDebtorsInvoiceNumber of the
                            // first line's recId.
                            decimal decVat = ((oAccount)filtered[0]).vatRate;
                            header = header.Replace("{Heading}", "Invoice " + xData.BuildDebtorsInvoiceNumber(((oAccount)filtered[0]).recId, false));

                            // The table is built with the invoice column on and with the
                            // statement's balforward, fromZero and date settings. The
                            // running-balance and brought-forward rules therefore apply inside
                            // each invoice, and runningBal restarts from the invoice's first line.
                            header = header.Replace("{AccountLines}", BuildAccountLines(accountMain, filtered, balforward, statementDate,
                                    useDateRange, statementDateFrom, statementDateTo, showHidden, lineCount, fromZero, true));

                            //Replace Practice Setup Specifics
                            if ((handler.ReturnSetup(false).code == "GLOB-1") || (handler.ReturnSetup(false).code == "GLOB-2"))
                            {
                                foreach (oSurfaceField r in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceFieldName", "PatientInformation_MedicalAidifapplicable_MainMembersName", "", "pal_", false, null))
                                {
                                    foreach (oSurfaceFieldData r2 in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceFieldData), "surfaceFieldID,surfaceItemId", r.recId.ToString() + "," + accountMain.surfaceItemId.ToString(), "", "pal_", false, null))
                                    {
                                        header = header.Replace("{" + r.surfaceFieldName + "}", HttpUtility.HtmlEncode(r2.surfaceFieldValueChar));
                                    }
                                }
                            }

                            //Balance
                            decimal decBal = filtered.Cast<oAccount>().ToList().Sum(o => o.amount);

                            //Show Excl / VAT / Incl Balances
                            decimal decBalExcl = (100.00m / (100.00m + decVat)) * decBal;
                            // The balance is the sum of this invoice's line amounts, not the
                            // account balance, and every line is summed regardless of the date
                            // filter or fromZero trimming in the table. Example: lines of 100 and
                            // 130 at vatRate 15 give incl 230, excl 200 and VAT 30.
                            decimal decBalVAT = decBal - (100.00m / (100.00m + decVat) * decBal);

                            header = header.Replace("{ExclBalance}", utils.returnFormattedDecimal(Convert.ToString(decBalExcl), true));
                            header = header.Replace("{VATBalance}", utils.returnFormattedDecimal(Convert.ToString(decBalVAT), true));
                            header = header.Replace("{InclBalance}", utils.returnFormattedDecimal(Convert.ToString(decBal), true));

                            // Only invoices passing the date test are appended; if none pass,
                            // {Body} is replaced with an empty string.
                            sbFull.Append(header);
                        }
                    }
                }

                // The outer template receives all blocks in {Body}. Unlike CreateStatement, no
                // header HTML is passed to the converter.
                sTemplateBody = sTemplateBody.Replace("{Body}", sbFull.ToString());

                //Make the PDF
                statementFile = "Statement_" + accountMain.surfaceItemId.ToString() + "_" + DateTime.Now.ToString("yyyy-MM-dd-hh-mm") + ".pdf";

                statementPath = HttpContext.Current.Server.MapPath("~/upload/documents/");
                utils.validateFolder(statementPath);

                bOK = utils.ConvertHTMLToPDFFile(sTemplateBody, statementPath + statementFile, true, "", string.Empty, true, "", "");

                return bOK;
            }
            catch (Exception ex)
            {
                throw new Exception(MethodBase.GetCurrentMethod().Name + ":" + ex.Message);
            }
        }

        /// <summary>
        /// Builds the statement PDF, emails it to the chosen recipients and, after a successful
        /// send, records a note with the PDF attached. It returns false when the PDF or the send
        /// fails and true otherwise; exceptions are rewrapped. The out flags report which recipient
        /// kinds were added. Medical aid and patient are added only when their address passes
        /// utils.validateEmail; the practice is added whenever emailPractice is set.
        /// invoicesOnlyDocs takes precedence over invoicesOnlyList.
        /// </summary>
        public static bool EmailAccountStatement(oAccount account, string configFrom, string configBcc, string configAdmin, string configWebAddress, string emailBodyMessage,
                int balforward, bool showHidden, int lineCount, bool fromZero, int userId, 
                DateTime statementDate, bool useDateRange, DateTime statementDateFrom, DateTime statementDateTo, string overrideSubject,
                bool emailPatient, bool emailPractice, bool emailMedAid,
                out bool validAccountEmail, out bool validPractice, out bool validMedicalEmail, string noteSurfaceFieldName, bool invoicesOnlyList = false, bool invoicesOnlyDocs = false)
        {
            try
            {
                string statementFile = string.Empty;
                string statementPath = string.Empty;

                // The out parameters must be assigned before any return. They start false and are
                // raised as each recipient is added.
                validMedicalEmail = false;
                validAccountEmail = false;
                validPractice = false;
                bool bOK = false;

                // CreateStatementIndividualInvoices takes no invoicesOnlyList. Both builders fill
                // statementPath and statementFile through ref, and the attachment and note below
                // use those values.
                if (invoicesOnlyDocs) bOK = CreateStatementIndividualInvoices(account, configWebAddress, emailBodyMessage, balforward, showHidden, lineCount, fromZero, statementDate, useDateRange, statementDateFrom, statementDateTo, ref statementPath, ref statementFile);
                else bOK = CreateStatement(account, configWebAddress, emailBodyMessage, balforward, showHidden, lineCount, fromZero, statementDate, useDateRange, statementDateFrom, statementDateTo, ref statementPath, ref statementFile, invoicesOnlyList);

                if (bOK)
                {
                    //Get Email Template
                    string strBody = string.Empty;

                    // The email template is the last OutboundResponse template, by name, whose
                    // name contains 'email statement'. If there is none, the body starts empty
                    // before the replacements.
                    foreach (oTemplate r in xData.GetTypedByCriteriaSpecific("recId", typeof(oTemplate), "templateTypeId", ((int)pNums.TemplateType.OutboundResponse).ToString(), "templateName", "pal_", false, null))
                    {
                        if (r.templateName.ToLower().Contains("email statement"))
                        {
                            strBody = r.templateContent;
                        }
                    }

                    // A zero balance from GetAccountBalance adds the settled-account sentence to
                    // the message, after a blank line when a message already exists. It also
                    // changes the default subject below.
                    decimal decBal = xData.GetAccountBalance(account.surfaceItemId, false);

                    if (decBal == 0) //PAID
                    {
                        if (emailBodyMessage == string.Empty) emailBodyMessage = "Thank you, your payment has been received and your account has been settled in full.";
                        else emailBodyMessage = emailBodyMessage + "<br/><br/>Thank you, your payment has been received and your account has been settled in full.";
                    }

                    //Populate template
                    utils.MergeHTMData(ref strBody, utils.BuildFieldCodeList(account, true));
                    // Account fields are merged before {Message} is inserted, so field codes
                    // written inside emailBodyMessage are not replaced. Relative src paths under
                    // /images/ and /upload/image/ are prefixed with configWebAddress; for example
                    // src="/images/a.png" becomes src="<configWebAddress>/images/a.png".
                    strBody = strBody.Replace("{Date}", statementDate.ToString("yyyy/MM/dd"));
                    strBody = strBody.Replace("src=\"/images/", "src=\"" + configWebAddress + "/images/");
                    strBody = strBody.Replace("src=\"/upload/image/", "src=\"" + configWebAddress + "/upload/image/");
                    strBody = strBody.Replace("{Message}", emailBodyMessage);

                    //Create Mail
                    oEmail objEmail = new oEmail();
                    objEmail.Body = strBody;
                    // The attachment is the full local path of the PDF just written.
                    objEmail.Attachments.Add(statementPath + statementFile);

                    // A non-empty overrideSubject wins. Otherwise a zero balance gives the
                    // thank-you subject, and any other balance gives 'Medical Statement'. The
                    // chosen subject also becomes the note title.
                    string strSubj = "Medical Statement";
                    if (overrideSubject != "") strSubj = overrideSubject;
                    else if (decBal == 0) strSubj = "Thank you for the payment received";
                    objEmail.Subject = strSubj;
                    objEmail.fromAddress = configFrom;
                    objEmail.toAddress = string.Empty;

                    // Every scheme row with this account's medCode is checked, and each valid
                    // email replaces toAddress, so the last valid one is kept.
                    if (emailMedAid)
                    {
                        foreach (oMedicalScheme r in xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalScheme), "code", account.medCode, "", "pal_", false, null))
                        {
                            if (r.email != string.Empty)
                            {
                                if (utils.validateEmail(r.email))
                                {
                                    objEmail.toAddress = r.email;
                                    validMedicalEmail = true;
                                }
                            }
                        }
                    }

                    // Recipients are joined with ';' in the order medical aid, patient, practice.
                    if (emailPatient)
                    {
                        if (utils.validateEmail(account.email))
                        {
                            if (objEmail.toAddress == string.Empty)
                            {
                                objEmail.toAddress = account.email;
                            }
                            else
                            {
                                objEmail.toAddress = objEmail.toAddress + ";" + account.email;
                            }

                            validAccountEmail = true;
                        }
                    }

                    // configAdmin is added and validPractice is set without checking the address.
                    if (emailPractice)
                    {
                        if (objEmail.toAddress == string.Empty)
                        {
                            objEmail.toAddress = configAdmin;
                        }
                        else
                        {
                            objEmail.toAddress = objEmail.toAddress + ";" + configAdmin;
                        }

                        validPractice = true;
                    }

                    objEmail.bccAddress = configBcc;

                    // If no flag added anyone, toAddress is empty when SendAnEmail is called. A
                    // successful send saves the note, with the surface item as entity and the
                    // email body as caption; a failed send returns false and writes no note.
                    if (communication.SendAnEmail(objEmail, string.Empty))
                    {
                        AddCreateStatementNote(account.surfaceItemId, objEmail.Subject, objEmail.Body, statementPath, statementFile, userId, noteSurfaceFieldName);
                        return true;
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
        /// Builds a new oAccount header for a surface item from its form data, with the column set
        /// chosen by setup code. SHOU-1 reads one set of column names, which includes gender and
        /// the iod fields. GLOB-1, GLOB-2 and MEDI-1 read another set without them. Every row of
        /// the item's data is mapped in turn, so with several rows the last row's values remain.
        /// Any other setup code gets only surfaceItemId and userId. Missing columns give empty
        /// strings, a zero patient number or DateTime.MinValue for the birth date.
        /// </summary>
        public static oAccount SetAccountItem(int itemId, int surfaceId, oUser usr)
        {
            oAccount objAccountLine = new oAccount();

            try
            {
                //Get the surface item data
                DataTable dtItem = xData.GetSurfaceItemData(surfaceId, itemId, false);

                //Set the account item                
                objAccountLine.surfaceItemId = itemId;

                if (handler.ReturnSetup(false).code == "SHOU-1")
                {
                    foreach (DataRow r in dtItem.Rows)
                    {
                        objAccountLine.title = (r.Table.Columns.Contains("PatientInformation_PersonResponsibleforAccountPaymentMainMemberofMedicalAid_Title")) ? r["PatientInformation_PersonResponsibleforAccountPaymentMainMemberofMedicalAid_Title"].ToString() : string.Empty;
                        // Names are recased to first letter upper and the rest lower, so 'VAN DER'
                        // becomes 'Van der'. A one-character value is left as read. Initials take
                        // the first letter of the recased first names.
                        if (objAccountLine.title.Length > 1) objAccountLine.title = objAccountLine.title.Substring(0, 1).ToUpper() + objAccountLine.title.Substring(1).ToLower();
                        objAccountLine.name = (r.Table.Columns.Contains("PatientInformation_PersonResponsibleforAccountPaymentMainMemberofMedicalAid_FirstNames")) ? r["PatientInformation_PersonResponsibleforAccountPaymentMainMemberofMedicalAid_FirstNames"].ToString() : string.Empty;
                        if (objAccountLine.name.Length > 1) objAccountLine.name = objAccountLine.name.Substring(0, 1).ToUpper() + objAccountLine.name.Substring(1).ToLower();
                        objAccountLine.surname = (r.Table.Columns.Contains("PatientInformation_PersonResponsibleforAccountPaymentMainMemberofMedicalAid_Surname")) ? r["PatientInformation_PersonResponsibleforAccountPaymentMainMemberofMedicalAid_Surname"].ToString() : string.Empty;
                        if (objAccountLine.surname.Length > 1) objAccountLine.surname = objAccountLine.surname.Substring(0, 1).ToUpper() + objAccountLine.surname.Substring(1).ToLower();
                        objAccountLine.initials = (objAccountLine.name.Length < 1) ? string.Empty : objAccountLine.name.Substring(0, 1).ToUpper();
                        objAccountLine.idNumber = (r.Table.Columns.Contains("PatientInformation_PersonResponsibleforAccountPaymentMainMemberofMedicalAid_IDPassportNumber")) ? r["PatientInformation_PersonResponsibleforAccountPaymentMainMemberofMedicalAid_IDPassportNumber"].ToString() : string.Empty;
                        objAccountLine.gender = (r.Table.Columns.Contains("PatientInformation_PersonResponsibleforAccountPaymentMainMemberofMedicalAid_Gender")) ? r["PatientInformation_PersonResponsibleforAccountPaymentMainMemberofMedicalAid_Gender"].ToString() : string.Empty;
                        objAccountLine.postalAddress = (r.Table.Columns.Contains("PatientInformation_PersonResponsibleforAccountPaymentMainMemberofMedicalAid_PostalAddress")) ? r["PatientInformation_PersonResponsibleforAccountPaymentMainMemberofMedicalAid_PostalAddress"].ToString() : string.Empty;
                        // An empty date of birth is left at DateTime.MinValue; an invalid one
                        // still throws, which aborts the whole mapping.
                        DateTime dteBirth = (r.Table.Columns.Contains("PatientInformation_PatientDetails_DateofBirth") && r["PatientInformation_PatientDetails_DateofBirth"].ToString() != "") ? DateTime.Parse(r["PatientInformation_PatientDetails_DateofBirth"].ToString()) : DateTime.MinValue;
                        objAccountLine.birthDate = dteBirth;
                        objAccountLine.email = (r.Table.Columns.Contains("PatientInformation_PersonResponsibleforAccountPaymentMainMemberofMedicalAid_EmailAddress")) ? r["PatientInformation_PersonResponsibleforAccountPaymentMainMemberofMedicalAid_EmailAddress"].ToString() : string.Empty;
                        // A blank patient number gives 0; int.Parse throws if it is not numeric.
                        objAccountLine.patientNumber = (r.Table.Columns.Contains("PatientInformation_PatientDetails_PatientNumber") && r["PatientInformation_PatientDetails_PatientNumber"].ToString() != "") ? int.Parse(r["PatientInformation_PatientDetails_PatientNumber"].ToString()) : 0;
                        // The patient title is upper-cased on read and then recased, so 'MRS' and
                        // 'mrs' both end as 'Mrs'.
                        objAccountLine.patientTitle = (r.Table.Columns.Contains("PatientInformation_PatientDetails_Title")) ? r["PatientInformation_PatientDetails_Title"].ToString().ToUpper() : string.Empty;
                        if (objAccountLine.patientTitle.Length > 1) objAccountLine.patientTitle = objAccountLine.patientTitle.Substring(0, 1).ToUpper() + objAccountLine.patientTitle.Substring(1).ToLower();
                        objAccountLine.patientName = (r.Table.Columns.Contains("PatientInformation_PatientDetails_FirstNames")) ? r["PatientInformation_PatientDetails_FirstNames"].ToString() : string.Empty;
                        if (objAccountLine.patientName.Length > 1) objAccountLine.patientName = objAccountLine.patientName.Substring(0, 1).ToUpper() + objAccountLine.patientName.Substring(1).ToLower();
                        objAccountLine.patientSurname = (r.Table.Columns.Contains("PatientInformation_PatientDetails_Surname")) ? r["PatientInformation_PatientDetails_Surname"].ToString() : string.Empty;
                        if (objAccountLine.patientSurname.Length > 1) objAccountLine.patientSurname = objAccountLine.patientSurname.Substring(0, 1).ToUpper() + objAccountLine.patientSurname.Substring(1).ToLower();
                        objAccountLine.patientInitials = (objAccountLine.patientName.Length < 1) ? string.Empty : objAccountLine.patientName.Substring(0, 1).ToUpper();
                        objAccountLine.medAidNumber = (r.Table.Columns.Contains("PatientInformation_MedicalAidIfapplicable_MembershipNumber")) ? r["PatientInformation_MedicalAidIfapplicable_MembershipNumber"].ToString() : string.Empty;
                        objAccountLine.patientCode = (r.Table.Columns.Contains("PatientInformation_MedicalAidIfapplicable_DependantCode")) ? r["PatientInformation_MedicalAidIfapplicable_DependantCode"].ToString() : string.Empty;
                        objAccountLine.medCode = (r.Table.Columns.Contains("PatientInformation_MedicalAidIfapplicable_MedicalAidSchemeName")) ? r["PatientInformation_MedicalAidIfapplicable_MedicalAidSchemeName"].ToString() : string.Empty;

                        // isIOD is true only when the column's text is exactly '1'.
                        objAccountLine.isIOD = (r.Table.Columns.Contains("PatientInformation_PersonResponsibleforAccountPaymentMainMemberofMedicalAid_InjuryonDuty")) ? (r["PatientInformation_PersonResponsibleforAccountPaymentMainMemberofMedicalAid_InjuryonDuty"].ToString() == "1") : false;
                        objAccountLine.iodEmployerName = (r.Table.Columns.Contains("PatientInformation_EmployerDetailsInjuryonDuty_EmployerName")) ? r["PatientInformation_EmployerDetailsInjuryonDuty_EmployerName"].ToString() : string.Empty;
                        objAccountLine.iodEmployerRegNo = (r.Table.Columns.Contains("PatientInformation_EmployerDetailsInjuryonDuty_EmployerRegistrationNumber")) ? r["PatientInformation_EmployerDetailsInjuryonDuty_EmployerRegistrationNumber"].ToString() : string.Empty;
                        objAccountLine.iodEmployeeNo = (r.Table.Columns.Contains("PatientInformation_EmployerDetailsInjuryonDuty_EmployeeNumber")) ? r["PatientInformation_EmployerDetailsInjuryonDuty_EmployeeNumber"].ToString() : string.Empty;
                        objAccountLine.iodRefNo = (r.Table.Columns.Contains("PatientInformation_EmployerDetailsInjuryonDuty_ReferenceNumber")) ? r["PatientInformation_EmployerDetailsInjuryonDuty_ReferenceNumber"].ToString() : string.Empty;
                        // The injury date is set only when the column has a value; otherwise
                        // iodDate keeps the new object's value. DateTime.Parse uses the current
                        // culture.
                        if ((r.Table.Columns.Contains("PatientInformation_EmployerDetailsInjuryonDuty_DateofInjury")) && (r["PatientInformation_EmployerDetailsInjuryonDuty_DateofInjury"].ToString() != ""))
                        {
                            DateTime dteIODDate = DateTime.Parse(r["PatientInformation_EmployerDetailsInjuryonDuty_DateofInjury"].ToString());
                            objAccountLine.iodDate = dteIODDate;
                        }

                        // medAidName takes the name of the last scheme whose code equals medCode.
                        // With no match it is not set.
                        foreach (oMedicalScheme r2 in xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalScheme), "code", objAccountLine.medCode, "", "pal_", false, null))
                        {
                            objAccountLine.medAidName = r2.name;
                        }
                    }
                }

                // This column set spells the medical-aid section 'MedicalAidifapplicable' and the
                // dependant code 'DependentCode', unlike the SHOU-1 names. Gender and the iod
                // fields are not read here.
                if ((handler.ReturnSetup(false).code == "GLOB-1") || (handler.ReturnSetup(false).code == "GLOB-2") || (handler.ReturnSetup(false).code == "MEDI-1"))
                {
                    foreach (DataRow r in dtItem.Rows)
                    {
                        objAccountLine.title = (r.Table.Columns.Contains("PatientInformation_PersonResponsibleforAccountPayment_Title")) ? r["PatientInformation_PersonResponsibleforAccountPayment_Title"].ToString() : string.Empty;
                        if (objAccountLine.title.Length > 1) objAccountLine.title = objAccountLine.title.Substring(0, 1).ToUpper() + objAccountLine.title.Substring(1).ToLower();
                        objAccountLine.name = (r.Table.Columns.Contains("PatientInformation_PersonResponsibleforAccountPayment_FirstNames")) ? r["PatientInformation_PersonResponsibleforAccountPayment_FirstNames"].ToString() : string.Empty;
                        if (objAccountLine.name.Length > 1) objAccountLine.name = objAccountLine.name.Substring(0, 1).ToUpper() + objAccountLine.name.Substring(1).ToLower();
                        objAccountLine.surname = (r.Table.Columns.Contains("PatientInformation_PersonResponsibleforAccountPayment_Surname")) ? r["PatientInformation_PersonResponsibleforAccountPayment_Surname"].ToString() : string.Empty;
                        if (objAccountLine.surname.Length > 1) objAccountLine.surname = objAccountLine.surname.Substring(0, 1).ToUpper() + objAccountLine.surname.Substring(1).ToLower();
                        objAccountLine.initials = (objAccountLine.name.Length < 1) ? string.Empty : objAccountLine.name.Substring(0, 1).ToUpper();
                        objAccountLine.idNumber = (r.Table.Columns.Contains("PatientInformation_PersonResponsibleforAccountPayment_IDPassportNumber")) ? r["PatientInformation_PersonResponsibleforAccountPayment_IDPassportNumber"].ToString() : string.Empty;
                        objAccountLine.postalAddress = (r.Table.Columns.Contains("PatientInformation_PersonResponsibleforAccountPayment_PostalAddress")) ? r["PatientInformation_PersonResponsibleforAccountPayment_PostalAddress"].ToString() : string.Empty;
                        DateTime dteBirth = (r.Table.Columns.Contains("PatientInformation_PatientDetails_DateofBirth") && r["PatientInformation_PatientDetails_DateofBirth"].ToString() != "") ? DateTime.Parse(r["PatientInformation_PatientDetails_DateofBirth"].ToString()) : DateTime.MinValue;
                        objAccountLine.birthDate = dteBirth;
                        objAccountLine.email = (r.Table.Columns.Contains("PatientInformation_PersonResponsibleforAccountPayment_EmailAddress")) ? r["PatientInformation_PersonResponsibleforAccountPayment_EmailAddress"].ToString() : string.Empty;
                        objAccountLine.patientNumber = (r.Table.Columns.Contains("PatientInformation_PatientDetails_PatientNumber") && r["PatientInformation_PatientDetails_PatientNumber"].ToString() != "") ? int.Parse(r["PatientInformation_PatientDetails_PatientNumber"].ToString()) : 0;
                        objAccountLine.patientTitle = (r.Table.Columns.Contains("PatientInformation_PatientDetails_Title")) ? r["PatientInformation_PatientDetails_Title"].ToString().ToUpper() : string.Empty;
                        if (objAccountLine.patientTitle.Length > 1) objAccountLine.patientTitle = objAccountLine.patientTitle.Substring(0, 1).ToUpper() + objAccountLine.patientTitle.Substring(1).ToLower();
                        objAccountLine.patientName = (r.Table.Columns.Contains("PatientInformation_PatientDetails_FirstNames")) ? r["PatientInformation_PatientDetails_FirstNames"].ToString() : string.Empty;
                        if (objAccountLine.patientName.Length > 1) objAccountLine.patientName = objAccountLine.patientName.Substring(0, 1).ToUpper() + objAccountLine.patientName.Substring(1).ToLower();
                        objAccountLine.patientSurname = (r.Table.Columns.Contains("PatientInformation_PatientDetails_Surname")) ? r["PatientInformation_PatientDetails_Surname"].ToString() : string.Empty;
                        if (objAccountLine.patientSurname.Length > 1) objAccountLine.patientSurname = objAccountLine.patientSurname.Substring(0, 1).ToUpper() + objAccountLine.patientSurname.Substring(1).ToLower();
                        objAccountLine.patientInitials = (objAccountLine.patientName.Length < 1) ? "" : objAccountLine.patientName.Substring(0, 1).ToUpper();
                        objAccountLine.medAidNumber = (r.Table.Columns.Contains("PatientInformation_MedicalAidifapplicable_MembershipNumber")) ? r["PatientInformation_MedicalAidifapplicable_MembershipNumber"].ToString() : string.Empty;
                        objAccountLine.patientCode = (r.Table.Columns.Contains("PatientInformation_MedicalAidifapplicable_DependentCode")) ? r["PatientInformation_MedicalAidifapplicable_DependentCode"].ToString() : string.Empty;
                        objAccountLine.medCode = (r.Table.Columns.Contains("PatientInformation_MedicalAidifapplicable_MedicalAidSchemeName")) ? r["PatientInformation_MedicalAidifapplicable_MedicalAidSchemeName"].ToString() : string.Empty;

                        foreach (oMedicalScheme r2 in xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalScheme), "code", objAccountLine.medCode, "", "pal_", false, null))
                        {
                            objAccountLine.medAidName = r2.name;
                        }
                    }
                }

                //Set User
                objAccountLine.userId = usr.recId;
            }
            catch (Exception ex)
            {
                // Parse failures on dates or the patient number surface here as a rewrapped
                // exception, so no partly filled account is returned.
                throw new Exception(MethodBase.GetCurrentMethod().Name + ":" + ex.Message);
            }

            return objAccountLine;
        }

        /// <summary>
        /// Appends modifier lines to billings after accBilling. Each is a clone of accBilling with
        /// its own modifier fields, amount, liability split and the next sequence number. modList
        /// entries are semicolon-separated, and their first four characters pick the code; 0011,
        /// 0018, 0008, 0009 and 0014 are handled in that fixed order. Each code may appear at most
        /// once or Single throws, and an entry shorter than four characters can make Substring
        /// throw. Entries for 0018, 0008 and 0009 need three parts.
        /// </summary>
        private static void AddModifierLines(List<string> modList, oAccount accBilling, ref ArrayList billings)
        {
            // Sorting changes the caller's list in place. The handling order below does not depend
            // on it.
            modList.Sort();

            string modifier = "";
            string modifierType = "";

            decimal percentage = 0;

            // newAmount starts at the base amount and grows by the 0011 and 0018 line amounts, so
            // the later 0008 and 0009 lines are computed on that combined figure.
            decimal newAmount = accBilling.amount;
            decimal modifierAmount = 0;

            int newSequence = accBilling.sequence;

            oAccount accModifier = (oAccount)utils.CloneObject(accBilling);

            if (modList.Any(r => r.Substring(0, 4) == "0011"))
            {
                modifier = modList.Single(r => r.Substring(0, 4) == "0011");
                modifierType = modifier.Split(';')[0];

                if (modifierType.Length > 0)
                {
                    // The percentage is the second part when present, otherwise 0.
                    // Convert.ToDecimal uses the current culture.
                    if (modifier.Contains(';')) percentage = Convert.ToDecimal(modifier.Split(';')[1]);

                    // The line amount is percentage ÷ 30 × (16.998 × 12). Example: percentage 10
                    // gives 10 ÷ 30 × 203.976 = 67.992.
                    decimal decIAA = 16.998m;

                    //Formula: Percentage (m1-%) / 30days * (IAA * 12)

                    modifierAmount = ((decimal)percentage) / 30m * (decIAA * 12);

                    accModifier = (oAccount)utils.CloneObject(accBilling);

                    accModifier.modifier1 = modifierType;
                    accModifier.modifier2 = percentage.ToString();
                    accModifier.amount = modifierAmount;
                    accModifier.liableMed = modifierAmount;
                    accModifier.liablePat = 0;

                    // The line starts medical-liable. The tariff plan rows for accBilling.planCode
                    // then decide: liableIndicator 0 keeps it medical, and any other value moves
                    // the whole amount to the patient. With no plan row it stays medical.
                    foreach (oTariffPlan r in xData.GetTypedByCriteriaSpecific("recId", typeof(oTariffPlan), "code", accBilling.planCode, "", "pal_", false, null))
                    {
                        if (r.liableIndicator == 0) //Tariff Plan is Medical
                        {
                            accModifier.liableMed = modifierAmount;
                            accModifier.liablePat = 0;
                        }
                        else  //Tariff Plan is Patient
                        {
                            accModifier.liableMed = 0;
                            accModifier.liablePat = modifierAmount;
                        }
                    }

                    // Each added line takes the next sequence after the previous one, starting at
                    // accBilling.sequence + 1.
                    newSequence = newSequence + 1;
                    accModifier.sequence = newSequence;

                    newAmount = newAmount + accModifier.amount;

                    billings.Add(accModifier);
                }
            }

            if (modList.Any(r => r.Substring(0, 4) == "0018"))
            {
                modifier = modList.Single(r => r.Substring(0, 4) == "0018");
                modifierType = modifier.Split(';')[0];
                // The second and third parts go into modifier2 and modifier3, which
                // BuildAccountLines shows as the H and W values for 0018.
                string surgicalSide = modifier.Split(';')[1];
                string theatreRoom = modifier.Split(';')[2];

                if (modifierType.Length > 0)
                {
                    accModifier = (oAccount)utils.CloneObject(accBilling);

                    accModifier.modifier1 = modifierType;

                    accModifier.modifier2 = surgicalSide;

                    accModifier.modifier3 = theatreRoom;

                    modifierAmount = 0;
                    foreach (oMedicalProcedure medProc in xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalProcedure), "code", modifierType, "", "pal_", false, null))
                    {
                        if (medProc.modifier > 0)
                        {
                            // The added part is accBilling.amount times (medProc.modifier − 100) /
                            // 100, and the line carries the base plus that part. The last
                            // procedure row with a modifier above zero decides.
                            modifierAmount = accBilling.amount * ((medProc.modifier - 100) / 100);
                        }
                    }

                    // When no procedure row has modifier > 0, modifierAmount stays 0 and the line
                    // is the base amount.
                    accModifier.amount = (accBilling.amount + modifierAmount);
                    accModifier.liableMed = (accBilling.amount + modifierAmount);
                    accModifier.liablePat = 0;

                    foreach (oTariffPlan r in xData.GetTypedByCriteriaSpecific("recId", typeof(oTariffPlan), "code", accBilling.planCode, "", "pal_", false, null))
                    {
                        if (r.liableIndicator == 0) //Tariff Plan is Medical
                        {
                            accModifier.liableMed = (accBilling.amount + modifierAmount);
                            accModifier.liablePat = 0;
                        }
                        else  //Tariff Plan is Patient
                        {
                            accModifier.liableMed = 0;
                            accModifier.liablePat = (accBilling.amount + modifierAmount);
                        }
                    }

                    newSequence = newSequence + 1;
                    accModifier.sequence = newSequence;

                    // Unlike 0011, the whole 0018 line amount, base plus addition, is added to
                    // newAmount. Example: base 1000 with a 0011 line of 67.992 and a 0018 line of
                    // 1000 gives newAmount 2067.992 for the 0008 and 0009 lines.
                    newAmount = newAmount + accModifier.amount;

                    billings.Add(accModifier);
                }
            }

            if (modList.Any(r => r.Substring(0, 4) == "0008"))
            {
                modifier = modList.Single(r => r.Substring(0, 4) == "0008");
                modifierType = modifier.Split(';')[0];

                string modifier2a = modifier.Split(';')[1];
                string modifier3a = modifier.Split(';')[2];

                if (modifierType.Length > 0)
                {
                    accModifier = (oAccount)utils.CloneObject(accBilling);

                    accModifier.modifier1 = modifierType;

                    accModifier.modifier2 = modifier2a;

                    accModifier.modifier3 = modifier3a;

                    modifierAmount = 0;
                    foreach (oMedicalProcedure medProc in xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalProcedure), "code", modifierType, "", "pal_", false, null))
                    {
                        if (medProc.modifier > 0)
                        {
                            // Both 0008 and 0009 scale newAmount, and neither adds its own line to
                            // it, so the 0009 line does not include the 0008 line.
                            modifierAmount = newAmount * ((medProc.modifier - 100) / 100);
                        }
                    }

                    accModifier.amount = (newAmount + modifierAmount);
                    accModifier.liableMed = (newAmount + modifierAmount);
                    accModifier.liablePat = 0;

                    foreach (oTariffPlan r in xData.GetTypedByCriteriaSpecific("recId", typeof(oTariffPlan), "code", accBilling.planCode, "", "pal_", false, null))
                    {
                        if (r.liableIndicator == 0) //Tariff Plan is Medical
                        {
                            accModifier.liableMed = (newAmount + modifierAmount);
                            accModifier.liablePat = 0;
                        }
                        else  //Tariff Plan is Patient
                        {
                            accModifier.liableMed = 0;
                            accModifier.liablePat = (newAmount + modifierAmount);
                        }
                    }

                    newSequence = newSequence + 1;
                    accModifier.sequence = newSequence;

                    billings.Add(accModifier);
                }
            }

            if (modList.Any(r => r.Substring(0, 4) == "0009"))
            {
                modifier = modList.Single(r => r.Substring(0, 4) == "0009");
                modifierType = modifier.Split(';')[0];

                string modifier2 = modifier.Split(';')[1];
                string modifier3 = modifier.Split(';')[2];

                if (modifierType.Length > 0)
                {
                    accModifier = (oAccount)utils.CloneObject(accBilling);

                    accModifier.modifier1 = modifierType;

                    accModifier.modifier2 = modifier2;

                    accModifier.modifier3 = modifier3;

                    modifierAmount = 0;
                    foreach (oMedicalProcedure medProc in xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalProcedure), "code", modifierType, "", "pal_", false, null))
                    {
                        if (medProc.modifier > 0)
                        {
                            modifierAmount = newAmount * ((medProc.modifier - 100) / 100);
                        }
                    }

                    accModifier.amount = (newAmount + modifierAmount);
                    accModifier.liableMed = (newAmount + modifierAmount);
                    accModifier.liablePat = 0;

                    foreach (oTariffPlan r in xData.GetTypedByCriteriaSpecific("recId", typeof(oTariffPlan), "code", accBilling.planCode, "", "pal_", false, null))
                    {
                        if (r.liableIndicator == 0) //Tariff Plan is Medical
                        {
                            accModifier.liableMed = (newAmount + modifierAmount);
                            accModifier.liablePat = 0;
                        }
                        else  //Tariff Plan is Patient
                        {
                            accModifier.liableMed = 0;
                            accModifier.liablePat = (newAmount + modifierAmount);
                        }
                    }

                    newSequence = newSequence + 1;
                    accModifier.sequence = newSequence;

                    billings.Add(accModifier);
                }
            }

            if (modList.Any(r => r.Substring(0, 4) == "0014"))
            {
                // For 0014 the whole line is medProc.modifier percent of the base amount: base 200
                // with modifier 50 gives 100. Each procedure row resets the value, so the last row
                // decides, and a row with modifier 0 or less gives 0. The line is medical-liable
                // with no tariff-plan split, and modifier2 and modifier3 stay as cloned.
                modifier = modList.Single(r => r.Substring(0, 4) == "0014");

                modifierType = modifier.Split(';')[0];

                if (modifierType.Length > 0)
                {
                    accModifier = (oAccount)utils.CloneObject(accBilling);

                    modifierAmount = 0;
                    foreach (oMedicalProcedure medProc in xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalProcedure), "code", modifierType, "", "pal_", false, null))
                    {
                        if (medProc.modifier > 0)
                        {
                            modifierAmount = (accModifier.amount * medProc.modifier / 100);
                        }
                        else
                        {
                            modifierAmount = 0;
                        }
                    }

                    accModifier.modifier1 = modifierType;
                    accModifier.amount = modifierAmount;
                    accModifier.liableMed = modifierAmount;
                    accModifier.liablePat = 0;

                    newSequence = newSequence + 1;
                    accModifier.sequence = newSequence;

                    billings.Add(accModifier);
                }
            }
        }

        /// <summary>
        /// Builds the billing lines for one capture in the SHOU-1 setup only; other setups, or a
        /// surfaceItemId of zero or less, return an empty list. It finds the examination child
        /// item, picks a tariff plan from the medical scheme and takes the first non-assistant
        /// doctor. Each booked procedure then becomes a TI line cloned from mainAccount and priced
        /// from the tariff rate. Surgical procedures are followed by modifier lines from
        /// AddModifierLines. Nothing is saved; running balances accumulate across the returned
        /// lines.
        /// </summary>
        public static ArrayList SetAccountBillingLines(oAccount mainAccount, List<string> modifiers, DateTime billingDate, string primaryIcd10,
                string externalCause, string secondaryIcd10, string authorizationNumber, string referringDoctor, string referringDoctorPracticeNumber,
                int placeOfServiceIndicator, string tendons)
        {
            ArrayList billings = new ArrayList();

            try
            {
                if (handler.ReturnSetup(false).code == "SHOU-1") //Shoulder Specific
                {
                    if (mainAccount.surfaceItemId > 0) //Shoulder Insert
                    {
                        int cpSurfaceItemId = 0;

                        // cpSurfaceItemId comes from the last row of the child data for each
                        // surface named 'Examinations'. A later surface with rows overwrites an
                        // earlier one, and a non-numeric itemID gives 0 through TryParse. With 0,
                        // no lines are built.
                        foreach (oSurface r in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurface), "name", "Examinations", "", "pal_", false, null))
                        {
                            DataTable dtCP = xData.GetChildSurfaceQueryData(r.recId, mainAccount.surfaceItemId, 0, false);

                            if (dtCP != null)
                                if (dtCP.Rows.Count > 0)
                                    int.TryParse(dtCP.Rows[dtCP.Rows.Count - 1]["itemID"].ToString(), out cpSurfaceItemId);
                        }

                        if (cpSurfaceItemId > 0)
                        {
                            oTariffPlan tariff = new oTariffPlan();

                            // Only the first scheme with the account's medCode is used. Its
                            // planCode is kept only when it is non-empty and either equals the one
                            // plan code named in the test or the scheme name contains the string
                            // in the test; otherwise the fixed fallback code is used. The first
                            // tariff plan with that code becomes tariff. With no scheme or no
                            // plan, tariff stays a new oTariffPlan.
                            foreach (oMedicalScheme r in xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalScheme), "code", mainAccount.medCode, "", "pal_", false, null))
                            {
                                string planCode = r.planCode;

                                if (handler.ReturnSetup(false).code == "SHOU-1") //Shoulder Specific
                                    if (planCode == string.Empty || (planCode != "WCA" && !r.name.ToUpper().Contains("FEDHEALTH"))) planCode = "DISC B";

                                foreach (oTariffPlan r2 in xData.GetTypedByCriteriaSpecific("recId", typeof(oTariffPlan), "code", planCode, "", "pal_", false, null))
                                {
                                    tariff = r2;
                                    break;
                                }

                                break;
                            }

                            oMedicalDoctor docObj = new oMedicalDoctor();

                            // docObj is the first doctor in the collection with isAssistant false.
                            // With none, a new oMedicalDoctor supplies the doctor text and ids.
                            foreach (oMedicalDoctor p in xData.GetTypedCollection("recId", typeof(oMedicalDoctor), "", "pal_", false))
                            {
                                if (!p.isAssistant)
                                {
                                    docObj = p;
                                    break;
                                }
                            }

                            // Each procedure booking on the examination item yields at most one
                            // procedure line plus its modifier lines, in the order the bookings
                            // are returned.
                            foreach (oMedicalPatientProcedureBooking r in xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalPatientProcedureBooking),
                                    "surfaceItemId", cpSurfaceItemId.ToString(), "", "pal_", false, null))
                            {
                                //Get Procedure Details
                                oMedicalProcedure medProc = new oMedicalProcedure();

                                foreach (oMedicalProcedure r2 in xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalProcedure), "recId", r.procedureId.ToString(), "", "pal_", false, null))
                                {
                                    medProc = r2;
                                    break;
                                }

                                //Validate Procedure Entry and skip code type 2 lines
                                if (medProc.recId <= 0 || medProc.codeType == 2)
                                {
                                    continue;
                                }

                                //Map Data
                                oAccount accBilling = (oAccount)utils.CloneObject(mainAccount);

                                accBilling.procedureCode = medProc.code;
                                accBilling.procedureDescription = medProc.description;

                                if (medProc.additionalDescription) //Add tendon details
                                {
                                    //Get details from pipe separated list
                                    string additional = "";
                                    // tendons holds entries separated by '~|~', each '<procedure
                                    // recId>,<text>', and the first entry for this procedure
                                    // supplies the text. Example: '12,left~|~15,REMOVE' appends '
                                    // - left' to procedure 12 and drops procedure 15 along with
                                    // its modifier lines. With no entry, the description ends in '
                                    // - '.
                                    foreach (string r2 in tendons.Split(new string[] { "~|~" }, StringSplitOptions.None))
                                    {
                                        if (r2.StartsWith(medProc.recId.ToString() + ","))
                                        {
                                            additional = r2.Substring(r2.IndexOf(",") + 1);
                                            break;
                                        }
                                    }

                                    if (additional == "REMOVE")
                                    {
                                        //Remove procedure line from account in case of TAR (Tendon Removed)
                                        continue;
                                    }

                                    //Build Description
                                    accBilling.procedureDescription = accBilling.procedureDescription + " - " + additional;
                                }

                                accBilling.consumableCode = medProc.consumableCode;
                                // procedureNAPPI is nappi with nappiSuffix appended directly. The
                                // service date is billingDate without time, capture and
                                // transaction times are now, and vatRate comes from the setup.
                                accBilling.procedureNAPPI = medProc.nappi + medProc.nappiSuffix;
                                accBilling.icd1 = primaryIcd10;
                                accBilling.icd2 = secondaryIcd10;
                                accBilling.externalCause = externalCause;
                                // Lines are typed TI, the type loaded by CreateStatement's
                                // invoice-only query and by CreateStatementIndividualInvoices.
                                accBilling.procedureType = "TI";
                                accBilling.dateOfService = billingDate.Date;
                                accBilling.dateOfCapture = DateTime.Now;
                                accBilling.dateOfTransaction = DateTime.Now;
                                accBilling.placeOfService = placeOfServiceIndicator;
                                accBilling.vatRate = handler.ReturnSetup(false).vatRate;
                                accBilling.serviceType = "T";
                                accBilling.inHospital = false;
                                accBilling.category = 0;
                                accBilling.authorisationNo = authorizationNumber;
                                accBilling.referringDocNo = referringDoctorPracticeNumber;
                                accBilling.referringDoctor = referringDoctor;

                                accBilling.qty = r.procedureQty;

                                //Get Tariff Rate
                                decimal decTariffRate = 0;

                                // Only the first tariff rate row for the plan and procedure is
                                // used. For procedure codes C2 and 3602 its flat rate applies. For
                                // other codes, the place-of-service rows matching the indicator
                                // choose iHRate for rateType IH or oHRate for OH, and the last
                                // matching row wins. With no rate row or no place-of-service row,
                                // the rate stays 0.
                                foreach (oTariffRate r2 in xData.GetTypedByCriteriaSpecific("recId", typeof(oTariffRate), "planCode,procedureCode", tariff.code + "," + medProc.code, "", "pal_", false, null))
                                {
                                    foreach (oPlaceOfService r3 in xData.GetTypedByCriteriaSpecific("recId", typeof(oPlaceOfService), "indicator", placeOfServiceIndicator.ToString(), "", "pal_", false, null))
                                    {
                                        if (r2.procedureCode == "C2" || r2.procedureCode == "3602") //OLD LOGIC;
                                        {
                                            decTariffRate = r2.rate;
                                        }
                                        else //Lookup i/h & o/h
                                        {
                                            if (r3.rateType == "IH") decTariffRate = r2.iHRate;
                                            if (r3.rateType == "OH") decTariffRate = r2.oHRate;
                                        }
                                    }
                                    break;
                                }

                                accBilling.unitFee = decTariffRate;

                                // Example: rate 250 and qty 2 give amount 500. It is all
                                // medical-liable when the plan's liableIndicator is 0 and all
                                // patient-liable otherwise.
                                accBilling.amount = (decTariffRate * accBilling.qty);

                                if (tariff.liableIndicator == 0) //Tariff Plan is Medical
                                {
                                    accBilling.liablePat = 0;
                                    accBilling.liableMed = accBilling.amount;
                                }
                                else  //Tariff Plan is Patient
                                {
                                    accBilling.liablePat = accBilling.amount;
                                    accBilling.liableMed = 0;
                                }

                                accBilling.isVisible = true;
                                accBilling.planCode = tariff.code;
                                // claimSend copies the plan's claimActivated. The doctor text has
                                // the form 'surname, title initials'.
                                accBilling.claimSend = tariff.claimActivated;
                                accBilling.doctor = docObj.surname + ", " + docObj.title + " " + docObj.initials;
                                accBilling.doctorNo = docObj.recId;
                                accBilling.practiceNo = docObj.practiceId;

                                // runningBal is the value carried by the clone plus this amount
                                // plus every amount already in billings, including earlier
                                // modifier lines. Example: earlier lines of 500 and 67.992 and a
                                // new 300 on a zero base give 867.992.
                                decimal decRunTot = 0;
                                foreach (oAccount r2 in billings)  //Capture Running Total
                                {
                                    decRunTot = decRunTot + r2.amount;
                                }

                                accBilling.runningBal = accBilling.runningBal + accBilling.amount + decRunTot;

                                billings.Add(accBilling);

                                //Check if procedure requires modifier billing - skip nonSurgical procedures
                                if (!medProc.nonSurgical)
                                {
                                    // Only procedures not marked nonSurgical get modifier lines.
                                    // AddModifierLines sorts the shared modifiers list in place.
                                    AddModifierLines(modifiers, accBilling, ref billings);

                                    //Remove 0011 modifier from modifiers - should only be used once per procedure
                                    List<string> finalModifiersList = new List<string>();

                                    // After the first surgical procedure, 0011 entries and any
                                    // entry shorter than four characters are dropped from
                                    // modifiers. The 0011 line therefore appears at most once per
                                    // call, while the other codes repeat for every surgical
                                    // procedure.
                                    foreach (string mod in modifiers)
                                    {
                                        if (mod.Length > 3)
                                        {
                                            if (mod.Substring(0, 4) != "0011") finalModifiersList.Add(mod);
                                        }
                                    }

                                    if (finalModifiersList.Count > 0) modifiers = finalModifiersList;
                                    else modifiers = new List<string>();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures, including those from AddModifierLines, are rewrapped with this
                // method's name.
                throw new Exception(MethodBase.GetCurrentMethod().Name + ":" + ex.Message);
            }

            // billings is returned empty, not null, when nothing applies.
            return billings;
        }
    }
}
