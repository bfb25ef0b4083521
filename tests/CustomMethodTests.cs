/*
 * Exercises tenant-specific document builders: candidate, student and prep reports from Prints
 * templates, an open surgery write-up PDF, and order and trim pack PDFs and mail. Each test starts
 * a context through CustomActionTests.Start and saves a template whose placeholders the builder
 * fills. Data goes in through the surface helpers, which need the query tables rebuilt afterwards,
 * or through raw INSERTs into publ_ tables under the fixed surface ids the builders read. Results
 * are checked as returned HTML, as text taken from the written PDF, or as a captured mail.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using framework_library;
using Xunit;

namespace framework_business.tests
{
    /// <summary>
    /// The custom reports, PDFs and order mails (xSurfaceCustomMethod), from the rows and
    /// procedures they read, inside an HttpContext whose "~/" is a temp folder.
    /// </summary>
    public class CustomMethodTests
    {
        /// <summary>
        /// The application form fields the candidate report reads, with the values of one candidate.
        /// </summary>
        private static readonly string[] applicationForm = {
            "PartADETAILSOFAPPLICANT_PartADETAILSOFAPPLICANT_Surname=Dlamini", "ApplicantInformation_ApplicantInformation_FirstName=Ann",
            "ApplicantInformation_ApplicantInformation_PreferredName=", "PartADETAILSOFAPPLICANT_PartADETAILSOFAPPLICANT_DateofBirth=2011-05-04",
            "PartADETAILSOFAPPLICANT_PartADETAILSOFAPPLICANT_Gender=Female", "PartADETAILSOFAPPLICANT_PartADETAILSOFAPPLICANT_SouthAfricanCitizen=Yes",
            "PartADETAILSOFAPPLICANT_PartADETAILSOFAPPLICANT_OtherCitizenship=", "PartADETAILSOFAPPLICANT_PartADETAILSOFAPPLICANT_ApplicationYear=2024",
            "PartADETAILSOFAPPLICANT_PartADETAILSOFAPPLICANT_PrimarySchool=Vuyani Primary", "ApplicantInformation_ApplicantInformation_Age=12",
            "ApplicantInformation_ApplicantInformation_IfForeignNationalIndicateTypeofPermitHeld=", "ApplicantInformation_ApplicantInformation_IfForeignNationalYearandMonthofArrivalinSA=",
            "ApplicantInformation_ApplicantInformation_Suburb=Gugulethu", "ApplicantInformation_ApplicantInformation_TypeofDwelling=House",
            "ApplicantInformation_ApplicantInformation_ApplicantParentsMaritalStatus=", "ApplicantInformation_ApplicantInformation_SchoolFeesPerYear=",
            "ApplicantInformation_ApplicantInformation_SchoolFeeStatus=", "ApplicantInformation_ApplicantInformation_CurrentCareerInterest=",
            "ApplicantInformation_ApplicantInformation_BoardingRecommendation=", "ApplicantInformation_ApplicantInformation_RationaleForBoardingRecommendation=",
            "ApplicantInformation_ApplicantInformation_IsThereAnyReasonWhyTheHomeEnvironmentIsNotConduciveToStudying=",
            "ApplicantInformation_ApplicantInformation_HowLongWouldItTakeForTheApplicantToTravelFromHomeToaSchoolInTheSouthernSuburbs=",
            "ApplicantInformation_ApplicantInformation_HowWouldTheApplicantTravelFromHomeToaSchoolInTheSouthernSuburbs=",
            "ApplicantInformation_ApplicantInformation_HowLongWouldItTakeApplicantToTravelFromHomeToaSchoolInCampsBay=",
            "ApplicantInformation_ApplicantInformation_HowWouldTheApplicantTravelFromHomeToaSchoolInCampsBay=",
            "ApplicantInformation_ApplicantInformation_IfBoardingIsToBeLookedAtIsThereParentSupport=",
            "ApplicantInformation_ApplicantDocumentsReviewed_FinalGrade6Maths=", "ApplicantInformation_ApplicantDocumentsReviewed_FinalGrade6English=",
            "ApplicantInformation_ApplicantDocumentsReviewed_PrimarySchoolReference=", "ApplicantInformation_ApplicantDocumentsReviewed_SBFEssayComments=",
            "ApplicantInformation_ApplicantDocumentsReviewed_CommunityLeaderReference=", "ApplicantInformation_ApplicantDocumentsReviewed_Gettingtoknow=",
            "ApplicantInformation_ApplicantDocumentsReviewed_Grade6Report=", "ApplicantInformation_ApplicantDocumentsReviewed_DaysAbsentlastyear=",
            "PartCHouseholdMembers_PartCDETAILSOFHOUSEHOLDMEMBERS_Numberofpeoplelivinginthehome=", "PartDHouseholdFinances_MonthlyHouseholdIncomeContributions_PerCapitaIncome=",
            "PartDHouseholdFinances_MonthlyHouseholdIncomeContributions_PortionofTotalMonthlyIncomeContributedtoHouseholdExpenses=",
            "PartDHouseholdFinances_PartDDetailsofHouseholdFinances_IncomeExpenditureAssetComments=", "PartDHouseholdFinances_PartDDetailsofHouseholdFinances_ReportExpenseTotal=",
            "Results_ApplicantInterview_CandidateStatus=", "Results_ApplicantInterview_Strengths=", "Results_ApplicantInterview_Concerns=",
            "Results_ApplicantInterview_InterviewComments=", "Results_ApplicantInterview_SuggestedSchools=", "Results_ApplicantInterview_GeneralComments=" };

        /// <summary>
        /// A surface whose id the code names, with these grid fields; made once.
        /// </summary>
        private static void FixedSurface(int recId, string name, params string[] gridFields)
        {
            // Raw SQL is used so the surface gets the exact recId the builders look up; the
            // existence check lets reruns skip the insert.
            if (!xData.VerifyExists("recId", typeof(oSurface), "recId", recId.ToString()))
                xData.RunCustomQuery("INSERT INTO pal_Surface (recId, name, surface, isActive) VALUES (" + recId + ", '" + name + "', '" + name + "', 1)");
            // Each named field is added only if the surface has no field of that name, always as a
            // text field flagged isGrid.
            foreach (string field in gridFields)
                if (!xData.VerifyExists("recId", typeof(oSurfaceField), "surfaceId,surfaceFieldName", recId + "," + field))
                    xData.SaveTyped("recId", typeof(oSurfaceField), new oSurfaceField { surfaceId = recId, surfaceFieldName = field, surfaceFieldTypeId = (int)pNums.FieldType.Text, isActive = true, isGrid = true });
        }

        /// <summary>
        /// An order of the style ST-9 (surface 3070) from a supplier of its own; returns its itemID.
        /// </summary>
        private static int Order(int supplyType, out string number)
        {
            // One unique number serves as the order's itemID and as the suffix of its number,
            // supplier name and supplier email, so the supplier matching this order's name is this
            // run's own.
            int order = Fixtures.Unique();
            number = "PO-" + order;
            // The supplier sits in qt_Suppliers under surface 3071, and the order refers to it by
            // name text, not by id.
            xData.RunCustomQuery("INSERT INTO qt_Suppliers (surfaceId, isActive, SupplierProfile_SupplierName, SupplierProfile_OrderEmail) VALUES (3071, 1, 'Weaver " + order + "', 'orders@weaver" + order + ".test')");
            // The order row is under surface 3070 with parent 0. The attention, dates,
            // instructions, brand and style code are the values the PDF and mail expectations are
            // built from.
            xData.RunCustomQuery("INSERT INTO publ_Orders (itemID, isActive, surfaceId, ParentSurfaceItemId, Orders_OrderDetails_Attention, Orders_OrderDetails_StyleCode, Orders_OrderDetails_OrderNumber, Orders_OrderDetails_OrderDate, "
                + "Orders_OrderDetails_DeliveryDate, Orders_OrderDetails_Instructions, Orders_OrderDetails_Brand, Orders_OrderDetails_Supplier, Orders_OrderDetails_SupplyType) "
                + "VALUES (" + order + ", 1, 3070, 0, 'Sam', 'ST-9', '" + number + "', '2024-03-01', '2024-03-20', 'Pack flat', 'Talrodor', 'Weaver " + order + "', " + supplyType + ")");
            return order;
        }

        [Fact]
        public void TheCandidateReportIsFilledFromTheApplicationItsHouseholdAndItsNotes()
        {
            // Start also sets logo.png, which the profile image becomes when the picture field is
            // empty.
            CustomActionTests.Start("STUD-1");
            // {pagebreak} is expected to become a page-break div, general.* come from the
            // application form, household.composition from the caregiver and family grids, notes.*
            // from the form's notes, and year/doc.yearPast from the form's application year, e.g.
            // 2024/2023.
            Documents.Template(pNums.TemplateType.Prints, "SBF Candidate", "<img src=\"{profileImage}\"/><p>{general.name}, {general.gender}, {general.dateOfBirth}, {general.countryOfCitizenShip}</p>{pagebreak}"
                + "<p>{household.composition}</p><p>{notes.partA}</p>{notes.familyMembers}<p>{year}/{doc.yearPast}</p>");
            oSurface caregivers = Surfaces.Make("Caregivers");
            oSurface family = Surfaces.Make("Family");
            oSurface application = Surfaces.Make("Application");
            oSurface profile = Surfaces.Make("Profile");
            // Grid fields whose relationalSurface names a child surface form the chain profile,
            // application, caregivers and family, which the report follows down from the profile
            // item.
            Surfaces.Field(profile, pNums.FieldType.Grid, "ApplicationandRecruitment_ApplicationForm_ApplicationForm", set: f => f.relationalSurface = application.name);
            Surfaces.Field(application, pNums.FieldType.Grid, "PartCHouseholdMembers_PartCDETAILSOFHOUSEHOLDMEMBERS_DetailsofPrimaryCaregivers", set: f => f.relationalSurface = caregivers.name);
            Surfaces.Field(application, pNums.FieldType.Grid, "PartCHouseholdMembers_PartCDETAILSOFHOUSEHOLDMEMBERS_OtherHouseholdFamilyMembers", set: f => f.relationalSurface = family.name);
            // A note saved against the form with this field's recId as fieldName is the text
            // expected in notes.partA.
            oSurfaceField notes = Surfaces.Field(application, pNums.FieldType.Note, "PartADETAILSOFAPPLICANT_PartADetailsofApplicantPageNotes_Notes");
            int candidate = Documents.SurfaceItem(profile.recId, "ProfileHeader_ProfilePicture=");
            // The shared form values plus the parent link to the profile item.
            int form = Documents.SurfaceItem(application.recId, applicationForm.Concat(new[] { "ParentSurfaceItemId=" + candidate }).ToArray());
            Documents.SurfaceItem(caregivers.recId, "ParentSurfaceItemId=" + form, "PartCDetailsofPrimaryCaregivers_PrimaryCareGivers_RelationshiptoApplicant=Mother",
                "PartCDetailsofPrimaryCaregivers_Other_Age=40", "PartCDetailsofPrimaryCaregivers_OtherDetailsforPrimaryCaregiver_HighestEducationalQualification=Matric",
                "PartCDetailsofPrimaryCaregivers_PrimaryCareGivers_EmploymentStatus=Employed", "PartCDetailsofPrimaryCaregivers_Other_Occupation=Nurse",
                "PartCDetailsofPrimaryCaregivers_PrimaryCareGivers_IfStudyingorWorkingNameofSchoolorInstitution=", "PartCDetailsofPrimaryCaregivers_DocumentChecklistforPrimaryCaregiver_Note=Works night shifts");
            Documents.SurfaceItem(family.recId, "ParentSurfaceItemId=" + form, "HouseholdFamilyMemberDetails_DetailsofOtherHouseholdFamilyMembers_RelationshiptoApplicant=Brother",
                "HouseholdFamilyMemberDetails_Other_Age=15", "HouseholdFamilyMemberDetails_Other_HighestEducationalQualification=", "HouseholdFamilyMemberDetails_Other_EmploymentType=",
                "HouseholdFamilyMemberDetails_Details_Occupation=", "HouseholdFamilyMemberDetails_DetailsofOtherHouseholdFamilyMembers_IfStudyingorWorkingNameofSchoolorInstitution=Sakhikamva High",
                "HouseholdFamilyMemberDetails_DocumentChecklistforHouseholdFamilyChecklist_Note=");
            xData.SaveTyped("recId", typeof(oNote), new oNote { typeId = (int)pNums.NoteType.General, isActive = true, entityId = form, fieldName = notes.recId.ToString(), caption = "Met the family at home", dateSaved = DateTime.Now });
            // Every query table is rebuilt once all items exist, since the report reads all four
            // surfaces.
            foreach (oSurface surface in new[] { profile, application, caregivers, family })
                CustomActionTests.QueryTable(surface.recId);

            string report = xSurfaceCustomMethod.GenerateSBFProfileReport(profile.recId, candidate);

            // The name is expected as first name then surname, the birth date as month
            // abbreviation, day and year, and a South African citizen value of Yes as the country
            // name.
            Assert.StartsWith("<img src=\"/upload/image/logo.png\"/><p>Ann Dlamini, Female, May 04 2011, South Africa</p><div style=\"page-break-before: always;\"></div>", report);
            // The composition numbers the applicant first with age, then each member with their
            // non-empty values joined by commas; the brother's blank qualification, employment and
            // occupation are skipped.
            Assert.Contains("<p>1. Applicant, 12\n<br/>2. Mother, 40, Matric, Employed, Nurse\n<br/>3. Brother, 15, Sakhikamva High\n</p><p>Met the family at home</p>", report);
            // notes.familyMembers is expected as a table row per member holding relationship and
            // checklist note, ending with the caregiver's note.
            Assert.Contains(">Mother</td><td style=\"width:50%; border: 1px solid #a5a5a5; font-size: 12px; font-family: 'MS Sans Serif';\">Works night shifts</td></tr></tbody></table><p>2024/2023</p>", report);
        }

        [Fact]
        public void TheCandidateReportOfAProfileWithNoApplicationFormFillsOnlyItsPicture()
        {
            CustomActionTests.Start("STUD-1");
            Documents.Template(pNums.TemplateType.Prints, "SBF Candidate", "<img src=\"{profileImage}\"/><p>{general.name}</p>");
            oSurface profile = Surfaces.Make("Profile");
            int candidate = Documents.SurfaceItem(profile.recId, "ProfileHeader_ProfilePicture=");
            CustomActionTests.QueryTable(profile.recId);

            // With no application form under the profile, only {profileImage} is replaced and
            // {general.name} stays in the output as it was.
            Assert.Equal("<img src=\"/upload/image/logo.png\"/><p>{general.name}</p>", xSurfaceCustomMethod.GenerateSBFProfileReport(profile.recId, candidate));
        }

        [Fact]
        public void TheStudentProfileShowsTheProfileTheReportAndLastYearsLatestAggregate()
        {
            CustomActionTests.Start("STUD-1");
            Documents.Template(pNums.TemplateType.Prints, "SBF Student Profile", "<img src=\"/images/sbf.png\"/><img src=\"{StudentPic}\"/><p>{ProfileHeader_Details_FirstName}, {YearMatriculated}, {GPA}</p>"
                + "<p>{StudentReport_AdditionalStudentReportInformation_HighSchoolAggregate} at {StudentReport_Details_School}</p><p>{Unknown}</p>");
            // The student report reads surfaces 3101 and 3048 by id, so they come from
            // FixedSurface rather than Surfaces.Make.
            FixedSurface(3101, "StudentReports", "ParentSurfaceItemId", "StudentReport_AdditionalStudentReportInformation_HighSchoolAggregate", "StudentReport_Details_School");
            FixedSurface(3048, "TertiaryReviews", "ParentSurfaceItemId", "Alumni_TertiaryReview_Year", "Alumni_TertiaryReview_Semester", "Alumni_TertiaryReview_CourseAggregate");
            oSurface profiles = Surfaces.Make("Profiles");
            // Intake year 2021 is expected to give a matriculation year of 2025, four years later.
            int student = Documents.SurfaceItem(profiles.recId, "ProfileHeader_ProfilePicture=ann.jpg", "ProfileHeader_IntakeYear=2021", "ProfileHeader_Details_FirstName=Ann");
            Documents.SurfaceItem(3101, "ParentSurfaceItemId=" + student, "StudentReport_AdditionalStudentReportInformation_HighSchoolAggregate=81", "StudentReport_Details_School=Wynberg Girls");
            // Reviews are tied to last year, so the expected GPA does not depend on the year the
            // test runs.
            int lastYear = DateTime.Now.Year - 1;
            // Each review is "year,semester,aggregate": last year's semesters 1 and 2 and an older
            // semester 2 with 90. The expected 72% is last year's semester 2.
            foreach (string review in new[] { lastYear + ",1,68", lastYear + ",2,72", (lastYear - 1) + ",2,90" })
                Documents.SurfaceItem(3048, "ParentSurfaceItemId=" + student, "Alumni_TertiaryReview_Year=" + review.Split(',')[0], "Alumni_TertiaryReview_Semester=" + review.Split(',')[1], "Alumni_TertiaryReview_CourseAggregate=" + review.Split(',')[2]);
            foreach (int surface in new[] { profiles.recId, 3101, 3048 })
                CustomActionTests.QueryTable(surface);

            // Relative image paths get the site prefix, the picture is served from upload/surface,
            // and unknown placeholders become empty. This differs from the candidate report, which
            // leaves unfilled placeholders in place.
            Assert.Equal("<img src=\"https://site.test/images/sbf.png\"/><img src=\"https://site.test/upload/surface/ann.jpg\"/><p>Ann, 2025, 72%</p><p>81% at Wynberg Girls</p><p></p>",
                xSurfaceCustomMethod.GenerateSBFStudentProfileReport(profiles.recId, student));
        }

        [Fact]
        public void ThePrepProgrammeReportShowsTheScholarsPage()
        {
            CustomActionTests.Start("STUD-1");
            Documents.Template(pNums.TemplateType.Prints, "SBF Prep Report", "<img src=\"{companyImage}\"/><img src=\"{companySlogan}\"/><h1>{data.scholarName}</h1><p>{data.attendance}</p>"
                + "<p>{data.mathsTeachers}: {data.mathsComment}</p><p>{data.englishTeachers}: {data.englishComment}</p>");
            // The unique itemID under surface 3105 is the only key passed to the prep report.
            int item = Fixtures.Unique();
            xData.RunCustomQuery("INSERT INTO publ_ReportPrepPage (itemID, isActive, surfaceId, scholarName, attendance, mathsTeachers, englishTeachers, mathsComment, englishComment) "
                + "VALUES (" + item + ", 1, 3105, 'Ann Dlamini', '96%', 'Mr Khumalo', 'Ms Petersen', 'Strong algebra', 'Reads widely')");

            // companyImage is the setup logo and companySlogan a fixed image; the data.*
            // placeholders take the columns of the inserted row.
            Assert.Equal("<img src=\"/upload/image/logo.png\"/><img src=\"/images/sbf_slogan.png\"/><h1>Ann Dlamini</h1><p>96%</p><p>Mr Khumalo: Strong algebra</p><p>Ms Petersen: Reads widely</p>",
                xSurfaceCustomMethod.GenerateSBFPrepProgrammeReport(item));
        }

        [Fact]
        public void AnOpenSurgeryWriteUpIsAPdfUnderThePracticeHeader()
        {
            HttpContext context = CustomActionTests.Start("SHOU-1");
            Documents.Template(pNums.TemplateType.Prints, "OS Header", "<h1>{oMedicalPractice.name}</h1><p>{Patient} ({PatientNumber})</p><h2>{WriteUpName}</h2><p>ICD {ICD10} on {Date}</p>{WriteUpBody}");
            // Created only once; the header's practice name is expected to come from this row.
            if (!xData.VerifyExists("recId", typeof(oMedicalPractice), "name", "The Shoulder Practice"))
                xData.SaveTyped("recId", typeof(oMedicalPractice), new oMedicalPractice { name = "The Shoulder Practice", vatRate = 15 });
            oAccount patient = new oAccount { patientNumber = 1207, patientName = "Lindiwe", patientSurname = "Khumalo", patientInitials = "L" };
            // Both are filled through ref by the builder.
            string path = "", file = "";

            Assert.True(xSurfaceCustomMethod.CreateOpenSurgeryWriteUpTSP("Rotator Cuff Repair", "<p>Arthroscopic repair of the supraspinatus.</p>", patient, "https://practice.test", "M75.1", ref path, ref file));
            // The folder is the mapped upload/documents path of the current context.
            Assert.Equal(context.Server.MapPath("~/upload/documents/"), path);
            // Prefix, the write-up name with spaces removed, the patient number, initial dot
            // surname and a 14-digit timestamp; e.g. "Rotator Cuff Repair" becomes
            // RotatorCuffRepair.
            Assert.Matches(@"^OpenSugery_RotatorCuffRepair_1207_L\.Khumalo_\d{14}\.pdf$", file);
            // {Date} is today as yyyy/MM/dd, so the expectation is built from DateTime.Now.
            Assert.Equal("The Shoulder Practice Lindiwe Khumalo (1207) Rotator Cuff Repair ICD M75.1 on " + DateTime.Now.ToString("yyyy/MM/dd") + " Arthroscopic repair of the supraspinatus. ", Documents.Text(path + file));
        }

        [Fact]
        public void AnOrderPdfListsTheLinesOfItsSupplyType()
        {
            HttpContext context = CustomActionTests.Start("TALR-1");
            Documents.Template(pNums.TemplateType.Sales, "Order PDF Template", "<h1>{FABRICORDER}</h1><p>{SupplierName} attn {Attention}</p><p>{OrderNumber} of {OrderDate}, due {DeliveryDate}</p><p>{BrandName} {StyleCode} {Print}</p><p>{Note}</p>");
            string number;
            // With supply type 1086, the PDF is expected to list this order's rows from
            // publ_OrderFabrics.
            int order = Order(1086, out number);
            // Each string's first character is an offset added to the order id for the line's
            // itemID, and from index 3 on come its SQL values; e.g. "1, 'SR-1', ..." gives itemID
            // order + 1 followed by 'SR-1', ....
            foreach (string line in new[] { "1, 'SR-1', 'Q-100', 'Twill', 'Navy', 100, 5, 1000.00", "2, 'SR-2', 'Q-200', 'Lining', 'Grey', 10, 0, 150.50" })
                xData.RunCustomQuery("INSERT INTO publ_OrderFabrics (itemID, isActive, surfaceId, ParentSurfaceItemId, OrderFabrics_OrderDetails_OrderNumber, OrderFabrics_FabricDetails_SupplierReference, OrderFabrics_FabricDetails_QualityReference, "
                    + "OrderFabrics_FabricDetails_Description, OrderFabrics_FabricDetails_Colour, OrderFabrics_FabricDetails_TotalMeters, OrderFabrics_FabricDetails_Extra, OrderFabrics_FabricDetails_TotalPrice) "
                    + "VALUES (" + order + " + " + line.Substring(0, 1) + ", 1, 3072, " + order + ", '" + number + "', " + line.Substring(3) + ")");

            // Only the file name comes back; the PDF is written under upload/documents.
            string file = xSurfaceCustomMethod.OrderPDFAttachment(order);
            string text = Documents.Text(context.Server.MapPath("~/upload/documents/" + file));

            // Order_, the order number and a timestamp of a four-digit year and four two-digit
            // groups.
            Assert.Matches(@"^Order_" + number + @"_\d{4}(-\d\d){4}\.pdf$", file);
            // Dates are expected as yyyy/MM/dd, {Print} as empty and {Note} as the order's
            // instructions.
            Assert.StartsWith("FABRIC ORDER Weaver " + order + " attn Sam " + number + " of 2024/03/01, due 2024/03/20 Talrodor ST-9 Pack flat ", text);
            // Meters and extras print with two decimals, and the total excluding VAT sums the line
            // prices: 1000.00 + 150.50 = 1150.50.
            Assert.Contains("SR-1 Q-100 Twill Navy 100.00 5.00 1000.00 SR-2 Q-200 Lining Grey 10.00 0.00 150.50 Total Amount (Excl. VAT): R 1150.50", text);
        }

        [Fact]
        public void AnOrderMailGoesToTheSupplierWithTheOrderPdf()
        {
            HttpContext context = CustomActionTests.Start("TALR-1");
            // {itemID} in the confirm link is expected to become "&ID=" followed by the encrypted
            // order id.
            Documents.Template(pNums.TemplateType.Sales, "Style Order Email Template", "<p>Dear {Name}</p><p>Order {OrderNumber} of {OrderDate} from {username}</p><a href=\"https://site.test/order?v=1{itemID}\">Confirm</a>");
            Documents.Template(pNums.TemplateType.Sales, "Order PDF Template", "<h1>{FABRICORDER}</h1><p>{SupplierName} attn {Attention}</p><p>{OrderNumber} of {OrderDate}, due {DeliveryDate}</p><p>{BrandName} {StyleCode} {Print}</p><p>{Note}</p>");
            string number;
            // The mail needs both templates: one for its body and one for the PDF it attaches.
            int order = Order(1086, out number);

            // The session user is passed in; the mail is expected to be copied to that user and to
            // show the display name as {username}.
            Assert.True(xSurfaceCustomMethod.OrderTemplateMail(order, (oUser)context.Session["user"]));

            // The subject joins brand, style code and order number.
            string mail = Documents.Mail("Talrodor - Style : ST-9 (Order " + number + ")");
            // Captures the encrypted id between v=1&ID= and the closing quote of the link.
            string id = Regex.Match(mail, "v=1&ID=([^\"]+)\"").Groups[1].Value;
            Assert.Contains("From: orders@test-practice.co.za", mail);
            Assert.Contains("To: orders@weaver" + order + ".test", mail);
            Assert.Contains("Cc: thandi@test-practice.co.za", mail);
            Assert.Contains("<p>Dear Sam</p><p>Order " + number + " of 2024/03/01 from Thandi</p>", mail);
            // Decrypting with the same key is expected to give back the order id.
            Assert.Equal(order.ToString(), new encryption("ENCRYPTION_KEY_PLACEHOLDER").decryptData(id));
            Assert.Matches("filename=Order_" + number + @"_\d{4}(-\d\d){4}\.pdf", mail);
            // The PDF is attached and the documents folder is expected to be empty afterwards, so
            // the file does not stay on disk after sending.
            Assert.Empty(Directory.GetFiles(context.Server.MapPath("~/upload/documents/")));
        }

        [Fact]
        public void ATrimPackPdfShowsTheStyleAndEveryPartOfItsPack()
        {
            HttpContext context = CustomActionTests.Start("TALR-1");
            // Style and pack take consecutive ids, and pack + 1 to pack + 6 number the child rows;
            // each child points to the pack, and the pack points to the style.
            int style = Fixtures.Unique(), pack = style + 1;
            string[] inserts = {
                "publ_StyleDetails (itemID, isActive, surfaceId, StyleDetails_StyleID, StyleDetails_BrandName, StyleDetails_StyleCode, StyleDetails_StyleColour) VALUES (" + style + ", 1, 3060, 'S-1', 'Talrodor', 'ST-9', 'Navy')",
                "publ_Trimpack (itemID, isActive, surfaceId, ParentSurfaceItemId, Trimpack_StyleTrimpack_FabricContent, Trimpack_StyleTrimpack_SKUPrice, Trimpack_StyleTrimpack_SKUTotalPrice, Trimpack_StyleTrimpack_Instructions) "
                    + "VALUES (" + pack + ", 1, 3061, " + style + ", 'Cotton', 12.50, 250.00, 'Bag per size')",
                "publ_TrimpackWashCares (itemID, isActive, surfaceId, ParentSurfaceItemId, TrimpackWashCares_WashCareNumbers_SizeName, TrimpackWashCares_WashCareNumbers_Quantity) VALUES (" + (pack + 1) + ", 1, 3062, " + pack + ", 'M', 20)",
                "publ_TrimpackGeneralItems (itemID, isActive, surfaceId, ParentSurfaceItemId, TrimpackGeneralItems_GeneralItemNumbers_Description, TrimpackGeneralItems_GeneralItemNumbers_Quantity) VALUES (" + (pack + 2) + ", 1, 3063, " + pack + ", 'Hanger', 20)",
                "publ_TrimpackBinding (itemID, isActive, surfaceId, ParentSurfaceItemId, TrimpackBinding_BindingDetails_FabricQualityReference, TrimpackBinding_BindingDetails_FabricDescription, TrimpackBinding_BindingDetails_FabricColour, "
                    + "TrimpackBinding_BindingDetails_BindingDescription) VALUES (" + (pack + 3) + ", 1, 3064, " + pack + ", 'Q-300', 'Bias', 'Red', 'Neck')",
                "publ_TrimpackTrims (itemID, isActive, surfaceId, ParentSurfaceItemId, TrimpackTrims_TrimDetails_QualityReference, TrimpackTrims_TrimDetails_Description, TrimpackTrims_TrimDetails_TrimColour, TrimpackTrims_TrimDetails_UnitsorMeters) "
                    + "VALUES (" + (pack + 4) + ", 1, 3065, " + pack + ", 'Q-400', 'Button', 'Black', 6)",
                "publ_TrimpackZips (itemID, isActive, surfaceId, ParentSurfaceItemId, TrimpackZips_ZipDetails_QualityReference, TrimpackZips_ZipDetails_Description, TrimpackZips_ZipDetails_ZipColour, TrimpackZips_ZipDetails_ZipID) "
                    + "VALUES (" + (pack + 5) + ", 1, 3066, " + pack + ", 'Q-500', 'Invisible', 'Navy', 'Z1')",
                "publ_TrimpackZipSizes (itemID, isActive, surfaceId, ParentSurfaceItemId, TrimpackZipSizes_ZipSizeDetails_ZipID, TrimpackZipSizes_ZipSizeDetails_StyleSize, TrimpackZipSizes_ZipSizeDetails_ZipSize, "
                    + "TrimpackZipSizes_ZipSizeDetails_Quantity) VALUES (" + (pack + 6) + ", 1, 3067, " + pack + ", 'Z1', 'M', '20cm', 20)" };
            foreach (string insert in inserts)
                xData.RunCustomQuery("INSERT INTO " + insert);

            // Only the pack id is passed, so the style must be reached through the pack's
            // ParentSurfaceItemId.
            string file = xSurfaceCustomMethod.TrimPackPDFPrint(pack);
            string text = Documents.Text(context.Server.MapPath("~/upload/documents/" + file));

            // TrimPack_ followed by a timestamp of a four-digit year and four two-digit groups.
            Assert.Matches(@"^TrimPack_\d{4}(-\d\d){4}\.pdf$", file);
            // The whole text is compared: sections come in a fixed order, wash cares and general
            // items are read side by side, prices and units print with two decimals (6 becomes
            // 6.00), zip sizes sit under the zip sharing ZipID Z1, and the instructions come last.
            Assert.Equal(" Style TrimPack : Style ID : S-1 Brand Name : Talrodor Style Code : ST-9 Colour : Navy Wash Cares : General Items : Size Name Quantity Description Quantity M 20 Hanger 20 "
                + "Fabric Content : Cotton SKU Price: 12.50 SKU Total Price: 250.00 Binding : Fabric Quality Reference Fabric Description Fabric Colour Binding Description Q-300 Bias Red Neck "
                + "Trims : Quality Reference Description Trim Colour Units or Metres Q-400 Button Black 6.00 Zips : Quality Reference Description Zip Colour Q-500 Invisible Navy "
                + "Style Size Zip Size Quantity M 20cm 20 Notes/Instructions : Bag per size ", text);
        }
    }
}
