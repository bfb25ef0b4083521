/*
 * Imports the rows of a DataTable as new items of one surface. For each row it saves a surface
 * item and then matches each column to a surface field by comparing normalised names. It converts
 * the cell according to that field's type into an oSurfaceFieldData and saves all entries for the
 * row in one batch. Picklist-style fields resolve display names against the field's lookup
 * category, creating any missing lookup entry as they go, so later rows reuse it. The code of the
 * active setup record switches on extra entries for one setup code, and for three codes the saved
 * item is also written to a query table.
 */
using System;
using System.Collections;
using framework_business;
using framework_library;
using System.Web;
using System.Data;
using System.ServiceModel;
using Google.Apis.Sheets.v4;
using System.Linq;
using System.Reflection;

namespace framework_business
{
    public partial class surfaceHandler
    {
        #region Imports

        /// <summary>
        /// Returns true once every row has been processed, and false if any exception is thrown. A
        /// _parentItemId of 0 (the default) means no parent is assigned. Items and field data saved
        /// for earlier rows are not undone here when a later row fails.
        /// </summary>
        public static Boolean ImportDataToSurface(DataTable sourcedata, int surfaceId, int _parentItemId = 0)
        {

            // Every lookup and save below sits inside this try, so a failure at any point ends the
            // whole import and lands in the catch.
            try
            {
                // Takes the first active setup record. Only its code is used, to decide the extra
                // school-specific fields and the query-table write further down. When no active
                // record exists, indexing [0] throws and the method returns false before any row
                // is touched.
                oSetup setup = (oSetup)xData.GetTypedByCriteriaSpecific(
                              "recId",
                              typeof(oSetup), "isActive", "1", "", "pal_").ToArray()[0];

                // The surface's fields are loaded once, ordered by sequence, and reused for every
                // row and column. Their order matters because the column loop stops at the first
                // field whose name matches.
                ArrayList oSurfaceFields = xData.GetTypedByCriteriaSpecific(
                                              "recId",
                                              typeof(oSurfaceField), "surfaceId", surfaceId.ToString(), "sequence", "pal_");
                // One list is shared across all rows. It collects the field data of the current
                // row only, because it is cleared after each batch save.
                ArrayList fieldDatas = new ArrayList();

                // Each row of the table becomes exactly one new surface item. An empty table saves
                // nothing and still returns true.
                foreach (DataRow currentRow in sourcedata.Rows)
                {
                    // The item is built and saved before any of its field values, because the
                    // recId returned by SaveTyped is what every oSurfaceFieldData of this row
                    // points back to.
                    oSurfaceItem surfaceItem = new oSurfaceItem();
                    surfaceItem.surfaceId = surfaceId;
                    surfaceItem.isActive = true;
                    surfaceItem.isDeleted = false;
                    surfaceItem.dateCreated = DateTime.Now;
                    // The creator is taken from the current user for every imported row.
                    surfaceItem.createdBy = handler.ReturnUser().recId;
                    surfaceItem.recId = xData.SaveTyped("recId", typeof(oSurfaceItem), surfaceItem, "pal_");

                    // When the save did not yield a positive id, the row is skipped silently: no
                    // field data is built for it and no error is raised.
                    if (surfaceItem.recId > 0)
                    {
                        // The outer loop walks columns and the inner loop walks fields, so each
                        // column is paired with at most one field.
                        foreach (DataColumn currentColumn in sourcedata.Columns)
                        {
                            foreach (oSurfaceField oSurfaceField in oSurfaceFields)
                            {
                                // Names are matched as follows. In the column name, "-:-" is first
                                // turned into "_". Both sides then pass through
                                // utils.stripCharacters and have their spaces removed. The
                                // comparison is case-sensitive, so a column "First Name" can match
                                // a field named "FirstName" but not one named "firstname".
                                if (utils.stripCharacters(currentColumn.ColumnName.Replace("-:-","_")).Replace(" ", "") == utils.stripCharacters(oSurfaceField.surfaceFieldName).Replace(" ", ""))
                                {
                                    oSurfaceFieldData fieldData = new oSurfaceFieldData();
                                    fieldData.surfaceFieldID = oSurfaceField.recId;
                                    fieldData.surfaceId = surfaceId;
                                    fieldData.surfaceItemId = surfaceItem.recId;

                                    // Enum.ToObject does not check the id. A type id outside
                                    // pNums.FieldType falls through every case, and the entry is
                                    // still added with only its three ids set.
                                    pNums.FieldType fieldType = (pNums.FieldType)Enum.ToObject(typeof(pNums.FieldType), oSurfaceField.surfaceFieldTypeId);

                                    switch (fieldType)
                                    {
                                        case pNums.FieldType.Text:
                                        case pNums.FieldType.Label:
                                            // The cell text is stored unchanged. A database null
                                            // cell becomes an empty string here, because
                                            // DBNull.ToString returns "".
                                            fieldData.surfaceFieldValueChar = currentRow[currentColumn.ColumnName].ToString();
                                            break;
                                        case pNums.FieldType.Checkbox:
                                            // Only "true", "1" and "yes" count as checked, in any
                                            // letter case. Anything else, including an empty cell
                                            // or " yes" with a space, stores false.
                                            if (currentRow[currentColumn.ColumnName].ToString().ToLower() == "true")
                                            {
                                                fieldData.surfaceFieldValueBool = true;
                                            } else if (currentRow[currentColumn.ColumnName].ToString().ToLower() == "1") {
                                                fieldData.surfaceFieldValueBool = true;
                                            } else if (currentRow[currentColumn.ColumnName].ToString().ToLower() == "yes") {
                                                fieldData.surfaceFieldValueBool = true;
                                            }else
                                            {
                                                fieldData.surfaceFieldValueBool = false;
                                            }
                                                
                                            break;
                                        case pNums.FieldType.Date:
                                            // An empty cell leaves the date value unassigned
                                            // rather than storing a parsed default.
                                            if (currentRow[currentColumn.ColumnName].ToString() != string.Empty)
                                            {
                                                // The Year date type holds a year only. "2019" is
                                                // stored as 1 January 2019. A cell that is not a
                                                // whole number within the supported year range
                                                // falls back to the general date parser.
                                                if (oSurfaceField.surfaceDateTypeId == (int)pNums.SurfaceDateType.Year)
                                                {
                                                    //ie year only
                                                    int yearOnly = 0;
                                                    // TryParse leaves yearOnly at 0 when the cell is not
                                                    // a whole number, which routes text such as
                                                    // "2019-03-01" to the general parser below.
                                                    int.TryParse(currentRow[currentColumn.ColumnName].ToString(), out yearOnly);
                                                    if (yearOnly > 0 && yearOnly <= DateTime.MaxValue.Year)
                                                    {
                                                        DateTime d = new DateTime(yearOnly, 1, 1);
                                                        fieldData.surfaceFieldValueDate = d;
                                                    }else
                                                    {
                                                        fieldData.surfaceFieldValueDate = framework_library.utils.formatStringToDate(currentRow[currentColumn.ColumnName].ToString());
                                                    }
                                                    
                                                }
                                                else
                                                {
                                                    
                                                    // For every date type other than Year, the whole
                                                    // cell text goes to the shared date parser.
                                                    fieldData.surfaceFieldValueDate = framework_library.utils.formatStringToDate(currentRow[currentColumn.ColumnName].ToString());
                                                }
                                                   
                                            }
                                            break;
                                        case pNums.FieldType.Time:
                                            // As with dates, an empty cell assigns no time.
                                            if (currentRow[currentColumn.ColumnName].ToString() != string.Empty)
                                                fieldData.surfaceFieldValueTime = framework_library.utils.formatStringToTime(currentRow[currentColumn.ColumnName].ToString());
                                            break;
                                        case pNums.FieldType.Decimal:
                                            decimal dDecValue = new decimal();
                                            // Spaces, capital "R" and "%" are removed before
                                            // parsing with the current culture, so "R 1 250.50"
                                            // becomes 1250.50 and "15%" becomes 15, not 0.15. Text
                                            // that still fails to parse stores 0.
                                            decimal.TryParse(currentRow[currentColumn.ColumnName].ToString().Replace(" ", "").Replace("R", "").Replace("%", ""), out dDecValue);
                                            fieldData.surfaceFieldValueDecimal = dDecValue;
                                            break;
                                        case pNums.FieldType.Number:
                                            // When a parent id was passed, a field named exactly
                                            // "ParentSurfaceItemId" takes that id and ignores
                                            // whatever the cell holds.
                                            if (_parentItemId > 0 && oSurfaceField.surfaceFieldName == "ParentSurfaceItemId")
                                            {
                                                fieldData.surfaceFieldValueNum = _parentItemId;
                                            }else
                                            {
                                                int iNumValue = 0;
                                                // A failed parse stores 0. Decimal text such as
                                                // "12.5" also fails int.TryParse and becomes 0.
                                                int.TryParse(currentRow[currentColumn.ColumnName].ToString(), out iNumValue);
                                                
                                                    fieldData.surfaceFieldValueNum = iNumValue;


                                            }
                                            
                                            break;
                                        case pNums.FieldType.Picklist:
                                            //cell value may contain ~ in which case the part before it is the display field
                                            string sCellValue = currentRow[currentColumn.ColumnName].ToString();
                                            // The cell is split on its first "~" only.
                                            // "Gold~Premium" gives display name "Gold" and value
                                            // "Premium", and "A~B~C" gives "A" and "B~C". Without
                                            // a "~" the whole cell is the name and the value is
                                            // empty.
                                            if (sCellValue != null && sCellValue.Trim() != string.Empty)
                                            {
                                                string lookupName = "";
                                                string lookupValue = "";
                                                if (sCellValue.IndexOf("~") >= 0)
                                                {
                                                    lookupName = sCellValue.Substring(0, sCellValue.IndexOf("~"));
                                                    lookupValue = sCellValue.Substring(sCellValue.IndexOf("~") + 1);
                                                }else
                                                {
                                                    lookupName = sCellValue;
                                                }
                                                // A cell that starts with "~" has an empty name, so
                                                // no lookup is searched or created and the entry
                                                // keeps only its ids.
                                                if (lookupName != "")
                                                {
                                                    //find out if display name exists in the lookup category
                                                    ArrayList LookupListVerify = xData.GetTypedByCriteriaSpecific(
                                              "recId",
                                              typeof(oSurfaceLookup), "categoryId,display", oSurfaceField.lookupCategory.ToString() + "," + lookupName, "", "pal_");

                                                    // The search is by lookup category plus display
                                                    // text, so the same name in another category does
                                                    // not count as a match.
                                                    if (LookupListVerify.Count > 0)
                                                    {
                                                        // When several lookups share the display name, each
                                                        // pass overwrites the previous one, so the last
                                                        // returned match is the one stored.
                                                        foreach (oSurfaceLookup lookupObj in LookupListVerify)
                                                        {
                                                            //this lookup value already exists in database
                                                            fieldData.surfaceFieldLookupID = lookupObj.recId;
                                                            fieldData.surfaceFieldValueChar = lookupValue;
                                                        }
                                                    }else
                                                    {
                                                        // An unknown display name is added to the field's
                                                        // category as an active lookup with sequence 1.
                                                        // Because the search runs again for every cell,
                                                        // later rows in the same import find this new entry
                                                        // instead of creating another.
                                                        oSurfaceLookup srfLookup = new oSurfaceLookup();
                                                        srfLookup.categoryId = oSurfaceField.lookupCategory;
                                                        srfLookup.display = lookupName;
                                                        srfLookup.isActive = true;
                                                        srfLookup.sequence = 1;
                                                        srfLookup.recId = xData.SaveTyped("recId", typeof(oSurfaceLookup), srfLookup, "pal_");
                                                        // When the new lookup fails to save, the entry keeps
                                                        // no lookup id and no value.
                                                        if(srfLookup.recId > 0)
                                                        {
                                                            fieldData.surfaceFieldLookupID = srfLookup.recId;
                                                            fieldData.surfaceFieldValueChar = lookupValue;
                                                        }
                                                    }
                                                }
                                            }
                                            break;
                                        case pNums.FieldType.RadioButtonList:
                                            //cell value may contain ~ in which case the part before it is the display field
                                            string sRadioCellValue = currentRow[currentColumn.ColumnName].ToString();
                                            // Radio button lists follow exactly the picklist rules
                                            // above: the first "~" splits name from value, unknown
                                            // names are created, and a single lookup id plus the
                                            // value are stored.
                                            if (sRadioCellValue != null && sRadioCellValue.Trim() != string.Empty)
                                            {
                                                string lookupName = "";
                                                string lookupValue = "";
                                                if (sRadioCellValue.IndexOf("~") >= 0)
                                                {
                                                    lookupName = sRadioCellValue.Substring(0, sRadioCellValue.IndexOf("~"));
                                                    lookupValue = sRadioCellValue.Substring(sRadioCellValue.IndexOf("~") + 1);
                                                }
                                                else
                                                {
                                                    lookupName = sRadioCellValue;
                                                }
                                                if (lookupName != "")
                                                {
                                                    //find out if display name exists in the lookup category
                                                    ArrayList LookupListVerify = xData.GetTypedByCriteriaSpecific(
                                              "recId",
                                              typeof(oSurfaceLookup), "categoryId,display", oSurfaceField.lookupCategory.ToString() + "," + lookupName, "", "pal_");

                                                    if (LookupListVerify.Count > 0)
                                                    {
                                                        foreach (oSurfaceLookup lookupObj in LookupListVerify)
                                                        {
                                                            //this lookup value already exists in database
                                                            fieldData.surfaceFieldLookupID = lookupObj.recId;
                                                            fieldData.surfaceFieldValueChar = lookupValue;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        oSurfaceLookup srfLookup = new oSurfaceLookup();
                                                        srfLookup.categoryId = oSurfaceField.lookupCategory;
                                                        srfLookup.display = lookupName;
                                                        srfLookup.isActive = true;
                                                        srfLookup.sequence = 1;
                                                        srfLookup.recId = xData.SaveTyped("recId", typeof(oSurfaceLookup), srfLookup, "pal_");
                                                        if (srfLookup.recId > 0)
                                                        {
                                                            fieldData.surfaceFieldLookupID = srfLookup.recId;
                                                            fieldData.surfaceFieldValueChar = lookupValue;
                                                        }
                                                    }
                                                }
                                            }
                                            break;
                                        case pNums.FieldType.CheckboxList:
                                            //cell value may contain ~ in which case the part before it is the display field
                                            string sCheckCellValue = currentRow[currentColumn.ColumnName].ToString();
                                            if (sCheckCellValue != null && sCheckCellValue.Trim() != string.Empty)
                                            {
                                                // The stored text is built up part by part, so it
                                                // starts empty whenever the cell has content.
                                                fieldData.surfaceFieldValueChar = "";
                                                // Several choices are separated by "|", and each
                                                // part may carry its own "Name~Value". For "A~1|B",
                                                // with A found as id 5 and B created as id 9, the
                                                // stored text is "5~R~1~|~9~R~~|~".
                                                string[] sDataSplit = sCheckCellValue.Split('|');
                                                foreach(string sData in sDataSplit)
                                                {
                                                    string lookupName = "";
                                                    string lookupValue = "";
                                                    if (sData.IndexOf("~") >= 0)
                                                    {
                                                        lookupName = sData.Substring(0, sData.IndexOf("~"));
                                                        lookupValue = sData.Substring(sData.IndexOf("~") + 1);
                                                    }
                                                    else
                                                    {
                                                        lookupName = sData;
                                                    }
                                                    // Empty parts, such as the one after a trailing "|",
                                                    // and parts starting with "~" add nothing.
                                                    if (lookupName != "")
                                                    {
                                                        //find out if display name exists in the lookup category
                                                        ArrayList LookupListVerify = xData.GetTypedByCriteriaSpecific(
                                                  "recId",
                                                  typeof(oSurfaceLookup), "categoryId,display", oSurfaceField.lookupCategory.ToString() + "," + lookupName, "", "pal_");

                                                        if (LookupListVerify.Count > 0)
                                                        {
                                                            // Unlike the picklist case, every matching lookup is
                                                            // appended here, so a display name duplicated in the
                                                            // category adds one segment per match.
                                                            foreach (oSurfaceLookup lookupObj in LookupListVerify)
                                                            {
                                                                //this lookup value already exists in database
                                                                fieldData.surfaceFieldValueChar += lookupObj.recId.ToString() + "~R~" + lookupValue + "~|~";
                                                            }
                                                        }
                                                        else
                                                        {
                                                            oSurfaceLookup srfLookup = new oSurfaceLookup();
                                                            srfLookup.categoryId = oSurfaceField.lookupCategory;
                                                            srfLookup.display = lookupName;
                                                            srfLookup.isActive = true;
                                                            srfLookup.sequence = 1;
                                                            srfLookup.recId = xData.SaveTyped("recId", typeof(oSurfaceLookup), srfLookup, "pal_");
                                                            if (srfLookup.recId > 0)
                                                            {
                                                                // A newly created lookup is encoded the same way as
                                                                // a found one, so readers of this text cannot tell
                                                                // the two apart.
                                                                fieldData.surfaceFieldValueChar += srfLookup.recId.ToString() + "~R~" + lookupValue + "~|~";

                                                            }
                                                        }
                                                    }

                                                }


                                            }
                                            break;
                                        case pNums.FieldType.MultiPicklist:
                                            string sMultiSelectCellValue = currentRow[currentColumn.ColumnName].ToString();
                                            if (sMultiSelectCellValue != null && sMultiSelectCellValue.Trim() != string.Empty)
                                            {
                                                // Multi-select cells are split on "|", but each part
                                                // is used whole as the display name with no "~"
                                                // handling. The found or created lookup ids are
                                                // joined with commas, so "Red|Blue" with ids 3 and 7
                                                // stores "3,7".
                                                fieldData.surfaceFieldValueChar = "";
                                                string[] sDataSplit = sMultiSelectCellValue.Split('|');
                                                foreach (string sData in sDataSplit)
                                                {
                                                    // Empty parts are skipped, so "Red||Blue" gives the
                                                    // same result as "Red|Blue".
                                                    if (sData != "")
                                                    {
                                                        //find out if display name exists in the lookup category
                                                        ArrayList LookupListVerify = xData.GetTypedByCriteriaSpecific(
                                                  "recId",
                                                  typeof(oSurfaceLookup), "categoryId,display", oSurfaceField.lookupCategory.ToString() + "," + sData, "", "pal_");

                                                        if (LookupListVerify.Count > 0)
                                                        {
                                                            foreach (oSurfaceLookup lookupObj in LookupListVerify)
                                                            {
                                                                //this lookup value already exists in database
                                                                if (fieldData.surfaceFieldValueChar == "")
                                                                    fieldData.surfaceFieldValueChar = lookupObj.recId.ToString();
                                                                else
                                                                    fieldData.surfaceFieldValueChar = fieldData.surfaceFieldValueChar + "," + lookupObj.recId.ToString();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            oSurfaceLookup srfLookup = new oSurfaceLookup();
                                                            srfLookup.categoryId = oSurfaceField.lookupCategory;
                                                            srfLookup.display = sData;
                                                            srfLookup.isActive = true;
                                                            srfLookup.sequence = 1;
                                                            srfLookup.recId = xData.SaveTyped("recId", typeof(oSurfaceLookup), srfLookup, "pal_");
                                                            if (srfLookup.recId > 0)
                                                            {
                                                                if (fieldData.surfaceFieldValueChar == "")
                                                                    fieldData.surfaceFieldValueChar = srfLookup.recId.ToString();
                                                                else
                                                                    fieldData.surfaceFieldValueChar = fieldData.surfaceFieldValueChar + "," + srfLookup.recId.ToString();
                                                                
                                                            }
                                                        }
                                                    }

                                                }


                                            }
                                            break;
                                        case pNums.FieldType.Address:
                                            if (currentRow[currentColumn.ColumnName].ToString() != string.Empty)
                                            {
                                                // An address cell is split on commas, and each
                                                // trimmed part is tagged with its 1-based position.
                                                // For example, "1 Main St, Springfield" becomes
                                                // "~1~1 Main St~|~~2~Springfield~|~".
                                                string sAddressData = "";
                                                int i = 1;
                                                foreach(string sCommaData in currentRow[currentColumn.ColumnName].ToString().Split(','))
                                                {
                                                    sAddressData += "~" + i.ToString() + "~" + sCommaData.Trim() + "~|~" ;
                                                    i++;
                                                }
                                                fieldData.surfaceFieldValueChar = sAddressData;
                                            }
                                                
                                            break;
                                        case pNums.FieldType.Caption:
                                            // Caption cells are stored as plain text, the same as
                                            // Text and Label.
                                            fieldData.surfaceFieldValueChar = currentRow[currentColumn.ColumnName].ToString();
                                            break;
                                        case pNums.FieldType.FormulaField:
                                            decimal dFormulaValue = new decimal();
                                            // A value that parses as a number under the current
                                            // culture goes into the decimal slot. Anything else is
                                            // kept as text in the char slot, so exactly one of the
                                            // two is filled.
                                            if (decimal.TryParse(currentRow[currentColumn.ColumnName].ToString(), out dFormulaValue))
                                            {
                                                fieldData.surfaceFieldValueDecimal = dFormulaValue;
                                            }else
                                            {
                                                fieldData.surfaceFieldValueChar = currentRow[currentColumn.ColumnName].ToString();
                                            }
                                            break;
                                        // These types, through to Control, take nothing from the
                                        // cell. They still reach the Add below, so each matched
                                        // column of these types stores an entry holding only its
                                        // ids.
                                        case pNums.FieldType.Button:
                                            break;
                                        case pNums.FieldType.Grid:
                                            break;
                                        case pNums.FieldType.Attachment:
                                            break;
                                        case pNums.FieldType.RelationalField:
                                            break;
                                        case pNums.FieldType.HeaderGroup:
                                            break;
                                        case pNums.FieldType.Image:
                                            break;
                                        case pNums.FieldType.Content:
                                            break;
                                        case pNums.FieldType.Placeholder:
                                            break;
                                        case pNums.FieldType.Sales:
                                            break;
                                        case pNums.FieldType.Control:
                                            break;
                                    }

                                    // The entry is added whether or not a value was assigned, so
                                    // an empty cell in a matched column still produces a row of
                                    // field data.
                                    fieldDatas.Add(fieldData);


                                    // Stops at the first field whose name matches. If two fields
                                    // normalise to the same name, only the one earlier in sequence
                                    // order receives the column.
                                    break;
                                }
                            }
                        }
                        //extra logic
                        if(setup.code == "SCHO-1") //school
                        {
                            //check for the child parent id and assign it if it was passed
                            if (_parentItemId > 0)
                            {
                                // When a parent id was passed, the parent link is also added as
                                // its own entry, found by the exact field name rather than by
                                // column matching.
                                oSurfaceField parentItemIdOSrcField = oSurfaceFields.Cast<oSurfaceField>().ToList().Where(f => f.surfaceFieldName == "ParentSurfaceItemId").SingleOrDefault();
                                oSurfaceFieldData parentItemOSourceField = new oSurfaceFieldData();
                                parentItemOSourceField.surfaceFieldID = parentItemIdOSrcField.recId;
                                parentItemOSourceField.surfaceId = surfaceId;
                                parentItemOSourceField.surfaceItemId = surfaceItem.recId;
                                parentItemOSourceField.surfaceFieldValueNum = _parentItemId;

                                fieldDatas.Add(parentItemOSourceField);

                            }


                            // Every imported item gets a new random 8-character code from
                            // utils.RandomString. The same code is stored in the unique-code field
                            // and embedded in the link built below, so the two entries always
                            // agree.
                            oSurfaceField uniqueCodeOSrcField = oSurfaceFields.Cast<oSurfaceField>().ToList().Where(f => f.surfaceFieldName == "EventAttendees_EventAttendeeDetails_UniqueQRcode").SingleOrDefault();
                            oSurfaceFieldData uniqueCodeOSourceField = new oSurfaceFieldData();
                            uniqueCodeOSourceField.surfaceFieldID = uniqueCodeOSrcField.recId;
                            uniqueCodeOSourceField.surfaceId = surfaceId;
                            uniqueCodeOSourceField.surfaceItemId = surfaceItem.recId;
                            string newRandomCode = framework_library.utils.RandomString(8, true);
                            uniqueCodeOSourceField.surfaceFieldValueChar = newRandomCode;
                            fieldDatas.Add(uniqueCodeOSourceField);


                            oSurfaceField qrCodeStringOSrcField = oSurfaceFields.Cast<oSurfaceField>().ToList().Where(f => f.surfaceFieldName == "EventAttendees_EventAttendeeDetails_QRCodeString").SingleOrDefault();
                            oSurfaceFieldData qrCodeStringOSourceField = new oSurfaceFieldData();
                            qrCodeStringOSourceField.surfaceFieldID = qrCodeStringOSrcField.recId;
                            qrCodeStringOSourceField.surfaceId = surfaceId;
                            qrCodeStringOSourceField.surfaceItemId = surfaceItem.recId;
                            // The configured "WebAddyLiveMVC" setting is prefixed directly, with
                            // no separator added, to "Account/Logon?QR=" followed by the code.
                            string sLinkString = framework_library.handler.ReturnConfigAppSetting("WebAddyLiveMVC") + "Account/Logon?QR=" + newRandomCode;
                            qrCodeStringOSourceField.surfaceFieldValueChar = sLinkString;
                            fieldDatas.Add(qrCodeStringOSourceField);
                        }

                        // All entries collected for this row are saved in one call. A row with no
                        // matching columns and no extra entries saves no field data, but its item
                        // record remains.
                        if (fieldDatas.Count > 0)
                        {
                            xData.SaveTypedCollection(
                                  "recId",
                                  typeof(oSurfaceFieldData), fieldDatas, "pal_");

                            // For these three setup codes the item is also written to the query
                            // table, after its field data has been saved in the call above.
                            if (setup.code == "SCHO-1" || setup.code == "EVOL-1" || setup.code == "FAST-2")
                            {
                                xData.SaveSurfaceItemToQueryTable(surfaceId, surfaceItem.recId);
                            }



                            // Clearing the list keeps the next row's batch limited to its own
                            // entries. Without it, each later save would resend every earlier
                            // row's field data.
                            fieldDatas.Clear(); //save space
                        }

                    }
                }

                // True is returned even when some rows were skipped because their item failed to
                // save.
                return true;
            }
            catch (Exception ex)
            {
                // The error is passed to the shared exception handler along with this method's
                // name, found by reflection, and the user from the current session. The caller
                // sees only the false result.
                exception.HandleException("surfaceHandler:", MethodBase.GetCurrentMethod().Name, ex, HttpContext.Current.Session["user"], true);
                return false;
            }
        }
        #endregion
    }
}
