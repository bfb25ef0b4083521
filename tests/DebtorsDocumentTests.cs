/*
 * Each test starts the web host, saves a practice and account lines for a patient keyed by a fresh
 * Fixtures.Unique item id, calls one xDebtors method and checks its output. Output is checked as
 * PDF text from Documents.Layout, as .eml files in Documents.MailFolder, or as saved notes and
 * attachments. Templates must run before any statement call, since the statement and e-mail text
 * is filled from those records. Surface and Item build a patient surface with field data for
 * SetAccountItem and SetAccountBillingLines. Tenant puts a setup with a given code into the
 * session, and the billing test gets no lines until it has been called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using Xunit;

namespace framework_business.tests
{
    /// <summary>
    /// Medical debtor statements (xDebtors) as PDF and e-mail, over pal_Account lines made
    /// through the library, inside an HttpContext whose "~/" is a temp folder.
    /// </summary>
    public class DebtorsDocumentTests
    {
        /// <summary>
        /// Passed for the two date arguments after the statement date in every xDebtors call here.
        /// </summary>
        private static readonly DateTime NoDate = DateTime.MinValue;

        /// <summary>
        /// The Debtors templates the statements are built from and the statement e-mail, once.
        /// </summary>
        private static void Templates()
        {
            // Placeholders in braces are filled by xDebtors; the assertions below look for the
            // literal words around them, such as "Date", "To", "Excl", "VAT" and "Incl".
            Template(pNums.TemplateType.Debtors, "Statement header", "<h1>{Heading}</h1><p>{oMedicalPractice.name} VAT {oMedicalPractice.vatNum}</p><p>Date {Date}</p><p>To {oAccount.title} {oAccount.surname}</p>{refer}");
            Template(pNums.TemplateType.Debtors, "Statement body", "{AccountLines}<p>Excl {ExclBalance}</p><p>VAT {VATBalance}</p><p>Incl {InclBalance}</p>{PatientMessage}");
            Template(pNums.TemplateType.Debtors, "Statement body invoice list", "{AccountLines}<p>Balance {Balance}</p>");
            Template(pNums.TemplateType.Debtors, "Statement individual header", "<div>{Body}</div>");
            Template(pNums.TemplateType.Debtors, "Statement individual body", "<h1>{Heading}</h1><p>{oMedicalPractice.name}</p>{AccountLines}<p>Excl {ExclBalance}</p><p>VAT {VATBalance}</p><p>Incl {InclBalance}</p>");
            Template(pNums.TemplateType.OutboundResponse, "Email statement", "<p>Dear {oAccount.title} {oAccount.surname}</p><p>{Message}</p><p>Statement of {Date}</p>");
        }

        /// <summary>
        /// Saves the template only when none with the same type and name exists, so content saved
        /// by an earlier run or test is kept and these strings are then not used.
        /// </summary>
        private static void Template(pNums.TemplateType type, string name, string content)
        {
            // The criteria value is the type number and name joined by a comma, matching the two
            // comma-separated field names.
            if (!xData.VerifyExists("recId", typeof(oTemplate), "templateTypeId,templateName", (int)type + "," + name))
                xData.SaveTyped("recId", typeof(oTemplate), new oTemplate { templateTypeId = (int)type, templateName = name, templateContent = content });
        }

        private static int Practice()
        {
            // The unique suffix keeps each test's practice apart; the 15 VAT rate is what makes
            // the Excl and VAT figures in the tests split an inclusive total by 1.15.
            return xData.SaveTyped("recId", typeof(oMedicalPractice), new oMedicalPractice { name = "Shoulder Rooms " + Fixtures.Unique(), vatRate = 15, vatNum = "4123456789", practiceNo = "0123456" });
        }

        private static oAccount Patient(int item)
        {
            // The e-mail address carries the item id, so Mail can find this patient's message
            // among mails left by other tests.
            return new oAccount { surfaceItemId = item, title = "Mr", surname = "Dube", name = "Sipho", patientName = "Thabo", patientSurname = "Dube", email = "thabo" + item + "@patients.test", medCode = "", postalAddress = "1 Main Road~1~Durban" };
        }

        private static void Line(oAccount patient, int practice, DateTime date, string type, decimal amount, int sequence = 1, string code = "0190", int invoiceNo = 0)
        {
            // Each line starts as a copy of the patient, so the account fields set in Patient are
            // on every saved line.
            oAccount line = (oAccount)framework_library.utils.CloneObject(patient);
            line.practiceNo = practice;
            line.dateOfService = date;
            line.dateOfTransaction = date;
            line.procedureType = type;
            line.procedureCode = code;
            line.procedureDescription = "Consultation " + code;
            line.amount = amount;
            // The whole amount is put on the medical-aid liable column, which is why the totals
            // line in StatementPdf shows the sum there and 0.00 beside it.
            line.liableMed = amount;
            line.qty = 1;
            line.sequence = sequence;
            line.invoiceNo = invoiceNo;
            line.isVisible = true;
            // Same 15 rate as the practice, so the line VAT agrees with the statement totals.
            line.vatRate = 15;
            line.placeOfService = 11;
            xData.SaveTyped("recId", typeof(oAccount), line);
        }

        private static string Statement(oAccount patient, int balforward, DateTime statementDate, bool fromZero = false, bool invoicesOnly = false)
        {
            string path = "", file = "";
            // Fails the test at once if the statement cannot be made; path and file come back by
            // reference and together name the PDF.
            Assert.True(xDebtors.CreateStatement(patient, "https://practice.test", "", balforward, false, 0, fromZero, statementDate, false, NoDate, NoDate, ref path, ref file, invoicesOnly));
            // The PDF is turned into laid-out text, so column positions can be checked by
            // character index.
            return Documents.Layout(path + file);
        }

        /// <summary>
        /// Whether the value's line in the PDF text puts it in the last column (Balance).
        /// </summary>
        private static bool InBalanceColumn(string text, string value)
        {
            // Throws if no header line has both "Amount" and "Balance", or if the value is
            // missing, so a wrong layout fails the test.
            string[] lines = text.Split('\n');
            // The character index where the Balance heading starts on the header line.
            int column = lines.First(l => l.Contains("Amount") && l.Contains("Balance")).IndexOf("Balance");
            string line = lines.First(l => l.Contains(value));
            // The value counts as in the Balance column when its end lies past the heading's
            // start; with Balance at index 60 and "100.00" at 58, the end is 64 and the result is
            // true.
            return line.IndexOf(value) + value.Length > column;
        }

        /// <summary>
        /// The newest mail in the pickup folder addressed to the address.
        /// </summary>
        private static string Mail(string address)
        {
            // Newest file first, so when several mails went to the same address, the one just sent
            // is read.
            return new DirectoryInfo(Documents.MailFolder).GetFiles("*.eml").OrderByDescending(f => f.LastWriteTimeUtc)
                .Select(f => File.ReadAllText(f.FullName)).First(m => m.Split('\n').Any(l => l.StartsWith("To:") && l.Contains(address)));
        }

        private static string Header(string mail, string name)
        {
            // Takes the text after the "Name:" prefix, trimmed, from the first line with that
            // header; throws if the header is absent.
            return mail.Split('\n').First(l => l.StartsWith(name + ":")).Substring(name.Length + 1).Trim();
        }

        /// <summary>
        /// Runs the tenant layout of the code: a copy of the active setup under that code in the session.
        /// </summary>
        private static void Tenant(string code)
        {
            // The session key "osetup" receives a setup carrying the given code; the rest comes
            // from Fixtures.Setup.
            oSetup setup = (oSetup)framework_library.utils.CloneObject(Fixtures.Setup());
            setup.code = code;
            HttpContext.Current.Session["osetup"] = setup;
        }

        private static int Surface(string name, params string[] fields)
        {
            // A fresh surface record; its fields follow in the given order.
            int surface = xData.SaveTyped("recId", typeof(oSurface), new oSurface { name = name, isActive = true, dateCreated = DateTime.Now });
            // Sequence numbers run from 1 in argument order; the ParentSurfaceItemId field gets
            // type 4 and every other field type 3.
            for (int i = 0; i < fields.Length; i++)
                xData.SaveTyped("recId", typeof(oSurfaceField), new oSurfaceField { surfaceId = surface, surfaceFieldName = fields[i], surfaceFieldTypeId = fields[i] == "ParentSurfaceItemId" ? 4 : 3, isActive = true, sequence = i + 1 });
            return surface;
        }

        /// <summary>
        /// An item of the surface with the values given as name, value, name, value...
        /// </summary>
        private static int Item(int surface, params string[] values)
        {
            int item = xData.SaveTyped("recId", typeof(oSurfaceItem), new oSurfaceItem { surfaceId = surface, isActive = true, dateCreated = DateTime.Now });
            // Values come in name/value pairs, so the index steps by two; an odd count would read
            // past the end.
            for (int i = 0; i < values.Length; i += 2)
            {
                // Throws if the surface has no field of that name, since the first match is
                // indexed without a check.
                oSurfaceField field = (oSurfaceField)xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,surfaceFieldName", surface + "," + values[i])[0];
                oSurfaceFieldData data = new oSurfaceFieldData { surfaceId = surface, surfaceItemId = item, surfaceFieldID = field.recId, surfaceFieldValueChar = values[i + 1] };
                // Type 4 fields also store the value as a number, so their value must parse as an
                // int.
                if (field.surfaceFieldTypeId == 4)
                    data.surfaceFieldValueNum = int.Parse(values[i + 1]);
                xData.SaveTyped("recId", typeof(oSurfaceFieldData), data);
            }
            return item;
        }

        [Fact]
        public void StatementPdf()
        {
            WebHost.Start();
            Fixtures.Setup();
            Templates();
            int practice = Practice();
            oAccount patient = Patient(Fixtures.Unique());
            // Three lines give running balances of 100, 350 and 300: 100, then 100 + 250, then 350
            // - 50.
            Line(patient, practice, new DateTime(2024, 1, 10), "TI", 100);
            Line(patient, practice, new DateTime(2024, 3, 5), "TI", 250, code: "3602");
            Line(patient, practice, new DateTime(2024, 3, 20), "PM", -50);

            // Balance-forward 30 and a statement date of 2024/03/31.
            string text = Statement(patient, 30, new DateTime(2024, 3, 31));

            Assert.Contains("Statement", text);
            Assert.Contains("Date 2024/03/31", text);
            Assert.Contains("To Mr Dube", text);
            // The January line's 100.00 must appear in the Balance column.
            Assert.True(InBalanceColumn(text, "100.00"));
            Assert.DoesNotContain("10-", text);
            // The 3602 row shows quantity, amount 250.00, 0.00, 250.00 and running balance 350.00.
            Assert.Matches(@"3602 +1\.0+ +250\.00 +0\.00 +250\.00 +350\.00", text);
            Assert.Matches(@"0190 +1\.0+ +-50\.00 +0\.00 +-50\.00 +300\.00", text);
            Assert.Matches(@"Total patient/med aid liable +300\.00 +0\.00", text);
            // 300.00 inclusive at rate 15 splits into 300 / 1.15 = 260.87 excluding VAT and 39.13
            // VAT.
            Assert.Matches(@"Excl \D*260\.87", text);
            Assert.Matches(@"VAT \D*39\.13", text);
            Assert.Matches(@"Incl \D*300\.00", text);
        }

        [Fact]
        public void IndividualInvoicesPdf()
        {
            WebHost.Start();
            Fixtures.Setup();
            Templates();
            int practice = Practice();
            oAccount patient = Patient(Fixtures.Unique());
            // Invoice numbers come from xData for the date and item, so the expected text is built
            // from them.
            int first = xData.GetInvoiceNo(new DateTime(2024, 3, 5), patient.surfaceItemId, 11, "");
            Line(patient, practice, new DateTime(2024, 3, 5), "TI", 250, 1, "3602", first);
            // Second line of the first invoice, sequence 2; the invoice then totals 250 + 80 =
            // 330.
            Line(patient, practice, new DateTime(2024, 3, 5), "TI", 80, 2, "0046", first);
            int second = xData.GetInvoiceNo(new DateTime(2024, 3, 12), patient.surfaceItemId, 11, "");
            Line(patient, practice, new DateTime(2024, 3, 12), "TI", 115, 1, "0190", second);
            // Dated after the statement date and on another invoice number; the last assertion
            // shows it is left out.
            Line(patient, practice, new DateTime(2024, 4, 2), "TI", 999, 1, "0191", second + 1);
            string path = "", file = "";

            Assert.True(xDebtors.CreateStatementIndividualInvoices(patient, "https://practice.test", "", 0, false, 0, false, new DateTime(2024, 3, 31), false, NoDate, NoDate, ref path, ref file));
            // Pages are split on form-feed characters, and blank pieces are dropped before
            // counting.
            string[] pages = Documents.Layout(path + file).Split('\f').Where(p => p.Trim() != "").ToArray();

            Assert.Equal(2, pages.Length);
            // The invoice label is "INV25" followed by the invoice number padded to six digits.
            Assert.Contains("Invoice INV25" + first.ToString("000000"), pages[0]);
            Assert.Matches(@"3602 .*250\.00 +250\.00", pages[0]);
            // The running balance on the first page reaches 330.00 after the 80.00 line.
            Assert.Matches(@"0046 .*80\.00 +330\.00", pages[0]);
            Assert.Matches(@"Incl \D*330\.00", pages[0]);
            Assert.Contains("Invoice INV25" + second.ToString("000000"), pages[1]);
            // The second invoice's 115.00 inclusive splits into 100.00 excluding VAT and 15.00
            // VAT.
            Assert.Matches(@"Excl \D*100\.00", pages[1]);
            Assert.Matches(@"VAT \D*15\.00", pages[1]);
            Assert.DoesNotContain("0191", pages[1]);
        }

        [Fact]
        public void EmailStatementToThePatient()
        {
            HttpContext site = WebHost.Start();
            Fixtures.Setup();
            Templates();
            int practice = Practice();
            oAccount patient = Patient(Fixtures.Unique());
            Line(patient, practice, new DateTime(2024, 3, 5), "TI", 250);
            bool toPatient, toPractice, toMedicalAid;

            // Only the patient flag is set among the three recipient booleans; "Kindly settle" is
            // the message and "notes" goes on the saved note.
            Assert.True(xDebtors.EmailAccountStatement(patient, "office@practice.test", "", "admin@practice.test", "https://practice.test", "Kindly settle",
                0, false, 0, false, 7, new DateTime(2024, 3, 31), false, NoDate, NoDate, "", true, false, false, out toPatient, out toPractice, out toMedicalAid, "notes"));
            // Found by the patient's unique address.
            string mail = Mail(patient.email);
            // The statement note is looked up by the patient's item id and the Statement note
            // type.
            oNote note = (oNote)xData.GetTypedByCriteriaSpecific("recId", typeof(oNote), "entityId,typeId", patient.surfaceItemId + "," + (int)pNums.NoteType.Statement)[0];
            // The note's attachment is found through the note id.
            oAttachment attachment = (oAttachment)xData.GetTypedByCriteriaSpecific("recId", typeof(oAttachment), "entityId", note.recId.ToString())[0];

            Assert.True(toPatient);
            Assert.False(toPractice || toMedicalAid);
            Assert.Equal(patient.email, Header(mail, "To"));
            Assert.Equal("office@practice.test", Header(mail, "From"));
            Assert.Equal("Medical Statement", Header(mail, "Subject"));
            // Checks the filled e-mail template word for word, including the statement date.
            Assert.Contains("<p>Dear Mr Dube</p><p>Kindly settle</p><p>Statement of 2024/03/31</p>", mail);
            Assert.Contains("filename=Statement_" + patient.surfaceItemId + "_", mail);
            Assert.Equal("Medical Statement", note.title);
            Assert.Equal("notes", note.fieldName);
            // The attachment file must exist under the note's upload folder in the temp site root.
            Assert.True(File.Exists(site.Server.MapPath("~/upload/note/" + note.recId + "/file/" + attachment.fileName)));
        }

        [Fact]
        public void BroughtForwardBalanceSitsUnderBalanceWhenEveryLineIsOlder()
        {
            WebHost.Start();
            Fixtures.Setup();
            Templates();
            int practice = Practice();
            oAccount patient = Patient(Fixtures.Unique());
            Line(patient, practice, new DateTime(2024, 1, 10), "TI", 100);
            // A zero-amount line, also older than the statement period.
            Line(patient, practice, new DateTime(2024, 1, 11), "PA", 0);

            // The same account rendered as a full statement and as an invoice list.
            string statement = Statement(patient, 30, new DateTime(2024, 3, 31));
            string invoiceList = Statement(patient, 30, new DateTime(2024, 3, 31), invoicesOnly: true);

            // With both lines dated before the statement period, the statement shows a
            // brought-forward row.
            Assert.Contains("Balance brought", statement);
            Assert.True(InBalanceColumn(statement, "100.00"));
            Assert.Matches(@"Total patient/med aid liable +100\.00 +0\.00", statement);
            Assert.Contains("Invoice Summary", invoiceList);
            Assert.True(InBalanceColumn(invoiceList, "100.00"));
            // The invoice-list template's {Balance} is filled with the same 100.00.
            Assert.Matches(@"Balance \D*100\.00", invoiceList);
        }

        [Fact]
        public void FromZeroShowsOnlyTheLinesSinceTheAccountWasSettled()
        {
            WebHost.Start();
            Fixtures.Setup();
            Templates();
            int practice = Practice();
            oAccount patient = Patient(Fixtures.Unique());
            // The first two lines sum to zero by 20 January, so the account is settled then.
            Line(patient, practice, new DateTime(2024, 1, 10), "TI", 100, code: "0101");
            Line(patient, practice, new DateTime(2024, 1, 20), "PM", -100, code: "0102");
            Line(patient, practice, new DateTime(2024, 2, 5), "TI", 200, code: "0103");
            Line(patient, practice, new DateTime(2024, 3, 1), "TI", 50, code: "0104");

            // fromZero with no balance-forward period.
            string text = Statement(patient, 0, new DateTime(2024, 3, 31), fromZero: true);

            // Lines up to the settling payment are left out of the statement.
            Assert.DoesNotContain("0101", text);
            Assert.DoesNotContain("0102", text);
            Assert.Matches(@"0103 .*200\.00 +200\.00", text);
            // Running balance after the remaining lines: 200, then 200 + 50 = 250.
            Assert.Matches(@"0104 .*50\.00 +250\.00", text);
            Assert.Matches(@"Incl \D*250\.00", text);
        }

        [Fact]
        public void EmailGoesOnlyToTheAddressesAskedForAndThanksASettledAccount()
        {
            WebHost.Start();
            Fixtures.Setup();
            Templates();
            int practice = Practice();
            oAccount patient = Patient(Fixtures.Unique());
            // A medical scheme with an e-mail address is saved under this code so the scheme can
            // be a recipient.
            patient.medCode = "MS" + patient.surfaceItemId;
            xData.SaveTyped("recId", typeof(oMedicalScheme), new oMedicalScheme { code = patient.medCode, name = "Bonitas", email = "claims" + patient.surfaceItemId + "@scheme.test", isActive = true });
            Line(patient, practice, new DateTime(2024, 3, 5), "TI", 250);
            // The payment clears the 250 charge, leaving a zero balance.
            Line(patient, practice, new DateTime(2024, 3, 9), "PM", -250);
            bool toPatient, toPractice, toMedicalAid;

            // Patient flag off, practice and medical-aid flags on, with an empty message.
            Assert.True(xDebtors.EmailAccountStatement(patient, "office@practice.test", "", "admin@practice.test", "https://practice.test", "",
                0, false, 0, false, 7, new DateTime(2024, 3, 31), false, NoDate, NoDate, "", false, true, true, out toPatient, out toPractice, out toMedicalAid, "notes"));
            string mail = Mail("claims" + patient.surfaceItemId + "@scheme.test");

            Assert.True(toPractice && toMedicalAid);
            Assert.False(toPatient);
            // Both recipients share one To header: the scheme address first, then the practice
            // address.
            Assert.Equal("claims" + patient.surfaceItemId + "@scheme.test, admin@practice.test", Header(mail, "To"));
            // A settled account gets a thank-you subject and text in place of the statement
            // wording.
            Assert.Equal("Thank you for the payment received", Header(mail, "Subject"));
            Assert.Contains("your account has been settled in full", mail);
        }

        [Fact]
        public void AnAccountWithNoEmailIsNotSentAStatement()
        {
            WebHost.Start();
            Fixtures.Setup();
            Templates();
            oAccount patient = Patient(Fixtures.Unique());
            // The e-mail address is emptied before any line is saved, so every line carries no
            // address.
            patient.email = "";
            Line(patient, Practice(), new DateTime(2024, 3, 5), "TI", 250);
            // The .eml count before the call; an equal count afterwards proves no mail was
            // written.
            int mails = Directory.GetFiles(Documents.MailFolder, "*.eml").Length;
            bool toPatient, toPractice, toMedicalAid;

            Assert.False(xDebtors.EmailAccountStatement(patient, "office@practice.test", "", "admin@practice.test", "https://practice.test", "",
                0, false, 0, false, 7, new DateTime(2024, 3, 31), false, NoDate, NoDate, "", true, false, false, out toPatient, out toPractice, out toMedicalAid, "notes"));
            Assert.False(toPatient);
            Assert.Equal(mails, Directory.GetFiles(Documents.MailFolder, "*.eml").Length);
            // No note of any type is saved for the patient.
            Assert.Empty(xData.GetTypedByCriteriaSpecific("recId", typeof(oNote), "entityId", patient.surfaceItemId.ToString()));
        }

        /// <summary>
        /// Prefix shared by the field names of the person responsible for the account.
        /// </summary>
        private const string Holder = "PatientInformation_PersonResponsibleforAccountPaymentMainMemberofMedicalAid_";

        [Fact]
        public void AccountHeaderFromThePatientItem()
        {
            WebHost.Start();
            // The patient item is read under this tenant code.
            Tenant("SHOU-1");
            string scheme = "MS" + Fixtures.Unique();
            xData.SaveTyped("recId", typeof(oMedicalScheme), new oMedicalScheme { code = scheme, name = "Discovery Health", isActive = true });
            int surface = Surface("Patients" + Fixtures.Unique(), "PatientInformation_PatientDetails_DateofBirth", "PatientInformation_PatientDetails_PatientNumber",
                "PatientInformation_PatientDetails_Title", "PatientInformation_PatientDetails_FirstNames", "PatientInformation_PatientDetails_Surname",
                "PatientInformation_MedicalAidIfapplicable_MembershipNumber", "PatientInformation_MedicalAidIfapplicable_DependantCode",
                "PatientInformation_MedicalAidIfapplicable_MedicalAidSchemeName", Holder + "Title", Holder + "FirstNames", Holder + "Surname", Holder + "EmailAddress", Holder + "PostalAddress");
            // Lower- and upper-case inputs show that names and titles come back with only the
            // first letter upper case.
            int item = Item(surface, "PatientInformation_PatientDetails_DateofBirth", "2011-07-14", "PatientInformation_PatientDetails_PatientNumber", "1207",
                "PatientInformation_PatientDetails_Title", "miss", "PatientInformation_PatientDetails_FirstNames", "lindiwe", "PatientInformation_PatientDetails_Surname", "khumalo",
                "PatientInformation_MedicalAidIfapplicable_MembershipNumber", "DH998877", "PatientInformation_MedicalAidIfapplicable_DependantCode", "02",
                "PatientInformation_MedicalAidIfapplicable_MedicalAidSchemeName", scheme, Holder + "Title", "mrs", Holder + "FirstNames", "nomsa", Holder + "Surname", "KHUMALO",
                Holder + "EmailAddress", "nomsa@home.test", Holder + "PostalAddress", "PO Box 12~Durban");
            // No title or first names here, so the initials come back empty.
            int surnameOnly = Item(surface, "PatientInformation_PatientDetails_DateofBirth", "1980-01-02", "PatientInformation_PatientDetails_PatientNumber", "1208",
                "PatientInformation_PatientDetails_Surname", "Mokoena");
            // Neither birth date nor patient number, which come back as DateTime.MinValue and 0.
            int noBirthDate = Item(surface, "PatientInformation_PatientDetails_Surname", "Dlamini");

            // The user id given here is copied onto the account.
            oAccount account = xDebtors.SetAccountItem(item, surface, new oUser { recId = 7 });
            oAccount withoutFirstNames = xDebtors.SetAccountItem(surnameOnly, surface, new oUser { recId = 7 });

            Assert.Equal(item, account.surfaceItemId);
            Assert.Equal(7, account.userId);
            // Initials are built from the first names: "lindiwe" gives "L".
            Assert.Equal("Miss L Lindiwe Khumalo", account.patientTitle + " " + account.patientInitials + " " + account.patientName + " " + account.patientSurname);
            Assert.Equal(new DateTime(2011, 7, 14), account.birthDate);
            Assert.Equal(1207, account.patientNumber);
            // The scheme name is looked up from the scheme code stored on the item.
            Assert.Equal("DH998877 02 " + scheme + " Discovery Health", account.medAidNumber + " " + account.patientCode + " " + account.medCode + " " + account.medAidName);
            // The holder fields fill the account title, initials, names, e-mail and postal
            // address.
            Assert.Equal("Mrs|N|Nomsa|Khumalo|nomsa@home.test|PO Box 12~Durban", string.Join("|", account.title, account.initials, account.name, account.surname, account.email, account.postalAddress));
            Assert.Equal("|Mokoena", withoutFirstNames.patientInitials + "|" + withoutFirstNames.patientSurname);
            oAccount withoutBirthDate = xDebtors.SetAccountItem(noBirthDate, surface, new oUser { recId = 7 });
            Assert.Equal(DateTime.MinValue + "|0|Dlamini", withoutBirthDate.birthDate + "|" + withoutBirthDate.patientNumber + "|" + withoutBirthDate.patientSurname);
        }

        [Fact]
        public void BillingLinesPriceTheBookedProcedures()
        {
            WebHost.Start();
            Fixtures.Setup();
            int unique = Fixtures.Unique();
            oAccount patient = Patient(unique);
            patient.medCode = "MS" + unique;
            xData.SaveTyped("recId", typeof(oMedicalScheme), new oMedicalScheme { code = patient.medCode, name = "Fedhealth Maxima", planCode = "FED" + unique, isActive = true });
            xData.SaveTyped("recId", typeof(oTariffPlan), new oTariffPlan { code = "FED" + unique, name = "Fedhealth", liableIndicator = 0, claimActivated = true });
            // The place of service indicator is the unique number, and the billing call passes
            // that number, so the "IH" rate type applies.
            xData.SaveTyped("recId", typeof(oPlaceOfService), new oPlaceOfService { indicator = unique, rateType = "IH", display = "Hospital", isActive = true });
            int surgery = xData.SaveTyped("recId", typeof(oMedicalProcedure), new oMedicalProcedure { code = "K" + unique, description = "Arthroscopy", codeType = 1 });
            int consult = xData.SaveTyped("recId", typeof(oMedicalProcedure), new oMedicalProcedure { code = "3602", description = "Consultation", codeType = 1, nonSurgical = true });
            // The surgical code has three rates; the lines show that the iHRate of 300 is used.
            xData.SaveTyped("recId", typeof(oTariffRate), new oTariffRate { planCode = "FED" + unique, procedureCode = "K" + unique, rate = 50, iHRate = 300, oHRate = 200 });
            // Marked nonSurgical below, and its lines use the plain rate of 120 rather than the
            // 999 iHRate.
            xData.SaveTyped("recId", typeof(oTariffRate), new oTariffRate { planCode = "FED" + unique, procedureCode = "3602", rate = 120, iHRate = 999, oHRate = 999 });
            // Reuses an Examinations surface that already has a ParentSurfaceItemId field, making
            // one only when none exists.
            oSurface found = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurface), "name", "Examinations").Cast<oSurface>()
                .FirstOrDefault(e => xData.VerifyExists("recId", typeof(oSurfaceField), "surfaceId,surfaceFieldName", e.recId + ",ParentSurfaceItemId"));
            int examinations = found != null ? found.recId : Surface("Examinations", "ParentSurfaceItemId");
            // The exam item's parent is the unique number, the patient's item id, which links the
            // bookings to this patient.
            int exam = Item(examinations, "ParentSurfaceItemId", unique.ToString());
            // Saves the exam to the query table so it can be found by the billing lookup.
            xData.SaveSurfaceItemToQueryTable(examinations, exam);
            // Quantity 2 at 300 gives the 600 amount on the first line.
            xData.SaveTyped("recId", typeof(oMedicalPatientProcedureBooking), new oMedicalPatientProcedureBooking { surfaceItemId = exam, procedureId = surgery, procedureQty = 2 });
            xData.SaveTyped("recId", typeof(oMedicalPatientProcedureBooking), new oMedicalPatientProcedureBooking { surfaceItemId = exam, procedureId = consult, procedureQty = 1 });
            // Built as a function so the same call can run before and after the tenant is set.
            Func<ArrayList> bill = () => xDebtors.SetAccountBillingLines(patient, new List<string> { "0011;30", "0018;L;1" }, new DateTime(2024, 3, 5, 14, 0, 0), "M75.1", "", "", "AUTH1", "Dr Naidoo", "0456789", unique, "");

            // Without a tenant code in the session the call gives no lines.
            Assert.Empty(bill());
            Tenant("SHOU-1");
            oAccount[] lines = bill().Cast<oAccount>().ToArray();

            // The surgical code gives its own line and one per modifier, sequenced 0, 1 and 2,
            // then the consultation line; the modifier list holds "0011;30" and "0018;L;1".
            Assert.Equal(new[] { "K" + unique + "||600|600|0", "K" + unique + "|0011|203.976|203.976|1", "K" + unique + "|0018|600|600|2", "3602||120|120|0" },
                lines.Select(l => l.procedureCode + "|" + l.modifier1 + "|" + l.amount.ToString("0.###") + "|" + l.liableMed.ToString("0.###") + "|" + l.sequence));
            Assert.Equal(300m, lines[0].unitFee);
            // The time of day on the booking is dropped from the date of service.
            Assert.Equal(new DateTime(2024, 3, 5), lines[0].dateOfService);
            Assert.True(lines.All(l => l.procedureType == "TI" && l.planCode == "FED" + unique && l.claimSend && l.placeOfService == unique && l.icd1 == "M75.1" && l.liablePat == 0));
            // The running balance adds every line: 600 + 203.976 + 600 + 120 = 1523.976.
            Assert.Equal(1523.976m, lines[3].runningBal);
        }
    }
}
