/*
 * Runs the custom post-save actions for surface items and chooses its behaviour from the setup
 * code that handler.ReturnSetup(false) returns. SurfaceSave is the entry point. For Examinations
 * and ReferralLetters items it fills HTML templates from patient and surface data and renders them
 * to PDF through CreateEmailDocument and CreateProFormaInvoice. It then files the PDFs as
 * attachments on a new note against the patient item and emails them. For qualifying Examinations
 * or Follow surfaces it prices the administered procedures into cloned account lines, stores them
 * in the session and returns a redirect path. The helpers share no fields; data moves only through
 * parameters, ref arguments, the database layer and HttpContext.Current.
 */
using System;
using System.IO;
using System.Web;
using System.Collections;
using System.Reflection;
using framework_library;
using System.Collections.Generic;
using BCrypt.Net;  
using System.ServiceModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Configuration;

namespace framework_business
{
    /// <summary>
    /// All members are static and the class holds no fields. Every call gets its context from its
    /// parameters, the current HTTP context and session, and the setup record that handler returns.
    /// </summary>
    public class xSurfaceCustomAction
    {
        /// <summary>
        /// Saves one general note on the patient item and then moves each PDF named in attList from
        /// tempPath into that note's own upload folder. The oAttachment objects in attList are
        /// changed in place, so the caller can read each folderName afterwards to build file paths
        /// for the email. Any exception is logged and swallowed. Files and records already handled
        /// before the failure stay moved and saved.
        /// </summary>
        private static void AddCreateDocumentNote(int patientItemId, string noteTitle, string noteCaption, string tempPath, int userId, ref ArrayList attList, string fieldName)
        {
            try
            {
                oNote newNote = new oNote();
                // The note belongs to the Surface module with entityId set to the patient item.
                // Its attachments are saved further down under the Notes module with entityId set
                // to the note, so the two moduleIds differ on purpose.
                newNote.moduleId = pNums.Module.Surface.GetHashCode();
                newNote.typeId = pNums.NoteType.General.GetHashCode();
                newNote.entityId = patientItemId;
                newNote.title = noteTitle;
                newNote.caption = noteCaption;
                newNote.dateSaved = DateTime.Now;
                newNote.userIdSaved = userId;
                newNote.isActive = true;
                newNote.fieldName = fieldName;
                // The note has to be saved first, because the new recId is both the attachments'
                // entityId and part of their folder name, "note/{recId}".
                newNote.recId = Convert.ToInt32(xData.SaveTyped("recId", typeof(oNote), newNote, "pal_", false));
                // Each attachment arrives with only display and fileName set. The remaining fields
                // are filled here from the saved note.
                foreach (oAttachment newAtt in attList)
                {
                    newAtt.dateSaved = System.DateTime.Now;
                    newAtt.entityId = newNote.recId;
                    newAtt.folderName = "note/" + newNote.recId.ToString();
                    newAtt.isActive = true;
                    newAtt.moduleId = pNums.Module.Notes.GetHashCode();
                    newAtt.typeId = pNums.AttachmentType.Document.GetHashCode();
                    newAtt.userIdSaved = (int)newNote.userIdSaved;
                    // For note 57 the destination resolves to the physical folder behind
                    // ~/upload/note/57/file/. MapPath needs a live HttpContext, so this only works
                    // inside a web request.
                    string noteFilePath = System.Web.HttpContext.Current.Server.MapPath("~/upload/" + newAtt.folderName + "/file/");
                    framework_library.utils.validateFolder(noteFilePath);
                    // The source and destination are joined by plain string concatenation, so
                    // tempPath must end with a path separator. File.Move throws if the target file
                    // already exists, and the exception handler then stops the loop at that
                    // attachment.
                    File.Move(tempPath + newAtt.fileName, noteFilePath + newAtt.fileName);
                    // The attachment record is saved only after its file has moved, so a failed
                    // move leaves no record pointing at a missing file.
                    newAtt.recId = Convert.ToInt32(xData.SaveTyped("recId", typeof(oAttachment), newAtt, "pal_", false));
                }
            }
            catch (Exception ex)
            {
                // The userId is passed to the exception handler as context for the log entry.
                framework_library.exception.HandleException("customAction:", System.Reflection.MethodInfo.GetCurrentMethod().Name, ex, (object)userId, true);
            }
        }

        /// <summary>
        /// Replaces each "{ColumnName}" token in content with the value in the first row of dt
        /// under that column, after converting it by column suffix or by field type. Tokens with no
        /// matching column are left in place. On an exception the content is returned with whatever
        /// replacements were made before the failure, because the parameter is reassigned after
        /// each column.
        /// </summary>
        private static string ReplaceTempTagsFromTable(string content, System.Data.DataTable dt, ArrayList fields)
        {
            try
            {
                // A null or empty table returns the content unchanged. Only row 0 is ever read, so
                // callers must pass a table that holds a single record.
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (System.Data.DataColumn dtCol in dt.Columns)
                    {
                        // A DBNull cell becomes an empty string here, so a token for a null column
                        // is replaced with nothing rather than kept.
                        string fieldValue = dt.Rows[0][dtCol].ToString();
                        // Line breaks in postal addresses become HTML breaks. For example, "1 Main
                        // Rd\nTown" renders as "1 Main Rd<br/>Town".
                        if (dtCol.ColumnName.EndsWith("_PostalAddress"))
                        {
                            fieldValue = fieldValue.Replace("\n", "<br/>");
                        }
                        else if (dtCol.ColumnName.EndsWith("_MedicalAidSchemeName"))
                        {
                            string medicalAidSchemeCode = fieldValue; // the correct way to read the DataRow requires more code as follows: dr.Field<string>(columnName);
                            // The column holds a scheme code, and it is replaced by the name of
                            // the scheme with that code. If several schemes match, the last one
                            // wins. If none match, the raw code stays in the output.
                            foreach (oMedicalScheme scheme in xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalScheme), "code", medicalAidSchemeCode, "", "pal_", false))
                            {
                                fieldValue = scheme.name;
                            }
                        }
                        else
                        {
                            // This path runs only for columns without a special suffix, and it
                            // finds the field definition by exact column name. Callers that pass
                            // an empty list get the raw values unchanged.
                            foreach (oSurfaceField field in fields)
                            {
                                if (field.surfaceFieldName == dtCol.ColumnName)
                                {
                                    if (field.surfaceFieldTypeId == pNums.FieldType.CheckboxList.GetHashCode())
                                    {
                                        // A checkbox list is stored as comma-separated text and is
                                        // rendered one bullet per entry. For example, "Left,Right"
                                        // becomes "- Left<br/>- Right<br/>". An empty value yields
                                        // a single "- <br/>".
                                        string[] checkBoxValues = fieldValue.Split(',');
                                        fieldValue = "";
                                        foreach (string checkBoxValue in checkBoxValues)
                                        {
                                            fieldValue = fieldValue + "- " + checkBoxValue + "<br/>";
                                        }
                                    }
                                    else if (field.surfaceFieldTypeId == pNums.FieldType.Checkbox.GetHashCode())
                                    {
                                        // A single checkbox prints the field's display text when
                                        // it is ticked ("1") and nothing when it is unticked
                                        // ("0"). Any other stored value passes through unchanged.
                                        if (fieldValue == "1")
                                            fieldValue = field.surfaceFieldDisplay;
                                        else if (fieldValue == "0")
                                            fieldValue = "";
                                    }
                                    break;
                                }
                            }
                        }
                        // String.Replace swaps every occurrence of the token and is
                        // case-sensitive, so the template's braces and spelling must match the
                        // column name exactly.
                        content = content.Replace("{" + dtCol.ColumnName + "}", fieldValue);
                    }
                }
                return content;
            }
            catch (Exception ex)
            {
                // No user id is available in this helper, so null is passed as the log context.
                framework_library.exception.HandleException("customAction:", System.Reflection.MethodInfo.GetCurrentMethod().Name, ex, null, true);
                return content;
            }
        }

        /// <summary>
        /// Replaces template tokens in one of two modes. The first mode is a per-column replacement
        /// like ReplaceTempTagsFromTable with extra conversions. The second is field-driven: it
        /// replaces some tokens directly and gathers other fields into one block of text. dtMap is
        /// an optional table of SurfaceText to LetterText pairs used to reword lookup displays. As
        /// in the simpler method, partial replacements survive an exception.
        /// </summary>
        private static string ReplaceTempTagsFromTableCustom(string content, System.Data.DataTable dt, ArrayList fields, System.Data.DataTable dtMap = null)
        {
            try
            {
                if (dt != null && dt.Rows.Count > 0)
                {
                    // The patient table carries the surname column, so patient data always takes
                    // this per-column path. A surface table takes the other path only when the
                    // template contains the text "Physio Referral Letter".
                    if (!content.Contains("Physio Referral Letter") || dt.Columns["PatientInformation_PatientDetails_Surname"] != null) //Letter based upon patient
                    {
                        foreach (System.Data.DataColumn dtCol in dt.Columns)
                        {
                            string fieldValue = dt.Rows[0][dtCol].ToString();
                            if (dtCol.ColumnName.EndsWith("_PostalAddress"))
                            {
                                fieldValue = fieldValue.Replace("\n", "<br/>");
                            }
                            else if (dtCol.ColumnName.EndsWith("_CTScanOptions"))
                            {
                                // Each comma-separated option is matched by the start of its
                                // trimmed text to a fixed sentence. Options that match none are
                                // dropped. For example, "Proximal humerus, Other" yields only "-
                                // Proximal humerus fracture plus 3D recon<br/>".
                                string procedureString = fieldValue;
                                fieldValue = "";
                                foreach (string proc in procedureString.Split(','))
                                {
                                    if (proc.Trim().StartsWith("Glenohumeral"))
                                        fieldValue += "- Glenohumeral Osteo arthritis - assess glenoid for arthroplasty, rotator cuff muscles atrophy<br/>";
                                    else if (proc.Trim().StartsWith("Proximal"))
                                        fieldValue += "- Proximal humerus fracture plus 3D recon<br/>";
                                    else if (proc.Trim().StartsWith("Bony Healing"))
                                        fieldValue += "- Bony Healing post fracture<br/>";
                                    else if (proc.Trim().StartsWith("Post latarjet"))
                                        fieldValue += "- Post latarjet procedure<br/>";
                                }
                            }
                            else if (dtCol.ColumnName.EndsWith("_MedicalAidSchemeName"))
                            {
                                string medicalAidSchemeCode = fieldValue; // the correct way to read the DataRow requires more code as follows: dr.Field<string>(columnName);
                                foreach (oMedicalScheme scheme in xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalScheme), "code", medicalAidSchemeCode, "", "pal_", false))
                                {
                                    fieldValue = scheme.name;
                                }
                            }
                            else if (handler.ReturnSetup(false).code == "SHOU-1" && dtCol.ColumnName == "GeneralSurgicalNotes_GeneralSurgicalNotesGroup_Date")
                            {
                                // For SHOU-1 the surgical note date is reformatted and cut to its
                                // first 10 characters, so any text after a 10-character date is
                                // dropped.
                                fieldValue = framework_library.utils.fixDate(fieldValue);
                                if (fieldValue.Length > 10)
                                    fieldValue = fieldValue.Substring(0, 10);
                            }
                            else if (handler.ReturnSetup(false).code == "SHOU-1" && dtCol.ColumnName == "GeneralSurgicalNotes_GeneralSurgicalNotesGroup_Side")
                            {
                                string tempVal = "";
                                // The side column stores a lookup recId, and the first lookup's
                                // display replaces it. When no lookup matches, the value becomes
                                // empty rather than staying as the id.
                                foreach (oSurfaceLookup lookup in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceLookup), "recId", fieldValue, "", "pal_", false))
                                {
                                    tempVal = lookup.display;
                                    break;
                                }

                                fieldValue = tempVal;
                            }
                            else
                            {
                                foreach (oSurfaceField field in fields)
                                {
                                    if (field.surfaceFieldName == dtCol.ColumnName)
                                    {
                                        if (field.surfaceFieldTypeId == pNums.FieldType.CheckboxList.GetHashCode())
                                        {
                                            if (handler.ReturnSetup(false).code == "SHOU-1" && field.surfaceFieldName.StartsWith("Letters_PhysiotherapistLetter_"))
                                            {
                                                // For physiotherapist letter fields under SHOU-1 the
                                                // raw value is read again from the field-data table
                                                // by surface, field and item. The row's itemID
                                                // column decides which item. When the id does not
                                                // parse or is 0, the value already in the table is
                                                // used.
                                                int itemIdCheckBox = 0;
                                                if (dt.Rows[0]["itemID"] != null)
                                                    int.TryParse(dt.Rows[0]["itemID"].ToString(), out itemIdCheckBox);
                                                if (itemIdCheckBox > 0)
                                                {
                                                    // If several field-data rows match, the last one's
                                                    // surfaceFieldValueChar is used.
                                                    foreach (oSurfaceFieldData data in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceFieldData), "surfaceId,surfaceFieldID,surfaceItemId", field.surfaceId.ToString() + "," + field.recId.ToString() + "," + itemIdCheckBox.ToString(), "", "pal_", false))
                                                    {
                                                        fieldValue = data.surfaceFieldValueChar;
                                                    }
                                                }

                                                string[] checkBoxValues;
                                                string itemValue = fieldValue;
                                                fieldValue = "";
                                                checkBoxValues = null;
                                                // "~|~" is preferred as the separator and a comma is
                                                // the fallback. Each entry may carry detail after
                                                // "~R~". For example, "12~R~sore~|~15" gives the id
                                                // "12" with detail "sore" and the id "15" with no
                                                // detail.
                                                if (itemValue.IndexOf("~|~") >= 0)
                                                    checkBoxValues = itemValue.Split(new string[] { "~|~" }, StringSplitOptions.None);
                                                else
                                                    checkBoxValues = itemValue.Split(',');
                                                foreach (string checkBoxValue in checkBoxValues)
                                                {
                                                    string checkBoxValueId = "";
                                                    string checkBoxValueDetail = "";
                                                    // The text before "~R~" is the lookup id and the
                                                    // text after it, with its 3-character marker
                                                    // skipped, is the free detail.
                                                    if (checkBoxValue.IndexOf("~R~") >= 0)
                                                    {
                                                        checkBoxValueId = checkBoxValue.Substring(0, checkBoxValue.IndexOf("~R~"));
                                                        checkBoxValueDetail = checkBoxValue.Substring(checkBoxValue.IndexOf("~R~") + 3);
                                                    }
                                                    else
                                                    {
                                                        checkBoxValueId = checkBoxValue;
                                                    }
                                                    string checkBoxValueItem = "";
                                                    // The id is looked up as an oSurfaceLookup recId and
                                                    // the last match's display is used. With the example
                                                    // above, if 12 displays "Pain" the entry renders "-
                                                    // Pain: sore<br/>".
                                                    foreach (oSurfaceLookup lookup in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceLookup), "recId", checkBoxValueId, "", "pal_", false))
                                                    {
                                                        checkBoxValueItem = lookup.display;
                                                    }
                                                    // Entries whose id matches no lookup are left out.
                                                    if (checkBoxValueItem != "")
                                                    {
                                                        fieldValue = fieldValue + "- " + checkBoxValueItem + (checkBoxValueDetail == "" ? "" : ": " + checkBoxValueDetail) + "<br/>";
                                                    }
                                                    else if (field.surfaceFieldName == "Letters_PhysiotherapistLetter_EFROZENSHOULDER" && fieldValue == string.Empty)
                                                    {
                                                        // For the frozen-shoulder field, an unmatched entry
                                                        // adds "Not Applicable" only while nothing has been
                                                        // written yet. Entries that match later are appended
                                                        // after it.
                                                        fieldValue += "Not Applicable";
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Other checkbox lists render as plain comma-split
                                                // bullets, the same as in ReplaceTempTagsFromTable.
                                                string[] checkBoxValues = fieldValue.Split(',');
                                                fieldValue = "";
                                                foreach (string checkBoxValue in checkBoxValues)
                                                {
                                                    fieldValue = fieldValue + "- " + checkBoxValue + "<br/>";
                                                }
                                            }
                                        }
                                        else if (field.surfaceFieldTypeId == pNums.FieldType.Checkbox.GetHashCode())
                                        {
                                            // Single checkboxes follow the same 1/0 rule as in
                                            // ReplaceTempTagsFromTable.
                                            if (fieldValue == "1")
                                                fieldValue = field.surfaceFieldDisplay;
                                            else if (fieldValue == "0")
                                                fieldValue = "";
                                        }
                                        break;
                                    }
                                }
                            }
                            // Replacement happens once per column, so every token for that column
                            // gets the same converted value.
                            content = content.Replace("{" + dtCol.ColumnName + "}", fieldValue);
                        }
                    }
                    else //Email based upon patient. Include list of surfaces in body
                    {
                        // Here the loop is driven by the field list, so the output order follows
                        // the order of the fields. The ReferralLetters caller sorts its fields by
                        // parentId and sequence for this reason.
                        string bodyText = string.Empty;
                        foreach (oSurfaceField field in fields)
                        {
                            // The flag is reset for each field. It decides whether the value joins
                            // bodyText or replaces its own token.
                            bool includeCurrentFieldInEmIncludes = false;
                            foreach (System.Data.DataColumn dtCol in dt.Columns)
                            {
                                string fieldValue = dt.Rows[0][dtCol].ToString();
                                // Only fields that have a column of the same name are processed.
                                // The column loop stops after the first match.
                                if (field.surfaceFieldName == dtCol.ColumnName)
                                {
                                    if (field.surfaceFieldTypeId == pNums.FieldType.CheckboxList.GetHashCode())
                                    {
                                        // The physiotherapist letter conversion is the same as in
                                        // the letter path above, except that the displays may be
                                        // reworded through dtMap.
                                        if (handler.ReturnSetup(false).code == "SHOU-1" && field.surfaceFieldName.StartsWith("Letters_PhysiotherapistLetter_"))
                                        {
                                            int itemIdCheckBox = 0;
                                            if (dt.Rows[0]["itemID"] != null)
                                                int.TryParse(dt.Rows[0]["itemID"].ToString(), out itemIdCheckBox);
                                            if (itemIdCheckBox > 0)
                                            {
                                                foreach (oSurfaceFieldData data in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceFieldData), "surfaceId,surfaceFieldID,surfaceItemId", field.surfaceId.ToString() + "," + field.recId.ToString() + "," + itemIdCheckBox.ToString(), "", "pal_", false))
                                                {
                                                    fieldValue = data.surfaceFieldValueChar;
                                                }
                                            }

                                            string[] checkBoxValues;
                                            string itemValue = fieldValue;
                                            fieldValue = "";
                                            checkBoxValues = null;
                                            if (itemValue.IndexOf("~|~") >= 0)
                                                checkBoxValues = itemValue.Split(new string[] { "~|~" }, StringSplitOptions.None);
                                            else
                                                checkBoxValues = itemValue.Split(',');
                                            foreach (string checkBoxValue in checkBoxValues)
                                            {
                                                string checkBoxValueId = "";
                                                string checkBoxValueDetail = "";
                                                if (checkBoxValue.IndexOf("~R~") >= 0)
                                                {
                                                    checkBoxValueId = checkBoxValue.Substring(0, checkBoxValue.IndexOf("~R~"));
                                                    checkBoxValueDetail = checkBoxValue.Substring(checkBoxValue.IndexOf("~R~") + 3);
                                                }
                                                else
                                                {
                                                    checkBoxValueId = checkBoxValue;
                                                }
                                                string checkBoxValueItem = "";
                                                foreach (oSurfaceLookup lookup in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceLookup), "recId", checkBoxValueId, "", "pal_", false))
                                                {
                                                    checkBoxValueItem = lookup.display;
                                                }

                                                // A matched lookup display can be reworded before it
                                                // is written. When no mapping applies, the original
                                                // display is kept.
                                                if (checkBoxValueItem != "")
                                                {
                                                    string checkBoxValueItemOrig = checkBoxValueItem;
                                                    string checkBoxValueItemMapped = checkBoxValueItem;

                                                    // Rewording needs SHOU-1, a physio referral template
                                                    // and a mapping table that has rows and both text
                                                    // columns.
                                                    if (handler.ReturnSetup(false).code == "SHOU-1" && content.Contains("Physio Referral Letter") && dtMap != null && dtMap.Rows.Count > 0)
                                                    {
                                                        if (dtMap.Columns["ReplacementText_ReplacementText_SurfaceText"] != null &&
                                                            dtMap.Columns["ReplacementText_ReplacementText_LetterText"] != null)
                                                        {
                                                            DataRow[] foundRows;
                                                            // The comparison trims both sides. Single quotes are
                                                            // doubled so that the value sits safely inside
                                                            // DataTable.Select's quoted literal; for example,
                                                            // O'Brien is searched as 'O''Brien'.
                                                            foundRows = dtMap.Select("TRIM(ReplacementText_ReplacementText_SurfaceText) = '" + checkBoxValueItemOrig.Trim().Replace("'", "''") + "' ");
                                                            if (foundRows != null && foundRows.Count() > 0)
                                                            {
                                                                // Only the first matching row is used, and a blank
                                                                // LetterText falls back to the original display.
                                                                checkBoxValueItemMapped = foundRows[0]["ReplacementText_ReplacementText_LetterText"].ToString().Trim();
                                                                if (checkBoxValueItemMapped == "")
                                                                    checkBoxValueItemMapped = checkBoxValueItemOrig;
                                                            }
                                                        }

                                                    }

                                                    fieldValue = fieldValue + "- " + checkBoxValueItemMapped + (checkBoxValueDetail == "" ? "" : ": " + checkBoxValueDetail) + "<br/>";
                                                }
                                                else if (field.surfaceFieldName == "Letters_PhysiotherapistLetter_EFROZENSHOULDER" && fieldValue == string.Empty)
                                                {
                                                    fieldValue += "Not Applicable";
                                                }
                                            }
                                        }
                                        else
                                        {
                                            string[] checkBoxValues = fieldValue.Split(',');
                                            fieldValue = "";
                                            foreach (string checkBoxValue in checkBoxValues)
                                            {
                                                fieldValue = fieldValue + "- " + checkBoxValue + "<br/>";
                                            }
                                        }
                                    }
                                    else if (field.surfaceFieldTypeId == pNums.FieldType.Checkbox.GetHashCode())
                                    {
                                        if (fieldValue == "1")
                                            fieldValue = field.surfaceFieldDisplay;
                                        else if (fieldValue == "0")
                                            fieldValue = "";
                                    }

                                    if (handler.ReturnSetup(false).code == "SHOU-1" && (dtCol.ColumnName == "Letters_PhysiotherapistLetter_BKindlyAssist" ||
                                        (field.surfaceFieldName.StartsWith("Letters_PhysiotherapistLetter_") && field.surfaceFieldDisplay.IndexOf(".") > 0 &&
                                         (field.surfaceFieldDisplay.Substring(0, field.surfaceFieldDisplay.IndexOf(".")).Contains("X") ||
                                          field.surfaceFieldDisplay.Substring(0, field.surfaceFieldDisplay.IndexOf(".")).Contains("I") ||
                                          field.surfaceFieldDisplay.Substring(0, field.surfaceFieldDisplay.IndexOf(".")).Contains("V"))))
                                    )
                                    {
                                        includeCurrentFieldInEmIncludes = true;
                                        // A gathered checkbox list that is not empty gets its
                                        // display as a heading. For example, "IV. Pain:<br/>-
                                        // Ache<br/><br/>".
                                        if (field.surfaceFieldTypeId == pNums.FieldType.CheckboxList.GetHashCode() && fieldValue.Length > 0)
                                            fieldValue = field.surfaceFieldDisplay + ":<br/>" + fieldValue + "<br/>";
                                    }
                                    if (includeCurrentFieldInEmIncludes)
                                    {
                                        // Values are appended directly when the body is empty or
                                        // already ends in a break, and otherwise a blank line is
                                        // added between them.
                                        if (bodyText == string.Empty || bodyText.EndsWith("<br/>"))
                                            bodyText += fieldValue;
                                        else
                                            bodyText += "<br/><br/>" + fieldValue;
                                        // Each "- " bullet is replaced by nine non-breaking spaces
                                        // to indent it. This runs over the whole body after every
                                        // append, so it also changes any "- " inside value text.
                                        bodyText = bodyText.Replace("- ", "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;");
                                    }
                                    else
                                        content = content.Replace("{" + dtCol.ColumnName + "}", fieldValue);
                                    // The first column that matches ends the search for this
                                    // field. A field with no matching column contributes nothing.
                                    break;
                                }
                            }
                        }
                        // Under SHOU-1 the gathered body fills the BKindlyAssist token. When
                        // nothing was gathered, the token stays for the caller's cleanup.
                        if (handler.ReturnSetup(false).code == "SHOU-1")
                            if (bodyText != string.Empty)
                                content = content.Replace("{Letters_PhysiotherapistLetter_BKindlyAssist}", bodyText);
                    }
                }
                return content;
            }
            catch (Exception ex)
            {
                framework_library.exception.HandleException("customAction:", System.Reflection.MethodInfo.GetCurrentMethod().Name, ex, null, true);
                return content;
            }
        }

        /// <summary>
        /// Returns the primary ICD-10 code of the first ticked diagnosis row found for an exam
        /// item, and writes its secondary code to secondIcd. The search goes from the Diagnosis tab
        /// to its groups, then to their grid fields, and then to each grid's related surface data
        /// for the exam. Returns "" when nothing is found or on an exception.
        /// </summary>
        public static string BuildICDList(int examItemId, int examSurfaceId, ref string secondIcd)
        {
            string icdCode = "";
            // secondIcd is cleared first, so callers never see a value left from an earlier call.
            secondIcd = "";
            try
            {
                List<oSurfaceField> fldList;
                // The active fields are loaded into a list once, because the Where filters below
                // run over them several times.
                fldList = ((System.Collections.IEnumerable)xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,isActive", examSurfaceId.ToString() + ",1", "", "pal_", false)).Cast<oSurfaceField>().ToList();
                if (fldList.Count > 0)
                {
                    // Only the first tab whose display is "Diagnosis" is searched, because the
                    // unconditional break at the end of this loop ends it.
                    foreach (oSurfaceField diagTab in fldList.Where(r => r.surfaceFieldTypeId == pNums.FieldType.Tab.GetHashCode() && r.surfaceFieldDisplay == "Diagnosis"))
                    {
                        // Groups are the children of the tab, through parentId. Grids are the
                        // children of each group in the same way.
                        foreach (oSurfaceField diagGrp in fldList.Where(r => r.surfaceFieldTypeId == pNums.FieldType.Group.GetHashCode() && r.parentId == diagTab.recId))
                        {
                            foreach (oSurfaceField relSurf in fldList.Where(r => r.surfaceFieldTypeId == pNums.FieldType.Grid.GetHashCode() && r.parentId == diagGrp.recId))
                            {
                                // A grid's relationalSurface holds the name of the surface that
                                // stores its rows, and that surface's child data is read for this
                                // exam item.
                                foreach (oSurface relationalSurface in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurface), "name", relSurf.relationalSurface, "", "pal_", false))
                                {
                                    //Pass back ICD10 Code
                                    DataTable dt10 = xData.GetChildSurfaceQueryData(relationalSurface.recId, examItemId);
                                    DataColumn colYesNo = null;
                                    DataColumn colCode = null;
                                    DataColumn colCode2 = null;
                                    // Columns are found by suffix. If two columns share a suffix,
                                    // the last one wins.
                                    foreach (System.Data.DataColumn dtCol in dt10.Columns)
                                    {
                                        if (dtCol.ColumnName.EndsWith("_Yes")) colYesNo = dtCol;
                                        else if (dtCol.ColumnName.EndsWith("_PrimaryICD10")) colCode = dtCol;
                                        else if (dtCol.ColumnName.EndsWith("_SecondaryICD10")) colCode2 = dtCol;
                                    }
                                    // A grid without a _Yes column or a primary code column is
                                    // skipped and the next related surface is tried.
                                    if (colYesNo == null || colCode == null)
                                        continue;
                                    // Rows are read in order, and the first row whose _Yes value
                                    // is "1" ends the row loop.
                                    foreach (DataRow dr in dt10.Rows)
                                    {
                                        if (dr[colYesNo].ToString() == "1")
                                        {
                                            icdCode = dr[colCode].ToString();
                                            if (colCode2 != null)
                                                secondIcd = dr[colCode2].ToString();
                                            // If that first ticked row has an empty primary code,
                                            // the search goes on to later grids, and a later match
                                            // can overwrite secondIcd.
                                            break;
                                        }
                                    }
                                    // As soon as a primary code is found, the breaks at each level
                                    // end the whole search.
                                    if (icdCode != "")
                                        break;
                                }
                                if (icdCode != "")
                                    break;
                            }
                            if (icdCode != "")
                                break;
                        }
                        break;
                    }
                }
                // With no Diagnosis tab, grid or ticked row, the result is "" and secondIcd stays
                // "".
                return icdCode;
            }
            catch (Exception ex)
            {
                framework_library.exception.HandleException("customAction:", System.Reflection.MethodInfo.GetCurrentMethod().Name, ex, null, true);
                return icdCode;
            }
        }

        /// <summary>
        /// Joins the _Diagnosis text of every ticked row in every grid under the first Diagnosis
        /// tab. It walks the same path as BuildICDList but does not stop early. For example, rows
        /// "A" (ticked), "B" (not ticked) and "C" (ticked) give "A, C".
        /// </summary>
        public static string BuildDiagnosisList(int examItemId, int examSurfaceId)
        {
            string strValue = "";
            try
            {
                List<oSurfaceField> fldList;
                fldList = ((System.Collections.IEnumerable)xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,isActive", examSurfaceId.ToString() + ",1", "", "pal_", false)).Cast<oSurfaceField>().ToList();
                if (fldList.Count > 0)
                {
                    // The break at the end of this loop limits the search to the first Diagnosis
                    // tab.
                    foreach (oSurfaceField diagTab in fldList.Where(r => r.surfaceFieldTypeId == pNums.FieldType.Tab.GetHashCode() && r.surfaceFieldDisplay == "Diagnosis"))
                    {
                        foreach (oSurfaceField diagGrp in fldList.Where(r => r.surfaceFieldTypeId == pNums.FieldType.Group.GetHashCode() && r.parentId == diagTab.recId))
                        {
                            foreach (oSurfaceField relSurf in fldList.Where(r => r.surfaceFieldTypeId == pNums.FieldType.Grid.GetHashCode() && r.parentId == diagGrp.recId))
                            {
                                foreach (oSurface relationalSurface in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurface), "name", relSurf.relationalSurface, "", "pal_", false))
                                {
                                    DataTable dt10 = xData.GetChildSurfaceQueryData(relationalSurface.recId, examItemId);
                                    DataColumn colYesNo = null;
                                    DataColumn colDiag = null;
                                    foreach (System.Data.DataColumn dtCol in dt10.Columns)
                                    {
                                        if (dtCol.ColumnName.EndsWith("_Yes")) colYesNo = dtCol;
                                        else if (dtCol.ColumnName.EndsWith("_Diagnosis")) colDiag = dtCol;
                                    }
                                    // Grids lacking a _Yes column or a _Diagnosis column add
                                    // nothing.
                                    if (colYesNo == null || colDiag == null)
                                        continue;
                                    foreach (DataRow dr in dt10.Rows)
                                    {
                                        if (dr[colYesNo].ToString() == "1")
                                        {
                                            // A comma and a space are added only between entries,
                                            // so a single entry has no separator.
                                            if (strValue == "")
                                                strValue = dr[colDiag].ToString();
                                            else
                                                strValue = strValue + ", " + dr[colDiag].ToString();
                                        }
                                    }
                                }
                            }
                        }
                        // Exceptions return the list built so far.
                        break;
                    }
                }
                return strValue;
            }
            catch (Exception ex)
            {
                framework_library.exception.HandleException("customAction:", System.Reflection.MethodInfo.GetCurrentMethod().Name, ex, null, true);
                return strValue;
            }
        }

        /// <summary>
        /// Builds the bullet list of scans the exam was sent for, from three flag columns in the
        /// first row. X-ray, CT and MRI appear in that fixed order. For example, X-ray and MRI both
        /// flagged give "- X-Ray&lt;br/&gt;- MRI Scan&lt;br/&gt;".
        /// </summary>
        public static string BuildSentForList(System.Data.DataTable dtExam)
        {
            string strValue = "";
            try
            {
                // A missing column is skipped. Only the text "1" counts as set.
                if (dtExam.Columns["ManagementPlan_SendforXRay_SendforXRay"] != null)
                    if (dtExam.Rows[0]["ManagementPlan_SendforXRay_SendforXRay"].ToString() == "1") strValue += "- X-Ray<br/>";
                if (dtExam.Columns["ManagementPlan_SendforCTScan_SendforCTScan"] != null)
                    if (dtExam.Rows[0]["ManagementPlan_SendforCTScan_SendforCTScan"].ToString() == "1") strValue += "- CT Scan<br/>";
                if (dtExam.Columns["ManagementPlan_SendforMRIScan_SendforMRIScan"] != null)
                    if (dtExam.Rows[0]["ManagementPlan_SendforMRIScan_SendforMRIScan"].ToString() == "1") strValue += "- MRI Scan<br/>";
                // An empty table fails on Rows[0]. The exception is logged and "" is returned,
                // which callers treat as nothing sent.
                return strValue;
            }
            catch (Exception ex)
            {
                framework_library.exception.HandleException("customAction:", System.Reflection.MethodInfo.GetCurrentMethod().Name, ex, null, true);
                return strValue;
            }
        }

        /// <summary>
        /// Looks up the unit amount for a procedure under a plan code and a place-of-service
        /// indicator. Only the first tariff rate for the plan and procedure is used. There is no
        /// exception handling here, so failures reach the caller's handler.
        /// </summary>
        private static decimal CalculateProcedureAmount(string medicalAidCode, string procedureCode, int placeOfServiceIndicator)
        {
            decimal procedureAmount = new decimal();
            // The criteria are passed as comma-joined names and values, in matching order:
            // planCode, then procedureCode.
            foreach (oTariffRate tariffRate in xData.GetTypedByCriteriaSpecific("recId", typeof(oTariffRate), "planCode,procedureCode", medicalAidCode + "," + procedureCode, "", "pal_", false))
            {
                // Every place-of-service record with the indicator is visited, and the last one's
                // rate type decides the result.
                foreach (oPlaceOfService placeOfService in xData.GetTypedByCriteriaSpecific("recId", typeof(oPlaceOfService), "indicator", placeOfServiceIndicator.ToString(), "", "pal_", false))
                {
                    // Procedure codes C2 and 3602 always use the flat rate, whatever the place of
                    // service.
                    if (tariffRate.procedureCode == "C2" || tariffRate.procedureCode == "3602")
                    {
                        procedureAmount = tariffRate.rate;
                    }
                    else
                    {
                        // An IH rate type selects the in-hospital rate and OH selects the
                        // out-of-hospital rate. Any other rate type leaves the amount unchanged.
                        if (placeOfService.rateType == "IH")
                            procedureAmount = tariffRate.iHRate;
                        if (placeOfService.rateType == "OH")
                            procedureAmount = tariffRate.oHRate;
                    }
                }
                // The unconditional break means only the first tariff rate returned counts.
                break;
            }

            // Returns zero when no tariff rate or no place of service matches.
            return procedureAmount;
        }

        /// <summary>
        /// Prices theatre bookings into rows of code, description, quantity, rate and amount.
        /// Normal procedures are sorted by amount and may get multiple-procedure reductions.
        /// Modifier codes then add a line after each normal procedure. Emergency lines and the
        /// remaining procedures are appended last. Exceptions are logged and the table is returned
        /// as it stands.
        /// </summary>
        private static System.Data.DataTable BuildProcedureCalculation(ArrayList bookings, string planCode)
        {
            // The result schema is built before the try, so the caller always gets a table with
            // these five columns.
            System.Data.DataTable resultTab = new System.Data.DataTable();
            resultTab.Columns.Add("code", System.Type.GetType("System.String"));
            resultTab.Columns.Add("description", System.Type.GetType("System.String"));
            resultTab.Columns.Add("quantity", System.Type.GetType("System.Int32"));
            resultTab.Columns.Add("rate", System.Type.GetType("System.Decimal"));
            resultTab.Columns.Add("amount", System.Type.GetType("System.Decimal"));
            try
            {
                // resultTab2 collects the normal procedures before sorting, and anaesthetResultTab
                // collects the bookings that match none of the Normal or Additional branches.
                System.Data.DataTable resultTab2 = resultTab.Clone();
                List<oMedicalProcedure> additionalTypeList = new List<oMedicalProcedure>();
                List<oMedicalPatientProcedureBooking> additionalTypeBookingList = new List<oMedicalPatientProcedureBooking>();
                System.Data.DataTable anaesthetResultTab = resultTab.Clone();
                // Set when any booking is the Additional code 0005, which turns on the stepped
                // reductions applied below.
                bool ignoreNCTCodes = false;
                // All procedures are loaded once and each booking is matched by procedureId in a
                // linear search.
                ArrayList allProcedures = xData.GetTypedCollection("recId", typeof(oMedicalProcedure), "", "pal_", false);
                foreach (oMedicalPatientProcedureBooking booking in bookings)
                {
                    oMedicalProcedure medicalProcedure = null;
                    foreach (oMedicalProcedure proc in allProcedures)
                    {
                        if (proc.recId == booking.procedureId)
                        {
                            medicalProcedure = proc;
                            break;
                        }
                    }
                    // Normal, surgical procedures are priced at the booking's place of service and
                    // go into the list that will be sorted.
                    if (medicalProcedure.codeType == pNums.ProcedureCodeType.Normal.GetHashCode() && medicalProcedure.nonSurgical == false)
                    {
                        // The rate is rounded to 2 places before it is multiplied. For example,
                        // quantity 2 at 123.456 gives rate 123.46 and amount 246.92.
                        decimal procedureAmount = decimal.Round(xSurfaceCustomAction.CalculateProcedureAmount(planCode, medicalProcedure.code, booking.placeOfServiceIndicator), 2);
                        System.Data.DataRow dr1 = resultTab2.NewRow();
                        dr1["code"] = medicalProcedure.code;
                        dr1["description"] = medicalProcedure.description;
                        dr1["quantity"] = booking.procedureQty;
                        dr1["rate"] = procedureAmount;
                        dr1["amount"] = decimal.Round(booking.procedureQty * procedureAmount, 2);
                        resultTab2.Rows.Add(dr1);
                    }
                    else if (medicalProcedure.codeType == pNums.ProcedureCodeType.Additional.GetHashCode() && medicalProcedure.code != "0005" && medicalProcedure.code != "0011")
                    {
                        // Other Additional codes are held as modifiers and applied to every normal
                        // line later.
                        additionalTypeList.Add(medicalProcedure);
                    }
                    else if (medicalProcedure.codeType == pNums.ProcedureCodeType.Additional.GetHashCode() && medicalProcedure.code == "0005")
                    {
                        // Code 0005 adds no line of its own. It only sets the reduction flag.
                        ignoreNCTCodes = true;
                    }
                    else if (medicalProcedure.codeType == pNums.ProcedureCodeType.Additional.GetHashCode())
                    {
                        // The only remaining Additional code is 0011, and its bookings become
                        // fixed-rate emergency lines.
                        additionalTypeBookingList.Add(booking);
                    }
                    else
                    {
                        // Everything else, including Normal procedures marked nonSurgical, is
                        // priced the same way but kept apart. These lines are appended last with
                        // no reduction.
                        decimal procedureAmount = decimal.Round(xSurfaceCustomAction.CalculateProcedureAmount(planCode, medicalProcedure.code, booking.placeOfServiceIndicator), 2);
                        DataRow dr1 = anaesthetResultTab.NewRow();
                        dr1["code"] = medicalProcedure.code;
                        dr1["description"] = medicalProcedure.description;
                        dr1["quantity"] = booking.procedureQty;
                        dr1["rate"] = procedureAmount;
                        dr1["amount"] = decimal.Round(booking.procedureQty * procedureAmount, 2);
                        anaesthetResultTab.Rows.Add(dr1);
                    }
                }
                // Sorting by amount, highest first, puts the most expensive procedure at row 0, so
                // it is the one charged in full.
                resultTab2 = resultTab2.AsEnumerable().OrderByDescending(r => r.Field<decimal>("amount")).CopyToDataTable();
                if (ignoreNCTCodes)
                {
                    // With 0005 present, row 0 is kept at full price, row 1 at 75%, row 2 at 50%
                    // and any further rows at 25%, each code tagged " (0005)". For example,
                    // amounts 1000, 800, 600 and 400 become 1000, 600, 300 and 100.
                    for (int i = 0; i < resultTab2.Rows.Count; i++)
                    {
                        if (i == 0)
                        {
                            resultTab2.Rows[i]["code"] = resultTab2.Rows[i]["code"].ToString() + " (0005)";
                            resultTab2.Rows[i]["rate"] = decimal.Parse(resultTab2.Rows[i]["rate"].ToString());
                            resultTab2.Rows[i]["amount"] = decimal.Parse(resultTab2.Rows[i]["amount"].ToString());
                        }
                        else if (i == 1)
                        {
                            // The reduced rate and amount are both multiplied without rounding
                            // again, so they can carry more than 2 decimal places.
                            resultTab2.Rows[i]["code"] = resultTab2.Rows[i]["code"].ToString() + " (0005)";
                            resultTab2.Rows[i]["rate"] = decimal.Parse(resultTab2.Rows[i]["rate"].ToString()) * (decimal)0.75;
                            resultTab2.Rows[i]["amount"] = decimal.Parse(resultTab2.Rows[i]["amount"].ToString()) * (decimal)0.75;
                        }
                        else if (i == 2)
                        {
                            resultTab2.Rows[i]["code"] = resultTab2.Rows[i]["code"].ToString() + " (0005)";
                            resultTab2.Rows[i]["rate"] = decimal.Parse(resultTab2.Rows[i]["rate"].ToString()) * (decimal)0.50;
                            resultTab2.Rows[i]["amount"] = decimal.Parse(resultTab2.Rows[i]["amount"].ToString()) * (decimal)0.50;
                        }
                        else
                        {
                            resultTab2.Rows[i]["code"] = resultTab2.Rows[i]["code"].ToString() + " (0005)";
                            resultTab2.Rows[i]["rate"] = decimal.Parse(resultTab2.Rows[i]["rate"].ToString()) * (decimal)0.25;
                            resultTab2.Rows[i]["amount"] = decimal.Parse(resultTab2.Rows[i]["amount"].ToString()) * (decimal)0.25;
                        }
                    }
                }
                // Each sorted row is copied into the result, and its modifier lines are inserted
                // right after it.
                foreach (System.Data.DataRow dr in resultTab2.Rows)
                {
                    string ptDescription = dr["description"].ToString();
                    int ptQty = 0;
                    int.TryParse(dr["quantity"].ToString(), out ptQty);
                    // A quantity below 1 is shown as 1. The amount is not recalculated from it.
                    ptQty = ptQty < 1 ? 1 : ptQty;
                    decimal ptRate = new decimal();
                    decimal.TryParse(dr["rate"].ToString(), out ptRate);
                    decimal ptAmount = new decimal();
                    decimal.TryParse(dr["amount"].ToString(), out ptAmount);

                    DataRow dr1 = resultTab.NewRow();
                    dr1["code"] = dr["code"].ToString();
                    dr1["description"] = ptDescription;
                    dr1["quantity"] = ptQty;
                    dr1["rate"] = ptRate;
                    dr1["amount"] = ptAmount;
                    resultTab.Rows.Add(dr1);
                    // Modifiers are applied to every normal line, in booking order. A modifier
                    // code not listed in the switch adds no line.
                    foreach (oMedicalProcedure mp in additionalTypeList)
                    {
                        switch (mp.code)
                        {
                            case "0018":
                                DataRow dr2 = resultTab.NewRow();
                                dr2["code"] = "0018";
                                dr2["description"] = ptDescription;
                                dr2["quantity"] = 1;
                                // Modifiers 0018 and 0014 charge half of the line's rate and
                                // amount at quantity 1. For example, an amount of 600 gives
                                // 300.00.
                                dr2["rate"] = decimal.Round(ptRate * (decimal).50, 2);
                                dr2["amount"] = decimal.Round(ptAmount * (decimal).50, 2);
                                resultTab.Rows.Add(dr2);
                                break;
                            case "0014":
                                DataRow dr6 = resultTab.NewRow();
                                dr6["code"] = "0014";
                                dr6["description"] = ptDescription;
                                dr6["quantity"] = 1;
                                dr6["rate"] = decimal.Round(ptRate * (decimal).50, 2);
                                dr6["amount"] = decimal.Round(ptAmount * (decimal).50, 2);
                                resultTab.Rows.Add(dr6);
                                break;
                            case "0009":
                                DataRow dr9 = resultTab.NewRow();
                                dr9["code"] = "0009";
                                dr9["description"] = ptDescription;
                                dr9["quantity"] = 1;
                                // Modifier 0009 charges 20%. For example, an amount of 600 gives
                                // 120.00.
                                dr9["rate"] = decimal.Round(ptRate * (decimal).20, 2);
                                dr9["amount"] = decimal.Round(ptAmount * (decimal).20, 2);
                                resultTab.Rows.Add(dr9);
                                break;
                            case "0008":
                                DataRow dr10 = resultTab.NewRow();
                                dr10["code"] = "0008";
                                dr10["description"] = ptDescription;
                                dr10["quantity"] = 1;
                                // Modifier 0008 charges 33%, rounded to 2 places. For example, an
                                // amount of 600 gives 198.00.
                                dr10["rate"] = decimal.Round(ptRate * (decimal).33, 2);
                                dr10["amount"] = decimal.Round(ptAmount * (decimal).33, 2);
                                resultTab.Rows.Add(dr10);
                                break;
                        }
                    }
                }
                // Each 0011 booking adds an "Emergency Procedure" line at a fixed rate of 426
                // times its quantity, which does not depend on the plan's tariff.
                foreach (oMedicalPatientProcedureBooking booking in additionalTypeBookingList)
                {
                    DataRow dr1 = resultTab.NewRow();
                    dr1["code"] = "0011";
                    dr1["description"] = "Emergency Procedure";
                    dr1["quantity"] = booking.procedureQty;
                    dr1["rate"] = 426;
                    dr1["amount"] = 426 * booking.procedureQty;
                    resultTab.Rows.Add(dr1);
                }
                // The set-aside rows are appended unsorted and unreduced. ItemArray copies the
                // values, because a row cannot belong to two tables.
                foreach (System.Data.DataRow crd in anaesthetResultTab.Rows)
                {
                    resultTab.Rows.Add(crd.ItemArray); //Anaesthetic 
                }
            }
            catch (Exception ex)
            {
                framework_library.exception.HandleException("customAction:", System.Reflection.MethodInfo.GetCurrentMethod().Name, ex, null, true);
            }
            return resultTab;
        }

        /// <summary>
        /// Prices every booking at its tariff in booking order, with no sorting, reductions or
        /// modifier lines. This is the calculation used for consulting-room procedures. Exceptions
        /// are logged and the rows built so far are returned.
        /// </summary>
        private static System.Data.DataTable BuildConsultingProcedureCalculation(ArrayList bookings, string planCode)
        {
            System.Data.DataTable resultTab = new System.Data.DataTable();
            resultTab.Columns.Add("code", System.Type.GetType("System.String"));
            resultTab.Columns.Add("description", System.Type.GetType("System.String"));
            resultTab.Columns.Add("quantity", System.Type.GetType("System.Int32"));
            resultTab.Columns.Add("rate", System.Type.GetType("System.Decimal"));
            resultTab.Columns.Add("amount", System.Type.GetType("System.Decimal"));
            try
            {
                System.Data.DataTable resultTab2 = resultTab.Clone();
                ArrayList allProcedures = xData.GetTypedCollection("recId", typeof(oMedicalProcedure), "", "pal_", false);
                // Unlike BuildProcedureCalculation, the procedure's code type is ignored here and
                // every booking gets one priced line.
                foreach (oMedicalPatientProcedureBooking booking in bookings)
                {
                    oMedicalProcedure medicalProcedure = null;
                    foreach (oMedicalProcedure proc in allProcedures)
                    {
                        if (proc.recId == booking.procedureId)
                        {
                            medicalProcedure = proc;
                            break;
                        }
                    }
                    // Each line is priced in the same way as in BuildProcedureCalculation. For
                    // example, quantity 1 at a tariff of 350.005 gives 350.01 for both rate and
                    // amount.
                    decimal procedureAmount = decimal.Round(xSurfaceCustomAction.CalculateProcedureAmount(planCode, medicalProcedure.code, booking.placeOfServiceIndicator), 2);
                    DataRow dr1 = resultTab2.NewRow();
                    dr1["code"] = medicalProcedure.code;
                    dr1["description"] = medicalProcedure.description;
                    dr1["quantity"] = booking.procedureQty;
                    dr1["rate"] = procedureAmount;
                    dr1["amount"] = decimal.Round(booking.procedureQty * procedureAmount, 2);
                    resultTab2.Rows.Add(dr1);
                }
                // The second pass only normalises the values. Quantities below 1 show as 1, and
                // rates and amounts are parsed back from text.
                foreach (System.Data.DataRow dr in resultTab2.Rows)
                {
                    string ptDescription = dr["description"].ToString();
                    int ptQty = 0;
                    int.TryParse(dr["quantity"].ToString(), out ptQty);
                    ptQty = ptQty < 1 ? 1 : ptQty;
                    decimal ptRate = new decimal();
                    decimal.TryParse(dr["rate"].ToString(), out ptRate);
                    decimal ptAmount = new decimal();
                    decimal.TryParse(dr["amount"].ToString(), out ptAmount);

                    DataRow dr1 = resultTab.NewRow();
                    dr1["code"] = dr["code"].ToString();
                    dr1["description"] = ptDescription;
                    dr1["quantity"] = ptQty;
                    dr1["rate"] = ptRate;
                    dr1["amount"] = ptAmount;
                    resultTab.Rows.Add(dr1);
                }
            }
            catch (Exception ex)
            {
                framework_library.exception.HandleException("customAction:", System.Reflection.MethodInfo.GetCurrentMethod().Name, ex, null, true);
            }
            return resultTab;
        }

        /// <summary>
        /// Renders priced bookings as an HTML table with one row per calculated line, and returns
        /// the VA-inclusive sum of the amounts through total. The plan code comes from the scheme
        /// whose code equals medicalAidCode. isProForma picks the pricing routine.
        /// </summary>
        private static string BuildInvoiceLines(ArrayList bookings, DateTime date, bool isProForma, string medicalAidCode, ref decimal total)
        {
            StringBuilder lines = new StringBuilder();
            string description = string.Empty;
            // total is reset before any work, so on an exception the caller gets the sum of the
            // rows already written.
            total = 0;

            try
            {
                lines.AppendLine("<table cellpadding='1' cellspacing='0' border='1' style='width:100%; border: 1px solid #000000;'>");
                lines.AppendLine("<tr style='background-color: #F0F0F0;'>");
                lines.AppendLine("<td style='width:6%;'><b>Date</b></td>");
                lines.AppendLine("<td style='width:8%;'><b>Code</b></td>");
                lines.AppendLine("<td style='width:17%;'><b>Description</b></td>");
                lines.AppendLine("<td style='text-align:right;width:8%;'><b>Quantity</b></td>");
                lines.AppendLine("<td style='text-align:right;width:8%;'><b>Rate</b></td>");
                lines.AppendLine("<td style='text-align:right;width:8%;'><b>Amount</b></td>");
                lines.AppendLine("</tr>");
                string planCode = "";
                // The first scheme with this code and a non-empty plan code supplies the plan. If
                // none has one, pricing runs with an empty plan code.
                foreach (oMedicalScheme scheme in xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalScheme), "code", medicalAidCode, "", "pal_", false))
                {
                    if (scheme.planCode != string.Empty)
                    {
                        planCode = scheme.planCode;
                        break;
                    }
                }

                System.Data.DataTable resultTab;
                // true selects theatre pricing with reductions and modifiers, and false selects
                // plain consulting-room pricing.
                if (isProForma)
                    resultTab = BuildProcedureCalculation(bookings, planCode);
                else
                    resultTab = BuildConsultingProcedureCalculation(bookings, planCode);

                // The total adds each line's amount as shown, including reduced and modifier
                // lines.
                foreach (System.Data.DataRow dr in resultTab.Rows)
                {
                    decimal ptAmount = new decimal();
                    decimal.TryParse(dr["amount"].ToString(), out ptAmount);
                    total = total + ptAmount;

                    lines.AppendLine("<tr>");
                    // Every line carries the same date, formatted day-month-year, such as
                    // "05-Mar-24".
                    lines.AppendLine("<td>" + date.ToString("dd-MMM-yy") + "</td>");
                    lines.AppendLine("<td>" + dr["code"].ToString() + "</td>");
                    lines.AppendLine("<td>" + framework_library.utils.stripSpecialCharacters(dr["description"].ToString()) + "</td>");
                    // Non-breaking spaces in the formatted numbers are replaced with commas before
                    // they are placed in the HTML.
                    lines.AppendLine("<td style='text-align:right;'>" + framework_library.utils.returnFormattedDecimal(dr["quantity"].ToString(), false).Replace("\u00A0", ",") + "</td>");
                    lines.AppendLine("<td style='text-align:right;'>" + framework_library.utils.returnFormattedDecimal(dr["rate"].ToString(), false).Replace("\u00A0", ",") + "</td>");
                    lines.AppendLine("<td style='text-align:right;'>" + framework_library.utils.returnFormattedDecimal(Convert.ToString(ptAmount), false).Replace("\u00A0", ",") + "</td>");
                    lines.AppendLine("</tr>");
                }
                lines.AppendLine("</table> ");
            }
            catch (Exception ex)
            {
                // After a failure the returned HTML can stop before the closing table tag.
                framework_library.exception.HandleException("customAction:", System.Reflection.MethodInfo.GetCurrentMethod().Name, ex, null, true);
            }
            return lines.ToString();
        }

        /// <summary>
        /// Builds the estimate table from the exam's Estimations rows that have Select set to "1",
        /// and sums their amounts into total. Returns "" when no row is selected, and
        /// CreateProFormaInvoice then produces no document.
        /// </summary>
        private static string BuildInvoiceLinesProForma(int examId, DateTime date, string medicalAidCode, ref decimal total)
        {
            StringBuilder lines = new StringBuilder();
            string description = string.Empty;
            total = 0;
            bool proformaRequired = false;

            try
            {
                lines.AppendLine("<table cellpadding='1' cellspacing='0' border='1' style='width:100%; border: 1px solid #000000;'>");
                lines.AppendLine("<tr style='background-color: #F0F0F0;'>");
                lines.AppendLine("<td style='width:70%;'><b>Procedure Description</b></td>");
                lines.AppendLine("<td style='text-align:right;width:30%;'><b>Amount</b></td>");
                lines.AppendLine("</tr>");

                int pSurfaceId = 0;
                // The Estimations surface is found by its surface property rather than by name.
                // The first match is used, and 0 is used when none is found.
                foreach (oSurface surface in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurface), "surface", "Estimations", "", "pal_", false))
                {
                    pSurfaceId = surface.recId;
                    break;
                }

                // Child rows are read for the exam item passed as examId.
                DataTable dt = xData.GetChildSurfaceQueryData(pSurfaceId, examId);
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    if (dr["Estimations_Details_Select"].ToString() == "1")
                    {
                        proformaRequired = true;
                        decimal amount = new decimal();
                        // An amount that does not parse counts as zero, but its row is still
                        // listed.
                        decimal.TryParse(dr["Estimations_Details_Amount"].ToString(), out amount);
                        total = total + amount;

                        lines.AppendLine("<tr>");
                        lines.AppendLine("<td>" + framework_library.utils.stripSpecialCharacters(dr["Estimations_Details_ProcedureDescription"].ToString()) + "</td>");
                        lines.AppendLine("<td style='text-align:right;'>" + framework_library.utils.returnFormattedDecimal(amount.ToString(), false).Replace("\u00A0", ",") + "</td>");
                        lines.AppendLine("</tr>");
                    }
                }               
                lines.AppendLine("</table> ");
                // Discarding the builder turns a table with no selected rows into "", the signal
                // for "no estimate".
                if (proformaRequired == false)
                    lines = new StringBuilder();
            }
            catch (Exception ex)
            {
                framework_library.exception.HandleException("customAction:", System.Reflection.MethodInfo.GetCurrentMethod().Name, ex, null, true);
            }
            return lines.ToString();
        }

        /// <summary>
        /// Fills a header template and a body template and renders them to a single PDF at tempPath
        /// plus fileName. isProForma picks the estimate table from exam data or the priced table
        /// from bookings. The VAT-inclusive total is split into excl, VAT and incl figures. Returns
        /// false when there is nothing to estimate, when rendering fails, or on an exception.
        /// </summary>
        private static Boolean CreateProFormaInvoice(string contentHeader, string contentBody, string fileName, string tempPath, System.Data.DataTable dtPatient, string webAddress, oMedicalPractice practice, ArrayList bookings, string icd, bool isProForma, int examId)
        {
            try
            {
                Boolean createdDoc = false;
                // Practice field codes are merged into the header first, and then fixed tokens and
                // the patient's "{Column}" tokens are filled.
                framework_library.utils.MergeHTMData(ref contentHeader, framework_library.utils.BuildFieldCodeList(practice));
                contentHeader = contentHeader.Replace("{WebAddress}", webAddress);
                contentHeader = contentHeader.Replace("{Date}", framework_library.utils.fixDate(DateTime.Now));
                contentHeader = contentHeader.Replace("{ICD10}", icd);
                // Site-relative image sources are made absolute with webAddress, so the images are
                // found when the HTML is rendered outside the page.
                contentHeader = contentHeader.Replace("src=\"/images/", "src=\"" + webAddress + "/images/");
                contentHeader = contentHeader.Replace("src=\"/upload/image/", "src=\"" + webAddress + "/upload/image/");
                // The patient columns fill the remaining header tokens. No field list is passed,
                // so only suffix-based conversions apply.
                contentHeader = ReplaceTempTagsFromTable(contentHeader, dtPatient, new ArrayList());

                decimal total = 0;
                // The medical aid code comes from the patient's scheme-name column, which holds
                // the scheme code. Without that column the code is empty.
                string medicalAidCode = dtPatient.Columns.Contains("PatientInformation_MedicalAidIfapplicable_MedicalAidSchemeName") ? dtPatient.Rows[0]["PatientInformation_MedicalAidIfapplicable_MedicalAidSchemeName"].ToString() : string.Empty;
                if (isProForma)
                {    
                    // An estimate with no selected rows stops here with false and creates no file.
                    string invoiceLines = BuildInvoiceLinesProForma(examId, DateTime.Now, medicalAidCode, ref total);
                    if (invoiceLines != "")
                        contentBody = contentBody.Replace("{InvoiceLines}", invoiceLines);
                    else return false;
                }
                else
                    contentBody = contentBody.Replace("{InvoiceLines}", BuildInvoiceLines(bookings, DateTime.Now, isProForma, medicalAidCode, ref total));
                // total is treated as VAT-inclusive. For example, with vatRate 15 and total 1150,
                // excl is 100/115 × 1150 = 1000 and VAT is 150.
                decimal balanceExcl = new decimal(100)/(new decimal(100) + (decimal)practice.vatRate) * total;
                decimal balanceVAT = total - (new decimal(100) / (new decimal(100) + (decimal)practice.vatRate) * total);
                contentBody = contentBody.Replace("{ExclBalance}", framework_library.utils.returnFormattedDecimal(Convert.ToString(balanceExcl), true));
                contentBody = contentBody.Replace("{VATBalance}", framework_library.utils.returnFormattedDecimal(Convert.ToString(balanceVAT), true));
                contentBody = contentBody.Replace("{InclBalance}", framework_library.utils.returnFormattedDecimal(Convert.ToString(total), true));

                framework_library.utils.validateFolder(tempPath);
                // The header template is passed separately to the PDF converter, and the result
                // says whether the file was created.
                createdDoc = framework_library.utils.ConvertHTMLToPDFFile(contentBody, tempPath + fileName, true, contentHeader);
                return createdDoc;
            }
            catch (Exception ex)
            {
                framework_library.exception.HandleException("customAction:", System.Reflection.MethodInfo.GetCurrentMethod().Name, ex, null, true);
                // Any failure reports that no document was created, so the caller adds no
                // attachment.
                return false;
            }
        }

        /// <summary>
        /// Fills one letter or form template from the practice, the ICD code, the patient and the
        /// surface item, and renders it to a PDF. Composite tokens are built first: diagnosis,
        /// sent-for, surgery or conservative treatment, surgical note side and date, and referring
        /// doctor. The plain column tokens follow, and any tag still left is then removed. Returns
        /// true only when the PDF converter reports success.
        /// </summary>
        private static Boolean CreateEmailDocument(string content, string fileName, string tempPath, System.Data.DataTable dtSurface, System.Data.DataTable dtPatient, string webAddress, string icd, oMedicalPractice practice, ArrayList planFields)
        {
            try
            {
                Boolean createdDoc = false;
                // The replacement-text mapping table starts empty, so the mapping checks below
                // find no rows when the mapping surface does not exist.
                System.Data.DataTable dtLetterReplacementTextMapping = new System.Data.DataTable();
                foreach (oSurface surface in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurface), "name", "LettersReplacementTextMapping", "", "pal_", false))
                {
                    int surfaceDataCount = xData.GetSurfaceQueryDataCount(surface.recId, 0, "", "");
                    // The row count is fetched first and used as the page size, so one page holds
                    // every mapping row. If several surfaces share the name, the last one's data
                    // is used.
                    dtLetterReplacementTextMapping = xData.GetSurfaceQueryDataPaged(surface.recId, 0, surfaceDataCount, "", "", handler.ReturnUser().recId, 0, "");
                }

                framework_library.utils.MergeHTMData(ref content, framework_library.utils.BuildFieldCodeList(practice));
                content = content.Replace("{WebAddress}", webAddress);
                content = content.Replace("{Date}", framework_library.utils.fixDate(DateTime.Now));
                content = content.Replace("{ICD10}", icd);
                // The ICD description comes from the first ICD-10 record with this code. With no
                // match the token stays and is removed by the final cleanup.
                if (content.Contains("{ICD10Description}"))
                {
                    foreach (oMedicalICD10 icd10 in xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalICD10), "icdCode", icd, "", "pal_", false))
                    {
                        content = content.Replace("{ICD10Description}", icd10.icdDescription);
                        break;
                    }
                }
                if (content.Contains("{Diagnosis}"))
                {
                    string strDiagnosisList = "";
                    int surfaceItemId = 0;
                    if (dtSurface.Rows[0]["itemID"] != null)
                        int.TryParse(dtSurface.Rows[0]["itemID"].ToString(), out surfaceItemId);
                    // Documents from surfaces other than Examinations use the latest exam under
                    // the same patient instead of their own item. fileName starts with the saving
                    // surface's name, which is how this is told apart.
                    if (!fileName.Contains("Examinations"))
                    {
                        surfaceItemId = 0;
                        if (dtSurface.Rows[0]["ParentSurfaceItemId"] != null)
                        {
                            int parentSurfaceItemId = 0;
                            int.TryParse(dtSurface.Rows[0]["ParentSurfaceItemId"].ToString(), out parentSurfaceItemId);

                            if (parentSurfaceItemId > 0)
                            {
                                int examiinationItemID = 0;
                                foreach (oSurface surf in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurface), "name", "Examinations", "", "pal_", false))
                                {
                                    DataTable dt10 = xData.GetChildSurfaceQueryData(surf.recId, parentSurfaceItemId);
                                    if (dt10 != null && dt10.Rows.Count > 0)
                                    {
                                        // The last row of the child data is taken as the latest
                                        // exam. The existing comment's "plast" means exactly this.
                                        int.TryParse(dt10.Rows[dt10.Rows.Count - 1]["itemID"].ToString(), out examiinationItemID); //get plast exam
                                    }
                                }
                                if (examiinationItemID > 0)
                                    surfaceItemId = examiinationItemID;
                            }
                            
                        }
                    }
                    if (surfaceItemId > 0)
                    {
                        // The diagnosis list is read from the fixed surface id 1016 for the chosen
                        // exam item. With no item the token becomes empty.
                        strDiagnosisList = BuildDiagnosisList(surfaceItemId, 1016);
                    }
                    content = content.Replace("{Diagnosis}", strDiagnosisList);
                }
                if (content.Contains("{SentFor}"))
                {
                    // The intro sentence is added only when at least one scan was flagged.
                    // Otherwise the token is simply removed.
                    string surgicalNotesStr = BuildSentForList(dtSurface);
                    string strSurgicalNotes = "";
                    if (surgicalNotesStr != "")
                        strSurgicalNotes = "<br/><br/>I have sent him/her for:<br/>" + surgicalNotesStr;
                    content = content.Replace("{SentFor}", strSurgicalNotes);
                }
                // Both the surgery token and the conservative-or-surgery token need the list of
                // selected estimated procedures, so the list is built once for either.
                if (content.Contains("{ManagementPlan_BookForSurgery_BookforSurgery}") || content.Contains("{ConservativeOrSurgery}"))
                {
                    string strSurgeryList = "";
                    string strSurgeryIds = "";
                    if (dtSurface.Rows[0]["itemID"] != null)
                        strSurgeryIds = dtSurface.Rows[0]["itemID"].ToString();
                    // As with the diagnosis, non-exam documents switch to the patient's latest
                    // exam item, and clear the id if none is found.
                    if (!fileName.Contains("Examinations"))
                    {
                        strSurgeryIds = "";
                        if (dtSurface.Rows[0]["ParentSurfaceItemId"] != null)
                        {
                            int parentSurfaceItemId = 0;
                            int.TryParse(dtSurface.Rows[0]["ParentSurfaceItemId"].ToString(), out parentSurfaceItemId);

                            if (parentSurfaceItemId > 0)
                            {
                                int examiinationItemID = 0;
                                foreach (oSurface surf in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurface), "name", "Examinations", "", "pal_", false))
                                {
                                    DataTable dt10 = xData.GetChildSurfaceQueryData(surf.recId, parentSurfaceItemId);
                                    if (dt10 != null && dt10.Rows.Count > 0)
                                    {
                                        int.TryParse(dt10.Rows[dt10.Rows.Count - 1]["itemID"].ToString(), out examiinationItemID); //get plast exam
                                    }
                                }
                                if (examiinationItemID > 0)
                                    strSurgeryIds = examiinationItemID.ToString();
                            }
                            
                        }
                    }
                    if (strSurgeryIds != "")
                    {
                        int estimatesSurfaceId = 0;
                        // Estimated procedures come from the Estimations surface's child rows
                        // under the chosen exam item.
                        foreach (oSurface es in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurface), "surface", "Estimations", "", "pal_", false))
                        {
                            estimatesSurfaceId = es.recId;
                            break;
                        }

                        int parentSurgeryItem = 0;
                        int.TryParse(strSurgeryIds, out parentSurgeryItem);

                        System.Data.DataTable dtSurgeries = xData.GetChildSurfaceQueryData(estimatesSurfaceId, parentSurgeryItem);
                        foreach (System.Data.DataRow dr in dtSurgeries.Rows)
                        {
                            if (dr["Estimations_Details_Select"].ToString() == "1")
                            {
                                string tempProcedureName = dr["Estimations_Details_ProcedureDescription"].ToString();
                                string procedureName = "";
                                // Under SHOU-1, post-consultation and post-operation letters
                                // reword procedure names through the mapping table, with the same
                                // first-match, blank-falls-back rule used for lookups.
                                if (handler.ReturnSetup(false).code == "SHOU-1" && (fileName.Contains("PostConsultationLetter") || fileName.Contains("PostOperationletter")))
                                {
                                    procedureName = tempProcedureName;
                                    if (dtLetterReplacementTextMapping.Rows.Count > 0)
                                        if (dtLetterReplacementTextMapping.Columns["ReplacementText_ReplacementText_SurfaceText"] != null &&
                                            dtLetterReplacementTextMapping.Columns["ReplacementText_ReplacementText_LetterText"] != null)
                                        {
                                            DataRow[] foundRows;
                                            foundRows = dtLetterReplacementTextMapping.Select("TRIM(ReplacementText_ReplacementText_SurfaceText) = '" + tempProcedureName.Trim().Replace("'", "''") + "' ");
                                            if (foundRows != null && foundRows.Count() > 0)
                                            {
                                                procedureName = foundRows[0]["ReplacementText_ReplacementText_LetterText"].ToString().Trim();
                                                if (procedureName == "")
                                                    procedureName = tempProcedureName;
                                            }
                                        }
                                }
                                else
                                {
                                    procedureName = tempProcedureName;
                                }
                                // Duplicates are dropped with a substring check on the list so
                                // far. A name that already appears inside an earlier entry is
                                // skipped, and each kept name ends with "<br/>".
                                if (!strSurgeryList.Contains(procedureName))
                                {
                                    strSurgeryList = strSurgeryList + procedureName + "<br/>";
                                }
                            }
                        }
                    }
                    // When the template asks for the conservative-or-surgery text, only that token
                    // is filled here.
                    if (content.Contains("{ConservativeOrSurgery}"))
                    {
                        string strSurgeryIdsTemp = string.Empty;
                        string strSurgeryListTemp = string.Empty;
                        if (strSurgeryIds != "")
                        {
                            // Conservative treatments are read from the exam item's data on the
                            // fixed surface 1016.
                            DataTable dt = xData.GetSurfaceQueryItemData(1016, int.Parse(strSurgeryIds));
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                if (dt.Rows[0]["ManagementPlan_Conservative_ConservativeTreatmentAdministered"] != null)
                                {
                                    strSurgeryIdsTemp = dt.Rows[0]["ManagementPlan_Conservative_ConservativeTreatmentAdministered"].ToString();
                                }
                            }
                        }
                        if (strSurgeryIdsTemp != string.Empty)
                        {
                            // Under SHOU-1 post-consultation letters, each comma-separated
                            // treatment is looked up in the mapping. Its mapped text replaces
                            // every occurrence of the trimmed treatment in the whole string.
                            if (handler.ReturnSetup(false).code == "SHOU-1" && fileName.Contains("PostConsultationLetter"))
                            {
                                if (dtLetterReplacementTextMapping.Rows.Count > 0)
                                    if (dtLetterReplacementTextMapping.Columns["ReplacementText_ReplacementText_SurfaceText"] != null &&
                                        dtLetterReplacementTextMapping.Columns["ReplacementText_ReplacementText_LetterText"] != null)
                                    {
                                        DataRow[] foundRows;
                                        foreach (string s in strSurgeryIdsTemp.Split(','))
                                        {
                                            foundRows = dtLetterReplacementTextMapping.Select("TRIM(ReplacementText_ReplacementText_SurfaceText) = '" + s.Trim().Replace("'", "''") + "' ");
                                            if (foundRows != null && foundRows.Count() > 0)
                                            {
                                                string origVal = s;
                                                string mappedVal = foundRows[0]["ReplacementText_ReplacementText_LetterText"].ToString().Trim();
                                                if (mappedVal != "")
                                                {
                                                    // Replacing s inside origVal, which is s itself,
                                                    // yields just the mapped text. For example, the
                                                    // mapping "A" → "B" turns "A, C" into "B, C".
                                                    mappedVal = origVal.Replace(s, mappedVal);
                                                    strSurgeryIdsTemp = strSurgeryIdsTemp.Replace(origVal.Trim(), mappedVal);
                                                }
                                            }
                                        }
                                    }
                            }

                            // A conservative sentence comes first when treatments exist, and the
                            // advised surgery list follows after a blank line.
                            strSurgeryListTemp = "<br/><br/>I have treated him/her conservatively with: <br /><br /> " + strSurgeryIdsTemp + "<br />";
                        }
                        if (strSurgeryList != string.Empty)
                        {
                            if (strSurgeryListTemp == string.Empty)
                                strSurgeryListTemp = "<br/><br/>I have advised the following surgery: <br /><br /> " + strSurgeryList;
                            else
                                strSurgeryListTemp = strSurgeryListTemp + "<br /><br />I have advised the following surgery: <br /><br /> " + strSurgeryList;
                        }
                        content = content.Replace("{ConservativeOrSurgery}", strSurgeryListTemp);
                    }
                    else
                    {
                        // The standalone surgery token falls back to "None" when nothing was
                        // selected.
                        content = content.Replace("{ManagementPlan_BookForSurgery_BookforSurgery}", strSurgeryList == "" ? "None" : strSurgeryList);
                    }
                }
                if (content.Contains("{GeneralSurgicalNotes_GeneralSurgicalNotesGroup_Side}") || content.Contains("{GeneralSurgicalNotes_GeneralSurgicalNotesGroup_Date}"))
                {
                    string surgicalNoteDate = "";
                    string surgicalNoteSide = "";
                    string currentExamItemID = "";
                    if (dtSurface.Rows[0]["itemID"] != null)
                        currentExamItemID = dtSurface.Rows[0]["itemID"].ToString();
                    // Side and date are filled only for documents whose file name contains
                    // "Referral". For other documents both tokens become empty.
                    if (fileName.Contains("Referral"))
                    {
                        currentExamItemID = "";
                        if (dtSurface.Rows[0]["ParentSurfaceItemId"] != null)
                        {
                            int parentSurfaceItemId = 0;
                            int.TryParse(dtSurface.Rows[0]["ParentSurfaceItemId"].ToString(), out parentSurfaceItemId);

                            if (parentSurfaceItemId > 0)
                            {
                                int surgicalNoteItemId = 0;
                                foreach (oSurface surf in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurface), "name", "SurgicalNotes", "", "pal_", false))
                                {
                                    // The newest surgical note row for the patient is taken by the
                                    // highest itemID. The query runs once for each surface named
                                    // SurgicalNotes.
                                    DataTable dt = xData.GetCustomTypedTable("SELECT TOP 1 * FROM publ_SurgicalNotes WHERE ParentSurfaceItemId = " + parentSurfaceItemId.ToString() + " ORDER BY itemID DESC");
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        if (dt.Columns["GeneralSurgicalNotes_GeneralSurgicalNotesGroup_Side"] != null)
                                        {
                                            string surgicalNoteSideId = dt.Rows[0]["GeneralSurgicalNotes_GeneralSurgicalNotesGroup_Side"].ToString();
                                            // The stored side is a lookup recId and is shown as
                                            // its display text, with the last match winning.
                                            foreach (oSurfaceLookup lookup in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceLookup), "recId", surgicalNoteSideId, "", "pal_", false))
                                            {
                                                surgicalNoteSide = lookup.display;
                                            }
                                        }
                                        if (dt.Columns["GeneralSurgicalNotes_GeneralSurgicalNotesGroup_Date"] != null)
                                        {
                                            DateTime tempDate = new DateTime();
                                            // A date that does not parse leaves the date text
                                            // empty rather than printing a default date.
                                            if (DateTime.TryParse(dt.Rows[0]["GeneralSurgicalNotes_GeneralSurgicalNotesGroup_Date"].ToString(), out tempDate))
                                                surgicalNoteDate = tempDate.ToString(framework_library.utils.displayDateFormat());
                                        }
                                    }
                                }
                                if (surgicalNoteItemId > 0) //Associated exam
                                    currentExamItemID = surgicalNoteItemId.ToString();
                            }
                            
                        }
                    }
                    content = content.Replace("{GeneralSurgicalNotes_GeneralSurgicalNotesGroup_Side}", surgicalNoteSide);
                    content = content.Replace("{GeneralSurgicalNotes_GeneralSurgicalNotesGroup_Date}", surgicalNoteDate);
                }
                if (content.Contains("{ManagementPlan_PostConsultationLetter_IfnotReferringDr}"))
                {
                    if (dtSurface.Rows[0]["ManagementPlan_PostConsultationLetter_IfnotReferringDr"] != null)
                    {
                        string ifNotReferringDr = dtSurface.Rows[0]["ManagementPlan_PostConsultationLetter_IfnotReferringDr"].ToString();
                        // When the letter's own recipient is blank, the patient's referring doctor
                        // is used instead.
                        if (ifNotReferringDr == "" && dtPatient.Rows[0]["PatientInformation_PatientDetails_ReferringDoctor"] != null)
                            ifNotReferringDr = dtPatient.Rows[0]["PatientInformation_PatientDetails_ReferringDoctor"].ToString();
                        content = content.Replace("{ManagementPlan_PostConsultationLetter_IfnotReferringDr}", ifNotReferringDr);
                    }
                }
                // Post-operation letters follow the same fallback from their own field to the
                // patient's referring doctor.
                if (content.Contains("{Letters_PostOperationletter_IfNotReferringDoctor}"))
                {
                    if (dtSurface.Rows[0]["Letters_PostOperationletter_IfNotReferringDoctor"] != null)
                    {
                        string ifNotReferringDr = dtSurface.Rows[0]["Letters_PostOperationletter_IfNotReferringDoctor"].ToString();
                        if (ifNotReferringDr == "" && dtPatient.Rows[0]["PatientInformation_PatientDetails_ReferringDoctor"] != null)
                            ifNotReferringDr = dtPatient.Rows[0]["PatientInformation_PatientDetails_ReferringDoctor"].ToString();
                        content = content.Replace("{Letters_PostOperationletter_IfNotReferringDoctor}", ifNotReferringDr);
                    }
                }
                // These image rewrites run after the composite tokens are filled, so sources
                // inserted by those values are rewritten too.
                content = content.Replace("src=\"/images/", "src=\"" + webAddress + "/images/");
                content = content.Replace("src=\"/upload/image/", "src=\"" + webAddress + "/upload/image/");

                // The patient table always takes the per-column path because it has the surname
                // column. Running it first means its tokens are gone before the surface pass.
                content = ReplaceTempTagsFromTableCustom(content, dtPatient, new ArrayList()); //Patient based tags replacement
                // The surface table has no surname column, so a "Physio Referral Letter" template
                // takes the gathering path here with the mapping table.
                content = ReplaceTempTagsFromTableCustom(content, dtSurface, planFields, dtLetterReplacementTextMapping); //Surface based tags replacement

                //////Check for custom tags and empty them
                int p1 = content.IndexOf("{");
                int p2 = content.IndexOf("}");
                // The loop removes the first remaining "{…}" span and every copy of it, then
                // searches again. For example, "a {X} b {Y}" becomes "a  b ". It stops once the
                // first '}' comes before the first '{'.
                for (; p1 >= 0 && p2 > 0 && p2 > p1 && p2 < content.Length; p1 = content.IndexOf("{"), p2 = content.IndexOf("}"))
                {
                    string tag = content.Substring(p1, p2 - p1 + 1);
                    content = content.Replace(tag, "");
                }

                framework_library.utils.validateFolder(tempPath);
                // The PDF is rendered without a separate header, unlike the pro forma path.
                createdDoc = framework_library.utils.ConvertHTMLToPDFFile(content, tempPath + fileName, true);
                return createdDoc;
            }
            catch (Exception ex)
            {
                framework_library.exception.HandleException("customAction:", System.Reflection.MethodInfo.GetCurrentMethod().Name, ex, null, true);
                return false;
            }
        }

        /// <summary>
        /// Runs after a surface item is saved and returns a redirect path, or "" when there is
        /// none. STUD-1 and DISA-1 can redirect device repairs to a job-card page. EVOL-1 and
        /// SHOU-1 generate and email documents for Examinations and ReferralLetters. They also
        /// build billing lines for the enquiry page when billing is requested. Exceptions are
        /// logged and "" or the path set so far is returned.
        /// </summary>
        public static string SurfaceSave(oSurface _surface = null, oSurfaceItem _item = null, int userId = 0, string webAddress = "", string emailTo = "", string emailFrom = "", int parentSurfaceItemId = 0)
        {
            string returnValue = string.Empty;
            try
            {
                // The setup is read once here, but the helpers called later read it again for
                // themselves.
                oSetup setup = handler.ReturnSetup(false);

                if (setup.code == "STUD-1" || setup.code == "DISA-1")
                {
                    if (_surface != null && _item != null)
                    {
                        if (_surface.name == "DeviceManagement")
                        {
                            System.Data.DataTable dtItem = xData.GetSurfaceItemData(_item.surfaceId, _item.recId);
                            if (dtItem.Rows.Count > 0)
                            {
                                foreach (System.Data.DataColumn dtCol in dtItem.Columns)
                                {
                                    // Only the first column whose name ends in "Status" is
                                    // checked, because the break after this block runs whatever
                                    // its value is.
                                    if (dtCol.ColumnName.EndsWith("Status"))
                                    {
                                        if (dtItem.Rows[0][dtCol].ToString() == "In For Repairs")
                                        {
                                            // The page comes from the first canvas metadata of the
                                            // Jobcards module and that metadata's first canvas,
                                            // which gives a path such as "/pages/<canvas name>".
                                            foreach (oCanvasMetaData cmd in xData.GetTypedByCriteriaSpecific("recId", typeof(oCanvasMetaData), "moduleId", pNums.Module.Jobcards.GetHashCode().ToString(), "", "pal_", false))
                                            {
                                                foreach (oCanvas canvas in xData.GetTypedByCriteriaSpecific("recId", typeof(oCanvas), "recId", cmd.canvasId.ToString(), "", "pal_", false))
                                                {
                                                    returnValue = "/pages/" + canvas.name;
                                                    break;
                                                }
                                                break;
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (setup.code == "EVOL-1" || setup.code == "SHOU-1")
                {
                    if (_surface != null && _item != null)
                    {
                        // Documents need patient data. Without a parent patient item or patient
                        // rows, nothing is created for this branch.
                        if (_surface.name == "Examinations") //Create documents
                        {
                            oSurfaceItem item = _item;
                            oSurface surface = _surface;
                            // surfaceData holds the saved exam item's row, and its
                            // ParentSurfaceItemId links to the patient item.
                            System.Data.DataTable surfaceData = xData.GetSurfaceQueryItemData(item.surfaceId, item.recId);
                            ArrayList planFields = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId", item.surfaceId.ToString(), "", "pal_", false);
                            oSurfaceItem patientItem = null;
                            // If several items match the parent id, the last one is kept.
                            if (surfaceData != null && surfaceData.Rows.Count > 0)
                                if (surfaceData.Columns["ParentSurfaceItemId"] != null)
                                    foreach (oSurfaceItem pit in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "recId", surfaceData.Rows[0]["ParentSurfaceItemId"].ToString(), "", "pal_", false))
                                        patientItem = pit;
                            if (patientItem != null)
                            {
                                var param = new List<framework_library.oDynamicParam>();
                                var paramA = new framework_library.oDynamicParam();
                                paramA.paramDisplayName = "SurfaceID";
                                paramA.paramObject = patientItem.surfaceId;
                                param.Add(paramA);
                                var paramB = new framework_library.oDynamicParam();
                                paramB.paramDisplayName = "SurfaceItemID";
                                paramB.paramObject = patientItem.recId;
                                param.Add(paramB);
                                // The patient's field values are loaded through a stored procedure
                                // keyed by the patient surface id and the item id, giving the
                                // single-row table the templates are filled from.
                                var dtPatient = xData.GetTypedTableByProc("recId", typeof(oSurfaceFieldData), "sp_GetSurfaceItemData", param);
                                if (dtPatient != null && dtPatient.Rows.Count > 0)
                                {
                                    string emailTemplate = "";
                                    string xRayTemplate = "";
                                    string mriTemplate = "";
                                    string ctScanTemplate = "";
                                    string certificateTemplate = "";
                                    string notePadTemplate = "";
                                    string proformaHeaderTemplate = "";
                                    string proformaConsultRoomBodyTemplate = "";
                                    string proformaEstimateBodyTemplate = "";
                                    string letterTemplate = "";
                                    // Templates are matched by name, and the first matching branch
                                    // wins. For example, a name containing both "X-Ray" and "CT"
                                    // counts as the X-ray template. A later template matching the
                                    // same branch replaces an earlier one.
                                    foreach (oTemplate template in xData.GetTypedCollection("recId", typeof(oTemplate), "", "pal_", false))
                                    {
                                        // The email body template must be named exactly after the
                                        // surface's surface property followed by " Email".
                                        if (template.templateName == surface.surface + " Email")
                                        {
                                            emailTemplate = template.templateContent;
                                        }
                                        else if (template.templateName.StartsWith(surface.surface) && template.templateName.Contains("X-Ray"))
                                        {
                                            xRayTemplate = template.templateContent;
                                        }
                                        else if (template.templateName.StartsWith(surface.surface) && template.templateName.Contains("MRI"))
                                        {
                                            mriTemplate = template.templateContent;
                                        }
                                        else if (template.templateName.StartsWith(surface.surface) && template.templateName.Contains("CT"))
                                        {
                                            ctScanTemplate = template.templateContent;
                                        }
                                        else if (template.templateName.StartsWith(surface.surface) && template.templateName.Contains("Certificate"))
                                        {
                                            certificateTemplate = template.templateContent;
                                        }
                                        else if (template.templateName.StartsWith(surface.surface) && template.templateName.Contains("Notepad"))
                                        {
                                            notePadTemplate = template.templateContent;
                                        }
                                        else if (template.templateName.Contains("Pro Forma") && template.templateName.Contains("Header"))
                                        {
                                            proformaHeaderTemplate = template.templateContent;
                                        }
                                        else if (template.templateName.Contains("Pro Forma") && template.templateName.Contains("Consulting Room Body"))
                                        {
                                            proformaConsultRoomBodyTemplate = template.templateContent;
                                        }
                                        else if (template.templateName.Contains("Pro Forma") && template.templateName.Contains("Pro Forma Estimate Body"))
                                        {
                                            proformaEstimateBodyTemplate = template.templateContent;
                                        }
                                        else if (template.templateName.StartsWith(surface.surface) && template.templateName.Contains("Post Consultation"))
                                        {
                                            letterTemplate = template.templateContent;
                                        }
                                    }
                                    string secondIcd = "";
                                    // The primary ICD code comes from this exam. The secondary
                                    // code is collected here but these documents do not use it.
                                    string icd = BuildICDList(item.recId, item.surfaceId, ref secondIcd);
                                    oMedicalPractice pra = new oMedicalPractice();
                                    // The last practice in the collection is used. With none, an
                                    // empty practice object fills the practice codes.
                                    foreach (oMedicalPractice practice in xData.GetTypedCollection("recId", typeof(oMedicalPractice), "", "pal_", false))
                                    {
                                        pra = practice;
                                    }
                                    ArrayList attList = new ArrayList();
                                    string tempPath = System.Web.HttpContext.Current.Server.MapPath("~/upload/documents/");
                                    // One timestamped base name is shared by all documents of this
                                    // save, and {DocType} tells them apart. For example,
                                    // "Examinations42_X-Ray_<timestamp>.pdf".
                                    string fileName = surface.name + patientItem.recId.ToString() + "_{DocType}_" + DateTime.Now.ToString("yyyy-MM-dd-hh-mm-ss") + ".pdf";
                                    // Flags are matched by column suffix without regard to case.
                                    // Each flag equal to "1" produces one document, and only
                                    // successful ones are attached.
                                    foreach (System.Data.DataColumn dc in surfaceData.Columns)
                                    {
                                        if (dc.ColumnName.ToUpper().EndsWith("_SENDFORXRAY"))
                                        {
                                            if (surfaceData.Rows[0][dc].ToString() == "1")
                                            {
                                                // A failed or empty render adds no attachment, and
                                                // the other documents are still attempted.
                                                if (CreateEmailDocument(xRayTemplate, fileName.Replace("{DocType}", "X-Ray"), tempPath, surfaceData, dtPatient, webAddress, icd, pra, planFields))
                                                {
                                                    oAttachment newAtt = new oAttachment();
                                                    newAtt.display = "X-Ray";
                                                    newAtt.fileName = fileName.Replace("{DocType}", "X-Ray");
                                                    attList.Add(newAtt);
                                                }
                                            }
                                        }
                                        else if (dc.ColumnName.ToUpper().EndsWith("_SENDFORCTSCAN"))
                                        {
                                            if (surfaceData.Rows[0][dc].ToString() == "1")
                                            {
                                                if (CreateEmailDocument(ctScanTemplate, fileName.Replace("{DocType}", "CTScan"), tempPath, surfaceData, dtPatient, webAddress, icd, pra, planFields))
                                                {
                                                    oAttachment newAtt = new oAttachment();
                                                    newAtt.display = "CT Scan";
                                                    newAtt.fileName = fileName.Replace("{DocType}", "CTScan");
                                                    attList.Add(newAtt);
                                                }
                                            }
                                        }
                                        else if (dc.ColumnName.ToUpper().EndsWith("_SENDFORMRISCAN"))
                                        {
                                            if (surfaceData.Rows[0][dc].ToString() == "1")
                                            {
                                                if (CreateEmailDocument(mriTemplate, fileName.Replace("{DocType}", "MRI"), tempPath, surfaceData, dtPatient, webAddress, icd, pra, planFields))
                                                {
                                                    oAttachment newAtt = new oAttachment();
                                                    newAtt.display = "MRI";
                                                    newAtt.fileName = fileName.Replace("{DocType}", "MRI");
                                                    attList.Add(newAtt);
                                                }
                                            }
                                        }
                                        else if (dc.ColumnName.ToUpper().EndsWith("_CREATEMEDICALCERTIFICATE"))
                                        {
                                            if (surfaceData.Rows[0][dc].ToString() == "1")
                                            {
                                                if (CreateEmailDocument(certificateTemplate, fileName.Replace("{DocType}", "MedicalCertificate"), tempPath, surfaceData, dtPatient, webAddress, icd, pra, planFields))
                                                {
                                                    oAttachment newAtt = new oAttachment();
                                                    newAtt.display = "Medical Certificate";
                                                    newAtt.fileName = fileName.Replace("{DocType}", "MedicalCertificate");
                                                    attList.Add(newAtt);
                                                }
                                            }
                                        }
                                        else if (dc.ColumnName.ToUpper().EndsWith("_CREATENOTEPAD"))
                                        {
                                            if (surfaceData.Rows[0][dc].ToString() == "1")
                                            {
                                                if (CreateEmailDocument(notePadTemplate, fileName.Replace("{DocType}", "Notepad"), tempPath, surfaceData, dtPatient, webAddress, icd, pra, planFields))
                                                {
                                                    oAttachment newAtt = new oAttachment();
                                                    newAtt.display = "Notepad";
                                                    newAtt.fileName = fileName.Replace("{DocType}", "Notepad");
                                                    attList.Add(newAtt);
                                                }
                                            }
                                        }
                                        else if (dc.ColumnName.ToUpper().EndsWith("_CREATELETTER"))
                                        {
                                            if (surfaceData.Rows[0][dc].ToString() == "1")
                                            {
                                                if (CreateEmailDocument(letterTemplate, fileName.Replace("{DocType}", "PostConsultationLetter"), tempPath, surfaceData, dtPatient, webAddress, icd, pra, planFields))
                                                {
                                                    oAttachment newAtt = new oAttachment();
                                                    newAtt.display = "Post Consultation Letter";
                                                    newAtt.fileName = fileName.Replace("{DocType}", "PostConsultationLetter");
                                                    attList.Add(newAtt);
                                                }
                                            }
                                        }
                                        else if (dc.ColumnName.ToUpper().EndsWith("_PROCEDURESADMINISTERED"))
                                        {
                                            // Any non-empty procedures value triggers a
                                            // consulting-room invoice built from the procedures
                                            // listed in it.
                                            if (surfaceData.Rows[0][dc].ToString() != "")
                                            {
                                                ArrayList procedureBookings = new ArrayList();
                                                ArrayList proceduresList = xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalProcedure), "nonSurgical", "1", "", "pal_", false);
                                                // Each entry's code is the trimmed text after its
                                                // last '-'. For example, "Injection - 0190" gives
                                                // "0190". Entries without '-' are ignored.
                                                foreach (string procString in surfaceData.Rows[0][dc].ToString().Split(','))
                                                {
                                                    // A code matching several non-surgical procedures
                                                    // books each of them, with quantity 1.
                                                    if (procString.LastIndexOf("-") >= 0)
                                                    {
                                                        string procCode = procString.Substring(procString.LastIndexOf("-") + 1, procString.Length - (procString.LastIndexOf("-") + 1)).Trim();
                                                        foreach (oMedicalProcedure procedure in proceduresList)
                                                        {
                                                            if (procedure.code == procCode)
                                                            {
                                                                oMedicalPatientProcedureBooking newBooking = new oMedicalPatientProcedureBooking();
                                                                newBooking.procedureId = procedure.recId;
                                                                newBooking.procedureQty = 1;
                                                                // Every consulting-room booking uses
                                                                // place-of-service indicator 11.
                                                                newBooking.placeOfServiceIndicator = 11;
                                                                procedureBookings.Add(newBooking);
                                                            }
                                                        }
                                                    }
                                                }
                                                string invoiceAttName = "ConsultingRoomProcedures" + patientItem.recId.ToString() + "_" + DateTime.Now.ToString("yyyy-MM-dd-hh-mm-ss") + ".pdf";
                                                // false selects plain consulting-room pricing, and
                                                // the heading token in the header template names the
                                                // document.
                                                if (CreateProFormaInvoice(proformaHeaderTemplate.Replace("{Heading}", "Office / Consulting Room Procedures"), proformaConsultRoomBodyTemplate, invoiceAttName, tempPath, dtPatient, webAddress, pra, procedureBookings, icd, false, item.recId))
                                                {
                                                    oAttachment newAtt = new oAttachment();
                                                    newAtt.display = "Office / Consulting Room Procedures";
                                                    newAtt.fileName = invoiceAttName;
                                                    attList.Add(newAtt);
                                                }

                                            }
                                        }
                                    }
                                    ArrayList procBookings = new ArrayList();
                                    string invoiceAttNameB = "ProFormaEstimation" + patientItem.recId.ToString() + "_" + DateTime.Now.ToString("yyyy-MM-dd-hh-mm-ss") + ".pdf";
                                    // The estimate is attempted on every save that reaches this
                                    // point. With no selected Estimations rows it returns false
                                    // and nothing is attached.
                                    if (CreateProFormaInvoice(proformaHeaderTemplate.Replace("{Heading}", "Pro Forma Estimation"), proformaEstimateBodyTemplate, invoiceAttNameB, tempPath, dtPatient, webAddress, pra, procBookings, icd, true, item.recId))
                                    {
                                        oAttachment newAtt = new oAttachment();
                                        newAtt.display = "Pro Forma Estimation";
                                        newAtt.fileName = invoiceAttNameB;
                                        attList.Add(newAtt);
                                    }
                                    // The note, moves and email happen only when at least one
                                    // document was produced.
                                    if (attList != null && attList.Count > 0)
                                    {
                                        string noteCaptionFieldName = "";
                                        // The note is tied to the first active Note-type field on
                                        // the patient surface. With none, the field name stays
                                        // empty.
                                        foreach (oSurfaceField field in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,surfaceFieldTypeId,isActive", patientItem.surfaceId.ToString() + "," + pNums.FieldType.Note.GetHashCode().ToString() + ",1", "", "pal_", false))
                                        {
                                            noteCaptionFieldName = field.recId.ToString();
                                            break;
                                        }
                                        // This call sets each attachment's folderName and moves
                                        // the files, so it must run before the email paths are
                                        // built below.
                                        AddCreateDocumentNote(patientItem.recId, surface.surface + " Documents", surface.surface + " Documents have been created.", tempPath, userId, ref attList, noteCaptionFieldName);
                                        //...Send email
                                        emailTemplate = emailTemplate.Replace("{Date}", framework_library.utils.fixDate(DateTime.Now));
                                        // The email body gets only patient tokens and the date.
                                        // Its other tokens are left as they are.
                                        emailTemplate = ReplaceTempTagsFromTable(emailTemplate, dtPatient, new ArrayList());
                                        framework_library.oEmail emailMessage = new framework_library.oEmail();
                                        emailMessage.Body = emailTemplate;
                                        foreach (oAttachment att in attList)
                                        {
                                            // Each path points at the note folder the file was
                                            // just moved into.
                                            emailMessage.Attachments.Add(System.Web.HttpContext.Current.Server.MapPath("~/upload/" + att.folderName + "/file/" + att.fileName));
                                        }
                                        emailMessage.Subject = surface.surface + " Documents";
                                        emailMessage.fromAddress = emailFrom;
                                        // A practiceAdmin app setting, when present, replaces the
                                        // emailTo argument as the recipient.
                                        if (System.Configuration.ConfigurationManager.AppSettings["practiceAdmin"] != null)
                                            emailTo = System.Configuration.ConfigurationManager.AppSettings["practiceAdmin"].ToString();
                                        emailMessage.toAddress = emailTo;
                                        // The send result has no effect on the return value.
                                        if (framework_library.communication.SendAnEmail(emailMessage, ""))
                                        {
                                        }

                                    }
                                }
                            }
                        }
                        else if (_surface.name == "ReferralLetters") //Create referral documents
                        {
                            // Referral letters follow the same flow as exam documents, with their
                            // own templates and flags.
                            oSurfaceItem item = _item;
                            oSurface surface = _surface;
                            // The referral item's row is read from the qt_ReferralLetters view by
                            // item id.
                            System.Data.DataTable surfaceData = xData.GetCustomTypedTable("select * from qt_ReferralLetters where itemID = " + item.recId.ToString());
                            // Fields are sorted by parent and sequence, because the physio
                            // letter's gathered body follows the order of the fields.
                            ArrayList planFields = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId", item.surfaceId.ToString(), "parentId ASC, sequence ASC", "pal_", false);
                            oSurfaceItem patientItem = null;
                            if (surfaceData != null && surfaceData.Rows.Count > 0)
                                if (surfaceData.Columns["ParentSurfaceItemId"] != null)
                                    foreach (oSurfaceItem pit in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "recId", surfaceData.Rows[0]["ParentSurfaceItemId"].ToString(), "", "pal_", false))
                                        patientItem = pit;
                            //...Get Latest Examination item.recId
                            int currentExamItemID = 0;
                            // The latest exam under the patient, taken from the last child row,
                            // supplies the ICD code for these letters.
                            int examiinationSurfaceId = 0;
                            foreach (oSurface surf in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurface), "name", "Examinations", "", "pal_", false))
                            {
                                examiinationSurfaceId = surf.recId;
                                DataTable dt10 = xData.GetChildSurfaceQueryData(surf.recId, patientItem.recId);
                                if (dt10 != null && dt10.Rows.Count > 0)
                                {
                                    int.TryParse(dt10.Rows[dt10.Rows.Count - 1]["itemID"].ToString(), out currentExamItemID); //get plast exam
                                }
                            }
                            if (patientItem != null)
                            {
                                var param = new List<framework_library.oDynamicParam>();
                                var paramA = new framework_library.oDynamicParam();
                                paramA.paramDisplayName = "SurfaceID";
                                paramA.paramObject = patientItem.surfaceId;
                                param.Add(paramA);
                                var paramB = new framework_library.oDynamicParam();
                                paramB.paramDisplayName = "SurfaceItemID";
                                paramB.paramObject = patientItem.recId;
                                param.Add(paramB);
                                // Patient data is loaded through the same stored procedure as in
                                // the exam branch.
                                var dtPatient = xData.GetTypedTableByProc("recId", typeof(oSurfaceFieldData), "sp_GetSurfaceItemData", param);
                                if (dtPatient != null && dtPatient.Rows.Count > 0)
                                {
                                    string emailTemplate = "";
                                    string letterPhysioTemplate = "";
                                    string letterPostOpTemplate = "";
                                    // These templates are matched by exact names rather than by
                                    // surface prefix.
                                    foreach (oTemplate template in xData.GetTypedCollection("recId", typeof(oTemplate), "", "pal_", false))
                                    {
                                        if (template.templateName == "Surgical Notes Email")
                                        {
                                            emailTemplate = template.templateContent;
                                        }
                                        else if (template.templateName == "Surgical Physio Referral")
                                        {
                                            letterPhysioTemplate = template.templateContent;
                                        }
                                        else if (template.templateName == "Surgical Post Op Letter")
                                        {
                                            letterPostOpTemplate = template.templateContent;
                                        }
                                    }
                                    string icd2 = "";
                                    // With no exam found, the item and surface ids stay 0 and the
                                    // ICD code comes back "".
                                    string icd = BuildICDList(currentExamItemID, examiinationSurfaceId, ref icd2);
                                    oMedicalPractice pra = new oMedicalPractice();
                                    foreach (oMedicalPractice practice in xData.GetTypedCollection("recId", typeof(oMedicalPractice), "", "pal_", false))
                                    {
                                        pra = practice;
                                    }
                                    ArrayList attList = new ArrayList();
                                    string tempPath = System.Web.HttpContext.Current.Server.MapPath("~/upload/documents/");
                                    string fileName = surface.name + patientItem.recId.ToString() + "_{DocType}_" + DateTime.Now.ToString("yyyy-MM-dd-hh-mm-ss") + ".pdf";
                                    foreach (System.Data.DataColumn dc in surfaceData.Columns)
                                    {
                                        if (dc.ColumnName == "Letters_PhysiotherapistLetter_CreateLetter")
                                        {
                                            // The creation flags are accepted as either "1" or
                                            // "True".
                                            if (surfaceData.Rows[0][dc].ToString() == "1" || surfaceData.Rows[0][dc].ToString() == "True")
                                            {
                                                if (CreateEmailDocument(letterPhysioTemplate, fileName.Replace("{DocType}", "PhysiotherapistLetter"), tempPath, surfaceData, dtPatient, webAddress, icd, pra, planFields))
                                                {
                                                    oAttachment newAtt = new oAttachment();
                                                    newAtt.display = "Physiotherapist Letter";
                                                    newAtt.fileName = fileName.Replace("{DocType}", "PhysiotherapistLetter");
                                                    attList.Add(newAtt);
                                                }
                                            }
                                        }
                                        else if (dc.ColumnName == "Letters_PostOperationletter_CreateLetter")
                                        {
                                            if (surfaceData.Rows[0][dc].ToString() == "1" || surfaceData.Rows[0][dc].ToString() == "True")
                                            {
                                                if (CreateEmailDocument(letterPostOpTemplate, fileName.Replace("{DocType}", "PostOperationletter"), tempPath, surfaceData, dtPatient, webAddress, icd, pra, planFields))
                                                {
                                                    oAttachment newAtt = new oAttachment();
                                                    newAtt.display = "Post Operation Letter";
                                                    newAtt.fileName = fileName.Replace("{DocType}", "PostOperationletter");
                                                    attList.Add(newAtt);
                                                }
                                            }
                                        }
                                    }
                                    
                                    if (attList != null && attList.Count > 0)
                                    {
                                        string noteCaptionFieldName = "";
                                        foreach (oSurfaceField field in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,surfaceFieldTypeId,isActive", patientItem.surfaceId.ToString() + "," + pNums.FieldType.Note.GetHashCode().ToString() + ",1", "", "pal_", false))
                                        {
                                            noteCaptionFieldName = field.recId.ToString();
                                            break;
                                        }
                                        AddCreateDocumentNote(patientItem.recId, surface.surface + " Documents", surface.surface + " Documents have been created.", tempPath, userId, ref attList, noteCaptionFieldName);
                                        //...Send email
                                        emailTemplate = emailTemplate.Replace("{Date}", framework_library.utils.fixDate(DateTime.Now));
                                        emailTemplate = ReplaceTempTagsFromTable(emailTemplate, dtPatient, new ArrayList());
                                        framework_library.oEmail emailMessage = new framework_library.oEmail();
                                        emailMessage.Body = emailTemplate;
                                        foreach (oAttachment att in attList)
                                        {
                                            emailMessage.Attachments.Add(System.Web.HttpContext.Current.Server.MapPath("~/upload/" + att.folderName + "/file/" + att.fileName));
                                            if (att.fileName.Contains("PhysiotherapistLetter"))
                                            {
                                                // A physiotherapist letter also gets the
                                                // rehabilitation protocol PDF attached, but only
                                                // when that file exists in the documents folder.
                                                if (File.Exists(tempPath + "Physio Referral - Shoulder Rehabilitation Protocols.pdf"))
                                                {
                                                    emailMessage.Attachments.Add(System.Web.HttpContext.Current.Server.MapPath("~/upload/documents/Physio Referral - Shoulder Rehabilitation Protocols.pdf"));
                                                }
                                            }
                                        }
                                        emailMessage.Subject = surface.surface + " Documents";
                                        emailMessage.fromAddress = emailFrom;
                                        if (System.Configuration.ConfigurationManager.AppSettings["practiceAdmin"] != null)
                                            emailTo = System.Configuration.ConfigurationManager.AppSettings["practiceAdmin"].ToString();
                                        emailMessage.toAddress = emailTo;
                                        if (framework_library.communication.SendAnEmail(emailMessage, ""))
                                        {
                                        }

                                    }
                                }
                            }
                        }

                        // Billing runs for Examinations items whose dateUpdated year is before the
                        // current year, and for any surface whose name starts with "Follow". Both
                        // also need a parent patient item.
                        if (((_surface.name == "Examinations" && _item.dateUpdated.Year < DateTime.Now.Year) || _surface.name.StartsWith("Follow")) 
                                && parentSurfaceItemId > 0) //Calculate bill amount
                        {
                            // The item's column names are found through field definitions by their
                            // display text, so renaming those displays turns billing off.
                            System.Data.DataTable dtSurfaceFields = xData.GetTypedByCriteriaSpecificTable("recId", typeof(oSurfaceField), "surfaceId", _surface.recId.ToString(), "", "pal_", false);
                            string fieldNameBillCreate = "";
                            string fieldNameProcedures = "";

                            IEnumerable<DataRow> varFields;
                            // The first field displayed as "Create Billing or No Charge" gives the
                            // column holding the billing choice.
                            varFields = from grdFields in dtSurfaceFields.AsEnumerable()
                                        where grdFields.Field<string>("surfaceFieldDisplay").Equals("Create Billing or No Charge")
                                        select grdFields;
                            if (varFields.Count() > 0)
                                fieldNameBillCreate = varFields.ToList()[0]["surfaceFieldName"].ToString();

                            // Either display text for administered procedures is accepted, and the
                            // first match is used.
                            varFields = from grdFields in dtSurfaceFields.AsEnumerable()
                                        where grdFields.Field<string>("surfaceFieldDisplay").Equals("Procedures Administered") ||
                                              grdFields.Field<string>("surfaceFieldDisplay").Equals("Procedures Administered Follow Up")
                                        select grdFields;
                            if (varFields.Count() > 0)
                                fieldNameProcedures = varFields.ToList()[0]["surfaceFieldName"].ToString();

                            DataTable dtData = xData.GetSurfaceQueryItemData(_surface.recId, _item.recId);

                            // Billing goes ahead only when the item has data and both columns were
                            // found in it.
                            if (dtData.Rows.Count > 0 && dtData.Columns[fieldNameBillCreate] != null && dtData.Columns[fieldNameProcedures] != null)
                            {
                                // Both conditions must hold: the billing choice reads "Create
                                // Billing" and the procedures value is not "No Charge (N/C)".
                                if (dtData.Rows[0][fieldNameBillCreate].ToString() == "Create Billing" && dtData.Rows[0][fieldNameProcedures].ToString() != "No Charge (N/C)")
                                {
                                    int examItemId = 0, examSurfaceId = 0;
                                    // An exam bills from itself. A follow-up bills from the
                                    // patient's latest exam, for the ICD codes.
                                    if (_surface.name == "Examinations")
                                    {
                                        examItemId = _item.recId;
                                        examSurfaceId = _item.surfaceId;
                                    }                                    
                                    else
                                    {
                                        foreach (oSurface surf in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurface), "name", "Examinations", "", "pal_", false))
                                        {
                                            examSurfaceId = surf.recId;
                                            DataTable dt10 = xData.GetChildSurfaceQueryData(surf.recId, parentSurfaceItemId);
                                            if (dt10 != null && dt10.Rows.Count > 0)
                                            {
                                                int.TryParse(dt10.Rows[dt10.Rows.Count - 1]["itemID"].ToString(), out examItemId); //get plast exam
                                            }
                                        }
                                    }
                                    string fieldExternalCauseCode = "";
                                    DateTime fieldDate = DateTime.Now;
                                    string fieldAuthorisationNo = "";
                                    string fieldReferringDocNo = "";
                                    string fieldReferringDoctor = "";
                                    string fieldReferringDoctor2 = "";
                                    string secondIcd = "";
                                    // These ICD codes go onto every billing line as icd1 and icd2.
                                    string icdCode = BuildICDList(examItemId, examSurfaceId, ref secondIcd);

                                    // Values are taken by column suffix, and a later column with
                                    // the same suffix overwrites an earlier one.
                                    foreach (System.Data.DataColumn dc in dtData.Columns)
                                    {
                                        if (dc.ColumnName.EndsWith("_ExternalCauseCode")) fieldExternalCauseCode = dtData.Rows[0][dc].ToString();
                                        else if (dc.ColumnName.EndsWith("_AuthorizationNumber")) fieldAuthorisationNo = dtData.Rows[0][dc].ToString();
                                        else if (dc.ColumnName.EndsWith("_ReferringDoctor")) fieldReferringDoctor = dtData.Rows[0][dc].ToString();
                                        else if (dc.ColumnName.EndsWith("_RefferingDoctor2") || dc.ColumnName.EndsWith("_ReferringDoctor2")) fieldReferringDoctor2 = dtData.Rows[0][dc].ToString();
                                        else if (dc.ColumnName.EndsWith("_ReferringDoctorPracticeNumber")) fieldReferringDocNo = dtData.Rows[0][dc].ToString();
                                        else if (dc.ColumnName.EndsWith("_Date") || dc.ColumnName.EndsWith("_PostOpDate"))
                                        {
                                            // A date that does not parse resets to now, and the
                                            // last _Date or _PostOpDate column decides the service
                                            // date.
                                            if (!DateTime.TryParse(dtData.Rows[0][dc].ToString(), out fieldDate))
                                                fieldDate = DateTime.Now;
                                        }
                                    }

                                    // A second referring doctor, under either spelling of the
                                    // suffix, takes priority over the first.
                                    if (fieldReferringDoctor2 != "")
                                        fieldReferringDoctor = fieldReferringDoctor2;
                                    // With no referring doctor on the item, the patient's stored
                                    // referring doctor field is used, with the last match winning.
                                    if (fieldReferringDoctor == "")
                                    {
                                        foreach (oSurfaceField fld in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceFieldName", "PatientInformation_PatientDetails_ReferringDoctor", "", "pal_", false))
                                        {
                                            foreach (oSurfaceFieldData fieldData in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceFieldData), "surfaceId,surfaceFieldID,surfaceItemId", fld.surfaceId.ToString() + "," + fld.recId.ToString() + "," + parentSurfaceItemId.ToString(), "", "pal_", false))
                                            {
                                                fieldReferringDoctor = fieldData.surfaceFieldValueChar;
                                            }
                                        }
                                    }

                                    // The parent id is the patient item, and its surface id and
                                    // Note field id are resolved from it.
                                    int tempSfItemId = parentSurfaceItemId; //patient item id
                                    oUser user = handler.ReturnUser();
                                    int noteSurfaceFieldId = 0;
                                    int patientSurfaceID = 0;
                                    foreach (oSurfaceItem item in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "recId", tempSfItemId.ToString(), "", "pal_", false))
                                    {
                                        patientSurfaceID = item.surfaceId;
                                        foreach (oSurfaceField field in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,surfaceFieldTypeId,isActive", item.surfaceId.ToString() + "," + pNums.FieldType.Note.GetHashCode().ToString() + ",1", "", "pal_", false))
                                        {
                                            noteSurfaceFieldId = field.recId;
                                            break;
                                        }
                                    }
                                    // The note field id is stored under the key
                                    // "noteSurfaceFieldName" even though it is a numeric id.
                                    HttpContext.Current.Session["noteSurfaceFieldName"] = noteSurfaceFieldId;
                                    // The account built from the patient item is stored in the
                                    // session and also serves as the template for every billing
                                    // line.
                                    oAccount acctNew = xDebtors.SetAccountItem(tempSfItemId, patientSurfaceID, user);
                                    HttpContext.Current.Session["account"] = acctNew;
                                    HttpContext.Current.Session["loadType"] = "Redirected";                                    

                                    // If no scheme matches the account's code, an empty tariff
                                    // plan is used.
                                    oTariffPlan currentMedicalTariffPlan = new oTariffPlan();
                                    foreach (oMedicalScheme scheme in xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalScheme), "code", acctNew.medCode, "", "pal_", false))
                                    {
                                        string plan = scheme.planCode;
                                        // Under SHOU-1 the plan falls back to "DISC B" when the
                                        // scheme has no plan code, or when its plan is not "WCA"
                                        // and its name lacks one specific scheme name. For
                                        // example, plan "ABC" under any other scheme name is
                                        // billed as "DISC B".
                                        if (handler.ReturnSetup(false).code == "SHOU-1" && (scheme.planCode == string.Empty || (scheme.planCode != "WCA" && !scheme.name.ToUpper().Contains("FEDHEALTH"))))
                                            plan = "DISC B";
                                        foreach (oTariffPlan tp in xData.GetTypedByCriteriaSpecific("recId", typeof(oTariffPlan), "code", plan, "", "pal_", false))
                                        {
                                            currentMedicalTariffPlan = tp;
                                            break;
                                        }
                                        break;
                                    }

                                    // The first doctor who is not an assistant is billed. With
                                    // none, an empty doctor object is used.
                                    oMedicalDoctor doc = new oMedicalDoctor();
                                    foreach (oMedicalDoctor a in xData.GetTypedCollection("recId", typeof(oMedicalDoctor), "", "pal_", false))
                                    {
                                        if (!a.isAssistant)
                                        {
                                            doc = a;
                                            break;
                                        }
                                    }

                                    ArrayList newBookingList = new ArrayList();
                                    foreach (string ptString in dtData.Rows[0][fieldNameProcedures].ToString().Split(','))
                                    {
                                        // Only entries naming one of six codes after "- " are
                                        // billed, and every other entry is skipped.
                                        if (!ptString.Contains("- 0190") && !ptString.Contains("- 0146") && !ptString.Contains("- 5102") && !ptString.Contains("- C2") && !ptString.Contains("- 0661") && !ptString.Contains("- 0109"))
                                            continue;
                                        // When an entry mentions several codes, the first in this
                                        // fixed order is used. For example, "x - 0146 - C2" gives
                                        // "0146".
                                        string ptCode = ptString.Contains("- 0190") ? "0190" : ptString.Contains("- 0146") ? "0146" : ptString.Contains("- 5102") ? "5102" : ptString.Contains("- C2") ? "C2" : ptString.Contains("- 0661") ? "0661" : ptString.Contains("- 0109") ? "0109" : "";
                                        oMedicalProcedure procedure = new oMedicalProcedure();
                                        foreach (oMedicalProcedure mp in xData.GetTypedByCriteriaSpecific("recId", typeof(oMedicalProcedure), "code", ptCode, "", "pal_", false))
                                        {
                                            procedure = mp;
                                            break;
                                        }
                                        // Unknown codes, which leave recId at its default, and
                                        // Additional-type codes add no line.
                                        if (procedure.recId <= 0 || procedure.codeType == pNums.ProcedureCodeType.Additional.GetHashCode())
                                        {
                                            continue;
                                        }
                                        // Each line is a clone of the account, so changes here do
                                        // not touch the account stored in the session.
                                        oAccount ptAcct = (oAccount)framework_library.utils.CloneObject(acctNew);
                                        ptAcct.procedureCode = procedure.code;
                                        ptAcct.procedureDescription = procedure.description;
                                        ptAcct.consumableCode = procedure.consumableCode;
                                        ptAcct.procedureNAPPI = procedure.nappi + procedure.nappiSuffix;
                                        ptAcct.icd1 = icdCode;
                                        ptAcct.icd2 = secondIcd;
                                        ptAcct.externalCause = fieldExternalCauseCode;
                                        ptAcct.procedureType = "TI";
                                        ptAcct.dateOfService = fieldDate.Date;
                                        ptAcct.dateOfCapture = System.DateTime.Now;
                                        ptAcct.dateOfTransaction = System.DateTime.Now;
                                        ptAcct.placeOfService = 11;
                                        ptAcct.vatRate = handler.ReturnSetup(false).vatRate;
                                        ptAcct.serviceType = "T";
                                        ptAcct.inHospital = false;
                                        ptAcct.category = 0;
                                        ptAcct.authorisationNo = fieldAuthorisationNo;
                                        ptAcct.referringDocNo = fieldReferringDocNo;
                                        ptAcct.referringDoctor = fieldReferringDoctor;
                                        ptAcct.qty = 1;

                                        // The unit fee follows the same rules as
                                        // CalculateProcedureAmount, with place of service 11 and
                                        // the resolved plan code.
                                        decimal unitFee = new decimal();
                                        foreach (oTariffRate tr in xData.GetTypedByCriteriaSpecific("recId", typeof(oTariffRate), "planCode,procedureCode", currentMedicalTariffPlan.code + "," + procedure.code, "", "pal_", false))
                                        {
                                            foreach (oPlaceOfService pos in xData.GetTypedByCriteriaSpecific("recId", typeof(oPlaceOfService), "indicator", "11", "", "pal_", false))
                                            {
                                                if (tr.procedureCode == "C2" || tr.procedureCode == "3602")
                                                {
                                                    unitFee = tr.rate;
                                                }
                                                else
                                                {
                                                    if (pos.rateType == "IH")
                                                        unitFee = tr.iHRate;
                                                    if (pos.rateType == "OH")
                                                        unitFee = tr.oHRate;
                                                }
                                            }
                                            break;
                                        }

                                        ptAcct.unitFee = unitFee;
                                        ptAcct.amount = unitFee * ptAcct.qty;
                                        // A liableIndicator of 0 puts the full amount on the
                                        // medical aid. Any other value puts it on the patient.
                                        if (currentMedicalTariffPlan.liableIndicator == 0)
                                        {
                                            ptAcct.liablePat = decimal.Zero;
                                            ptAcct.liableMed = ptAcct.amount;
                                        }
                                        else
                                        {
                                            ptAcct.liablePat = ptAcct.amount;
                                            ptAcct.liableMed = decimal.Zero;
                                        }
                                        ptAcct.isVisible = true;
                                        ptAcct.planCode = currentMedicalTariffPlan.code;
                                        ptAcct.claimSend = currentMedicalTariffPlan.claimActivated;
                                        ptAcct.doctor = doc.surname + ", " + doc.title + " " + doc.initials;
                                        ptAcct.doctorNo = doc.recId;
                                        ptAcct.practiceNo = doc.practiceId;
                                        // Each line's running balance is the cloned account's
                                        // runningBal, plus the amounts of the lines before it,
                                        // plus its own amount. For example, a base of 100 with
                                        // lines of 50 and 30 gives 150, then 180.
                                        decimal runningBal = decimal.Zero;
                                        foreach (oAccount oa in newBookingList)
                                        {
                                            runningBal = runningBal + oa.amount;
                                        }
                                        ptAcct.runningBal = ptAcct.runningBal + ptAcct.amount + runningBal;
                                        newBookingList.Add(ptAcct);
                                    }
                                    // A redirect to the enquiry page is returned only when at
                                    // least one line was built, and the lines are left in the
                                    // session for that page.
                                    if (newBookingList.Count > 0)
                                    {
                                        returnValue = "/pages/enquiry";
                                        HttpContext.Current.Session["billingLinesSurgicalNotes"] = (ArrayList)newBookingList;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and the return value stays as it was before the failure.
                framework_library.exception.HandleException("customAction:", System.Reflection.MethodInfo.GetCurrentMethod().Name, ex, null, true);
            }
            return returnValue;
        }

        /// <summary>
        /// Returns a new task. Under STUD-1 or DISA-1 its custom value carries the item id as text,
        /// and under any other setup the task has no custom value set. Exceptions are logged and
        /// the task is still returned.
        /// </summary>
        public static oTask SetSurfaceItemJobCard(int itemId)
        {
            oTask tsk = new oTask();

            try
            {
                if (handler.ReturnSetup(false).code == "STUD-1" || handler.ReturnSetup(false).code == "DISA-1")
                {                    
                    tsk.custom = itemId.ToString();
                }
            }
            catch (Exception ex)
            {
                framework_library.exception.HandleException("customAction:", System.Reflection.MethodInfo.GetCurrentMethod().Name, ex, null, true);
            }
            return tsk;
        }
    }
}
