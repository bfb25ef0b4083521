using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Web;
using Xunit;

namespace framework_business.tests
{
    /// <summary>
    /// J12: medical debtor statements (xDebtors) as PDF and e-mail, over pal_Account lines made
    /// through the library, inside an HttpContext whose "~/" is a temp folder.
    /// </summary>
    public class DebtorsDocumentTests
    {
        private static readonly DateTime NoDate = DateTime.MinValue;

        /// <summary>
        /// The Debtors templates the statements are built from and the statement e-mail, once.
        /// </summary>
        private static void Templates()
        {
            Template(pNums.TemplateType.Debtors, "Statement header", "<h1>{Heading}</h1><p>{oMedicalPractice.name} VAT {oMedicalPractice.vatNum}</p><p>Date {Date}</p><p>To {oAccount.title} {oAccount.surname}</p>{refer}");
            Template(pNums.TemplateType.Debtors, "Statement body", "{AccountLines}<p>Excl {ExclBalance}</p><p>VAT {VATBalance}</p><p>Incl {InclBalance}</p>{PatientMessage}");
            Template(pNums.TemplateType.Debtors, "Statement body invoice list", "{AccountLines}<p>Balance {Balance}</p>");
            Template(pNums.TemplateType.Debtors, "Statement individual header", "<div>{Body}</div>");
            Template(pNums.TemplateType.Debtors, "Statement individual body", "<h1>{Heading}</h1><p>{oMedicalPractice.name}</p>{AccountLines}<p>Excl {ExclBalance}</p><p>VAT {VATBalance}</p><p>Incl {InclBalance}</p>");
            Template(pNums.TemplateType.OutboundResponse, "Email statement", "<p>Dear {oAccount.title} {oAccount.surname}</p><p>{Message}</p><p>Statement of {Date}</p>");
        }

        private static void Template(pNums.TemplateType type, string name, string content)
        {
            if (!xData.VerifyExists("recId", typeof(oTemplate), "templateTypeId,templateName", (int)type + "," + name))
                xData.SaveTyped("recId", typeof(oTemplate), new oTemplate { templateTypeId = (int)type, templateName = name, templateContent = content });
        }

        private static int Practice()
        {
            return xData.SaveTyped("recId", typeof(oMedicalPractice), new oMedicalPractice { name = "Shoulder Rooms " + Fixtures.Unique(), vatRate = 15, vatNum = "4123456789", practiceNo = "0123456" });
        }

        private static oAccount Patient(int item)
        {
            return new oAccount { surfaceItemId = item, title = "Mr", surname = "Dube", name = "Sipho", patientName = "Thabo", patientSurname = "Dube", email = "thabo" + item + "@patients.test", medCode = "", postalAddress = "1 Main Road~1~Durban" };
        }

        private static void Line(oAccount patient, int practice, DateTime date, string type, decimal amount, int sequence = 1, string code = "0190", int invoiceNo = 0, bool visible = true)
        {
            oAccount line = (oAccount)framework_library.utils.CloneObject(patient);
            line.practiceNo = practice;
            line.dateOfService = date;
            line.dateOfTransaction = date;
            line.procedureType = type;
            line.procedureCode = code;
            line.procedureDescription = "Consultation " + code;
            line.amount = amount;
            line.liableMed = amount;
            line.qty = 1;
            line.sequence = sequence;
            line.invoiceNo = invoiceNo;
            line.isVisible = visible;
            line.vatRate = 15;
            line.placeOfService = 11;
            xData.SaveTyped("recId", typeof(oAccount), line);
        }

        private static string PdfText(string file)
        {
            ProcessStartInfo start = new ProcessStartInfo("pdftotext", "-layout \"" + file + "\" -") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(start))
            {
                string text = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return text;
            }
        }

        private static string Statement(oAccount patient, int balforward, DateTime statementDate, bool fromZero = false, bool invoicesOnly = false)
        {
            string path = "", file = "";
            Assert.True(xDebtors.CreateStatement(patient, "https://practice.test", "", balforward, false, 0, fromZero, statementDate, false, NoDate, NoDate, ref path, ref file, invoicesOnly));
            return PdfText(path + file);
        }

        /// <summary>
        /// Whether the value's line in the PDF text puts it in the last column (Balance).
        /// </summary>
        private static bool InBalanceColumn(string text, string value)
        {
            string[] lines = text.Split('\n');
            int column = lines.First(l => l.Contains("Amount") && l.Contains("Balance")).IndexOf("Balance");
            string line = lines.First(l => l.Contains(value));
            return line.IndexOf(value) + value.Length > column;
        }

        /// <summary>
        /// The newest mail in the pickup folder addressed to the address.
        /// </summary>
        private static string Mail(string address)
        {
            return new DirectoryInfo("/tmp/fb-services/mail").GetFiles("*.eml").OrderByDescending(f => f.LastWriteTimeUtc)
                .Select(f => File.ReadAllText(f.FullName)).First(m => m.Split('\n').Any(l => l.StartsWith("To:") && l.Contains(address)));
        }

        private static string Header(string mail, string name)
        {
            return mail.Split('\n').First(l => l.StartsWith(name + ":")).Substring(name.Length + 1).Trim();
        }

        [Fact]
        public void StatementPdf()
        {
            WebHost.Start();
            Fixtures.Setup();
            Templates();
            int practice = Practice();
            oAccount patient = Patient(Fixtures.Unique());
            Line(patient, practice, new DateTime(2024, 1, 10), "TI", 100);
            Line(patient, practice, new DateTime(2024, 3, 5), "TI", 250, code: "3602");
            Line(patient, practice, new DateTime(2024, 3, 20), "PM", -50);

            string text = Statement(patient, 30, new DateTime(2024, 3, 31));

            Assert.Contains("Statement", text);
            Assert.Contains("Date 2024/03/31", text);
            Assert.Contains("To Mr Dube", text);
            Assert.True(InBalanceColumn(text, "100.00"));
            Assert.DoesNotContain("10-", text);
            Assert.Matches(@"3602 +1\.0+ +250\.00 +0\.00 +250\.00 +350\.00", text);
            Assert.Matches(@"0190 +1\.0+ +-50\.00 +0\.00 +-50\.00 +300\.00", text);
            Assert.Matches(@"Total patient/med aid liable +300\.00 +0\.00", text);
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
            int first = xData.GetInvoiceNo(new DateTime(2024, 3, 5), patient.surfaceItemId, 11, "");
            Line(patient, practice, new DateTime(2024, 3, 5), "TI", 250, 1, "3602", first);
            Line(patient, practice, new DateTime(2024, 3, 5), "TI", 80, 2, "0046", first);
            int second = xData.GetInvoiceNo(new DateTime(2024, 3, 12), patient.surfaceItemId, 11, "");
            Line(patient, practice, new DateTime(2024, 3, 12), "TI", 115, 1, "0190", second);
            Line(patient, practice, new DateTime(2024, 4, 2), "TI", 999, 1, "0191", second + 1);
            string path = "", file = "";

            Assert.True(xDebtors.CreateStatementIndividualInvoices(patient, "https://practice.test", "", 0, false, 0, false, new DateTime(2024, 3, 31), false, NoDate, NoDate, ref path, ref file));
            string[] pages = PdfText(path + file).Split('\f').Where(p => p.Trim() != "").ToArray();

            Assert.Equal(2, pages.Length);
            Assert.Contains("Invoice INV25" + first.ToString("000000"), pages[0]);
            Assert.Matches(@"3602 .*250\.00 +250\.00", pages[0]);
            Assert.Matches(@"0046 .*80\.00 +330\.00", pages[0]);
            Assert.Matches(@"Incl \D*330\.00", pages[0]);
            Assert.Contains("Invoice INV25" + second.ToString("000000"), pages[1]);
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

            Assert.True(xDebtors.EmailAccountStatement(patient, "office@practice.test", "", "admin@practice.test", "https://practice.test", "Kindly settle",
                0, false, 0, false, 7, new DateTime(2024, 3, 31), false, NoDate, NoDate, "", true, false, false, out toPatient, out toPractice, out toMedicalAid, "notes"));
            string mail = Mail(patient.email);
            oNote note = (oNote)xData.GetTypedByCriteriaSpecific("recId", typeof(oNote), "entityId,typeId", patient.surfaceItemId + "," + (int)pNums.NoteType.Statement)[0];
            oAttachment attachment = (oAttachment)xData.GetTypedByCriteriaSpecific("recId", typeof(oAttachment), "entityId", note.recId.ToString())[0];

            Assert.True(toPatient);
            Assert.False(toPractice || toMedicalAid);
            Assert.Equal(patient.email, Header(mail, "To"));
            Assert.Equal("office@practice.test", Header(mail, "From"));
            Assert.Equal("Medical Statement", Header(mail, "Subject"));
            Assert.Contains("<p>Dear Mr Dube</p><p>Kindly settle</p><p>Statement of 2024/03/31</p>", mail);
            Assert.Contains("filename=Statement_" + patient.surfaceItemId + "_", mail);
            Assert.Equal("Medical Statement", note.title);
            Assert.Equal("notes", note.fieldName);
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
            Line(patient, practice, new DateTime(2024, 1, 11), "PA", 0);

            string statement = Statement(patient, 30, new DateTime(2024, 3, 31));
            string invoiceList = Statement(patient, 30, new DateTime(2024, 3, 31), invoicesOnly: true);

            Assert.Contains("Balance brought", statement);
            Assert.True(InBalanceColumn(statement, "100.00"));
            Assert.Matches(@"Total patient/med aid liable +100\.00 +0\.00", statement);
            Assert.Contains("Invoice Summary", invoiceList);
            Assert.True(InBalanceColumn(invoiceList, "100.00"));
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
            Line(patient, practice, new DateTime(2024, 1, 10), "TI", 100, code: "0101");
            Line(patient, practice, new DateTime(2024, 1, 20), "PM", -100, code: "0102");
            Line(patient, practice, new DateTime(2024, 2, 5), "TI", 200, code: "0103");
            Line(patient, practice, new DateTime(2024, 3, 1), "TI", 50, code: "0104");

            string text = Statement(patient, 0, new DateTime(2024, 3, 31), fromZero: true);

            Assert.DoesNotContain("0101", text);
            Assert.DoesNotContain("0102", text);
            Assert.Matches(@"0103 .*200\.00 +200\.00", text);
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
            patient.medCode = "MS" + patient.surfaceItemId;
            xData.SaveTyped("recId", typeof(oMedicalScheme), new oMedicalScheme { code = patient.medCode, name = "Bonitas", email = "claims" + patient.surfaceItemId + "@scheme.test", isActive = true });
            Line(patient, practice, new DateTime(2024, 3, 5), "TI", 250);
            Line(patient, practice, new DateTime(2024, 3, 9), "PM", -250);
            bool toPatient, toPractice, toMedicalAid;

            Assert.True(xDebtors.EmailAccountStatement(patient, "office@practice.test", "", "admin@practice.test", "https://practice.test", "",
                0, false, 0, false, 7, new DateTime(2024, 3, 31), false, NoDate, NoDate, "", false, true, true, out toPatient, out toPractice, out toMedicalAid, "notes"));
            string mail = Mail("claims" + patient.surfaceItemId + "@scheme.test");

            Assert.True(toPractice && toMedicalAid);
            Assert.False(toPatient);
            Assert.Equal("claims" + patient.surfaceItemId + "@scheme.test, admin@practice.test", Header(mail, "To"));
            Assert.Equal("Thank you for the payment received", Header(mail, "Subject"));
            Assert.Contains("your account has been settled in full", mail);
        }
    }
}
