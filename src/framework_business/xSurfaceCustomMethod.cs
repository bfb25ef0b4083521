/*
 * Fills stored HTML templates with record data fetched through xData and, for the open surgery,
 * order and trim pack documents, converts the result into a PDF under ~/upload/documents/. Each
 * generator loads template text by name or template type from the pal_ template records, then
 * applies string Replace calls for brace placeholders in a fixed sequence, so text inserted early
 * can still be matched by a later tag. The candidate report first walks related-surface fields two
 * levels deep to collect child tables. OrderTemplateMail calls OrderPDFAttachment to build an
 * attachment, mails it, then deletes the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using framework_library;
using System.Data;
using System.Reflection;

namespace framework_business
{
    /// <summary>
    /// Holds no state of its own: every member is static and works only on its parameters, locals
    /// and whatever xData, handler, configuration and the upload folder return. No call depends on
    /// an earlier call having been made, apart from OrderTemplateMail, which calls
    /// OrderPDFAttachment itself.
    /// </summary>
    public class xSurfaceCustomMethod
    {
        /// <summary>
        /// Looks up the profile row for surfaceItemId, then scans surfaceId's related-surface
        /// fields. Only the application form field is acted on: it loads the application rows and
        /// then, from the application surface's own related and page-note fields, the caregiver,
        /// family, income, activity, result, application, scholarship and note tables. Tags are
        /// then filled from the first application row plus those tables. The profile query must
        /// return a row and every column read here must exist, since DataRow lookups throw
        /// otherwise. Without an application row only {pagebreak} and {profileImage} are replaced.
        /// </summary>
        public static string GenerateSBFProfileReport(int surfaceId, int surfaceItemId)
        {
            DataTable dtProfile; // data table with profile data
            DataRow drProfile; // profile data row
            int applicationSurfaceId; // related application form surface id
            int caregiverSurfaceId,caregiverSurfaceItemId; // variables to store the child surface id and the application item id
            DataTable dtCaregivers; // data table with caregiver details
            DataTable dtOtherFamily; // data table with other family details
            DataTable dtMonthlyIncome; // data table with monthly income details
            // Filled from the LeadershipExperiences related field and read later into
            // {other.leadership}.
            DataTable dtSchool;
            DataTable dtExtramurals;
            DataTable dtResults;
            // Filled from the HighSchoolApplication related field and read later into
            // {otherApplications.highSchools}.
            DataTable dtCommunity;
            DataTable dtScholarships;
            DataTable dtApplicationForm; // data table with application form data
            // This table and the next three receive the page notes for parts A, B, C and D in that
            // order, and they feed {notes.partA} through {notes.partD}.
            DataTable dtTemplateParent;
            DataTable dtPrimaryCaregiver;
            DataTable dtHouseholdFamily;
            DataTable dtPartDNotes;
            string template = "";
            // Each template named SBF Candidate overwrites the previous one, so the last record
            // returned is used. With no match, template stays empty and every Replace below works
            // on an empty string, so the method returns an empty string.
            foreach (oTemplate objTemplate in xData.GetTypedByCriteriaSpecific("recId", typeof(oTemplate), "templateName", "SBF Candidate", "", "pal_", false, null))
            {
                template = objTemplate.templateContent;
            }
            // replace all {pagebreak} with <div style="page-break-before: always;"></div> so that can be used to make 
            // sure that new documents starts on a new page

            template = template.Replace("{pagebreak}", "<div style=\"page-break-before: always;\"></div>");
            // Get surfacequery data row object
            dtProfile = xData.GetSurfaceQueryItemData(surfaceId, surfaceItemId, false);
            // Rows[0] assumes the item query found the profile; an empty table throws here, before
            // any related data is read.
            drProfile = dtProfile.Rows[0];
            // variables to hold the surface values of the related surfaces
            // this variables will be used to get child surface query data
            applicationSurfaceId = 0;
            // Both stay 0 until the application branch finds a related surface. When the
            // application table is empty the inner loop breaks before the item id is set, so the
            // child and note queries then run with item id 0.
            caregiverSurfaceId = 0;
            caregiverSurfaceItemId = 0;
            // Every table starts empty rather than null, so the row loops further down add
            // nothing, instead of throwing, when the matching related field never appears on the
            // surface.
            dtCaregivers = new DataTable();
            dtOtherFamily = new DataTable();
            dtMonthlyIncome = new DataTable();
            dtSchool = new DataTable();
            dtExtramurals = new DataTable();
            dtResults = new DataTable();
            dtCommunity = new DataTable();
            dtScholarships = new DataTable();
            dtApplicationForm = new DataTable();
            // Remains null unless an application row is found; that null is what triggers the
            // early return right after the profile image is set.
            DataRow drHouseholdFamily = null;
            dtTemplateParent = new DataTable();
            dtPrimaryCaregiver = new DataTable();
            dtHouseholdFamily = new DataTable();
            dtPartDNotes = new DataTable();
            // Criteria names and values are paired by position in comma-separated lists, so
            // surfaceId 12 is sent as "12," followed by the integer value of the relatedSurface
            // field type.
            foreach (oSurfaceField objField in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,surfaceFieldTypeId", surfaceId + "," + (int)oSurfaceField.enumSurfaceFieldType.relatedSurface, "", "pal_", false, null))
            {
                // Get the related surface id
                foreach (oSurface surface in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurface), "name", objField.relationalSurface, "", "pal_", false, null))
                {
                    // Only the first surface carrying the field's relational name is used. When no
                    // surface matches, applicationSurfaceId keeps the value left by the previous
                    // field, or 0 on the first field.
                    applicationSurfaceId = surface.recId;
                    break;
                }
                // Other related-surface fields on the profile surface are still looked up above
                // but have no case here, so only the application form field loads data.
                switch (objField.surfaceFieldName)
                {
                    case "ApplicationandRecruitment_ApplicationForm_ApplicationForm": // get the application form data and its related surfaces
                        // Application rows are fetched with the profile's surfaceItemId as the
                        // parent item. The first of them becomes drHouseholdFamily, the single
                        // source for most scalar tags filled below.
                        dtApplicationForm = xData.GetChildSurfaceQueryData(applicationSurfaceId, surfaceItemId, 0, false);

                        // Repeats the related-surface scan one level down, on the application
                        // surface, to reach the child grids that belong to the application record.
                        foreach (oSurfaceField objFieldC in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,surfaceFieldTypeId", applicationSurfaceId.ToString() + "," + ((int)oSurfaceField.enumSurfaceFieldType.relatedSurface).ToString(), "", "pal_", false, null))
                        {
                          // Get surface id and surfaceitemid
                          foreach (oSurface surface in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurface), "name", objFieldC.relationalSurface, "", "pal_", false, null))
                          {
                              // The surface id is taken before the empty-row check, so it is set
                              // even when no application row can supply an item id. If no surface
                              // matches the field's relational name, it keeps the id from the
                              // previous field.
                              caregiverSurfaceId = surface.recId;
                              if (dtApplicationForm.Rows.Count == 0)
                                  break;
                              drHouseholdFamily = dtApplicationForm.Rows[0];
                              // The same first application row is re-read for every related field,
                              // so all child queries share one parent item id. A blank or
                              // non-numeric itemID makes Convert.ToInt32 throw FormatException.
                              caregiverSurfaceItemId = Convert.ToInt32(drHouseholdFamily["itemID"].ToString());
                              break;
                          }
                          // Each recognised field name routes its child rows into one fixed table.
                          // A field name appearing twice on the surface overwrites the earlier
                          // table, and names not listed are ignored.
                          switch (objFieldC.surfaceFieldName)
                          {
                              case "PartCHouseholdMembers_PartCDETAILSOFHOUSEHOLDMEMBERS_DetailsofPrimaryCaregivers": // get data for caregivers
                                // Every case passes the related surface found above plus the
                                // application item id, so each grid holds only the rows of this
                                // one application; the cases differ only in which table receives
                                // them.
                                dtCaregivers = xData.GetChildSurfaceQueryData(caregiverSurfaceId, caregiverSurfaceItemId, 0, false);
                                break;
                              case "PartCHouseholdMembers_PartCDETAILSOFHOUSEHOLDMEMBERS_OtherHouseholdFamilyMembers": // get data for other family members
                                dtOtherFamily = xData.GetChildSurfaceQueryData(caregiverSurfaceId, caregiverSurfaceItemId, 0, false);
                                break;
                              case "PartDHouseholdFinances_MonthlyHouseholdIncomeContributions_MonthlyHouseholdIncome": // get data for monthly income
                                // Income rows use the summarized child query, unlike the other
                                // grids, and are filtered later by their post-interview amount.
                                dtMonthlyIncome = xData.GetChildSurfaceQueryDataSummarized(caregiverSurfaceId, caregiverSurfaceItemId, 0, false);
                                break;
                              case "ApplicantInformation_ApplicantInformation_LeadershipExperiences": // Get the community leadership
                                dtSchool = xData.GetChildSurfaceQueryData(caregiverSurfaceId, caregiverSurfaceItemId, 0, false);
                                break;
                              case "ApplicantInformation_ApplicantInformation_Extramurals": // Get the extramurals
                                dtExtramurals = xData.GetChildSurfaceQueryData(caregiverSurfaceId, caregiverSurfaceItemId, 0, false);
                                break;
                              case "Results_ApplicantResults_ApplicantResultsGrid": // Get the exam results
                                dtResults = xData.GetChildSurfaceQueryData(caregiverSurfaceId, caregiverSurfaceItemId, 0, false);
                                break;
                              case "ApplicantInformation_ApplicantInformation_HighSchoolApplication": // Get the high school applications
                                dtCommunity = xData.GetChildSurfaceQueryData(caregiverSurfaceId, caregiverSurfaceItemId, 0, false);
                                break;
                              case "ApplicantInformation_ApplicantInformation_OtherScholarships": // Get the other scholarships
                                dtScholarships = xData.GetChildSurfaceQueryData(caregiverSurfaceId, caregiverSurfaceItemId, 0, false);
                                break;

                          }
                        }

                        // Get category notes
                        foreach (oSurfaceField objFieldC in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,surfaceFieldTypeId", applicationSurfaceId.ToString() + "," + ((int)oSurfaceField.enumSurfaceFieldType.pageNotes).ToString(), "", "pal_", false, null))
                        {
                            // Page-note fields of the application surface select note records with
                            // typeId 1, isActive 1, the application item as entity and the note
                            // field's recId as fieldName, newest dateSaved first. For item 57 and
                            // field 9 the value list reads "1,1,57,9".
                            switch (objFieldC.surfaceFieldName)
                            {
                                case "PartADETAILSOFAPPLICANT_PartADetailsofApplicantPageNotes_Notes":
                                    // Get page note
                                    dtTemplateParent = xData.GetTypedByCriteriaSpecificTable("recId", typeof(ovNoteDetail), "typeId,isActive,entityId,fieldName", "1,1," + caregiverSurfaceItemId.ToString() + "," + objFieldC.recId.ToString(), "dateSaved DESC", "pal_", false);
                                    break;
                                case "PartBApplicantDayDocumentChecklist_PartBDocumentChecklist_PartBPageNotes":
                                    dtPrimaryCaregiver = xData.GetTypedByCriteriaSpecificTable("recId", typeof(ovNoteDetail), "typeId,isActive,entityId,fieldName", "1,1," + caregiverSurfaceItemId.ToString() + "," + objFieldC.recId.ToString(), "dateSaved DESC", "pal_", false);
                                    break;
                                case "PartCHouseholdMembers_PartCPageNotes_PartCPageNotes":
                                    dtHouseholdFamily = xData.GetTypedByCriteriaSpecificTable("recId", typeof(ovNoteDetail), "typeId,isActive,entityId,fieldName", "1,1," + caregiverSurfaceItemId.ToString() + "," + objFieldC.recId.ToString(), "dateSaved DESC", "pal_", false);
                                    break;
                                case "PartDHouseholdFinances_PartDHouseholdFinancesPageNotes_Notes":
                                    dtPartDNotes = xData.GetTypedByCriteriaSpecificTable("recId", typeof(ovNoteDetail), "typeId,isActive,entityId,fieldName", "1,1," + caregiverSurfaceItemId.ToString() + "," + objFieldC.recId.ToString(), "dateSaved DESC", "pal_", false);
                                    break;
                            }

                        }
                        break;
                }
            }
            // Runs before the null check, so even a report without application data shows an
            // image. A blank picture falls back to the setup logo under /upload/image/, otherwise
            // the stored file under /upload/surface/ is used; both paths are site-relative.
            if (drProfile["ProfileHeader_ProfilePicture"].ToString() == "")
                template = template.Replace("{profileImage}", "/upload/image/" + handler.ReturnSetup(false).logoUploaded);
            else
                template = template.Replace("{profileImage}", "/upload/surface/" + drProfile["ProfileHeader_ProfilePicture"].ToString());

            // Returning here leaves every remaining placeholder, such as {year} or {general.name},
            // as literal text in the output.
            if (drHouseholdFamily == null)
                return template;
            // The year is inserted as stored; the same column is parsed again further down to
            // derive {doc.yearPast}.
            template = template.Replace("{year}", drHouseholdFamily["PartADETAILSOFAPPLICANT_PartADETAILSOFAPPLICANT_ApplicationYear"].ToString());
            // A preferred name that is blank after trimming falls back to the first name, and the
            // surname is always appended after one space. A preferred name of spaces, first name
            // Ann and surname Lee therefore yield "Ann Lee".
            template = template.Replace("{general.name}", (drHouseholdFamily["ApplicantInformation_ApplicantInformation_PreferredName"].ToString().Trim() == String.Empty ? drHouseholdFamily["ApplicantInformation_ApplicantInformation_FirstName"].ToString() : drHouseholdFamily["ApplicantInformation_ApplicantInformation_PreferredName"].ToString()) + " " + drHouseholdFamily["PartADETAILSOFAPPLICANT_PartADETAILSOFAPPLICANT_Surname"].ToString());
            // The date of birth must be present and convertible: a DBNull or unparsable value
            // throws. The MMMM dd yyyy pattern writes the full month name in the current culture,
            // a two-digit day and a four-digit year.
            template = template.Replace("{general.dateOfBirth}", Convert.ToDateTime(drHouseholdFamily["PartADETAILSOFAPPLICANT_PartADETAILSOFAPPLICANT_DateofBirth"]).ToString("MMMM dd yyyy"));
            template = template.Replace("{general.gender}", drHouseholdFamily["PartADETAILSOFAPPLICANT_PartADETAILSOFAPPLICANT_Gender"].ToString());
            // Only the exact, case-sensitive text Yes selects the fixed country name; any other
            // value, blank included, shows the OtherCitizenship field instead.
            string citiztenship = drHouseholdFamily["PartADETAILSOFAPPLICANT_PartADETAILSOFAPPLICANT_SouthAfricanCitizen"].ToString() == "Yes" ? "South Africa" : drHouseholdFamily["PartADETAILSOFAPPLICANT_PartADETAILSOFAPPLICANT_OtherCitizenship"].ToString();
            template = template.Replace("{general.countryOfCitizenShip}", citiztenship); // general.countryOfCitizenShip
            string permitType = "";
            // The permit line is built only when a permit type is given, as "type, arrival". An
            // arrival value without a permit type is never shown, and a blank arrival still leaves
            // the trailing ", ".
            if (drHouseholdFamily["ApplicantInformation_ApplicantInformation_IfForeignNationalIndicateTypeofPermitHeld"].ToString() != "")
            {
                permitType = drHouseholdFamily["ApplicantInformation_ApplicantInformation_IfForeignNationalIndicateTypeofPermitHeld"].ToString() + ", " + drHouseholdFamily["ApplicantInformation_ApplicantInformation_IfForeignNationalYearandMonthofArrivalinSA"].ToString();
            }
            template = template.Replace("{general.permitType_arrivalInSA}", permitType); // general.permitType_arrivalInSA
            template = template.Replace("{household.familySuburb}", drHouseholdFamily["ApplicantInformation_ApplicantInformation_Suburb"].ToString()); // household.familySuburb
            // composition
            StringBuilder builder = new StringBuilder();
            // Numbers the applicant as entry 1 and continues from count through the caregivers and
            // then the other members. Visible line breaks come from the "<br/>" that starts every
            // later entry: applicant age 12 plus a caregiver Mother, 40, Employed renders "1.
            // Applicant, 12" followed by "2. Mother, 40, Employed".
            builder.AppendLine("1. Applicant, " + drHouseholdFamily["ApplicantInformation_ApplicantInformation_Age"].ToString());
            int count = 2;
            // loop through the caregivers table
            foreach (DataRow dr in dtCaregivers.Rows)
            {
                // Caregiver rows without a relationship are skipped and do not use up a number, so
                // the numbering stays gapless.
                if (dr["PartCDetailsofPrimaryCaregivers_PrimaryCareGivers_RelationshiptoApplicant"].ToString() != "")
                {
                    string OtherCare = "<br/>" + count + ". ";
                    OtherCare += string.Format("{0}, ", dr["PartCDetailsofPrimaryCaregivers_PrimaryCareGivers_RelationshiptoApplicant"]);
                    // Age is always written, even when blank, so a row with only a relationship
                    // reads "Mother, ". Each later detail is added with its own leading comma only
                    // when it is non-empty.
                    OtherCare += string.Format("{0}", dr["PartCDetailsofPrimaryCaregivers_Other_Age"]);
                    if (dr["PartCDetailsofPrimaryCaregivers_OtherDetailsforPrimaryCaregiver_HighestEducationalQualification"].ToString() != "")
                        OtherCare += string.Format(", {0}", dr["PartCDetailsofPrimaryCaregivers_OtherDetailsforPrimaryCaregiver_HighestEducationalQualification"]);
                    if (dr["PartCDetailsofPrimaryCaregivers_PrimaryCareGivers_EmploymentStatus"].ToString() != "")
                        OtherCare += string.Format(", {0}", dr["PartCDetailsofPrimaryCaregivers_PrimaryCareGivers_EmploymentStatus"]);
                    if (dr["PartCDetailsofPrimaryCaregivers_Other_Occupation"].ToString() != "")
                        OtherCare += string.Format(", {0}", dr["PartCDetailsofPrimaryCaregivers_Other_Occupation"]);
                    if (dr["PartCDetailsofPrimaryCaregivers_PrimaryCareGivers_IfStudyingorWorkingNameofSchoolorInstitution"].ToString() != "")
                        OtherCare += string.Format(", {0}", dr["PartCDetailsofPrimaryCaregivers_PrimaryCareGivers_IfStudyingorWorkingNameofSchoolorInstitution"]);
                    
                    // AppendLine adds a plain newline after each entry, which HTML renders as a
                    // space; the separation the reader sees comes from the leading <br/>.
                    builder.AppendLine(OtherCare);
                    count++;
                }
            }
            // loop through the other family table
            foreach (DataRow dr in dtOtherFamily.Rows)
            {
                // Other household members continue the same counter, so with two listed caregivers
                // the first family member is number 4.
                if (dr["HouseholdFamilyMemberDetails_DetailsofOtherHouseholdFamilyMembers_RelationshiptoApplicant"].ToString() != "")
                {
                    string OtherFamily = "<br/>" + count + ". ";
                    OtherFamily += string.Format("{0}, ", dr["HouseholdFamilyMemberDetails_DetailsofOtherHouseholdFamilyMembers_RelationshiptoApplicant"]);
                    OtherFamily += string.Format("{0}", dr["HouseholdFamilyMemberDetails_Other_Age"]);
                    if (dr["HouseholdFamilyMemberDetails_Other_HighestEducationalQualification"].ToString() != "")
                        OtherFamily += string.Format(", {0}", dr["HouseholdFamilyMemberDetails_Other_HighestEducationalQualification"]);
                    if (dr["HouseholdFamilyMemberDetails_Other_EmploymentType"].ToString() != "")
                        OtherFamily += string.Format(", {0}", dr["HouseholdFamilyMemberDetails_Other_EmploymentType"]);
                    if (dr["HouseholdFamilyMemberDetails_Details_Occupation"].ToString() != "")
                        OtherFamily += string.Format(", {0}", dr["HouseholdFamilyMemberDetails_Details_Occupation"]);
                    if (dr["HouseholdFamilyMemberDetails_DetailsofOtherHouseholdFamilyMembers_IfStudyingorWorkingNameofSchoolorInstitution"].ToString() != "")
                        OtherFamily += string.Format(", {0}", dr["HouseholdFamilyMemberDetails_DetailsofOtherHouseholdFamilyMembers_IfStudyingorWorkingNameofSchoolorInstitution"]);
                    builder.AppendLine(OtherFamily);
                    count++;
                }
            }
            template = template.Replace("{household.composition}", builder.ToString());
            template = template.Replace("{household.dwelling}", drHouseholdFamily["ApplicantInformation_ApplicantInformation_TypeofDwelling"].ToString());
            template = template.Replace("{household.parentRelationship}", drHouseholdFamily["ApplicantInformation_ApplicantInformation_ApplicantParentsMaritalStatus"].ToString());
            
            // monthlyIncome
            template = template.Replace("{monthlyIncome.grossHousehold}", drHouseholdFamily["PartDHouseholdFinances_MonthlyHouseholdIncomeContributions_PortionofTotalMonthlyIncomeContributedtoHouseholdExpenses"].ToString());
            // Both the number of people and, on the next line, the per-capita income are copied as
            // stored; no value is computed here.
            template = template.Replace("{monthlyIncome.numberPersons}", drHouseholdFamily["PartCHouseholdMembers_PartCDETAILSOFHOUSEHOLDMEMBERS_Numberofpeoplelivinginthehome"].ToString());
            template = template.Replace("{monthlyIncome.pci}", drHouseholdFamily["PartDHouseholdFinances_MonthlyHouseholdIncomeContributions_PerCapitaIncome"].ToString());
            string monthlyHIncome = "";
            // Lists income types whose post-interview amount is non-blank and above zero, joined
            // with ", ": amounts 0, 1500 and 200 for types A, B and C give "B, C". A non-numeric
            // amount makes Convert.ToDecimal throw under the current culture.
            foreach (DataRow dr in dtMonthlyIncome.Rows) {
                if (dr["MonthlyHouseholdIncome_MonthlyHouseholdIncome_AmountPerMonthPostInterview"].ToString() != "" && Convert.ToDecimal(dr["MonthlyHouseholdIncome_MonthlyHouseholdIncome_AmountPerMonthPostInterview"].ToString()) > 0)
                {
                    if (monthlyHIncome != "")
                        monthlyHIncome = monthlyHIncome + ", ";
                    monthlyHIncome = monthlyHIncome + dr["MonthlyHouseholdIncome_MonthlyHouseholdIncome_TypeofIncome"].ToString();
                }
            }
            template = template.Replace("{monthlyIncome.source}", monthlyHIncome);
            // primarySchool 
            template = template.Replace("{primarySchool.primarySchool}", drHouseholdFamily["PartADETAILSOFAPPLICANT_PartADETAILSOFAPPLICANT_PrimarySchool"].ToString());
            // Fees and fee status are joined unconditionally, so two blank fields still produce ",
            // ".
            template = template.Replace("{primarySchool.fees}", drHouseholdFamily["ApplicantInformation_ApplicantInformation_SchoolFeesPerYear"].ToString() + ", " + drHouseholdFamily["ApplicantInformation_ApplicantInformation_SchoolFeeStatus"].ToString()); // primarySchool.fees
            template = template.Replace("{primarySchool.maths}", drHouseholdFamily["ApplicantInformation_ApplicantDocumentsReviewed_FinalGrade6Maths"].ToString()); // primarySchool.maths
            template = template.Replace("{primarySchool.english}", drHouseholdFamily["ApplicantInformation_ApplicantDocumentsReviewed_FinalGrade6English"].ToString()); // primarySchool.english
            template = template.Replace("{primarySchool.reference}", drHouseholdFamily["ApplicantInformation_ApplicantDocumentsReviewed_PrimarySchoolReference"].ToString()); // primarySchool.reference

            // other
            string leadership = "";
            // Joins leadership entries with ", ", adding the separator only when both the list so
            // far and the new entry are non-empty: "Prefect", "" and "Captain" give "Prefect,
            // Captain".
            foreach (DataRow dr in dtSchool.Rows)
            {
                if (leadership != "" && dr["LeadershipExperience_LeadershipExperience_LeadershipExperience"].ToString() != "")
                    leadership += ", ";
                leadership += string.Format("{0}", dr["LeadershipExperience_LeadershipExperience_LeadershipExperience"]);
            }
            template = template.Replace("{other.leadership}", leadership);
            string extramural = "";
            // Same joining rule as the leadership list, applied to extramural activities.
            foreach (DataRow dr in dtExtramurals.Rows)
            {
                if (extramural != "" && dr["Extramurals_ExtramuralsGroup_Extramural"].ToString() != "")
                    extramural += ", ";
                extramural += string.Format("{0}", dr["Extramurals_ExtramuralsGroup_Extramural"]);
            }
            template = template.Replace("{other.extramural}", extramural);
            template = template.Replace("{other.career}", drHouseholdFamily["ApplicantInformation_ApplicantInformation_CurrentCareerInterest"].ToString()); // other.career
            // Each placeholder is replaced on the first result row; later rows find no tags left,
            // so only the first row's scores appear. With no rows the result tags remain as
            // literal text.
            foreach (DataRow dr in dtResults.Rows)
            {
                template = template.Replace("{results.maths}", dr["ApplicantSBFExamResults_SBFExamResults_SBFMaths"].ToString()); // results.maths
                template = template.Replace("{results.nonVerbal}", dr["ApplicantSBFExamResults_SBFExamResults_NonVerbal"].ToString()); // results.nonVerbal
                template = template.Replace("{results.quantitative}", dr["ApplicantSBFExamResults_SBFExamResults_Quantitative"].ToString()); // results.quantitative
                template = template.Replace("{results.english}", dr["ApplicantSBFExamResults_SBFExamResults_SBFEnglish"].ToString()); // results.english
                template = template.Replace("{results.verbal}", dr["ApplicantSBFExamResults_SBFExamResults_Verbal"].ToString()); // results.verbal
                template = template.Replace("{results.essay}", dr["ApplicantSBFExamResults_SBFExamResults_SBFEssay"].ToString()); // results.essay
                template = template.Replace("{results.interview}", dr["ApplicantSBFExamResults_SBFExamResults_Interview"].ToString()); // results.interview
                template = template.Replace("{results.groupAssessment}", dr["ApplicantSBFExamResults_SBFExamResults_GroupAssessment"].ToString()); // results.groupAssessment
            }
            // Recommendation, strengths and concerns come from interview fields on the application
            // row rather than from the results table.
            template = template.Replace("{status.recommendation}", drHouseholdFamily["Results_ApplicantInterview_CandidateStatus"].ToString()); // status.recommendation
            template = template.Replace("{status.strengths}", drHouseholdFamily["Results_ApplicantInterview_Strengths"].ToString()); // status.strengths
            template = template.Replace("{status.concerns}", drHouseholdFamily["Results_ApplicantInterview_Concerns"].ToString()); // status.concerns
            // Boarding recommendation and its rationale are always joined by ", ", even when
            // either one is blank.
            template = template.Replace("{status.boarding}", drHouseholdFamily["ApplicantInformation_ApplicantInformation_BoardingRecommendation"].ToString() + ", " + drHouseholdFamily["ApplicantInformation_ApplicantInformation_RationaleForBoardingRecommendation"].ToString()); // status.boarding

            // others
            string otherscholar = "";
            // Scholarship rows with a name are written as "name, status, decision date", separated
            // by "<br/> "; rows without a name are skipped entirely.
            foreach (DataRow dr in dtScholarships.Rows)
            {
                if (dr["OtherScholarships_OtherScholarships_Scholarship"].ToString() != "")
                {
                    if (otherscholar != "")
                        otherscholar += "<br/> ";
                    otherscholar += string.Format("{0}, {1}, {2}", dr["OtherScholarships_OtherScholarships_Scholarship"], dr["OtherScholarships_OtherScholarships_Status"], dr["OtherScholarships_OtherScholarships_DecisionDate"]);
                }
            }
            template = template.Replace("{otherApplications.scholarships}", otherscholar); // otherApplications.scholarships

            string highSchool = "";
            // High school applications follow the same pattern with "school, decision date"
            // entries from dtCommunity.
            foreach (DataRow dr in dtCommunity.Rows)
            {
                if (dr["HighSchoolApplication_HighSchoolApplication_HighSchool"].ToString() != "")
                {
                    if (highSchool != "")
                        highSchool += "<br/> ";
                    highSchool += string.Format("{0}, {1}", dr["HighSchoolApplication_HighSchoolApplication_HighSchool"], dr["HighSchoolApplication_HighSchoolApplication_DecisionDate"]);
                }
            }
            template = template.Replace("{otherApplications.highSchools}", highSchool); // otherApplications.highSchools

            // comments
            template = template.Replace("{comments.expenditure}", drHouseholdFamily["PartDHouseholdFinances_PartDDetailsofHouseholdFinances_IncomeExpenditureAssetComments"].ToString()); // comments.expenditure
            template = template.Replace("{comments.sumExpenses}", drHouseholdFamily["PartDHouseholdFinances_PartDDetailsofHouseholdFinances_ReportExpenseTotal"].ToString()); // comments.sumExpenses
            template = template.Replace("{comments.interview}", drHouseholdFamily["Results_ApplicantInterview_InterviewComments"].ToString()); // comments.interview
            template = template.Replace("{comments.partner}", drHouseholdFamily["Results_ApplicantInterview_SuggestedSchools"].ToString()); // comments.partner
            template = template.Replace("{comments.essay}", drHouseholdFamily["ApplicantInformation_ApplicantDocumentsReviewed_SBFEssayComments"].ToString()); // comments.essay
            template = template.Replace("{comments.general}", drHouseholdFamily["Results_ApplicantInterview_GeneralComments"].ToString()); // comments.general

            // boarding
            template = template.Replace("{boarding.notConductive}", drHouseholdFamily["ApplicantInformation_ApplicantInformation_IsThereAnyReasonWhyTheHomeEnvironmentIsNotConduciveToStudying"].ToString()); // boarding.notConductive
            // Each travel tag reads "duration, mode" from two separate fields, one pair per
            // destination, joined even when blank.
            template = template.Replace("{boarding.ssTravel}", drHouseholdFamily["ApplicantInformation_ApplicantInformation_HowLongWouldItTakeForTheApplicantToTravelFromHomeToaSchoolInTheSouthernSuburbs"].ToString() + ", " + drHouseholdFamily["ApplicantInformation_ApplicantInformation_HowWouldTheApplicantTravelFromHomeToaSchoolInTheSouthernSuburbs"].ToString()); // boarding.ssTravel
            template = template.Replace("{boarding.cbTravel}", drHouseholdFamily["ApplicantInformation_ApplicantInformation_HowLongWouldItTakeApplicantToTravelFromHomeToaSchoolInCampsBay"].ToString() + ", " + drHouseholdFamily["ApplicantInformation_ApplicantInformation_HowWouldTheApplicantTravelFromHomeToaSchoolInCampsBay"].ToString()); // boarding.cbTravel
            template = template.Replace("{boarding.parent}", drHouseholdFamily["ApplicantInformation_ApplicantInformation_IfBoardingIsToBeLookedAtIsThereParentSupport"].ToString()); // boarding.parent

            // doc
            template = template.Replace("{doc.communityLeaderRef}", drHouseholdFamily["ApplicantInformation_ApplicantDocumentsReviewed_CommunityLeaderReference"].ToString()); // doc.communityLeaderRef
            // Reads the same PrimarySchoolReference column already used for
            // {primarySchool.reference}.
            template = template.Replace("{doc.primarySchoolRef}", drHouseholdFamily["ApplicantInformation_ApplicantDocumentsReviewed_PrimarySchoolReference"].ToString()); // doc.primarySchoolRef
            template = template.Replace("{doc.knowYou}", drHouseholdFamily["ApplicantInformation_ApplicantDocumentsReviewed_Gettingtoknow"].ToString()); // doc.knowYou
            template = template.Replace("{doc.grade6}", drHouseholdFamily["ApplicantInformation_ApplicantDocumentsReviewed_Grade6Report"].ToString()); // doc.grade6
            template = template.Replace("{doc.absent}", drHouseholdFamily["ApplicantInformation_ApplicantDocumentsReviewed_DaysAbsentlastyear"].ToString()); // doc.absent

            string yearPast = "";
            // DataRow returns DBNull.Value rather than null for an empty cell, so TryParse is the
            // real guard. A parsable year Y becomes Y minus 1, while a blank or non-numeric year
            // leaves {doc.yearPast} empty.
            if (drHouseholdFamily["PartADETAILSOFAPPLICANT_PartADETAILSOFAPPLICANT_ApplicationYear"] != null)
            {
                int year = 0;
                if (int.TryParse(drHouseholdFamily["PartADETAILSOFAPPLICANT_PartADETAILSOFAPPLICANT_ApplicationYear"].ToString(), out year))
                {
                    yearPast = (year - 1).ToString();
                }
            }
            template = template.Replace("{doc.yearPast}", yearPast); // doc.yearPast

            // notes
            string partA = "";
            // Note captions are joined with ". " in the newest-first order set by the dateSaved
            // DESC query, so captions Called and Visited give "Called. Visited"; a blank caption
            // adds no separator.
            foreach (DataRow dr in dtTemplateParent.Rows)
            {
                if (partA != "" && dr["caption"].ToString() != "")
                    partA += ". ";
                partA += string.Format("{0}", dr["caption"]);
            }
            template = template.Replace("{notes.partA}", partA); // notes.partA

            string partB = "";
            // Parts B, C and D repeat the part A joining rule, each on its own note table.
            foreach (DataRow dr in dtPrimaryCaregiver.Rows)
            {
                if (partB != "" && dr["caption"].ToString() != "")
                    partB += ". ";
                partB += string.Format("{0}", dr["caption"]);
            }
            template = template.Replace("{notes.partB}", partB); // notes.partB

            string partC = "";
            foreach (DataRow dr in dtHouseholdFamily.Rows)
            {
                if (partC != "" && dr["caption"].ToString() != "")
                    partC += ". ";
                partC += string.Format("{0}", dr["caption"]);
            }
            template = template.Replace("{notes.partC}", partC); // notes.partC

            string partD = "";
            foreach (DataRow dr in dtPartDNotes.Rows)
            {
                if (partD != "" && dr["caption"].ToString() != "")
                    partD += ". ";
                partD += string.Format("{0}", dr["caption"]);
            }
            template = template.Replace("{notes.partD}", partD); // notes.partD

            // The header row is always written, so when no member has a note the tag becomes a
            // table holding only its heading.
            string familymember = "<table style=\"width:100%;\"><tbody><tr><td style=\"border: 1px solid #a5a5a5; background-color: #d8d8d8;\"><span style=\"font-family:'MS Sans Serif';\"><strong><span style=\"color:#c00000; font-size: 12px;\">&nbsp;Family Member Notes</span></strong></span></td></tr>";
            foreach (DataRow dr in dtCaregivers.Rows)
            {
                // Each caregiver with a non-empty checklist note adds a two-cell row of
                // relationship and note, in table order; caregivers are listed before other family
                // members.
                if (dr["PartCDetailsofPrimaryCaregivers_DocumentChecklistforPrimaryCaregiver_Note"].ToString() != "")
                {
                    familymember += string.Format("<tr><td style=\"width:50%; border: 1px solid #a5a5a5; font-size: 12px; font-family: 'MS Sans Serif';\">{0}</td>", dr["PartCDetailsofPrimaryCaregivers_PrimaryCareGivers_RelationshiptoApplicant"]);
                    familymember += string.Format("<td style=\"width:50%; border: 1px solid #a5a5a5; font-size: 12px; font-family: 'MS Sans Serif';\">{0}</td></tr>", dr["PartCDetailsofPrimaryCaregivers_DocumentChecklistforPrimaryCaregiver_Note"]);
                }
            }
            foreach (DataRow dr in dtOtherFamily.Rows)
            {
                // Other family members use their own note and relationship columns but the same
                // row layout.
                if (dr["HouseholdFamilyMemberDetails_DocumentChecklistforHouseholdFamilyChecklist_Note"].ToString() != "")
                {
                    familymember += string.Format("<tr><td style=\"width:50%; border: 1px solid #a5a5a5; font-size: 12px; font-family: 'MS Sans Serif';\">{0}</td>", dr["HouseholdFamilyMemberDetails_DetailsofOtherHouseholdFamilyMembers_RelationshiptoApplicant"]);
                    familymember += string.Format("<td style=\"width:50%; border: 1px solid #a5a5a5; font-size: 12px; font-family: 'MS Sans Serif';\">{0}</td></tr>", dr["HouseholdFamilyMemberDetails_DocumentChecklistforHouseholdFamilyChecklist_Note"]);
                }
            }
            // Closes the table opened in the initial string; both loops only append complete rows,
            // so the markup stays balanced.
            familymember += "</tbody></table>";

            template = template.Replace("{notes.familyMembers}", familymember); // notes.familyMembers

            return template;
        }
        /// <summary>
        /// Replaces "{Column}" with the first row's value for every column whose name contains an
        /// underscore, so plain columns such as itemID are never treated as tags. Any failure is
        /// passed to exception.HandleException and the content is returned with whatever
        /// replacements finished before the error.
        /// </summary>
        private static string ReplaceTempTagsFromTable(string content, DataTable dt)
        {
            try
            {
                foreach (DataColumn columnItem in dt.Columns)
                {
                    if (!columnItem.ColumnName.Contains("_")) continue;
                    // Rows[0] throws on an empty table; the catch below logs that and returns the
                    // content unchanged.
                    string cellValue = dt.Rows[0][columnItem].ToString();
                    // Only the HighSchoolAggregate column gains a percent sign, and only when
                    // non-empty: "85" becomes "85%".
                    if (cellValue != string.Empty && columnItem.ColumnName == "StudentReport_AdditionalStudentReportInformation_HighSchoolAggregate")
                        cellValue += "%";
                    // Only "\n" is converted, so a "\r\n" line end becomes "\r<br />", which still
                    // renders as one break.
                    cellValue = cellValue.Replace("\n", "<br />");
                    // string.Replace is ordinal, so a template tag must match the column name
                    // exactly, case included.
                    content = content.Replace("{" + columnItem.ColumnName + "}", cellValue);
                }
                return content;
            }
            catch (Exception ex)
            {
                exception.HandleException("customAction:", MethodBase.GetCurrentMethod().Name, ex, null, true);
                return content;
            }
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL string literal: a'b
        /// becomes a''b. Null becomes an empty string.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// Loads the SBF Student Profile template, gets the profile row and two child tables for
        /// profileItemId, fills the picture, matriculation year and GPA tags, then replaces tags
        /// named after columns, profile columns first so they win over application columns of the
        /// same name, before stripping leftover brace tags. The report table is used only for the
        /// GPA. Errors during column replacement are only logged, leaving those tags to the cleanup
        /// loop.
        /// </summary>
        public static string GenerateSBFStudentProfileReport(int profileSurfaceId, int profileItemId)
        {
            // Get the html content
            // Need to replace Generic tags, Then Tables
            string content = string.Empty;
            // The last template named SBF Student Profile wins; without one, content is empty and
            // the method returns an empty string.
            foreach (oTemplate objTemplate in xData.GetTypedByCriteriaSpecific("recId", typeof(oTemplate), "templateName", "SBF Student Profile", "", "pal_", false, null))
            {
                content = objTemplate.templateContent;
            }

            // SURFACE: Profile + report + additional reports.
            int profileSurfaceId_QueryName_surface_Applicant = 3101;
            int profileSurfaceId_QueryName_surface_Application = 3048;

            // Rows[0] of this table is read below without a row check, so the profile item must
            // exist.
            DataTable dtProfileSurface = xData.GetSurfaceQueryItemData(profileSurfaceId, profileItemId, false);
            DataTable dtApplicationSurface = xData.GetChildSurfaceQueryData(profileSurfaceId_QueryName_surface_Applicant, profileItemId, true, 0, false);
            DataTable dtReportSurface = xData.GetChildSurfaceQueryData(profileSurfaceId_QueryName_surface_Application, profileItemId, true, 0, false);


            // Replace Generic tags
            content = content.Replace("src=\"/images/", "src=\"" + System.Configuration.ConfigurationManager.AppSettings["WebAddy"].ToString() + "/images/");

            string profilePicture = string.Empty;
            // The column check avoids an ArgumentException on surfaces without a picture field,
            // but an empty profile table would still throw on Rows[0].
            if (dtProfileSurface.Columns["ProfileHeader_ProfilePicture"] != null)
                profilePicture = dtProfileSurface.Rows[0]["ProfileHeader_ProfilePicture"].ToString();
            // Only a stored file name is expanded into a full URL; a blank value replaces
            // {StudentPic} with an empty string.
            if (profilePicture != string.Empty)
                profilePicture = System.Configuration.ConfigurationManager.AppSettings["WebAddy"].ToString() + "/upload/surface/" + profilePicture;
            content = content.Replace("{StudentPic}", profilePicture);


            string yearmatriculated = string.Empty;
            // Matriculation year is the intake year plus 4, so intake N shows N+4. Zero, negative,
            // blank or non-numeric intake years leave the tag empty.
            if (dtProfileSurface.Columns["ProfileHeader_IntakeYear"] != null)
            {
                int intakeYear = 0;
                int.TryParse(dtProfileSurface.Rows[0]["ProfileHeader_IntakeYear"].ToString(), out intakeYear);
                if (intakeYear > 0)
                    yearmatriculated = (intakeYear + 4).ToString();
            }
            content = content.Replace("{YearMatriculated}", yearmatriculated);

            int gpa = 0;
            // GPA is looked for only when the report table has rows and all three review columns,
            // so other surfaces simply get an empty {GPA}.
            if (dtReportSurface.Rows.Count > 0 && dtReportSurface.Columns["Alumni_TertiaryReview_CourseAggregate"] != null && dtReportSurface.Columns["Alumni_TertiaryReview_Semester"] != null
                && dtReportSurface.Columns["Alumni_TertiaryReview_Year"] != null)
            {

                // DataTable.Select keeps rows whose year equals the previous calendar year,
                // written as a quoted literal, and sorts by semester descending, so the first row
                // is the highest semester of that year in the column's sort order. With the
                // current year Y the filter reads Year = 'Y-1'.
                DataRow[] foundRows = dtReportSurface.Select("Alumni_TertiaryReview_Year = '" + DateTime.Now.AddYears(-1).Year.ToString() + "'", "Alumni_TertiaryReview_Semester DESC");

                if (foundRows != null && foundRows.Count() > 0)
                {
                    // Only whole numbers parse: "72" yields 72 and then "72%", while "72.5" or a
                    // blank leaves gpa at 0.
                    int.TryParse(foundRows[0]["Alumni_TertiaryReview_CourseAggregate"].ToString(), out gpa);
                }
            }
            
            // A zero GPA, whether parsed or simply not found, blanks the tag rather than printing
            // 0%.
            if (gpa > 0)
                content = content.Replace("{GPA}", gpa.ToString() + "%");
            else
                content = content.Replace("{GPA}", "");

           

            // Use Row to replace the tags in the template
            content = ReplaceTempTagsFromTable(content, dtProfileSurface);
            // use datatable to replace html content with surface data
            content = ReplaceTempTagsFromTable(content, dtApplicationSurface);

            // Clean up Generic Tags
            int iStart = content.IndexOf("{");
            int iEnd = content.IndexOf("}");
            // Removes leftover tags by taking the text from the first "{" to the first "}" and
            // deleting every copy of it, then searching again: "x{A}y{B}" becomes "xy". Braces
            // elsewhere in the template, including style rule bodies, are removed the same way.
            // The loop ends once no pair remains or the first "}" comes before the first "{",
            // which leaves any later tags untouched.
            while (iStart >= 0 && iEnd > 0 && iEnd > iStart && iEnd < content.Length)
            {
                string unusedcontrol = content.Substring(iStart, iEnd - iStart + 1);
                content = content.Replace(unusedcontrol, "");

                iStart = content.IndexOf("{");
                iEnd = content.IndexOf("}");
            }

            return content;
        }
        
        /// <summary>
        /// Generate a SBF Prep Programme Report
        /// </summary>
        /// <param name="surfaceItemId"></param>
        /// <returns></returns>
        public static string GenerateSBFPrepProgrammeReport(int surfaceItemId)
        {
            // Fills the SBF Prep Report template from one row returned by
            // sp_STUD_1_GetReportPrepPage. The last template with that name wins, and the
            // procedure must return at least one row, since Rows[0] is read without a check.
            string template = "";

            foreach (oTemplate objTemplate in xData.GetTypedByCriteriaSpecific("recId", typeof(oTemplate), "templateName", "SBF Prep Report", "", "pal_", false, null))
            {
                template = objTemplate.templateContent;
            }

            // The procedure receives one parameter, itemId, set to surfaceItemId.
            List<oDynamicParam> dynamicParams = new List<oDynamicParam>();
            oDynamicParam dynItem = new oDynamicParam();
            dynItem.paramDisplayName = "itemId";
            dynItem.paramObject = surfaceItemId;
            dynamicParams.Add(dynItem);

            // Called with the same recId key and pal_ prefix as the typed lookups elsewhere; only
            // the first row of the result is used.
            DataTable dtData = xData.GetTypedTableByProc("recId", typeof(oSurfaceFieldData), "sp_STUD_1_GetReportPrepPage", dynamicParams, "pal_", false);
          

            DataRow drData = dtData.Rows[0];

            // Logo and slogan paths stay site-relative; they are not expanded to absolute URLs
            // here.
            template = template.Replace("{companyImage}", "/upload/image/" + handler.ReturnSetup(false).logoUploaded);
            template = template.Replace("{companySlogan}", "/images/sbf_slogan.png");
            // Each data tag reads the column of the same name, which the procedure result must
            // contain; a missing column throws ArgumentException.
            template = template.Replace("{data.scholarName}", drData["scholarName"].ToString());
            template = template.Replace("{data.attendance}", drData["attendance"].ToString());
            template = template.Replace("{data.mathsTeachers}", drData["mathsTeachers"].ToString());
            template = template.Replace("{data.englishTeachers}", drData["englishTeachers"].ToString());
            template = template.Replace("{data.mathsComment}", drData["mathsComment"].ToString());
            template = template.Replace("{data.englishComment}", drData["englishComment"].ToString());
                      
            return template;
        }

        
        /// <summary>
        /// Function creates the PDF for an Open Surgery write-up
        /// Output: Returns True or False.
        /// </summary>
        /// <param name="openSurgeryName"> Open Surgery Name </param>
        /// <param name="bodyData"> Body of the Open Surgery </param>
        /// <param name="accountMain"> Account Main details </param>
        /// <param name="webAddress"> Webaddress </param>
        /// <param name="icd10"> ICD10 </param>
        /// <param name="statementPath"> PDF Export Path</param>
        /// <param name="statementFile"> PDF File Name </param>
        /// <returns></returns>
        public static bool CreateOpenSurgeryWriteUpTSP(string openSurgeryName, string bodyData, oAccount accountMain, string webAddress, string icd10, ref string statementPath, ref string statementFile)
        {
            // Assembles the write-up as header template plus body, writes it as a PDF under
            // ~/upload/documents/ and returns the converter's result. statementPath and
            // statementFile are assigned before conversion, so the caller receives them even when
            // conversion returns false. Any exception is rethrown as a new Exception carrying the
            // method name and the original message.
            bool rtnValue = false;

            try
            {               
                // Assign Template String together with Logo
                string template = string.Empty;              

                // Starts as an empty practice object so the merge below still runs, with empty
                // values, when no practice record of the fixed name exists.
                oMedicalPractice objMedicalPractice = new oMedicalPractice();
                // Select the header template
                foreach (oTemplate objTemplate in xData.GetTypedByCriteriaSpecific("recId", typeof(oTemplate), "templateName", "OS Header", "", "pal_", false, null))
                {
                    // The last OS Header template wins; with none the template stays empty, which
                    // later makes the body be converted on its own.
                    template = objTemplate.templateContent;
                }

                // Get the medical practice details
                foreach (oMedicalPractice thisMedicalPractice in xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalPractice), "name", "The Shoulder Practice", "", "pal_", false, null))
                {
                    // Only the first practice with that name is used.
                    objMedicalPractice = thisMedicalPractice;
                    break;
                }

                // Merge the medical practice details into the template
                framework_library.utils.MergeHTMData(ref template, utils.BuildFieldCodeList(objMedicalPractice, true));

                // accountMain must not be null; its patient number and names go straight into the
                // tags.
                template = template.Replace("{PatientNumber}", accountMain.patientNumber.ToString());
                template = template.Replace("{Patient}", accountMain.patientName + " " + accountMain.patientSurname);
                template = template.Replace("{WriteUpName}", openSurgeryName);
                template = template.Replace("{ICD10}", icd10);
                // format date
                template = template.Replace("{Date}", DateTime.Now.ToString("yyyy/MM/dd"));

                // webAddress serves both as the {WebAddress} text and as the base for the absolute
                // image URLs just below.
                template = template.Replace("{WebAddress}", webAddress);


                // Rewrites site-relative sources under /images/ and /upload/image/ to absolute
                // URLs under webAddress; other relative paths are left as they are.
                template = template.Replace("src=\"/images/", "src=\"" + webAddress + "/images/");
                template = template.Replace("src=\"/upload/image/", "src=\"" + webAddress + "/upload/image/");

                // Build the Write up Body
                string bodyContent = string.Empty;
                // With no header template the body is converted alone; otherwise it is placed at
                // {WriteUpBody} after all other tags were filled, so placeholder-like text inside
                // the body is never replaced.
                if (template == string.Empty)
                    bodyContent = bodyData;
                else
                    bodyContent = template.Replace("{WriteUpBody}", bodyData);

                // File name joins OpenSugery_, the stripped write-up name, the patient number,
                // stripped initials, a dot, the stripped surname and a timestamp: patient 123
                // gives OpenSugery_<name>_123_<initials>.<surname>_<stamp>.pdf. The hh in the
                // stamp is the 12-hour clock, so morning and afternoon times share the same
                // digits.
                statementFile = "OpenSugery_" + framework_library.utils.stripCharacters(openSurgeryName) + "_" + accountMain.patientNumber.ToString() + "_" + framework_library.utils.stripCharacters(accountMain.patientInitials) + "." + framework_library.utils.stripCharacters(accountMain.patientSurname) + "_" + DateTime.Now.ToString("yyyyMMddhhmmss") + ".pdf";
                // HttpContext.Current is null outside a web request, so this line throws when the
                // method runs without one.
                statementPath = HttpContext.Current.Server.MapPath("~/upload/documents/");
                utils.validateFolder(statementPath);

                rtnValue = framework_library.utils.ConvertHTMLToPDFFile(bodyContent, statementPath + statementFile, true, "", "", true, "", "");

                return rtnValue;
            }
            catch (Exception ex)
            {
                // The rethrown exception keeps only the message text; the original exception type
                // and stack trace are not passed on.
                throw new Exception(MethodBase.GetCurrentMethod().Name + ":" + ex.Message);
            }

        }

        /// <summary>
        /// Mails the supplier of order itemId the Style Order Email Template with an order PDF
        /// attached and the user in copy, then deletes the PDF. Returns false without sending when
        /// the order row or the supplier email is missing; exceptions are rethrown with the method
        /// name prefixed.
        /// </summary>
        public static bool OrderTemplateMail(int itemId, oUser user)
        {
            string template = string.Empty;
            string attachFileName = string.Empty;
            oEmail email = new oEmail();
            bool emailSent = false;
            try
            {
                // Joins the order to its supplier by supplier name, restricted to active rows of
                // surface 3070. itemId is an int, so only its digits enter the SQL text.
                string customQuery = "SELECT publ.itemID,Orders_OrderDetails_Attention,Orders_OrderDetails_StyleCode, SupplierProfile_SupplierName,SupplierProfile_OrderEmail, Orders_OrderDetails_OrderNumber, Orders_OrderDetails_OrderDate " +
                                     "FROM publ_Orders publ " +
                                     "inner join qt_Suppliers qt on publ.Orders_OrderDetails_Supplier = qt.SupplierProfile_SupplierName " +
                                     "where  publ.itemID = " + itemId.ToString() + " and publ.SurfaceId = 3070 and publ.isActive = 1";
                DataTable dtOrderData = xData.GetCustomTypedTable(customQuery, false);
                if (dtOrderData.Rows.Count > 0)
                {
                    // A blank or DBNull supplier email skips the whole send, leaving emailSent
                    // false.
                    if (!string.IsNullOrEmpty(Convert.ToString(dtOrderData.Rows[0]["SupplierProfile_OrderEmail"])))
                    {
                        // Takes the first type 7 template named Style Order Email Template; if
                        // none exists, template stays empty and an empty body is sent.
                        foreach (oTemplate objTemplate in xData.GetTypedByCriteriaSpecific("recId", typeof(oTemplate), "templateTypeId", "7", "", "pal_", false, null))
                        {
                            if (objTemplate.templateName == "Style Order Email Template")
                            {
                                template = objTemplate.templateContent;
                                break;
                            }
                        }

                        encryption encryption = new encryption("ENCRYPTION_KEY_PLACEHOLDER");
                        // The order's itemID is encrypted before it goes into the email, where
                        // {itemID} becomes "&ID=" followed by that value.
                        string itemID = encryption.encryptValue(Convert.ToString(dtOrderData.Rows[0]["itemID"]));
                        // A DBNull or unparsable order date makes Convert.ToDateTime throw, which
                        // the catch turns into the rethrown exception.
                        string orderDate = Convert.ToDateTime(dtOrderData.Rows[0]["Orders_OrderDetails_OrderDate"]).ToString("yyyy/MM/dd");
                        // AppSettings returns null for a missing WebAddy key and concatenation
                        // treats null as empty, so without the setting these src attributes stay
                        // relative instead of throwing.
                        template = template.Replace("src=\"/images", "src=\"" + System.Configuration.ConfigurationManager.AppSettings["WebAddy"] + "/images");
                        template = template.Replace("src=\"/upload", "src=\"" + System.Configuration.ConfigurationManager.AppSettings["WebAddy"] + "/upload");
                        template = template.Replace("{itemID}", "&ID=" + itemID);
                        template = template.Replace("{Name}", Convert.ToString(dtOrderData.Rows[0]["Orders_OrderDetails_Attention"]));
                        template = template.Replace("{OrderDate}", orderDate);
                        template = template.Replace("{OrderNumber}", Convert.ToString(dtOrderData.Rows[0]["Orders_OrderDetails_OrderNumber"]));
                        template = template.Replace("{username}", Convert.ToString(user.userDisplay));
                        oSetup manSetup = handler.ReturnSetup(false);
                        // The sender comes from the from application setting.
                        email.fromAddress = System.Configuration.ConfigurationManager.AppSettings["from"];
                        if (user.email != "")
                            email.ccAddress = user.email;
                        email.toAddress = Convert.ToString(dtOrderData.Rows[0]["SupplierProfile_OrderEmail"]);
                        email.Body = template;
                        // OrderPDFAttachment re-reads the order and returns the PDF file name, or
                        // an empty string when it finds no order row; only a non-empty name is
                        // attached.
                        string attachFile = OrderPDFAttachment(Convert.ToInt32(dtOrderData.Rows[0]["itemID"]));
                        if (!string.IsNullOrEmpty(attachFile))
                        {
                            attachFileName = HttpContext.Current.Server.MapPath("~/upload/documents/" + attachFile);
                            // The attachment list receives the full server path mapped from
                            // ~/upload/documents/.
                            email.Attachments.Add(attachFileName);
                        }
                        // The subject joins a fixed prefix with the style code and, in
                        // parentheses, the order number.
                        email.Subject = "Talrodor - Style : " + Convert.ToString(dtOrderData.Rows[0]["Orders_OrderDetails_StyleCode"]) + " (Order " + Convert.ToString(dtOrderData.Rows[0]["Orders_OrderDetails_OrderNumber"]) + ")";
                        emailSent = framework_library.communication.SendAnEmail(email, "");
                        // The PDF is deleted after the send attempt whether or not it succeeded;
                        // when nothing was attached the name is empty and File.Exists returns
                        // false.
                        if (System.IO.File.Exists(attachFileName))
                            System.IO.File.Delete(attachFileName);
                    }
                }
                // False when the order row or supplier email was missing, otherwise the result of
                // SendAnEmail.
                return emailSent;
            }
            catch (Exception ex)
            {
                throw new Exception(MethodBase.GetCurrentMethod().Name + ":" + ex.Message);
            }
        }

        /// <summary>
        /// Builds the order PDF: reads the order and supplier row, fills the Order PDF Template
        /// header, fetches detail lines from SP_OrderPDFDetails and, by supply type, appends one or
        /// more HTML tables after the template. Writes Order_&lt;order number&gt;_&lt;stamp&gt;.pdf
        /// under ~/upload/documents/ and returns that name, or an empty string when no active order
        /// row exists. Nothing is caught here, so errors reach the caller.
        /// </summary>
        public static string OrderPDFAttachment(int itemId)
        {
            string template = string.Empty;
            string pdfFileName = string.Empty;
            // Selects every column, since later branches read supply details such as intake year,
            // master size and marker maker from this same row.
            string customQuery = "SELECT * " +
                                 "FROM publ_Orders publ " +
                                 "inner join qt_Suppliers qt on publ.Orders_OrderDetails_Supplier = qt.SupplierProfile_SupplierName " +
                                 "where  publ.itemID = " + itemId.ToString() + " and publ.SurfaceId = 3070 and publ.isActive = 1";
            DataTable dtOrderData = xData.GetCustomTypedTable(customQuery, false);
            if (dtOrderData.Rows.Count > 0)
            {
                // The first type 7 template named Order PDF Template is used; without one the
                // tables are still appended, after an empty header.
                foreach (oTemplate objTemplate in xData.GetTypedByCriteriaSpecific("recId", typeof(oTemplate), "templateTypeId", "7", "", "pal_", false, null))
                {
                    if (objTemplate.templateName == "Order PDF Template")
                    {
                        template = objTemplate.templateContent;
                        break;
                    }
                }
                string orderDate = Convert.ToDateTime(dtOrderData.Rows[0]["Orders_OrderDetails_OrderDate"]).ToString("yyyy/MM/dd");
                template = template.Replace("src=\"/images", "src=\"" + System.Configuration.ConfigurationManager.AppSettings["WebAddy"] + "/images");
                template = template.Replace("{SupplierName}", Convert.ToString(dtOrderData.Rows[0]["SupplierProfile_SupplierName"]));
                template = template.Replace("{Attention}", Convert.ToString(dtOrderData.Rows[0]["Orders_OrderDetails_Attention"]));
                // Delivery and order dates must hold convertible values; DBNull makes
                // Convert.ToDateTime throw.
                template = template.Replace("{DeliveryDate}", Convert.ToDateTime(dtOrderData.Rows[0]["Orders_OrderDetails_DeliveryDate"]).ToString("yyyy/MM/dd"));
                template = template.Replace("{Note}", Convert.ToString(dtOrderData.Rows[0]["Orders_OrderDetails_Instructions"]));
                // Content BrandName
                template = template.Replace("{BrandName}", Convert.ToString(dtOrderData.Rows[0]["Orders_OrderDetails_Brand"]));
                template = template.Replace("{OrderDate}", orderDate);
                template = template.Replace("{OrderNumber}", Convert.ToString(dtOrderData.Rows[0]["Orders_OrderDetails_OrderNumber"]));
                template = template.Replace("{StyleCode}", Convert.ToString(dtOrderData.Rows[0]["Orders_OrderDetails_StyleCode"]));
                // {Print} becomes "Amended : " plus the amendment date when one is stored, and
                // empty otherwise.
                if (string.IsNullOrEmpty(dtOrderData.Rows[0]["Orders_OrderDetails_AmendmentDate"].ToString()))
                    template = template.Replace("{Print}", "");
                else
                    template = template.Replace("{Print}", "Amended : " + Convert.ToDateTime(dtOrderData.Rows[0]["Orders_OrderDetails_AmendmentDate"]).ToString("yyyy/MM/dd"));
                // Supply type stays text for the switch and is also converted to int for the
                // procedure; a blank or non-numeric value throws FormatException at that
                // conversion.
                string suppyType = Convert.ToString(dtOrderData.Rows[0]["Orders_OrderDetails_SupplyType"]);

                List<oDynamicParam> dynamicParams = new List<oDynamicParam>();
                oDynamicParam dynItem = new oDynamicParam();
                // The order's itemID and order number go in as text, the supply type as an int.
                dynItem.paramDisplayName = "ParentSurfaceItemId";
                dynItem.paramObject = Convert.ToString(dtOrderData.Rows[0]["itemID"]);
                dynamicParams.Add(dynItem);
                oDynamicParam dynOrder = new oDynamicParam();
                dynOrder.paramDisplayName = "OrderNo";
                dynOrder.paramObject = Convert.ToString(dtOrderData.Rows[0]["Orders_OrderDetails_OrderNumber"]);
                dynamicParams.Add(dynOrder);
                oDynamicParam dynSupplyType = new oDynamicParam();
                dynSupplyType.paramDisplayName = "SupplyType";
                dynSupplyType.paramObject = Convert.ToInt32(suppyType);
                dynamicParams.Add(dynSupplyType);

                DataTable dtOrderPDFDetails = xData.GetTypedTableByProc("recId", typeof(oSurfaceFieldData), "SP_OrderPDFDetails", dynamicParams, "pal_", false);

                StringBuilder sbOrderDetails = new StringBuilder();
                // Running total of the Total Price column, printed at the foot of each priced
                // table. The Convert.ToDecimal calls below throw on a DBNull price.
                decimal details = 0;


                // Most cases fill {FABRICORDER} with an order-type title, rename columns for
                // display and append tables to the end of the HTML. An unmatched supply type adds
                // no table and leaves that tag as text.
                switch (suppyType)
                {
                    case "1086":  // FABRIC ORDER
                        template = template.Replace("{FABRICORDER}", "FABRIC ORDER");
                        sbOrderDetails.Append("<table cellpadding='5' cellspacing='0' style='width:100%; border: 1px solid #ccc;font-size: 9pt;font-family:Arial'>");
                        // Add Header Row.
                        sbOrderDetails.Append("<tr>");
                        // Add Column
                        foreach (DataColumn col in dtOrderPDFDetails.Columns)
                        {
                            // Renaming changes the DataTable's own column names, so the row loop
                            // below must test display names such as "Total Price"; DataTable
                            // throws DuplicateNameException if two columns end up with the same
                            // name.
                            col.ColumnName = col.ColumnName.Replace("OrderFabrics_FabricDetails_", "").ToString();
                            switch (col.ColumnName)
                            {
                                case "SupplierReference":
                                    col.ColumnName = "Supplier Reference";
                                    sbOrderDetails.Append("<th style='width:10%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                                    break;
                                case "QualityReference":
                                    col.ColumnName = "Quality Reference";
                                    sbOrderDetails.Append("<th style='width:9%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                                    break;
                                case "TotalPrice":
                                    col.ColumnName = "Total Price";
                                    sbOrderDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                                    break;
                                case "Extra":
                                    col.ColumnName = "Extra %";
                                    sbOrderDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                                    break;
                                case "TotalMeters":
                                    col.ColumnName = "Total Meters";
                                    sbOrderDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                                    break;
                                case "Description":
                                    sbOrderDetails.Append("<th style='width:8%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                                    break;
                                default:
                                    sbOrderDetails.Append("<th style='width:6%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                                    break;
                            }
                        }
                        sbOrderDetails.Append("</tr>");
                        // Add Rows.
                        if (dtOrderPDFDetails.Rows.Count > 0)
                        {
                            foreach (DataRow row in dtOrderPDFDetails.Rows)
                            {
                                sbOrderDetails.Append("<tr>");
                                foreach (DataColumn col in dtOrderPDFDetails.Columns)
                                {
                                    // Sums prices across rows: 100.50 and 20 give 120.50, printed
                                    // with the current culture's decimal format.
                                    if (col.ColumnName == "Total Price")
                                        details += Convert.ToDecimal(row[col.ColumnName]);
                                    // Text columns are left-aligned; every other column, prices
                                    // included, is centred.
                                    if (col.ColumnName == "Supplier Reference" || col.ColumnName == "Quality Reference" || col.ColumnName == "Description" || col.ColumnName == "Colour")
                                        sbOrderDetails.Append("<td style='border: 1px solid #ccc;font-family:Arial'>" + row[col.ColumnName].ToString() + "</td>");
                                    else
                                        sbOrderDetails.Append("<td style='border: 1px solid #ccc;text-align:center;font-family:Arial'>" + row[col.ColumnName].ToString() + "</td>");
                                }
                                sbOrderDetails.Append("</tr>");
                            }
                        }
                        else
                        {
                            sbOrderDetails.Append("<tr>");
                            sbOrderDetails.Append("<td colspan='10' style='border: 1px solid #ccc;text-align:center;font-family:Arial'> No data available in table</td>");
                            sbOrderDetails.Append("</tr>");
                        }
                        // The label spans 9 columns so the total value falls under the tenth.
                        sbOrderDetails.Append("<td colspan='9' style='border:1px solid #ccc;text-align:right;font-family:Arial'><strong>Total Amount (Excl. VAT): R <strong></td>");
                        sbOrderDetails.Append("<td style='border:1px solid #ccc;text-align:center;font-family:Arial'>" + details.ToString() + "</td>");
                        sbOrderDetails.Append("</table>");
                        // Tables go after the filled template rather than into a placeholder, so
                        // they follow all header content in the PDF.
                        template += sbOrderDetails.ToString();
                        break;
                    case "1083":  //BINDING ORDER
                        template = template.Replace("{FABRICORDER}", "BINDING ORDER");
                        sbOrderDetails.Append("<table cellpadding='5' cellspacing='0' style='width:100%;border: 1px solid #ccc;font-size: 9pt;font-family:Arial'>");
                        // Add Header Row.
                        sbOrderDetails.Append("<tr>");
                        // Add Column
                        foreach (DataColumn col in dtOrderPDFDetails.Columns)
                        {
                            // Binding orders repeat the fabric layout with binding column names,
                            // and all their data cells are left-aligned.
                            col.ColumnName = col.ColumnName.Replace("OrderBinding_BindingDetails_", "").ToString();
                            if (col.ColumnName == "FabricQualityReference")
                            {
                                col.ColumnName = "Fabric Quality Reference";
                                sbOrderDetails.Append("<th style='width:10%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "FabricDescription")
                            {
                                col.ColumnName = "Fabric Description";
                                sbOrderDetails.Append("<th style='width:10%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "FabricColour")
                            {
                                col.ColumnName = "Fabric Colour";
                                sbOrderDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "BindingDescription")
                            {
                                col.ColumnName = "Binding Description";
                                sbOrderDetails.Append("<th style='width:8%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "TotalPrice")
                            {
                                col.ColumnName = "Total Price";
                                sbOrderDetails.Append("<th style='width:6%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else
                            {
                                sbOrderDetails.Append("<th style='width:6%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                        }
                        sbOrderDetails.Append("</tr>");
                        // Add Rows.
                        if (dtOrderPDFDetails.Rows.Count > 0)
                        {
                            foreach (DataRow row in dtOrderPDFDetails.Rows)
                            {
                                sbOrderDetails.Append("<tr>");
                                foreach (DataColumn col in dtOrderPDFDetails.Columns)
                                {
                                    if (col.ColumnName == "Total Price")
                                    {
                                        details += Convert.ToDecimal(row[col.ColumnName]);
                                    }
                                    sbOrderDetails.Append("<td style='border: 1px solid #ccc;font-family:Arial'>" + row[col.ColumnName].ToString() + "</td>");
                                }
                                sbOrderDetails.Append("</tr>");
                            }
                        }
                        else
                        {
                            sbOrderDetails.Append("<tr>");
                            sbOrderDetails.Append("<td colspan='10' style='border: 1px solid #ccc;text-align:center;font-family:Arial'> No data available in table</td>");
                            sbOrderDetails.Append("</tr>");
                        }
                        sbOrderDetails.Append("<td colspan='9' style='border:1px solid #ccc;text-align:right;font-family:Arial'><strong>Total Amount (Excl. VAT): R <strong></td>");
                        sbOrderDetails.Append("<td style='border:1px solid #ccc;text-align:center;font-family:Arial'>" + details.ToString() + "</td>");
                        sbOrderDetails.Append("</table>");
                        template += sbOrderDetails.ToString();
                        break;
                    case "1084":  // CMT ORDER
                        template = template.Replace("{FABRICORDER}", "CMT ORDER");
                        sbOrderDetails.Append("<table cellpadding='5' cellspacing='0' style='width:100%;border: 1px solid #ccc;font-size: 9pt;font-family:Arial'>");
                        // Add Header Row.
                        sbOrderDetails.Append("<tr>");
                        // Add Column
                        foreach (DataColumn col in dtOrderPDFDetails.Columns)
                        {
                            // CMT columns whose names match none of the tests below get no header
                            // cell, yet the row loop still writes a cell for every column.
                            col.ColumnName = col.ColumnName.Replace("OrderCMT_CMTDetails_", "").ToString();
                            if (col.ColumnName == "StyleDescription")
                            {
                                col.ColumnName = "Style Description";
                                sbOrderDetails.Append("<th style='width:10%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "StyleColour")
                            {
                                col.ColumnName = "Style Colour";
                                sbOrderDetails.Append("<th style='width:7%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "StyleUnits")
                            {
                                col.ColumnName = "Style Units";
                                sbOrderDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "OutworkRequired")
                            {
                                col.ColumnName = "Outwork Required";
                                sbOrderDetails.Append("<th style='width:7%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "CMTUnitPrice")
                            {
                                col.ColumnName = "CMT Unit Price";
                                sbOrderDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "StandardMinuteValue")
                            {
                                col.ColumnName = "SMV";
                                sbOrderDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "CMTUnitPrice")
                            {
                                col.ColumnName = "CMT Unit Price";
                                sbOrderDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "TotalPrice")
                            {
                                col.ColumnName = "Total Price";
                                sbOrderDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                        }
                        sbOrderDetails.Append("</tr>");
                        // Add Rows.
                        if (dtOrderPDFDetails.Rows.Count > 0)
                        {
                            foreach (DataRow row in dtOrderPDFDetails.Rows)
                            {
                                sbOrderDetails.Append("<tr>");
                                foreach (DataColumn col in dtOrderPDFDetails.Columns)
                                {
                                    if (col.ColumnName == "Total Price")
                                        details += Convert.ToDecimal(row[col.ColumnName]);
                                    // Price, SMV and unit price cells are centred; other CMT cells
                                    // stay left-aligned.
                                    if (col.ColumnName == "Total Price" || col.ColumnName == "SMV" || col.ColumnName == "CMT Unit Price")
                                        sbOrderDetails.Append("<td style='border: 1px solid #ccc;text-align:center;font-family:Arial'>" + row[col.ColumnName].ToString() + "</td>");
                                    else
                                        sbOrderDetails.Append("<td style='border: 1px solid #ccc;font-family:Arial'>" + row[col.ColumnName].ToString() + "</td>");
                                }                            
                                sbOrderDetails.Append("</tr>");
                            }
                        }
                        else
                        {
                            sbOrderDetails.Append("<tr>");
                            sbOrderDetails.Append("<td colspan='7' style='border: 1px solid #ccc;text-align:center;font-family:Arial'> No data available in table</td>");
                            sbOrderDetails.Append("</tr>");
                        }
                        // The CMT total label spans 6 columns before the value cell.
                        sbOrderDetails.Append("<td colspan='6' style='border:1px solid #ccc;text-align:right;font-family:Arial'><strong>Total Amount (Excl. VAT): R <strong></td>");
                        sbOrderDetails.Append("<td style='border:1px solid #ccc;text-align:center;font-family:Arial'>" + details.ToString() + "</td>");
                        sbOrderDetails.Append("</table>");
                        sbOrderDetails.Append("<br>");

                        template += sbOrderDetails.ToString();
                        StringBuilder sbCmtIntakeDetails = new StringBuilder();
                        sbCmtIntakeDetails.Append("<table style='width:100%;font-family:Arial'>");
                        sbCmtIntakeDetails.Append("<tr>");
                        sbCmtIntakeDetails.Append("<td style='width:18%;'><span style='font-size: 10pt;font-family:Arial;'><strong> Intake Year: </strong></span></td>");
                        // Intake year and month come from the order row read at the start, not
                        // from the detail procedure.
                        sbCmtIntakeDetails.Append("<td style='width:47%;'><span style='font-size: 10pt;font-family:Arial;'>" + Convert.ToString(dtOrderData.Rows[0]["Orders_SupplyDetails_CMTIntakeYear"]) + "</span></td>");
                        sbCmtIntakeDetails.Append("<td style='width:15%;'><span style='font-size: 10pt;font-family:Arial;'><strong> Intake Month: </strong></span></td>");
                        sbCmtIntakeDetails.Append("<td><span style='font-size: 10pt;font-family:Arial;'>" + Convert.ToString(dtOrderData.Rows[0]["Orders_SupplyDetails_CMTIntakeMonth"]) + "</span></td>");
                        sbCmtIntakeDetails.Append("</tr>");
                        sbCmtIntakeDetails.Append("</table>");
                        template += sbCmtIntakeDetails.ToString();
                        break;
                    case "1085":  // CUTTING ORDER
                        // Cuttings Fabric Details
                        template = template.Replace("{FABRICORDER}", "CUTTING ORDER");
                        // Cutting lines are read by a separate query on active surface 3080 rows
                        // matching the order's item id and escaped order number; the procedure
                        // result is not used for this table.
                        string orderCuttingQuery = "select OrderCutting_CuttingDetails_FabricQualityReference,OrderCutting_CuttingDetails_FabricDescription,OrderCutting_CuttingDetails_FabricColour," +
                                                   "OrderCutting_CuttingDetails_Width, OrderCutting_CuttingDetails_InternalRating,OrderCutting_CuttingDetails_MarkerRating from publ_OrderCutting where " +
                                                   "ParentSurfaceItemId= " + Convert.ToString(dtOrderData.Rows[0]["itemID"]) + " and OrderCutting_OrderDetails_OrderNumber='" +
                                                   EscapeSqlValue(Convert.ToString(dtOrderData.Rows[0]["Orders_OrderDetails_OrderNumber"])) + "' and surfaceId = 3080 and isActive = 1";
                        DataTable dtOrderCuttingDetails = xData.GetCustomTypedTable(orderCuttingQuery, false);
                        sbOrderDetails.Append("<table cellpadding='5' cellspacing='0' style='width:100%;border: 1px solid #ccc;font-size: 9pt;font-family:Arial'>");
                        // Add Header Row.
                        sbOrderDetails.Append("<tr>");
                        // Add Column
                        foreach (DataColumn col in dtOrderCuttingDetails.Columns)
                        {
                            col.ColumnName = col.ColumnName.Replace("OrderCutting_CuttingDetails_", "").ToString();
                            if (col.ColumnName == "FabricQualityReference")
                            {
                                col.ColumnName = "Fabric Quality Reference";
                                sbOrderDetails.Append("<th style='width:10%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "FabricDescription")
                            {
                                col.ColumnName = "Fabric Description";
                                sbOrderDetails.Append("<th style='width:10%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "FabricColour")
                            {
                                col.ColumnName = "Fabric Colour";
                                sbOrderDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "InternalRating")
                            {
                                col.ColumnName = "Internal Rating";
                                sbOrderDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "MarkerRating")
                            {
                                col.ColumnName = "Marker Rating";
                                sbOrderDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else
                            {
                                sbOrderDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                        }
                        sbOrderDetails.Append("</tr>");
                        // Add Rows.
                        if (dtOrderCuttingDetails.Rows.Count > 0)
                        {
                            foreach (DataRow row in dtOrderCuttingDetails.Rows)
                            {
                                sbOrderDetails.Append("<tr>");
                                foreach (DataColumn col in dtOrderCuttingDetails.Columns)
                                {
                                    // Fabric reference, description and colour are left-aligned;
                                    // other cutting columns are centred.
                                    if (col.ColumnName == "Fabric Quality Reference" || col.ColumnName == "Fabric Description" || col.ColumnName == "Fabric Colour")
                                        sbOrderDetails.Append("<td style='width:5%;border: 1px solid #ccc;font-family:Arial'>" + row[col.ColumnName].ToString() + "</td>");
                                    else
                                        sbOrderDetails.Append("<td style='width:5%;border: 1px solid #ccc;text-align:center;font-family:Arial'>" + row[col.ColumnName].ToString() + "</td>");
                                }
                                sbOrderDetails.Append("</tr>");
                            }
                        }
                        else
                        {
                            sbOrderDetails.Append("<tr>");
                            sbOrderDetails.Append("<td colspan='6' style='border: 1px solid #ccc;text-align:center;font-family:Arial'> No data available in table</td>");
                            sbOrderDetails.Append("</tr>");
                        }
                        sbOrderDetails.Append("</table>");
                        template += sbOrderDetails.ToString();
                        // Cuttings Size Details
                        string orderCuttingSizeQuery = "select OrderCuttingSizes_CuttingSizes_SizeName,OrderCuttingSizes_CuttingSizes_SizeUnits from publ_OrderCuttingSizes " +
                                                       "where ParentSurfaceItemId= " + Convert.ToString(dtOrderData.Rows[0]["itemID"]) + " and " +
                                                       "OrderCuttingSizes_OrderDetails_OrderNumber='" + EscapeSqlValue(Convert.ToString(dtOrderData.Rows[0]["Orders_OrderDetails_OrderNumber"])) + "' and surfaceId = 3081 and isActive = 1";
                        // Sizes come from active surface 3081 rows for the same item and order
                        // number and are shown in a half-width table.
                        DataTable dtOrderCuttingDetailsSize = xData.GetCustomTypedTable(orderCuttingSizeQuery, false);
                        StringBuilder sbOrderPOMDetails = new StringBuilder();
                        sbOrderPOMDetails.Append("<br>");
                        sbOrderPOMDetails.Append("<table cellpadding='5' cellspacing='0' style='width:50%;border: 1px solid #ccc;font-size: 9pt;font-family:Arial'>");
                        // Add Header Row.
                        sbOrderPOMDetails.Append("<tr>");
                        // Add Column
                        foreach (DataColumn col in dtOrderCuttingDetailsSize.Columns)
                        {
                            col.ColumnName = col.ColumnName.Replace("OrderCuttingSizes_CuttingSizes_", "").ToString();
                            // Only the size name and size units columns get headers; any other
                            // column would appear in rows without one.
                            if (col.ColumnName == "SizeName")
                            {
                                col.ColumnName = "Size Name";
                                sbOrderPOMDetails.Append("<th style='background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "SizeUnits")
                            {
                                col.ColumnName = "Size Units";
                                sbOrderPOMDetails.Append("<th style='background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                        }
                        sbOrderPOMDetails.Append("</tr>");
                        // Add Rows.
                        if (dtOrderCuttingDetailsSize.Rows.Count > 0)
                        {
                            foreach (DataRow row in dtOrderCuttingDetailsSize.Rows)
                            {
                                sbOrderPOMDetails.Append("<tr>");
                                foreach (DataColumn col in dtOrderCuttingDetailsSize.Columns)
                                {
                                    if (col.ColumnName == "Size Name")
                                        sbOrderPOMDetails.Append("<td style='border: 1px solid #ccc;text-align:left;font-family:Arial'>" + row[col.ColumnName].ToString() + "</td>");
                                    else
                                        sbOrderPOMDetails.Append("<td style='border: 1px solid #ccc;text-align:center;font-family:Arial'>" + row[col.ColumnName].ToString() + "</td>");
                                }
                                sbOrderPOMDetails.Append("</tr>");
                            }
                        }
                        else
                        {
                            sbOrderPOMDetails.Append("<tr>");
                            sbOrderPOMDetails.Append("<td colspan='2' style='border: 1px solid #ccc;text-align:center;font-family:Arial'> No data available in table</td>");
                            sbOrderPOMDetails.Append("</tr>");
                        }
                        sbOrderPOMDetails.Append("</table>");
                        sbOrderPOMDetails.Append("<br>");
                        // The size table follows the cutting table directly, then the master size
                        // row is added.
                        template += sbOrderPOMDetails.ToString();
                        StringBuilder sbCuttingMasterSizeDetails = new StringBuilder();
                        sbCuttingMasterSizeDetails.Append("<table style='width:100%;font-family:Arial'>");
                        sbCuttingMasterSizeDetails.Append("<tr>");
                        sbCuttingMasterSizeDetails.Append("<td style='width:18%;'><span style='font-size: 10pt;font-family:Arial;'><strong>Master Size: </strong></span></td>");
                        // Master size and marker maker are read from the order row loaded at the
                        // start.
                        sbCuttingMasterSizeDetails.Append("<td style='width:47%;'><span style='font-size: 10pt;font-family:Arial;'>" + Convert.ToString(dtOrderData.Rows[0]["Orders_SupplyDetails_CuttingMasterSize"]) + "</span></td>");
                        sbCuttingMasterSizeDetails.Append("<td style='width:15%;'><span style='font-size: 10pt;font-family:Arial;'><strong>Marker Maker: </strong></span></td>");
                        sbCuttingMasterSizeDetails.Append("<td><span style='font-size: 10pt;font-family:Arial;'><strong>" + Convert.ToString(dtOrderData.Rows[0]["Orders_SupplyDetails_CuttingMarkerMaker"]) + "</span></td>");
                        sbCuttingMasterSizeDetails.Append("</tr>");
                        sbCuttingMasterSizeDetails.Append("</table>");
                        template += sbCuttingMasterSizeDetails.ToString();
                        break;
                    case "1087":  // OUTWORK ORDER
                        template = template.Replace("{FABRICORDER}", "OUTWORK ORDER");
                        // Outworks Details
                        sbOrderDetails.Append("<table cellpadding='5' cellspacing='0' style='width:100%;border: 1px solid #ccc;font-size: 9pt;font-family:Arial'>");
                        // Add Header Row.
                        sbOrderDetails.Append("<tr>");
                        // Add Column
                        foreach (DataColumn col in dtOrderPDFDetails.Columns)
                        {
                            // Outwork lines use the procedure result with the outwork prefix
                            // stripped; reference, description and colour are left-aligned and the
                            // total label spans 6 columns.
                            col.ColumnName = col.ColumnName.Replace("OrderOutwork_OutworkDetails_", "").ToString();
                            if (col.ColumnName == "UnitsorMeters")
                            {
                                col.ColumnName = "Units or Meters";
                                sbOrderDetails.Append("<th style='width:6%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "TotalUnitsorMeters")
                            {
                                col.ColumnName = "Total Units/Meters";
                                sbOrderDetails.Append("<th style='width:8%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "TotalPrice")
                            {
                                col.ColumnName = "Total Price";
                                sbOrderDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else
                            {
                                sbOrderDetails.Append("<th style='width:10%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                        }
                        sbOrderDetails.Append("</tr>");
                        // Add Rows.
                        if (dtOrderPDFDetails.Rows.Count > 0)
                        {
                            foreach (DataRow row in dtOrderPDFDetails.Rows)
                            {
                                sbOrderDetails.Append("<tr>");
                                foreach (DataColumn col in dtOrderPDFDetails.Columns)
                                {
                                    if (col.ColumnName == "Total Price")
                                        details += Convert.ToDecimal(row[col.ColumnName]);
                                    if (col.ColumnName == "Reference" || col.ColumnName == "Description" || col.ColumnName == "Colour")
                                        sbOrderDetails.Append("<td style='border: 1px solid #ccc;font-family:Arial'>" + row[col.ColumnName].ToString() + "</td>");
                                    else
                                        sbOrderDetails.Append("<td style='border: 1px solid #ccc;text-align:center;font-family:Arial'>" + row[col.ColumnName].ToString() + "</td>");
                                }
                                sbOrderDetails.Append("</tr>");
                            }
                        }
                        else
                        {
                            sbOrderDetails.Append("<tr>");
                            sbOrderDetails.Append("<td colspan='7' style='border: 1px solid #ccc;text-align:center;font-family:Arial'> No data available in table</td>");
                            sbOrderDetails.Append("</tr>");
                        }
                        sbOrderDetails.Append("<td colspan='6' style='border:1px solid #ccc;text-align:right;font-family:Arial'><strong>Total Amount (Excl. VAT): R <strong></td>");
                        sbOrderDetails.Append("<td style='border:1px solid #ccc;text-align:center;font-family:Arial'>" + details.ToString() + "</td>");
                        sbOrderDetails.Append("</table>");
                        template += sbOrderDetails.ToString();
                        break;
                    case "1137":  // RESHAPING ORDER
                        // Reshpaing Fabric Details
                        template = template.Replace("{FABRICORDER}", "RESHAPING ORDER");
                        sbOrderDetails.Append("<table cellpadding='5' cellspacing='0' style='width:100%;border: 1px solid #ccc;font-size: 9pt;font-family:Arial'>");
                        // Add Header Row.
                        sbOrderDetails.Append("<tr>");
                        // Add Column
                        foreach (DataColumn col in dtOrderPDFDetails.Columns)
                        {
                            // Reshaping fabric lines come from the procedure result, unlike
                            // cutting, but use the same display names and alignment.
                            col.ColumnName = col.ColumnName.Replace("OrderReshaping_ReshapingDetails_", "").ToString();
                            if (col.ColumnName == "FabricQualityReference")
                            {
                                col.ColumnName = "Fabric Quality Reference";
                                sbOrderDetails.Append("<th style='width:10%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "FabricDescription")
                            {
                                col.ColumnName = "Fabric Description";
                                sbOrderDetails.Append("<th style='width:10%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "FabricColour")
                            {
                                col.ColumnName = "Fabric Colour";
                                sbOrderDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "InternalRating")
                            {
                                col.ColumnName = "Internal Rating";
                                sbOrderDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "MarkerRating")
                            {
                                col.ColumnName = "Marker Rating";
                                sbOrderDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else
                            {
                                sbOrderDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                        }
                        sbOrderDetails.Append("</tr>");
                        // Add Rows.
                        if (dtOrderPDFDetails.Rows.Count > 0)
                        {
                            foreach (DataRow row in dtOrderPDFDetails.Rows)
                            {
                                sbOrderDetails.Append("<tr>");
                                foreach (DataColumn col in dtOrderPDFDetails.Columns)
                                {
                                    if (col.ColumnName == "Fabric Quality Reference" || col.ColumnName == "Fabric Description" || col.ColumnName == "Fabric Colour")
                                        sbOrderDetails.Append("<td style='width:5%;border: 1px solid #ccc;font-family:Arial'>" + row[col.ColumnName].ToString() + "</td>");
                                    else
                                        sbOrderDetails.Append("<td style='width:5%;border: 1px solid #ccc;text-align:center;font-family:Arial'>" + row[col.ColumnName].ToString() + "</td>");

                                }
                                sbOrderDetails.Append("</tr>");
                            }
                        }
                        else
                        {
                            sbOrderDetails.Append("<tr>");
                            sbOrderDetails.Append("<td colspan='6' style='border: 1px solid #ccc;text-align:center;font-family:Arial'> No data available in table</td>");
                            sbOrderDetails.Append("</tr>");
                        }
                        sbOrderDetails.Append("</table>");
                        template += sbOrderDetails.ToString();

                        // Reshapings Size Details
                        string orderReshapingSizeQuery = "select OrderReshapingSizes_ReshapingSizes_SizeName,OrderReshapingSizes_ReshapingSizes_SizeUnits from publ_OrderReshapingSizes " +
                                                                      " where ParentSurfaceItemId= " + Convert.ToString(dtOrderData.Rows[0]["itemID"]) + " and " +
                                                                      "OrderReshapingSizes_OrderDetails_OrderNumber='" + EscapeSqlValue(Convert.ToString(dtOrderData.Rows[0]["Orders_OrderDetails_OrderNumber"])) + "' and surfaceId = 3083 and isActive = 1";
                        // Reshaping sizes come from active surface 3083 rows matched by item id
                        // and escaped order number.
                        DataTable dtOrderReshapingDetailsSize = xData.GetCustomTypedTable(orderReshapingSizeQuery, false);
                        StringBuilder sbOrderReshapingPOMDetails = new StringBuilder();
                        sbOrderReshapingPOMDetails.Append("<br>");
                        sbOrderReshapingPOMDetails.Append("<table cellpadding='5' cellspacing='0' style='width:50%;border: 1px solid #ccc;font-size: 9pt;font-family:Arial'>");
                        // Add Header Row.
                        sbOrderReshapingPOMDetails.Append("<tr>");
                        // Add Column
                        foreach (DataColumn col in dtOrderReshapingDetailsSize.Columns)
                        {
                            col.ColumnName = col.ColumnName.Replace("OrderReshapingSizes_ReshapingSizes_", "").ToString();
                            if (col.ColumnName == "SizeName")
                            {
                                col.ColumnName = "Size Name";
                                sbOrderReshapingPOMDetails.Append("<th style='background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "SizeUnits")
                            {
                                col.ColumnName = "Size Units";
                                sbOrderReshapingPOMDetails.Append("<th style='background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                        }
                        sbOrderReshapingPOMDetails.Append("</tr>");

                        // Add Rows.
                        if (dtOrderReshapingDetailsSize.Rows.Count > 0)
                        {
                            foreach (DataRow row in dtOrderReshapingDetailsSize.Rows)
                            {
                                sbOrderReshapingPOMDetails.Append("<tr>");
                                foreach (DataColumn col in dtOrderReshapingDetailsSize.Columns)
                                {
                                    if (col.ColumnName == "Size Name")
                                        sbOrderReshapingPOMDetails.Append("<td style='border: 1px solid #ccc;text-align:left;font-family:Arial'>" + row[col.ColumnName].ToString() + "</td>");
                                    else
                                        sbOrderReshapingPOMDetails.Append("<td style='border: 1px solid #ccc;text-align:center;font-family:Arial'>" + row[col.ColumnName].ToString() + "</td>");

                                }
                                sbOrderReshapingPOMDetails.Append("</tr>");
                            }
                        }
                        else
                        {
                            sbOrderReshapingPOMDetails.Append("<tr>");
                            sbOrderReshapingPOMDetails.Append("<td colspan='2' style='border: 1px solid #ccc;text-align:center;font-family:Arial'> No data available in table</td>");
                            sbOrderReshapingPOMDetails.Append("</tr>");
                        }
                        sbOrderReshapingPOMDetails.Append("</table>");
                        sbOrderReshapingPOMDetails.Append("<br>");
                        template += sbOrderReshapingPOMDetails.ToString();

                        StringBuilder sbReshapingDetails = new StringBuilder();
                        sbReshapingDetails.Append("<table style='width:100%;'>");
                        sbReshapingDetails.Append("<tr>");
                        sbReshapingDetails.Append("<td style='width:18%;'><span style='font-size: 10pt;font-family:Arial;'><strong>Master Size: </strong></span></td>");
                        // Reshaping master size and marker maker also come from the order row.
                        sbReshapingDetails.Append("<td style='width:47%;'><span style='font-size: 10pt;font-family:Arial;'>" + Convert.ToString(dtOrderData.Rows[0]["Orders_SupplyDetails_ReshapingMasterSize"]) + "</span></td>");
                        sbReshapingDetails.Append("<td style='width:15%;'><span style='font-size: 10pt;font-family:Arial;'><strong>Marker Maker: </strong></span></td>");
                        sbReshapingDetails.Append("<td><span style='font-size: 10pt;font-family:Arial;'>" + Convert.ToString(dtOrderData.Rows[0]["Orders_SupplyDetails_ReshapingMarkerMaker"]) + "</span></td>");
                        sbReshapingDetails.Append("</tr>");
                        sbReshapingDetails.Append("</table>");
                        template += sbReshapingDetails.ToString();
                        break;
                    case "1090":  // TRIM ORDER
                        template = template.Replace("{FABRICORDER}", "TRIM ORDER");
                        sbOrderDetails.Append("<table cellpadding='5' cellspacing='0' style='width:100%;border: 1px solid #ccc;font-size: 9pt;font-family:Arial'>");
                        // Add Header Row.
                        sbOrderDetails.Append("<tr>");
                        // Add Column
                        foreach (DataColumn col in dtOrderPDFDetails.Columns)
                        {
                            col.ColumnName = col.ColumnName.Replace("OrderTrims_TrimDetails_", "").ToString();
                            if (col.ColumnName == "SupplierReference")
                            {
                                col.ColumnName = "Supplier Reference";
                                sbOrderDetails.Append("<th style='width:10%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "QualityReference")
                            {
                                col.ColumnName = "Quality Reference";
                                sbOrderDetails.Append("<th style='width:10%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "TotalPrice")
                            {
                                col.ColumnName = "Total Price";
                                sbOrderDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "TrimColour")
                            {
                                col.ColumnName = "Trim Colour";
                                sbOrderDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "UnitsorMetres")
                            {
                                col.ColumnName = "Units or Metres";
                                sbOrderDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "TotalUnitsorMeters")
                            {
                                col.ColumnName = "Total Units/Meters";
                                sbOrderDetails.Append("<th style='width:9%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else
                            {
                                sbOrderDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                        }
                        sbOrderDetails.Append("</tr>");
                        // Add Rows.
                        if (dtOrderPDFDetails.Rows.Count > 0)
                        {
                            foreach (DataRow row in dtOrderPDFDetails.Rows)
                            {
                                sbOrderDetails.Append("<tr>");
                                foreach (DataColumn col in dtOrderPDFDetails.Columns)
                                {
                                    if (col.ColumnName == "Total Price")
                                        details += Convert.ToDecimal(row[col.ColumnName]);
                                    // Numeric trim columns are centred and text columns
                                    // left-aligned; the total label spans 7 columns.
                                    if (col.ColumnName == "Total Price" || col.ColumnName == "Total Units/Meters" || col.ColumnName == "Units or Metres" || col.ColumnName == "Price")
                                        sbOrderDetails.Append("<td style='border: 1px solid #ccc;text-align:center;font-family:Arial'>" + row[col.ColumnName].ToString() + "</td>");
                                    else
                                        sbOrderDetails.Append("<td style='border: 1px solid #ccc;font-family:Arial'>" + row[col.ColumnName].ToString() + "</td>");
                                }
                                sbOrderDetails.Append("</tr>");
                            }
                        }
                        else
                        {
                            sbOrderDetails.Append("<tr>");
                            sbOrderDetails.Append("<td colspan='8' style='border: 1px solid #ccc;text-align:center;font-family:Arial'> No data available in table</td>");
                            sbOrderDetails.Append("</tr>");
                        }
                        sbOrderDetails.Append("<td colspan='7' style='border:1px solid #ccc;text-align:right;font-family:Arial'><strong>Total Amount (Excl. VAT): R <strong></td>");
                        sbOrderDetails.Append("<td style='border:1px solid #ccc;text-align:center;font-family:Arial'>" + details.ToString() + "</td>");
                        sbOrderDetails.Append("</table>");
                        template += sbOrderDetails.ToString();
                        break;
                    case "1091":  // ZIP ORDER
                                  // Zip Details 
                        sbOrderDetails.Append("<table cellpadding='5' cellspacing='0' style='width:100%;border: 1px solid #ccc;font-size: 9pt;font-family:Arial'>");
                        // Add Header Row.
                        sbOrderDetails.Append("<tr>");
                        // Add Column
                        foreach (DataColumn col in dtOrderPDFDetails.Columns)
                        {
                            // Zip lines strip the zip prefix and rename the reference, price, unit
                            // and colour columns for display.
                            col.ColumnName = col.ColumnName.Replace("OrderZips_ZipDetails_", "").ToString();
                            if (col.ColumnName == "SupplierReference")
                            {
                                col.ColumnName = "Supplier Reference";
                                sbOrderDetails.Append("<th style='width:10%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "QualityReference")
                            {
                                col.ColumnName = "Quality Reference";
                                sbOrderDetails.Append("<th style='width:10%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "TotalPrice")
                            {
                                col.ColumnName = "Total Price";
                                sbOrderDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "TotalUnits")
                            {
                                col.ColumnName = "Total Units";
                                sbOrderDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "UnitPrice")
                            {
                                col.ColumnName = "Unit Price";
                                sbOrderDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else if (col.ColumnName == "ZipColour")
                            {
                                col.ColumnName = "Zip Colour";
                                sbOrderDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                            else
                            {
                                sbOrderDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                            }
                        }
                        sbOrderDetails.Append("</tr>");
                        // Add Rows.
                        if (dtOrderPDFDetails.Rows.Count > 0)
                        {
                            foreach (DataRow row in dtOrderPDFDetails.Rows)
                            {
                                sbOrderDetails.Append("<tr>");
                                foreach (DataColumn col in dtOrderPDFDetails.Columns)
                                {
                                    if (col.ColumnName == "Total Price")
                                        details += Convert.ToDecimal(row[col.ColumnName]);
                                    if (col.ColumnName == "Supplier Reference" || col.ColumnName == "Quality Reference" || col.ColumnName == "Zip Colour" || col.ColumnName == "Description")
                                        sbOrderDetails.Append("<td style='border: 1px solid #ccc;font-family:Arial'>" + row[col.ColumnName].ToString() + "</td>");
                                    else
                                        sbOrderDetails.Append("<td style='border: 1px solid #ccc;text-align:center;font-family:Arial'>" + row[col.ColumnName].ToString() + "</td>");
                                }
                                sbOrderDetails.Append("</tr>");
                            }
                        }
                        else
                        {
                            sbOrderDetails.Append("<tr>");
                            sbOrderDetails.Append("<td colspan='7' style='border: 1px solid #ccc;text-align:center;font-family:Arial'> No data available in table</td>");
                            sbOrderDetails.Append("</tr>");
                        }
                        sbOrderDetails.Append("<td colspan='6' style='border:1px solid #ccc;text-align:right;font-family:Arial'><strong>Total Amount (Excl. VAT): R <strong></td>");
                        sbOrderDetails.Append("<td style='border:1px solid #ccc;text-align:center;font-family:Arial'>" + details.ToString() + "</td>");
                        sbOrderDetails.Append("</table>");
                        template += sbOrderDetails.ToString();

                        // Zip Sizes Details
                        string iD = "0";
                        string otherDetails = "select OrderZipSizes_ZipSizeDetails_ZipSize";
                        // The size query depends on whether the order has a parent item: with one,
                        // sizes are keyed by the order's own itemID and show style sizes; without
                        // one, by the first detail row's itemID with units per size, which needs
                        // at least one detail row. A DBNull ParentSurfaceItemId makes
                        // Convert.ToInt32 throw.
                        if (Convert.ToInt32(dtOrderData.Rows[0]["ParentSurfaceItemId"]) != 0)
                        {
                            iD = Convert.ToString(dtOrderData.Rows[0]["itemID"]);
                            otherDetails += ",OrderZipSizes_ZipSizeDetails_StyleSize";
                        }
                        else
                        {
                            iD = Convert.ToString(dtOrderPDFDetails.Rows[0]["itemID"]);
                            otherDetails += ", OrderZipSizes_ZipSizeDetails_Units";
                        }
                        // Sizes are restricted to active surface 3086 rows for the chosen parent
                        // id and the escaped order number.
                        otherDetails += " from publ_OrderZipSizes where ParentSurfaceItemId= " + iD + " and OrderZipSizes_ZipSizeDetails_OrderNumber='"
                        + EscapeSqlValue(Convert.ToString(dtOrderData.Rows[0]["Orders_OrderDetails_OrderNumber"])) + "' and surfaceId = 3086 and isActive = 1";
                        DataTable dtOrderZipSizeDetails = xData.GetCustomTypedTable(otherDetails, false);
                        StringBuilder sbOrderZipSize = new StringBuilder();
                        sbOrderZipSize.Append("<br>");
                        sbOrderZipSize.Append("<table cellpadding='5' cellspacing='0' style='width:50%;border: 1px solid #ccc;font-size: 9pt;font-family:Arial'>");
                        // Add Header Row.
                        sbOrderZipSize.Append("<tr>");
                        // Add Column
                        foreach (DataColumn col in dtOrderZipSizeDetails.Columns)
                        {
                            col.ColumnName = col.ColumnName.Replace("OrderZipSizes_ZipSizeDetails_", "").ToString();
                            // Every zip size column gets a header, renamed when it matches one of
                            // the known names.
                            if (col.ColumnName == "StyleSize")
                                col.ColumnName = "Style Size";
                            else if (col.ColumnName == "ZipSize")
                                col.ColumnName = "Zip Size";
                            else if (col.ColumnName == "Units")
                                col.ColumnName = "Units Per Size";
                            sbOrderZipSize.Append("<th style='background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                        }
                        sbOrderZipSize.Append("</tr>");
                        // Separate from details, this total covers only the zip size table.
                        decimal unitDetails = 0;
                        // Add Rows.
                        if (dtOrderZipSizeDetails.Rows.Count > 0)
                        {
                            foreach (DataRow row in dtOrderZipSizeDetails.Rows)
                            {
                                sbOrderZipSize.Append("<tr>");
                                foreach (DataColumn col in dtOrderZipSizeDetails.Columns)
                                {
                                    // Only the Units column, selected when there is no parent
                                    // item, is summed: units 5 and 7 give a total of 12.
                                    if (col.ColumnName == "Units Per Size")
                                    {
                                        unitDetails += Convert.ToDecimal(row[col.ColumnName]);
                                    }
                                    sbOrderZipSize.Append("<td style='border: 1px solid #ccc;text-align:center;font-family:Arial'>" + row[col.ColumnName].ToString() + "</td>");
                                }
                                sbOrderZipSize.Append("</tr>");
                            }
                        }
                        else
                        {
                            sbOrderZipSize.Append("<tr>");
                            sbOrderZipSize.Append("<td colspan='2' style='border: 1px solid #ccc;text-align:center;font-family:Arial'> No data available in table</td>");
                            sbOrderZipSize.Append("</tr>");
                        }
                        // The total row is written under the same condition that selected the
                        // Units column, so the summed column is always present when it appears.
                        if (Convert.ToInt32(dtOrderData.Rows[0]["ParentSurfaceItemId"]) == 0)
                        {
                            sbOrderZipSize.Append("<td style='border:1px solid #ccc;text-align:right;font-family:Arial'><strong>Total Units : <strong></td>");
                            sbOrderZipSize.Append("<td style='border:1px solid #ccc;text-align:center;font-family:Arial'>" + unitDetails.ToString() + "</td>");
                        }
                        sbOrderZipSize.Append("</table>");
                        sbOrderZipSize.Append("<br>");
                        template += sbOrderZipSize.ToString();
                        break;
                }

                string pdfContent = template;
                // Colons in the order number become hyphens, so order A:1 gives
                // Order_A-1_<stamp>.pdf. The stamp stops at the minute on a 12-hour clock, so two
                // prints of one order in the same minute share a path.
                string attachFileName = Convert.ToString(dtOrderData.Rows[0]["Orders_OrderDetails_OrderNumber"]).Replace(":", "-");
                pdfFileName = "Order_" + attachFileName + "_" + DateTime.Now.ToString("yyyy-MM-dd-hh-mm") + ".pdf";
                string pdfPath = HttpContext.Current.Server.MapPath("~/upload/documents/");
                utils.validateFolder(pdfPath);
                // The converter's result is not checked; the file name is returned either way.
                framework_library.utils.ConvertHTMLToPDFFile(pdfContent, pdfPath + pdfFileName, true, "", "", false, "", "");
                return pdfFileName;
            }
            // With no active order row nothing is written, and the empty name makes
            // OrderTemplateMail send without an attachment.
            return pdfFileName;
        }

        // Generate TrimPack PDF Print
        public static string TrimPackPDFPrint(int itemId)
        {
            // Builds the trim pack document entirely in code from the result tables of
            // SP_GetAllTrimPackDetails for ParentItemId itemId, then writes it as a PDF and
            // returns the file name. Tables are read by position: 0 general style fields, 1 wash
            // cares, 2 general items, 3 binding, 4 trims, 5 zips, so all six must be returned
            // whenever table 0 has rows.
            string template = string.Empty;
            string pdfFileName = string.Empty;
            List<oDynamicParam> dynamicParams = new List<oDynamicParam>();
            oDynamicParam dynItem = new oDynamicParam();
            dynItem.paramDisplayName = "ParentItemId";
            dynItem.paramObject = itemId;
            dynamicParams.Add(dynItem);

            // One procedure call returns a DataSet, so each section arrives as its own table.
            DataSet dsTrimPackPDFData = xData.GetTypedDataSetByProc("recId", typeof(oSurfaceFieldData), "SP_GetAllTrimPackDetails", dynamicParams, "pal_", false);
            DataTable dtGeneralfieldDetails = dsTrimPackPDFData.Tables[0];

            // With no general row nothing is built, yet an empty PDF is still written and its name
            // returned.
            if (dtGeneralfieldDetails.Rows.Count > 0)
            {
                // Style Trimpack Header
                StringBuilder sbStyleTrimpackTitle = new StringBuilder();
                sbStyleTrimpackTitle.Append("<table style='width:100%;'>");
                sbStyleTrimpackTitle.Append("<tr>");
                sbStyleTrimpackTitle.Append("<td style='text-align: center;'><span style='font-size: 12pt;font-family:Arial;'><strong> Style TrimPack : </strong></span></td>");
                sbStyleTrimpackTitle.Append("</tr>");
                sbStyleTrimpackTitle.Append("</table>");
                template += sbStyleTrimpackTitle.ToString();

                // Style Header Details
                StringBuilder sbStyleDetails = new StringBuilder();
                sbStyleDetails.Append("<br>");
                sbStyleDetails.Append("<table style='width:100%;'>");
                sbStyleDetails.Append("<tr>");
                sbStyleDetails.Append("<td style='width:25%;'><span style='font-size: 10pt;font-family:Arial;'><strong> Style ID </strong></span></td>");
                // Style fields come from the first general row only.
                sbStyleDetails.Append("<td style='width:25%;'><span style='font-size: 10pt;font-family:Arial;'> : " + Convert.ToString(dtGeneralfieldDetails.Rows[0]["StyleDetails_StyleID"]) + "</span></td>");
                sbStyleDetails.Append("<td style='width:25%;'><span style='font-size: 10pt;font-family:Arial;'><strong> Brand Name </strong></span></td>");
                sbStyleDetails.Append("<td style='width:25%;'><span style='font-size: 10pt;font-family:Arial;'> : " + Convert.ToString(dtGeneralfieldDetails.Rows[0]["StyleDetails_BrandName"]) + "</span></td>");
                sbStyleDetails.Append("</tr>");
                sbStyleDetails.Append("<tr>");
                sbStyleDetails.Append("<td style='width:25%;'><span style='font-size: 10pt;font-family:Arial;'><strong> Style Code </strong></span></td>");
                sbStyleDetails.Append("<td style='width:25%;'><span style='font-size: 10pt;font-family:Arial;'> : " + Convert.ToString(dtGeneralfieldDetails.Rows[0]["StyleDetails_StyleCode"]) + "</span></td>");
                sbStyleDetails.Append("<td style='width:25%;'><span style='font-size: 10pt;font-family:Arial;'><strong> Colour </strong></span></td>");
                sbStyleDetails.Append("<td style='width:25%;'><span style='font-size: 10pt;font-family:Arial;'> : " + Convert.ToString(dtGeneralfieldDetails.Rows[0]["StyleDetails_StyleColour"]) + "</span></td>");
                sbStyleDetails.Append("</tr>");
                sbStyleDetails.Append("</table>");
                template += sbStyleDetails.ToString();

                StringBuilder sbWashCareGeneral = new StringBuilder();
                sbWashCareGeneral.Append("<br>");
                sbWashCareGeneral.Append("<table style='width:100%;'>");
                sbWashCareGeneral.Append("<tr>");
                sbWashCareGeneral.Append("<td style='width:50%;'><span style='font-size: 10pt;font-family:Arial;'><strong> Wash Cares : </strong></span></td>");
                sbWashCareGeneral.Append("<td style='width:50%;'><span style='font-size: 10pt;font-family:Arial;'><strong> General Items : </strong></span></td>");
                sbWashCareGeneral.Append("</tr>");
                sbWashCareGeneral.Append("</table>");
                template += sbWashCareGeneral.ToString();

                StringBuilder sbWashCareGeneralDetails = new StringBuilder();
                DataTable dtGeneralItem = dsTrimPackPDFData.Tables[2];
                DataTable dtWashCare = dsTrimPackPDFData.Tables[1];
                sbWashCareGeneralDetails.Append("<br>");
                sbWashCareGeneralDetails.Append("<table style='width:100%;'>");
                sbWashCareGeneralDetails.Append("<tr>");
                // Wash cares and general items sit side by side as nested tables in the two cells
                // of one outer row.
                sbWashCareGeneralDetails.Append("<td style='width:50%;'>");
                // Wash Care Datatable Created Begin
                sbWashCareGeneralDetails.Append("<table style='width:100%; align=left;border: 1px solid #ccc;font-size: 9pt;font-family:Arial';>");
                sbWashCareGeneralDetails.Append("<tr>");
                // Add Column
                foreach (DataColumn col in dtWashCare.Columns)
                {
                    // Wash care headers drop the prefix and rename SizeName; every column is
                    // shown, and data cells are centred.
                    col.ColumnName = col.ColumnName.Replace("TrimpackWashCares_WashCareNumbers_", "").ToString();
                    if (col.ColumnName == "SizeName")
                    {
                        col.ColumnName = "Size Name";
                    }
                    sbWashCareGeneralDetails.Append("<th style='background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                }
                sbWashCareGeneralDetails.Append("</tr>");
                if (dtWashCare.Rows.Count > 0)
                {
                    // Add rows to the DataTable
                    foreach (DataRow row in dtWashCare.Rows)
                    {
                        sbWashCareGeneralDetails.Append("<tr>");
                        foreach (DataColumn col in dtWashCare.Columns)
                        {
                            sbWashCareGeneralDetails.Append("<td style='border: 1px solid #ccc;text-align:center;font-family:Arial'>" + row[col.ColumnName].ToString() + "</td>");
                        }
                        sbWashCareGeneralDetails.Append("</tr>");
                    }
                }
                else
                {
                    sbWashCareGeneralDetails.Append("<tr>");
                    // The no-data row spans 2 columns whatever the actual column count.
                    sbWashCareGeneralDetails.Append("<td colspan='2' style='border: 1px solid #ccc;text-align:center;font-family:Arial'> No data available in table</td>");
                    sbWashCareGeneralDetails.Append("</tr>");
                }
                sbWashCareGeneralDetails.Append("</table>");
                sbWashCareGeneralDetails.Append("</td>");
                sbWashCareGeneralDetails.Append("<td style='width:50%;'>");
                // General Item Datatable created 
                sbWashCareGeneralDetails.Append("<table style='width:100%; align=right;border: 1px solid #ccc;font-size: 9pt;font-family:Arial';>");
                sbWashCareGeneralDetails.Append("<tr>");
                // Add Column
                foreach (DataColumn col in dtGeneralItem.Columns)
                {
                    col.ColumnName = col.ColumnName.Replace("TrimpackGeneralItems_GeneralItemNumbers_", "").ToString();
                    sbWashCareGeneralDetails.Append("<th style='background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                }
                sbWashCareGeneralDetails.Append("</tr>");
                if (dtGeneralItem.Rows.Count > 0)
                {
                    // Add rows to the DataTable
                    foreach (DataRow row in dtGeneralItem.Rows)
                    {
                        sbWashCareGeneralDetails.Append("<tr>");
                        foreach (DataColumn col in dtGeneralItem.Columns)
                        {
                            sbWashCareGeneralDetails.Append("<td style='border: 1px solid #ccc;text-align:center;font-family:Arial'>" + row[col.ColumnName].ToString() + "</td>");
                        }
                        sbWashCareGeneralDetails.Append("</tr>");
                    }
                }
                else
                {
                    sbWashCareGeneralDetails.Append("<tr>");
                    sbWashCareGeneralDetails.Append("<td colspan='2' style='border: 1px solid #ccc;text-align:center;font-family:Arial'> No data available in table</td>");
                    sbWashCareGeneralDetails.Append("</tr>");
                }
                sbWashCareGeneralDetails.Append("</table>");
                sbWashCareGeneralDetails.Append("</td>");
                sbWashCareGeneralDetails.Append("</tr>");
                sbWashCareGeneralDetails.Append("</table>");
                template += sbWashCareGeneralDetails.ToString();

                // Style Fabric Content, SKUPrice, SKUTotalPrice
                StringBuilder sbstyleDetailsFirst = new StringBuilder();
                sbstyleDetailsFirst.Append("<br>");
                sbstyleDetailsFirst.Append("<table style='width:100%;'>");
                sbstyleDetailsFirst.Append("<tr>");
                // Fabric content and SKU prices are shown as stored, with no number formatting.
                sbstyleDetailsFirst.Append("<td style='width:50%;'><span style='font-size: 10pt;font-family:Arial;'><strong> Fabric Content : </strong>" + Convert.ToString(dtGeneralfieldDetails.Rows[0]["Trimpack_StyleTrimpack_FabricContent"]) + "</span></td>");
                sbstyleDetailsFirst.Append("<td style='width:25%;'><span style='font-size: 10pt;font-family:Arial;'><strong> SKU Price: </strong>" + Convert.ToString(dtGeneralfieldDetails.Rows[0]["Trimpack_StyleTrimpack_SKUPrice"]) + "</span></td>");
                sbstyleDetailsFirst.Append("<td style='width:25%;'><span style='font-size: 10pt;font-family:Arial;'><strong> SKU Total Price: </strong>" + Convert.ToString(dtGeneralfieldDetails.Rows[0]["Trimpack_StyleTrimpack_SKUTotalPrice"]) + "</span></td>");
                sbstyleDetailsFirst.Append("</tr>");
                sbstyleDetailsFirst.Append("</table>");
                template += sbstyleDetailsFirst.ToString();

                // Bindings details
                DataTable dtBinding = dsTrimPackPDFData.Tables[3];
                // Binding, trims and zips each get a heading table followed by a bordered detail
                // table.
                StringBuilder sbBinding = new StringBuilder();
                sbBinding.Append("<br>");
                sbBinding.Append("<table style='width:100%;'>");
                sbBinding.Append("<tr>");
                sbBinding.Append("<td><span style='font-size: 10pt;font-family:Arial;'><strong> Binding : </strong></span></td>");
                sbBinding.Append("</tr>");
                sbBinding.Append("</table>");
                template += sbBinding.ToString();
                StringBuilder sbBindingDetails = new StringBuilder();
                // Binding Datatable Created Begin
                sbBindingDetails.Append("<table cellpadding='5' cellspacing='0' style='width:100%;border: 1px solid #ccc;font-size: 9pt;font-family:Arial'>");
                sbBindingDetails.Append("<tr>");
                // Add Column
                foreach (DataColumn col in dtBinding.Columns)
                {
                    col.ColumnName = col.ColumnName.Replace("TrimpackBinding_BindingDetails_", "").ToString();
                    if (col.ColumnName == "FabricQualityReference")
                    {
                        col.ColumnName = "Fabric Quality Reference";
                        sbBindingDetails.Append("<th style='width:10%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                    }
                    else if (col.ColumnName == "FabricDescription")
                    {
                        col.ColumnName = "Fabric Description";
                        sbBindingDetails.Append("<th style='width:10%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                    }
                    else if (col.ColumnName == "FabricColour")
                    {
                        col.ColumnName = "Fabric Colour";
                        sbBindingDetails.Append("<th style='width:6%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                    }
                    else if (col.ColumnName == "BindingDescription")
                    {
                        col.ColumnName = "Binding Description";
                        sbBindingDetails.Append("<th style='width:8%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                    }
                    else
                    {
                        sbBindingDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                    }
                }
                sbBindingDetails.Append("</tr>");
                if (dtBinding.Rows.Count > 0)
                {
                    // Add rows to the DataTable
                    foreach (DataRow row in dtBinding.Rows)
                    {
                        sbBindingDetails.Append("<tr>");
                        foreach (DataColumn col in dtBinding.Columns)
                        {
                            // Binding cells are all left-aligned, with every column shown.
                            sbBindingDetails.Append("<td style='border: 1px solid #ccc;font-family:Arial'>" + row[col.ColumnName].ToString() + "</td>");
                        }
                        sbBindingDetails.Append("</tr>");
                    }
                }
                else
                {
                    sbBindingDetails.Append("<tr>");
                    sbBindingDetails.Append("<td colspan='5' style='border: 1px solid #ccc;text-align:center;font-family:Arial'> No data available in table</td>");
                    sbBindingDetails.Append("</tr>");
                }
                sbBindingDetails.Append("</table>");
                template += sbBindingDetails.ToString();

                // Trim Details
                DataTable dtTrims = dsTrimPackPDFData.Tables[4];
                StringBuilder sbTrims = new StringBuilder();
                sbTrims.Append("<br>");
                sbTrims.Append("<table style='width:100%;'>");
                sbTrims.Append("<tr>");
                sbTrims.Append("<td><span style='font-size: 10pt;font-family:Arial;'><strong> Trims : </strong></span></td>");
                sbTrims.Append("</tr>");
                sbTrims.Append("</table>");
                template += sbTrims.ToString();
                StringBuilder sbTrimDetails = new StringBuilder();
                // TrimDetails Datatable Created Begin
                sbTrimDetails.Append("<table cellpadding='5' cellspacing='0' style='width:100%;border: 1px solid #ccc;font-size: 9pt;font-family:Arial'>");
                sbTrimDetails.Append("<tr>");
                // Add Column
                foreach (DataColumn col in dtTrims.Columns)
                {
                    col.ColumnName = col.ColumnName.Replace("TrimpackTrims_TrimDetails_", "").ToString();
                    if (col.ColumnName == "QualityReference")
                    {
                        col.ColumnName = "Quality Reference";
                        sbTrimDetails.Append("<th style='width:10%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                    }
                    else if (col.ColumnName == "Description")
                    {
                        sbTrimDetails.Append("<th style='width:10%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                    }
                    else if (col.ColumnName == "TrimColour")
                    {
                        col.ColumnName = "Trim Colour";
                        sbTrimDetails.Append("<th style='width:7%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                    }
                    else if (col.ColumnName == "UnitsorMeters")
                    {
                        col.ColumnName = "Units or Metres";
                        sbTrimDetails.Append("<th style='width:9%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                    }
                    else
                    {
                        sbTrimDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                    }
                }
                sbTrimDetails.Append("</tr>");
                if (dtTrims.Rows.Count > 0)
                {
                    // Add rows to the DataTable
                    foreach (DataRow row in dtTrims.Rows)
                    {
                        sbTrimDetails.Append("<tr>");
                        foreach (DataColumn col in dtTrims.Columns)
                        {
                            // Trim cells are all left-aligned, unlike the centred wash care cells.
                            sbTrimDetails.Append("<td style='border: 1px solid #ccc;font-family:Arial'>" + row[col.ColumnName].ToString() + "</td>");
                        }
                        sbTrimDetails.Append("</tr>");
                    }
                }
                else
                {
                    sbTrimDetails.Append("<tr>");
                    sbTrimDetails.Append("<td colspan='4' style='border: 1px solid #ccc;text-align:center;font-family:Arial'> No data available in table</td>");
                    sbTrimDetails.Append("</tr>");
                }
                sbTrimDetails.Append("</table>");
                template += sbTrimDetails.ToString();

                // Zip Details
                DataTable dtZips = dsTrimPackPDFData.Tables[5];
                StringBuilder sbZips = new StringBuilder();
                sbZips.Append("<br>");
                sbZips.Append("<table style='width:100%;'>");
                sbZips.Append("<tr>");
                sbZips.Append("<td><span style='font-size: 10pt;font-family:Arial;'><strong> Zips : </strong></span></td>");
                sbZips.Append("</tr>");
                sbZips.Append("</table>");
                template += sbZips.ToString();
                StringBuilder sbZipDetails = new StringBuilder();
                // Zip Details Datatable Created Begin
                sbZipDetails.Append("<table cellpadding='5' cellspacing='0' style='width:100%;border: 1px solid #ccc;font-size: 9pt;font-family:Arial'>");
                sbZipDetails.Append("<tr>");
                // Add Column
                // ZipID,ParentSurfaceItemId not display
                foreach (DataColumn col in dtZips.Columns)
                {
                    // ZipID and ParentSurfaceItemId get no header and, in the row loop, no cell;
                    // ZipID is kept instead for the size lookup.
                    col.ColumnName = col.ColumnName.Replace("TrimpackZips_ZipDetails_", "").ToString();
                    if (col.ColumnName == "QualityReference")
                    {
                        col.ColumnName = "Quality Reference";
                        sbZipDetails.Append("<th style='width:10%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                    }
                    else if (col.ColumnName == "Description")
                    {
                        sbZipDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                    }
                    else if (col.ColumnName == "ZipColour")
                    {
                        col.ColumnName = "Zip Colour";
                        sbZipDetails.Append("<th style='width:6%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                    }
                    else if (col.ColumnName == "ZipID")
                    {

                    }
                    else if (col.ColumnName == "ParentSurfaceItemId")
                    {

                    }
                    else
                    {
                        sbZipDetails.Append("<th style='width:5%;background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");
                    }
                }
                sbZipDetails.Append("</tr>");
                // Holds the current zip row's ZipID; it is set while that row's columns are walked
                // and read after the walk.
                string zipiD = string.Empty;
                if (dtZips.Rows.Count > 0)
                {
                    foreach (DataRow row in dtZips.Rows)
                    {
                        sbZipDetails.Append("<tr>");
                        foreach (DataColumn col in dtZips.Columns)
                        {
                            // Reference, colour and description cells are left-aligned and the
                            // remaining visible cells centred.
                            if (col.ColumnName == "Quality Reference" || col.ColumnName == "Zip Colour" || col.ColumnName == "Description")
                            {
                                sbZipDetails.Append("<td style='border: 1px solid #ccc;font-family:Arial'>" + row[col.ColumnName].ToString() + "</td>");
                            }
                            else if (col.ColumnName == "ZipID" || col.ColumnName == "ParentSurfaceItemId")
                            { if (col.ColumnName == "ZipID") zipiD = row[col.ColumnName].ToString(); }
                            else
                            {
                                sbZipDetails.Append("<td style='border: 1px solid #ccc;text-align:center;font-family:Arial'>" + row[col.ColumnName].ToString() + "</td>");
                            }
                        }
                        sbZipDetails.Append("</tr>");
                        // After each zip row a size header row opens inside the same table,
                        // followed by that zip's size rows, so every zip is followed by its own
                        // sizes.
                        sbZipDetails.Append("<tr>");

                        // ZipSize details for Trimpack

                        string zipSizeDetails = "SELECT TrimpackZipSizes_ZipSizeDetails_StyleSize,TrimpackZipSizes_ZipSizeDetails_ZipSize,TrimpackZipSizes_ZipSizeDetails_Quantity " +
                                            "FROM publ_TrimpackZipSizes WHERE ParentSurfaceItemId = '" + EscapeSqlValue(Convert.ToString(dtZips.Rows[0]["ParentSurfaceItemId"])) + "'" +
                                            "and TrimpackZipSizes_ZipSizeDetails_ZipID ='" + EscapeSqlValue(zipiD.ToString()) + "'";

                        // Sizes are matched by the ParentSurfaceItemId of the first zip row and
                        // the current row's ZipID, both quoted and escaped; one query runs per zip
                        // row.
                        DataTable dtTrimpackZipSize = xData.GetCustomTypedTable(zipSizeDetails, false);

                        foreach (DataColumn col in dtTrimpackZipSize.Columns)
                        {
                            col.ColumnName = col.ColumnName.Replace("TrimpackZipSizes_ZipSizeDetails_", "").ToString();
                            if (col.ColumnName == "StyleSize")
                            {
                                col.ColumnName = "Style Size";
                            }
                            else if (col.ColumnName == "ZipSize")
                            {
                                col.ColumnName = "Zip Size";
                            }
                            sbZipDetails.Append("<th style='background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'>" + col.ColumnName + "</th>");

                        }

                        // An extra empty header cell, matched by an empty cell in each size row,
                        // gives the size rows one column more than the three selected fields.
                        sbZipDetails.Append("<th style='background-color: #E8E8E8;border: 1px solid #ccc;font-family:Arial'></th>");
                        sbZipDetails.Append("</tr>");

                        if (dtTrimpackZipSize.Rows.Count > 0)
                        {
                            // Add rows to the DataTable
                            foreach (DataRow rows in dtTrimpackZipSize.Rows)
                            {
                                sbZipDetails.Append("<tr>");
                                foreach (DataColumn col in dtTrimpackZipSize.Columns)
                                {
                                    sbZipDetails.Append("<td style='border: 1px solid #ccc;text-align:center;font-family:Arial'>" + rows[col.ColumnName].ToString() + "</td>");
                                }
                                sbZipDetails.Append("<td style='border: 1px solid #ccc;text-align:center;font-family:Arial'></td>");
                                sbZipDetails.Append("</tr>");
                            }
                        }
                        else
                        {
                            sbZipDetails.Append("<tr>");
                            sbZipDetails.Append("<td colspan='3' style='border: 1px solid #ccc;text-align:center;font-family:Arial'> No data available in table</td>");
                            sbZipDetails.Append("</tr>");
                        }
                    }

                }
                else
                {
                    sbZipDetails.Append("<tr>");
                    // Without zip rows only a no-data row spanning 4 columns is written.
                    sbZipDetails.Append("<td colspan='4' style='border: 1px solid #ccc;text-align:center;font-family:Arial'> No data available in table</td>");
                    sbZipDetails.Append("</tr>");
                }

                sbZipDetails.Append("</table>");
                template += sbZipDetails.ToString();

                // Style Notes/Instruction
                StringBuilder sbStyleInstruction = new StringBuilder();
                sbStyleInstruction.Append("<br>");
                sbStyleInstruction.Append("<table style='width:100%;font-family:Arial'>");
                sbStyleInstruction.Append("<tr>");
                sbStyleInstruction.Append("<td style='width:18%;'><span style='font-size: 10pt;font-family:Arial;'><strong> Notes/Instructions : </strong></span></td>");
                // Instructions are read from the same first general row as the style header.
                sbStyleInstruction.Append("<td style='width:80%;'><span style='font-size: 10pt;font-family:Arial;'>" + Convert.ToString(dsTrimPackPDFData.Tables[0].Rows[0]["Trimpack_StyleTrimpack_Instructions"]) + "</span></td>");
                sbStyleInstruction.Append("</tr>");
                sbStyleInstruction.Append("</table>");
                template += sbStyleInstruction.ToString();
            }
            string pdfContent = template;
            // The name carries only a minute-level 12-hour timestamp and no item id, so trim packs
            // printed in the same minute share one path.
            string attachFileName = "TrimPack_" + DateTime.Now.ToString("yyyy-MM-dd-hh-mm") + ".pdf";
            string pdfPath = HttpContext.Current.Server.MapPath("~/upload/documents/");
            utils.validateFolder(pdfPath);
            // The converter's result is ignored and the name is returned regardless.
            framework_library.utils.ConvertHTMLToPDFFile(pdfContent, pdfPath + attachFileName, true, "", "", false, "", "");
            pdfFileName = attachFileName;
            return pdfFileName;
        }

    }
}
