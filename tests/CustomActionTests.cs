/*
 * Exercises what saving a surface item does besides the save itself, depending on the tenant code
 * in the session setup and on the surface's name. SurfaceSave returns a page path to redirect to
 * or an empty string, and it may also file a note with a PDF, send a mail or put an account and
 * billing lines in the session. Start builds the HttpContext that every test needs. QueryTable
 * rebuilds a surface's query table, and it must run after the items are saved and before the code
 * that reads them. Surface and Item save a surface and read an item back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using framework_library;
using Xunit;

namespace framework_business.tests
{
    /// <summary>
    /// What a surface save does besides saving (xSurfaceCustomAction), under the tenant codes it
    /// branches on, inside an HttpContext whose "~/" is a temp folder.
    /// </summary>
    public class CustomActionTests
    {
        /// <summary>
        /// An HttpContext with a signed-in user and a copy of the active setup under the tenant code.
        /// </summary>
        internal static HttpContext Start(string code)
        {
            HttpContext context = WebHost.Start();
            // Works on a clone, so the code and logo set below stay off the object that
            // Fixtures.Setup returns.
            oSetup setup = (oSetup)utils.CloneObject(Fixtures.Setup());
            setup.code = code;
            // This logo name later shows up as /upload/image/logo.png in the reports built under
            // this context.
            setup.logoUploaded = "logo.png";
            context.Session["osetup"] = setup;
            // User id 7 matches the id the tests pass to SurfaceSave and expect on the account;
            // this user's display name and email appear in order mails.
            context.Session["user"] = new oUser { recId = 7, userDisplay = "Thandi", email = "thandi@test-practice.co.za" };
            return context;
        }

        /// <summary>
        /// Makes the surface's query table again from its items, as building the surface app does.
        /// </summary>
        internal static void QueryTable(int surface)
        {
            // Asserting the proc's result stops the test right here if the rebuild fails, before
            // any assertion on data read from the table.
            Assert.True(xData.ExecuteProc("sp_CreateSurfaceQueryTable", new List<oDynamicParam> { new oDynamicParam { paramDisplayName = "SurfaceID", paramObject = surface } }));
        }

        private static oSurface Surface(string name, string heading)
        {
            oSurface surface = new oSurface { name = name, surface = heading, isActive = true, dateCreated = DateTime.Now };
            // SaveTyped returns the new recId; it is written back so the surface can be passed on
            // to SurfaceSave.
            surface.recId = xData.SaveTyped("recId", typeof(oSurface), surface);
            return surface;
        }

        private static oSurfaceItem Item(int recId)
        {
            // Index 0 throws if no item has that recId.
            return (oSurfaceItem)xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "recId", recId.ToString())[0];
        }

        [Fact]
        public void ADeviceSavedInForRepairsIsSentToTheJobCardsPage()
        {
            Start("STUD-1");
            // Adds the job cards canvas and its metadata only when none exists for that module, so
            // reruns add no duplicates.
            if (!xData.VerifyExists("recId", typeof(oCanvasMetaData), "moduleId", ((int)pNums.Module.Jobcards).ToString()))
                xData.SaveTyped("recId", typeof(oCanvasMetaData), new oCanvasMetaData { moduleId = (int)pNums.Module.Jobcards, isActive = true, canvasId = xData.SaveTyped("recId", typeof(oCanvas), new oCanvas { name = "jobcards", display = "Job Cards", isActive = true }) });
            oSurface devices = Surface("DeviceManagement", "Devices");
            int repair = Documents.SurfaceItem(devices.recId, "Device_Details_Serial=D1", "Device_Details_Status=In For Repairs");
            int working = Documents.SurfaceItem(devices.recId, "Device_Details_Serial=D2", "Device_Details_Status=Working");

            // An item with status In For Repairs is sent to the job cards page, and a Working one
            // gets an empty string.
            Assert.Equal("/pages/jobcards", xSurfaceCustomAction.SurfaceSave(devices, Item(repair)));
            Assert.Equal("", xSurfaceCustomAction.SurfaceSave(devices, Item(working)));
        }

        [Fact]
        public void AnExaminationAskingForAnXRayFilesTheRequestUnderANoteAndMailsIt()
        {
            HttpContext context = Start("SHOU-1");
            // Template names are built from this unique heading, so they stay apart from templates
            // saved by other runs.
            string heading = "Exam " + Fixtures.Unique();
            oSurface exams = Surface("Examinations", heading);
            // Templates are found by the surface heading plus a suffix: " Email" for the mail body
            // and " X-Ray" for the printed request. Placeholders name query table columns.
            Documents.Template(pNums.TemplateType.OutboundResponse, heading + " Email", "<p>Documents for {PatientInformation_PatientDetails_Surname}</p>");
            // {Unfilled} has no matching column and is expected to come out empty in the PDF text.
            Documents.Template(pNums.TemplateType.Prints, heading + " X-Ray", "<h1>X-Ray request</h1><p>Patient {PatientInformation_PatientDetails_Surname}</p><p>Views {ManagementPlan_SendforXRay_Views}</p><p>{Unfilled}</p>");
            int patient = Documents.SurfaceItem(Fixtures.Unique(), "PatientInformation_PatientDetails_Surname=Naidoo");
            // The X-Ray flag is 1 and the MRI flag is 0, so only an X-Ray document is expected.
            // ParentSurfaceItemId ties the exam to the patient, whose surname fills both
            // templates.
            int exam = Documents.SurfaceItem(exams.recId, "ParentSurfaceItemId=" + patient, "ManagementPlan_SendforXRay_SendforXRay=1", "ManagementPlan_SendforXRay_Views=AP and lateral", "ManagementPlan_SendforMRIScan_SendforMRIScan=0");
            // Rebuilt after the exam item exists, so the placeholders resolve from the exam's row.
            QueryTable(exams.recId);

            // After the item come the user id, the base URL and two addresses; the mail below is
            // expected to be from the last one, and an empty return means no redirect.
            Assert.Equal("", xSurfaceCustomAction.SurfaceSave(exams, Item(exam), 7, "https://practice.test", "doctor@practice.test", "rooms@practice.test"));

            // The note is filed against the patient rather than the exam, so it is found by the
            // patient id as entity.
            oNote note = (oNote)xData.GetTypedByCriteriaSpecific("recId", typeof(oNote), "entityId", patient.ToString())[0];
            // Single requires exactly one attachment on the note, which rules out an MRI document.
            oAttachment attachment = xData.GetTypedByCriteriaSpecific("recId", typeof(oAttachment), "entityId,moduleId", note.recId + "," + (int)pNums.Module.Notes).Cast<oAttachment>().Single();
            string mail = Documents.Mail(heading + " Documents");
            Assert.Equal(heading + " Documents have been created.", note.caption);
            Assert.Equal("X-Ray", attachment.display);
            // The file name is the surface name, the patient id, the document name and a timestamp
            // of a four-digit year followed by five two-digit groups.
            Assert.Matches(@"^Examinations" + patient + @"_X-Ray_\d{4}(-\d\d){5}\.pdf$", attachment.fileName);
            // The PDF lies under upload/note/{note id}/file. Its text shows the placeholders
            // replaced and the unfilled one reduced to a trailing space.
            Assert.Equal("X-Ray request Patient Naidoo Views AP and lateral ", Documents.Text(context.Server.MapPath("~/upload/note/" + note.recId + "/file/" + attachment.fileName)));
            Assert.Contains("From: rooms@practice.test", mail);
            Assert.Contains("To: admin@test-practice.co.za", mail);
            Assert.Contains("<p>Documents for Naidoo</p>", mail);
            Assert.Contains("filename=" + attachment.fileName, mail);
        }

        [Fact]
        public void AFollowUpWithABillableProcedureHandsItsBillingLinesToTheEnquiryPage()
        {
            HttpContext context = Start("SHOU-1");
            int unique = Fixtures.Unique();
            // Scheme, plan and rate carry the unique suffix and are linked through the plan code,
            // so each run prices against its own plan.
            xData.SaveTyped("recId", typeof(oMedicalScheme), new oMedicalScheme { code = "MS" + unique, name = "Fedhealth Maxima", planCode = "FED" + unique, isActive = true });
            xData.SaveTyped("recId", typeof(oTariffPlan), new oTariffPlan { code = "FED" + unique, name = "Fedhealth", liableIndicator = 0, claimActivated = true });
            // Place of service 11 and procedure 0190 are shared rows and are added only when
            // missing.
            if (!xData.VerifyExists("recId", typeof(oPlaceOfService), "indicator", "11"))
                xData.SaveTyped("recId", typeof(oPlaceOfService), new oPlaceOfService { indicator = 11, rateType = "OH", display = "Rooms", isActive = true });
            if (!xData.VerifyExists("recId", typeof(oMedicalProcedure), "code", "0190"))
                xData.SaveTyped("recId", typeof(oMedicalProcedure), new oMedicalProcedure { code = "0190", description = "Consultation", codeType = (int)pNums.ProcedureCodeType.Normal });
            xData.SaveTyped("recId", typeof(oTariffRate), new oTariffRate { planCode = "FED" + unique, procedureCode = "0190", iHRate = 412.5m, oHRate = 412.5m });
            oSurface patients = Surfaces.Make("Patients");
            // This note field's recId is later expected in the session under noteSurfaceFieldName.
            oSurfaceField notes = Surfaces.Field(patients, pNums.FieldType.Note, "PatientInformation_Notes_Notes");
            // The scheme name field holds the scheme code, which comes back on the account as
            // medCode.
            int patient = Documents.SurfaceItem(patients.recId, "PatientInformation_PatientDetails_Surname=naidoo", "PatientInformation_PatientDetails_ReferringDoctor=Dr Pillay",
                "PatientInformation_MedicalAidIfapplicable_MedicalAidSchemeName=MS" + unique);
            oSurface followUps = Surfaces.Make("FollowUp");
            Surfaces.Field(followUps, pNums.FieldType.Text, "FollowUp_Billing_Billing", set: f => f.surfaceFieldDisplay = "Create Billing or No Charge");
            Surfaces.Field(followUps, pNums.FieldType.Text, "FollowUp_Billing_Procedures", set: f => f.surfaceFieldDisplay = "Procedures Administered Follow Up");
            // Procedures are "description - code" pairs joined by commas. Only 0190 has a tariff
            // rate, and just one billing line is expected.
            int followUp = Documents.SurfaceItem(followUps.recId, "ParentSurfaceItemId=" + patient, "FollowUp_Details_Date=2024-03-05", "FollowUp_Billing_Billing=Create Billing",
                "FollowUp_Billing_Procedures=Consultation - 0190,Sling - 9999");
            QueryTable(followUps.recId);

            // The last argument is the parent patient's item id. A Create Billing follow-up
            // redirects to the enquiry page and leaves the account and its lines in the session.
            Assert.Equal("/pages/enquiry", xSurfaceCustomAction.SurfaceSave(followUps, Item(followUp), 7, "https://practice.test", "", "", patient));

            oAccount account = (oAccount)context.Session["account"];
            oAccount line = ((ArrayList)context.Session["billingLinesSurgicalNotes"]).Cast<oAccount>().Single();
            Assert.Equal(notes.recId, context.Session["noteSurfaceFieldName"]);
            Assert.Equal("Redirected", context.Session["loadType"]);
            // The surname was saved in lower case and is expected back with a capital first
            // letter; the user id is the 7 passed to SurfaceSave.
            Assert.Equal(patient + " Naidoo MS" + unique + " 7", account.surfaceItemId + " " + account.patientSurname + " " + account.medCode + " " + account.userId);
            // The rate 412.50 is the unit fee. The plan's liableIndicator is 0, and the line
            // expects medical aid liable 412.50, patient 0 and a running balance of 412.50. The
            // referring doctor is taken from the patient.
            Assert.Equal("0190 Consultation TI FED" + unique + " 412.50 412.50 0 412.50 Dr Pillay", line.procedureCode + " " + line.procedureDescription + " " + line.procedureType + " " + line.planCode + " "
                + line.unitFee.ToString("0.00") + " " + line.liableMed.ToString("0.00") + " " + line.liablePat + " " + line.runningBal.ToString("0.00") + " " + line.referringDoctor);
            // The date of service is the follow-up's date field, at midnight.
            Assert.Equal(new DateTime(2024, 3, 5), line.dateOfService);
        }

        [Fact]
        public void AJobCardOfAStudentOrDisabilityTenantCarriesTheItem()
        {
            // Start is called again to switch the tenant code in the session. The job card carries
            // the item id under DISA-1 and an empty custom value under SHOU-1.
            Start("DISA-1");
            Assert.Equal("42", xSurfaceCustomAction.SetSurfaceItemJobCard(42).custom);
            Start("SHOU-1");
            Assert.Equal("", xSurfaceCustomAction.SetSurfaceItemJobCard(42).custom);
        }

        [Fact]
        public void TheIcdDiagnosisAndSentForListsComeFromTheTickedRows()
        {
            Start("SHOU-1");
            // Diagnoses is reached from the exam through the Diagnosis tab, group and grid field
            // whose relationalSurface names it. Its rows point back to the exam through
            // ParentSurfaceItemId.
            oSurface diagnoses = Surfaces.Make("Diagnoses");
            oSurfaceField parent = Surfaces.Field(diagnoses, pNums.FieldType.Number, "ParentSurfaceItemId");
            oSurfaceField yes = Surfaces.Field(diagnoses, pNums.FieldType.Checkbox, "Diagnosis_Details_Yes");
            oSurfaceField primary = Surfaces.Field(diagnoses, pNums.FieldType.Text, "Diagnosis_Details_PrimaryICD10");
            oSurfaceField secondary = Surfaces.Field(diagnoses, pNums.FieldType.Text, "Diagnosis_Details_SecondaryICD10");
            oSurfaceField diagnosis = Surfaces.Field(diagnoses, pNums.FieldType.Text, "Diagnosis_Details_Diagnosis");
            oSurface exams = Surfaces.Make("Exams");
            oSurfaceField tab = Surfaces.Field(exams, pNums.FieldType.Tab, "Diagnosis");
            oSurfaceField group = Surfaces.Field(exams, pNums.FieldType.Group, "Diagnosis_Details", tab.recId);
            Surfaces.Field(exams, pNums.FieldType.Grid, "Diagnosis_Details_Diagnoses", group.recId, set: f => f.relationalSurface = diagnoses.name);
            int exam = Documents.SurfaceItem(exams.recId, "ManagementPlan_SendforXRay_SendforXRay=1", "ManagementPlan_SendforCTScan_SendforCTScan=0", "ManagementPlan_SendforMRIScan_SendforMRIScan=1");
            // Each row is tick, primary ICD, secondary ICD and diagnosis; the first row is
            // unticked.
            foreach (object[] row in new[] { new object[] { false, "M75.0", "", "Frozen shoulder" }, new object[] { true, "M75.1", "S43.4", "Rotator cuff tear" }, new object[] { true, "M19.0", "", "Osteoarthritis" } })
                Surfaces.Item(diagnoses, new Dictionary<oSurfaceField, object> { { parent, exam }, { yes, row[0] }, { primary, row[1] }, { secondary, row[2] }, { diagnosis, row[3] } });
            // Both tables are rebuilt after the rows are saved, because the lists are read from
            // them.
            QueryTable(diagnoses.recId);
            QueryTable(exams.recId);
            string secondIcd = "";

            // Only the first ticked row's primary code comes back, although the third row is
            // ticked too; secondIcd is filled through ref with that row's secondary code.
            Assert.Equal("M75.1", xSurfaceCustomAction.BuildICDList(exam, exams.recId, ref secondIcd));
            Assert.Equal("S43.4", secondIcd);
            // Diagnoses of the ticked rows are joined with comma and space in row order, and the
            // unticked first row is left out.
            Assert.Equal("Rotator cuff tear, Osteoarthritis", xSurfaceCustomAction.BuildDiagnosisList(exam, exams.recId));
            // Each send-for flag set to 1 adds a "- Name<br/>" line: X-Ray and MRI Scan here,
            // while CT at 0 is left out.
            Assert.Equal("- X-Ray<br/>- MRI Scan<br/>", xSurfaceCustomAction.BuildSentForList(xData.GetSurfaceQueryItemData(exams.recId, exam)));
        }
    }
}
