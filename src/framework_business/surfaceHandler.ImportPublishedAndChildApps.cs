/*
 * Imports the rows of a DataTable into a surface's publ_ table, and builds markup for the modal
 * dialogs of its child surfaces. ImportDataToSurfacePublished saves one oSurfaceItem for each
 * source row. It then builds and runs one INSERT per row. The column list and the value list come
 * from two passes that use identical column-to-field matching, which keeps them aligned. When a
 * parent item id is given, values from the parent record are also copied into the fields that
 * relate to the parent's surface. BuildChildSurfaceApps finds the Grid fields of a surface and
 * joins the markup that BuildChildSurfaceModal returns for each connected active surface.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using framework_library;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;

namespace framework_business
{
    public partial class surfaceHandler
    {

        /// <summary>
        /// Returns true when all rows were processed without an exception, even if some item saves
        /// gave no id and those rows were skipped. It returns false after logging through
        /// exception.HandleException. Rows inserted before an exception stay in place, because each
        /// row's INSERT is run as soon as it is built. A _parentItemId of 0 or less means no
        /// parent: no ParentSurfaceItemId column is written and no parent values are copied.
        /// </summary>
        public static bool ImportDataToSurfacePublished(DataTable sourcedata, oSurface _surf, int _parentItemId = 0)
        {
            bool returnItem = false;
            try
            {
                // These fields are loaded once for all rows and ordered by sequence. That order
                // decides which field a source column binds to when more than one field would
                // match, because matching stops at the first hit.
                ArrayList surfaceFields = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId", _surf.recId.ToString(), "sequence", "pal_");
                // Each source row becomes one surface item plus one published row, with no
                // batching. N rows therefore mean N item saves and N INSERT statements, each run
                // as soon as it is built.
                foreach (DataRow sourceRow in sourcedata.Rows)
                {
                    // The base item record is saved first because its generated recId becomes the
                    // itemID column of the published row.
                    oSurfaceItem si = new oSurfaceItem();
                    si.surfaceId = _surf.recId;
                    // New items start active, not deleted, stamped with the current local time and
                    // the current user's recId from handler.ReturnUser().
                    si.isActive = true;
                    si.isDeleted = false;
                    si.dateCreated = DateTime.Now;
                    si.createdBy = handler.ReturnUser().recId;
                    si.recId = xData.SaveTyped("recId", typeof(oSurfaceItem), si, "pal_");

                    // A save that returns 0 or a negative id skips the row entirely. Nothing is
                    // inserted into publ_ for it, and the method still returns true.
                    if (si.recId > 0)
                    {
                        // One statement is built per row, so the column list is rebuilt each time
                        // even though it only depends on the surface, the parent and the source
                        // columns.
                        StringBuilder sb = new StringBuilder();
                        // The target table is the surface name with a publ_ prefix; for example, a
                        // surface named Orders writes to publ_Orders.
                        sb.AppendLine("INSERT INTO publ_" + _surf.name + " ");
                        // The three fixed columns come first and pair up, in the same order, with
                        // the three fixed values appended after VALUES.
                        sb.AppendLine("([itemID]");
                        sb.AppendLine(",[isActive]");
                        sb.AppendLine(",[surfaceId]");
                        // Both start empty so that, without a parent, the parent-field loops below
                        // add no columns and no values.
                        DataTable parentSurfaceItem = new DataTable();
                        ArrayList surfaceFieldsOfParent = new ArrayList();
                        // Parent handling adds the ParentSurfaceItemId column. It loads the parent
                        // record's data and the list of this surface's fields that draw from the
                        // parent's surface.
                        if (_parentItemId > 0)
                        {
                            sb.AppendLine(",[ParentSurfaceItemId]");
                            // Looks up the parent item by its recId. If none matches, both parent
                            // variables stay empty, yet the ParentSurfaceItemId column is still
                            // listed and later filled from _parentItemId.
                            foreach (oSurfaceItem item in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "recId", string.Format("{0}", _parentItemId), "", "pal_"))
                            {
                                // The parent's own surface decides where its data is read from.
                                foreach (oSurface surface in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurface), "recId", string.Format("{0}", item.surfaceId), "", "pal_"))
                                {
                                    // Published parent surfaces are read straight from their publ_
                                    // table by itemID; others go through
                                    // xData.GetSurfaceQueryItemData. The copy step below only uses
                                    // the result when it holds exactly one row.
                                    if (surface.isPublished)
                                        parentSurfaceItem = xData.GetCustomTypedTable(string.Format("select * from publ_{0} where itemID = {1}", surface.name, _parentItemId));
                                    else
                                        parentSurfaceItem = xData.GetSurfaceQueryItemData(surface.recId, _parentItemId);
                                }
                                // Selects the fields of the surface being imported whose
                                // relationalSurface equals the parent item's surfaceId, in
                                // sequence order. These are the fields whose values are copied
                                // from the parent.
                                surfaceFieldsOfParent = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,relationalSurface", string.Format("{0},{1}", _surf.recId, item.surfaceId), "sequence", "pal_");

                            }
                        }

                        // Parent-sourced columns come right after the fixed columns. The value
                        // loop further down emits exactly one value for each field in this same
                        // list, so the two counts agree.
                        foreach (oSurfaceField field in surfaceFieldsOfParent)
                        {
                            sb.AppendLine(",[" + field.surfaceFieldName + "]");
                        }

                        // First pass: for each source column, find the field it maps to and list
                        // that field's column name. The second pass repeats this matching to
                        // append values. Any change to the filters, the matching or the case list
                        // must be made in both places, or the column and value lists will stop
                        // lining up.
                        foreach (DataColumn dattable in sourcedata.Columns)
                        {

                            foreach (oSurfaceField field in surfaceFields)
                            {
                                // Fields whose names start with an underscore are never imported.
                                if (!field.surfaceFieldName.StartsWith("_"))
                                {

                                    // A column name holding the -:- marker is compared with the
                                    // field's internal name; any other column name is compared
                                    // with the field's display label.
                                    string columnCheck = field.surfaceFieldName;
                                    if (!dattable.ColumnName.Contains("-:-"))
                                        columnCheck = field.surfaceFieldDisplay;

                                    // Inactive fields are left out. ParentSurfaceItemId is
                                    // excluded here because it is already listed on its own when a
                                    // parent is given.
                                    if (field.isActive && field.surfaceFieldName != "ParentSurfaceItemId")
                                    {

                                        // Both sides go through utils.stripCharacters and lose
                                        // their spaces before comparing. For example, a column
                                        // First-:-Name becomes First_Name and is checked against
                                        // surfaceFieldName, while a column First Name is checked
                                        // against surfaceFieldDisplay.
                                        if (utils.stripCharacters(dattable.ColumnName.Replace("-:-", "_")).Replace(" ", "") == utils.stripCharacters(columnCheck).Replace(" ", ""))
                                        {
                                            // The stored integer type id is cast to
                                            // pNums.FieldType, and a number with no matching
                                            // member still converts but hits no case. After the
                                            // switch, the break leaves the field loop, so a source
                                            // column maps to at most one field: the first match in
                                            // sequence order.
                                            var fieldType = (pNums.FieldType)System.Enum.ToObject(typeof(pNums.FieldType), field.surfaceFieldTypeId);
                                            // Each listed type just adds the column name. Only
                                            // these thirteen types get a column, and the value
                                            // switch in the second pass handles exactly the same
                                            // thirteen.
                                            switch (fieldType)
                                            {
                                                case pNums.FieldType.Text:
                                                    sb.AppendLine(",[" + field.surfaceFieldName + "]");
                                                    break;
                                                case pNums.FieldType.Checkbox:
                                                    sb.AppendLine(",[" + field.surfaceFieldName + "]");
                                                    break;
                                                case pNums.FieldType.Date:
                                                    sb.AppendLine(",[" + field.surfaceFieldName + "]");
                                                    break;
                                                case pNums.FieldType.Time:
                                                    sb.AppendLine(",[" + field.surfaceFieldName + "]");
                                                    break;
                                                case pNums.FieldType.Decimal:
                                                    sb.AppendLine(",[" + field.surfaceFieldName + "]");
                                                    break;
                                                case pNums.FieldType.Number:
                                                    sb.AppendLine(",[" + field.surfaceFieldName + "]");
                                                    break;
                                                case pNums.FieldType.Picklist:
                                                    sb.AppendLine(",[" + field.surfaceFieldName + "]");
                                                    break;
                                                case pNums.FieldType.RadioButtonList:
                                                    sb.AppendLine(",[" + field.surfaceFieldName + "]");
                                                    break;
                                                case pNums.FieldType.CheckboxList:
                                                    sb.AppendLine(",[" + field.surfaceFieldName + "]");
                                                    break;
                                                case pNums.FieldType.MultiPicklist:
                                                    sb.AppendLine(",[" + field.surfaceFieldName + "]");
                                                    break;
                                                case pNums.FieldType.Address:
                                                    sb.AppendLine(",[" + field.surfaceFieldName + "]");
                                                    break;
                                                case pNums.FieldType.Caption:
                                                    sb.AppendLine(",[" + field.surfaceFieldName + "]");
                                                    break;
                                                case pNums.FieldType.FormulaField:
                                                    sb.AppendLine(",[" + field.surfaceFieldName + "]");
                                                    break;
                                            } break;

                                        }


                                    }

                                }
                            }
                        }
                        // The value list starts with the new item id, the literal 1 for isActive
                        // and the surface id, in the order of the fixed columns.
                        sb.AppendLine(") VALUES (");
                        sb.AppendLine(si.recId.ToString());
                        sb.AppendLine(",1");
                        sb.AppendLine("," + _surf.recId.ToString());
                        // Pairs with the ParentSurfaceItemId column that was added when a parent
                        // id was given.
                        if (_parentItemId > 0)
                            sb.AppendLine("," + _parentItemId.ToString());
                        // One quoted value is appended for every parent-sourced field, even when
                        // nothing can be found, in which case it is an empty string. This keeps
                        // the value count equal to the column count.
                        foreach (oSurfaceField field in surfaceFieldsOfParent)
                        {
                            string value = string.Empty;
                            // relationalFields is used as the recId of the parent field to read,
                            // and null is replaced by an empty string. Unless exactly one field
                            // comes back, the value stays empty.
                            ArrayList readFields = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "recId", field.relationalFields ?? "", "", "pal_");
                            if (readFields.Count == 1)
                            {
                                oSurfaceField rf = (oSurfaceField)readFields[0];
                                // Copies only when the parent data has exactly one row and a
                                // column named after the parent field; zero rows or several rows
                                // leave the value empty.
                                if (parentSurfaceItem.Rows.Count == 1 && parentSurfaceItem.Columns.Contains(rf.surfaceFieldName))
                                {
                                    value = parentSurfaceItem.Rows[0][rf.surfaceFieldName ?? ""].ToString();
                                    int lookupRecId;
                                    // When the parent field is a lookup (lookupCategory above 0)
                                    // and its stored value parses as an integer id, the id is
                                    // replaced by the lookup's display text. The child then
                                    // receives text such as Red instead of an id such as 5.
                                    if (rf.lookupCategory > 0 && int.TryParse(value, out lookupRecId))
                                    {
                                        DataTable lv = xData.GetCustomTypedTable(string.Format("SELECT Top 1 display FROM pal_SurfaceLookup WHERE categoryId = {0} AND recId = {1}", rf.lookupCategory, lookupRecId));
                                        value = lv.Rows[0].Field<string>("display");
                                    }
                                }
                            }
                            // Parent values are always written as quoted strings with single
                            // quotes doubled, whatever the child column's type.
                            sb.AppendLine(",'" + (value ?? "").Replace("'", "''") + "'");
                        }

                        // Second pass: the same loops, filters and matching as the first pass, now
                        // appending the current source row's value for each matched field.
                        foreach (DataColumn dattable in sourcedata.Columns)
                        {
                            foreach (oSurfaceField field in surfaceFields)
                            {
                                if (!field.surfaceFieldName.StartsWith("_"))
                                {

                                    string columnCheck = field.surfaceFieldName;
                                    if (!dattable.ColumnName.Contains("-:-"))
                                        columnCheck = field.surfaceFieldDisplay;

                                    if (field.isActive && field.surfaceFieldName != "ParentSurfaceItemId")
                                    {

                                        if (utils.stripCharacters(dattable.ColumnName.Replace("-:-", "_")).Replace(" ", "") == utils.stripCharacters(columnCheck).Replace(" ", ""))
                                        {


                                            // Each case appends exactly one value. Types outside
                                            // these cases append nothing, just as the first pass
                                            // listed no column for them.
                                            var fieldType = (pNums.FieldType)System.Enum.ToObject(typeof(pNums.FieldType), field.surfaceFieldTypeId);
                                            switch (fieldType)
                                            {
                                                case pNums.FieldType.Text:
                                                    // Text cells are passed through
                                                    // utils.formatSqlString and then quoted.
                                                    sb.AppendLine(",'" + utils.formatSqlString(sourceRow[dattable.ColumnName].ToString()) + "'");
                                                    break;
                                                case pNums.FieldType.Checkbox:
                                                    // The comparison ignores case: true, 1 and yes give
                                                    // '1', and anything else, including an empty cell,
                                                    // gives '0'. For example, YES gives '1' and no gives
                                                    // '0'.
                                                    if (sourceRow[dattable.ColumnName].ToString().ToLower() == "true")
                                                    {
                                                        sb.AppendLine(",'1'");
                                                    }
                                                    else if (sourceRow[dattable.ColumnName].ToString().ToLower() == "1")
                                                    {
                                                        sb.AppendLine(",'1'");
                                                    }
                                                    else if (sourceRow[dattable.ColumnName].ToString().ToLower() == "yes")
                                                    {
                                                        sb.AppendLine(",'1'");
                                                    }
                                                    else
                                                    {
                                                        sb.AppendLine(",'0'");
                                                    }
                                                    break;
                                                case pNums.FieldType.Date:
                                                    // An empty cell writes an empty quoted string here
                                                    // rather than NULL.
                                                    if (sourceRow[dattable.ColumnName].ToString() != string.Empty)
                                                    {
                                                        // For year-only date fields, a plain year such as
                                                        // 1999 becomes 1 January 1999 before formatting with
                                                        // utils.fixDate. A value that is not a whole number
                                                        // from 1 to the largest DateTime year falls back to
                                                        // the general date parser.
                                                        if (field.surfaceDateTypeId == (int)pNums.SurfaceDateType.Year)//year
                                                        {
                                                            int yrValue = 0;
                                                            int.TryParse(sourceRow[dattable.ColumnName].ToString(), out yrValue);
                                                            if (yrValue > 0 && yrValue <= DateTime.MaxValue.Year)
                                                            {
                                                                DateTime myDate = new DateTime(yrValue, 1, 1);
                                                                sb.AppendLine(",'" + utils.fixDate(myDate) + "'");
                                                            }
                                                            else
                                                            {
                                                                sb.AppendLine(",'" + utils.fixDate(utils.formatStringToDate(sourceRow[dattable.ColumnName].ToString())) + "'");
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Other date kinds are parsed by
                                                            // utils.formatStringToDate and formatted by
                                                            // utils.fixDate.
                                                            sb.AppendLine(",'" + utils.fixDate(utils.formatStringToDate(sourceRow[dattable.ColumnName].ToString())) + "'");
                                                        }
                                                    }
                                                    else
                                                        sb.AppendLine(",''");
                                                    break;
                                                case pNums.FieldType.Time:
                                                    // Empty time cells write an empty quoted string;
                                                    // others are parsed by utils.formatStringToTime and
                                                    // formatted with the same utils.fixDate used for
                                                    // dates.
                                                    if (sourceRow[dattable.ColumnName].ToString() != string.Empty)
                                                    {
                                                        sb.AppendLine(",'" + utils.fixDate(utils.formatStringToTime(sourceRow[dattable.ColumnName].ToString())) + "'");
                                                    }
                                                    else
                                                        sb.AppendLine(",''");
                                                    break;
                                                case pNums.FieldType.Decimal:
                                                    decimal decValue = 0;
                                                    // Spaces, the letter R and percent signs are removed
                                                    // before parsing, so R 1 250.50 becomes 1250.50 and
                                                    // 15% becomes 15. A value that still fails to parse
                                                    // writes 0. Parsing and ToString both follow the
                                                    // current culture, and the number is written
                                                    // unquoted.
                                                    decimal.TryParse(sourceRow[dattable.ColumnName].ToString().Replace(" ", "").Replace("R", "").Replace("%", ""), out decValue);
                                                    sb.AppendLine("," + decValue.ToString());
                                                    break;
                                                case pNums.FieldType.Number:
                                                    int intValue = 0;
                                                    // Only whole numbers parse: 12.5 or an empty cell
                                                    // gives 0, and the number is written unquoted.
                                                    int.TryParse(sourceRow[dattable.ColumnName].ToString(), out intValue);
                                                    sb.AppendLine("," + intValue.ToString());
                                                    break;
                                                case pNums.FieldType.Picklist:
                                                    // Custom-source picklists look up the cell text in
                                                    // another table and store, quoted, the value column
                                                    // found there. Otherwise the cell is resolved to a
                                                    // lookup recId in the field's lookup category.
                                                    if (field.isCustomSource)
                                                    {

                                                        string CSRV = sourceRow[dattable.ColumnName].ToString();
                                                        string csv = string.Empty;
                                                        // The comma-separated relationalFields are joined
                                                        // into a SQL expression that concatenates the
                                                        // columns with single spaces. For example,
                                                        // firstName,lastName becomes firstName + ' ' +
                                                        // lastName, which is then compared with the whole
                                                        // cell text.
                                                        string[] csvs = field.relationalFields.Split(char.Parse(","));
                                                        foreach (string _csv in csvs)
                                                        {
                                                            if (csv == string.Empty)
                                                                csv = _csv;
                                                            else
                                                                csv = csv + " + ' ' + " + _csv;
                                                        }
                                                        // With an empty relationalObject, an empty quoted
                                                        // value is written.
                                                        if (field.relationalObject != string.Empty)
                                                        {
                                                            bool soruceUser = (field.relationalObject == "pal_User") ? true : false;
                                                            // For pal_User, a cell that contains a comma is
                                                            // reordered around its first comma and trimmed on
                                                            // the right part, so A, B is compared as B A.
                                                            if (soruceUser && CSRV.Contains(","))
                                                            {
                                                                string _call_me_user = CSRV.Substring(0, CSRV.IndexOf(","));
                                                                string _user_id = CSRV.Substring(CSRV.IndexOf(",") + 1).Trim();
                                                                CSRV = _user_id + " " + _call_me_user;
                                                            }

                                                            // The query selects relationalValues as Value from
                                                            // the relationalObject table. Only the first column
                                                            // of the first row is used, and no row writes an
                                                            // empty quoted value.
                                                            string myQy = "Select " + field.relationalValues + " AS Value FROM " + field.relationalObject + " WHERE (" + csv + ") = '" + CSRV.Replace("'", "''") + "' ";
                                                            // pal_User rows are further limited to the
                                                            // customerCode of the current setup from
                                                            // handler.ReturnSetup(), with single quotes doubled.
                                                            if (field.relationalObject == "pal_User")
                                                                myQy = myQy + "AND customerCode = '" + (handler.ReturnSetup().code ?? "").ToString().Replace("'", "''") + "'";

                                                            DataTable __rvTable = xData.GetCustomTypedTable(myQy, soruceUser);
                                                            if (__rvTable.Rows.Count > 0)
                                                            {
                                                                sb.AppendLine(",'" + __rvTable.Rows[0][0].ToString().Replace("'", "''") + "'");
                                                            }
                                                            else
                                                            {
                                                                sb.AppendLine(",''");
                                                            }
                                                        }
                                                        else sb.AppendLine(",''");
                                                    }
                                                    else
                                                    {
                                                        // In the non-custom branch, a cell such as Red~x is
                                                        // split at the first tilde. Only Red is used to find
                                                        // the lookup, and the part after the tilde is not
                                                        // stored for this type.
                                                        string mxSV = sourceRow[dattable.ColumnName].ToString();
                                                        // Blank or whitespace-only cells, and cells that
                                                        // start with a tilde, write NULL unquoted.
                                                        if (mxSV != null && mxSV.Trim() != string.Empty)
                                                        {
                                                            string myVF = "";
                                                            string myVF2 = "";
                                                            if (mxSV.IndexOf("~") >= 0)
                                                            {
                                                                myVF = mxSV.Substring(0, mxSV.IndexOf("~"));
                                                                myVF2 = mxSV.Substring(mxSV.IndexOf("~") + 1);
                                                            }
                                                            else
                                                            {
                                                                myVF = mxSV;
                                                            }
                                                            if (myVF != "")
                                                            {
                                                                // The lookup is found by category and display text.
                                                                // When it exists, only the first match's recId is
                                                                // written, unquoted.
                                                                ArrayList lv = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceLookup), "categoryId,display", field.lookupCategory.ToString() + "," + myVF, "", "pal_");
                                                                if (lv.Count > 0)
                                                                {
                                                                    foreach (oSurfaceLookup l in lv)
                                                                    {
                                                                        sb.AppendLine("," + l.recId.ToString());
                                                                        break;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // A display text not yet in the category is added as
                                                                    // a new active lookup with sequence 1, so an import
                                                                    // can create lookup entries as a side effect.
                                                                    oSurfaceLookup l = new oSurfaceLookup();
                                                                    l.categoryId = field.lookupCategory;
                                                                    l.display = myVF;
                                                                    l.isActive = true;
                                                                    l.sequence = 1;
                                                                    // The new lookup's recId is written, or NULL when
                                                                    // the save returns no id.
                                                                    l.recId = xData.SaveTyped("recId", typeof(oSurfaceLookup), l, "pal_");
                                                                    if (l.recId > 0)
                                                                    {
                                                                        sb.AppendLine("," + l.recId.ToString());
                                                                    }
                                                                    else sb.AppendLine(",NULL");
                                                                }
                                                            }
                                                            else sb.AppendLine(",NULL");
                                                        }
                                                        else sb.AppendLine(",NULL");
                                                    }
                                                    break;
                                                case pNums.FieldType.RadioButtonList:
                                                    // RadioButtonList follows the Picklist logic, except
                                                    // that the pal_User comma reordering is not applied
                                                    // to the cell text.
                                                    if (field.isCustomSource)
                                                    {

                                                        string CSRV = sourceRow[dattable.ColumnName].ToString();
                                                        string csv = string.Empty;
                                                        string[] csvs = field.relationalFields.Split(char.Parse(","));
                                                        foreach (string _csv in csvs)
                                                        {
                                                            if (csv == string.Empty)
                                                                csv = _csv;
                                                            else
                                                                csv = csv + " + ' ' + " + _csv;
                                                        }
                                                        if (field.relationalObject != string.Empty)
                                                        {
                                                            bool soruceUser = (field.relationalObject == "pal_User") ? true : false;
                                                            string myQy = "Select " + field.relationalValues + " AS Value FROM " + field.relationalObject + " WHERE (" + csv + ") = '" + CSRV.Replace("'", "''") + "' ";
                                                            if (field.relationalObject == "pal_User")
                                                                myQy = myQy + "AND customerCode = '" + (handler.ReturnSetup().code ?? "").ToString().Replace("'", "''") + "'";

                                                            DataTable __rvTable = xData.GetCustomTypedTable(myQy, soruceUser);
                                                            if (__rvTable.Rows.Count > 0)
                                                            {
                                                                sb.AppendLine(",'" + __rvTable.Rows[0][0].ToString().Replace("'", "''") + "'");
                                                            }
                                                            else
                                                            {
                                                                sb.AppendLine(",''");
                                                            }
                                                        }
                                                        else sb.AppendLine(",''");
                                                    }
                                                    else
                                                    {
                                                        // This uses the same single-value resolution as the
                                                        // non-custom picklist: the first match's recId
                                                        // unquoted, a new lookup when the text is missing,
                                                        // and NULL for blank cells.
                                                        string mxSV = sourceRow[dattable.ColumnName].ToString();
                                                        if (mxSV != null && mxSV.Trim() != string.Empty)
                                                        {
                                                            string myVF = "";
                                                            string myVF2 = "";
                                                            if (mxSV.IndexOf("~") >= 0)
                                                            {
                                                                myVF = mxSV.Substring(0, mxSV.IndexOf("~"));
                                                                myVF2 = mxSV.Substring(mxSV.IndexOf("~") + 1);
                                                            }
                                                            else
                                                            {
                                                                myVF = mxSV;
                                                            }
                                                            if (myVF != "")
                                                            {
                                                                ArrayList lv = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceLookup), "categoryId,display", field.lookupCategory.ToString() + "," + myVF, "", "pal_");
                                                                if (lv.Count > 0)
                                                                {
                                                                    foreach (oSurfaceLookup l in lv)
                                                                    {
                                                                        sb.AppendLine("," + l.recId.ToString());
                                                                        break;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    oSurfaceLookup l = new oSurfaceLookup();
                                                                    l.categoryId = field.lookupCategory;
                                                                    l.display = myVF;
                                                                    l.isActive = true;
                                                                    l.sequence = 1;
                                                                    l.recId = xData.SaveTyped("recId", typeof(oSurfaceLookup), l, "pal_");
                                                                    if (l.recId > 0)
                                                                    {
                                                                        sb.AppendLine("," + l.recId.ToString());
                                                                    }
                                                                    else sb.AppendLine(",NULL");
                                                                }
                                                            }
                                                            else sb.AppendLine(",NULL");
                                                        }
                                                        else sb.AppendLine(",NULL");
                                                    }
                                                    break;
                                                case pNums.FieldType.CheckboxList:
                                                    // The custom-source branch matches
                                                    // RadioButtonList's, with no comma reordering and
                                                    // the result written as quoted text.
                                                    if (field.isCustomSource)
                                                    {

                                                        string CSRV = sourceRow[dattable.ColumnName].ToString();
                                                        string csv = string.Empty;
                                                        string[] csvs = field.relationalFields.Split(char.Parse(","));
                                                        foreach (string _csv in csvs)
                                                        {
                                                            if (csv == string.Empty)
                                                                csv = _csv;
                                                            else
                                                                csv = csv + " + ' ' + " + _csv;
                                                        }
                                                        if (field.relationalObject != string.Empty)
                                                        {
                                                            bool soruceUser = (field.relationalObject == "pal_User") ? true : false;
                                                            string myQy = "Select " + field.relationalValues + " AS Value FROM " + field.relationalObject + " WHERE (" + csv + ") = '" + CSRV.Replace("'", "''") + "' ";
                                                            if (field.relationalObject == "pal_User")
                                                                myQy = myQy + "AND customerCode = '" + (handler.ReturnSetup().code ?? "").ToString().Replace("'", "''") + "'";

                                                            DataTable __rvTable = xData.GetCustomTypedTable(myQy, soruceUser);
                                                            if (__rvTable.Rows.Count > 0)
                                                            {
                                                                sb.AppendLine(",'" + __rvTable.Rows[0][0].ToString().Replace("'", "''") + "'");
                                                            }
                                                            else
                                                            {
                                                                sb.AppendLine(",''");
                                                            }
                                                        }
                                                        else sb.AppendLine(",''");
                                                    }
                                                    else
                                                    {
                                                        // Non-custom checkbox lists hold several choices
                                                        // separated by |, each optionally followed by ~ and
                                                        // extra text. Each choice becomes recId~R~extra~|~,
                                                        // so Red~x|Blue with Red as 5 and Blue as 7 gives
                                                        // 5~R~x~|~7~R~~|~. The whole string is written
                                                        // quoted, and a blank cell gives an empty quoted
                                                        // string.
                                                        string mxSV = sourceRow[dattable.ColumnName].ToString();
                                                        string setsv = "";
                                                        if (mxSV != null && mxSV.Trim() != string.Empty)
                                                        {
                                                            string[] evas = mxSV.Split(char.Parse("|"));
                                                            foreach (string eva in evas)
                                                            {
                                                                string myVF = "";
                                                                string myVF2 = "";
                                                                if (eva.IndexOf("~") >= 0)
                                                                {
                                                                    myVF = eva.Substring(0, eva.IndexOf("~"));
                                                                    myVF2 = eva.Substring(eva.IndexOf("~") + 1);
                                                                }
                                                                else
                                                                {
                                                                    myVF = eva;
                                                                }
                                                                // Choices with nothing before the tilde, or empty
                                                                // pieces between separators, are dropped.
                                                                if (myVF != "")
                                                                {

                                                                    ArrayList lv = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceLookup), "categoryId,display", field.lookupCategory.ToString() + "," + myVF, "", "pal_");
                                                                    if (lv.Count > 0)
                                                                    {
                                                                        // Unlike the single-value cases, every matching
                                                                        // lookup row is appended, not just the first.
                                                                        foreach (oSurfaceLookup l in lv)
                                                                        {
                                                                            setsv = setsv + l.recId.ToString() + "~R~" + myVF2 + "~|~";
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        // Missing choices are created as new lookup entries;
                                                                        // a save that returns no id drops that choice
                                                                        // without writing anything for it.
                                                                        oSurfaceLookup l = new oSurfaceLookup();
                                                                        l.categoryId = field.lookupCategory;
                                                                        l.display = myVF;
                                                                        l.isActive = true;
                                                                        l.sequence = 1;
                                                                        l.recId = xData.SaveTyped("recId", typeof(oSurfaceLookup), l, "pal_");
                                                                        if (l.recId > 0)
                                                                        {
                                                                            setsv = setsv + l.recId.ToString() + "~R~" + myVF2 + "~|~";
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        sb.AppendLine(",'" + setsv.Replace("'", "''") + "'");
                                                    }
                                                    break;
                                                case pNums.FieldType.MultiPicklist:
                                                    // Multi picklists split on | without any tilde
                                                    // handling and store the matching lookup recIds as a
                                                    // comma list. For example, Red|Blue with ids 5 and 7
                                                    // gives '5,7'. Every matching row is included,
                                                    // missing texts are created as new lookups, and
                                                    // there is no custom-source branch.
                                                    string msv = sourceRow[dattable.ColumnName].ToString();
                                                    string mtsv = "";
                                                    if (msv != null && msv.Trim() != string.Empty)
                                                    {
                                                        string[] sms = msv.Split(char.Parse("|"));
                                                        foreach (string sm in sms)
                                                        {
                                                            string myVF = sm;
                                                            if (myVF != "")
                                                            {
                                                                ArrayList lv = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceLookup), "categoryId,display", field.lookupCategory.ToString() + "," + myVF, "", "pal_");
                                                                if (lv.Count > 0)
                                                                {
                                                                    foreach (oSurfaceLookup l in lv)
                                                                    {
                                                                        if (mtsv == "")
                                                                            mtsv = l.recId.ToString();
                                                                        else
                                                                            mtsv = mtsv + "," + l.recId.ToString();
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    oSurfaceLookup l = new oSurfaceLookup();
                                                                    l.categoryId = field.lookupCategory;
                                                                    l.display = myVF;
                                                                    l.isActive = true;
                                                                    l.sequence = 1;
                                                                    l.recId = xData.SaveTyped("recId", typeof(oSurfaceLookup), l, "pal_");
                                                                    if (l.recId > 0)
                                                                    {
                                                                        if (mtsv == "")
                                                                            mtsv = l.recId.ToString();
                                                                        else
                                                                            mtsv = mtsv + "," + l.recId.ToString();
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    sb.AppendLine(",'" + mtsv.Replace("'", "''") + "'");
                                                    break;
                                                case pNums.FieldType.Address:
                                                    // Empty address cells write an empty quoted string.
                                                    if (sourceRow[dattable.ColumnName].ToString() != string.Empty)
                                                    {
                                                        string myAddr = "";
                                                        int myAddrCount = 1;
                                                        // Addresses are split on commas into numbered,
                                                        // trimmed parts, so A, B, C becomes
                                                        // ~1~A~|~~2~B~|~~3~C~|~, which is written quoted.
                                                        foreach (string addrPart in sourceRow[dattable.ColumnName].ToString().Split(char.Parse(",")))
                                                        {
                                                            myAddr = myAddr + "~" + myAddrCount.ToString() + "~" + addrPart.Trim() + "~|~";
                                                            myAddrCount++;
                                                        }
                                                        sb.AppendLine(",'" + myAddr.Replace("'", "''") + "'");
                                                    }
                                                    else
                                                        sb.AppendLine(",''");
                                                    break;
                                                case pNums.FieldType.Caption:
                                                    // Captions store the cell text as it is, quoted with
                                                    // single quotes doubled, without
                                                    // utils.formatSqlString.
                                                    sb.AppendLine(",'" + sourceRow[dattable.ColumnName].ToString().Replace("'", "''") + "'");
                                                    break;
                                                case pNums.FieldType.FormulaField:
                                                    decimal decFormula = 0;
                                                    // Formula values are written as unquoted numbers
                                                    // when they parse as decimals, and otherwise as
                                                    // quoted text.
                                                    if (decimal.TryParse(sourceRow[dattable.ColumnName].ToString(), out decFormula))
                                                    {
                                                        sb.AppendLine("," + decFormula.ToString());
                                                    }
                                                    else
                                                    {
                                                        sb.AppendLine(",'" + sourceRow[dattable.ColumnName].ToString().Replace("'", "''") + "'");
                                                    }
                                                    break;
                                            } break;

                                        }




                                    }
                                }

                            }
                        }
                        // Closes the VALUES list, and the statement runs at once, before the next
                        // source row is read.
                        sb.AppendLine(")");
                        xData.RunCustomQuery(sb.ToString());
                    }
                }

                // Reached only when no row threw; skipped rows do not change the result.
                returnItem = true;
            }
            catch (Exception ex)
            {
                // The exception is passed to exception.HandleException with the method name and
                // the session user, and the method then returns false.
                exception.HandleException("surfaceHandler:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, HttpContext.Current.Session["user"], true);
            }
            return returnItem;
        }


        /// <summary>
        /// Builds modal markup for each active surface that a Grid field of _surface points to
        /// through relationalSurface. Grid fields are requested distinct on relationalSurface, and
        /// an empty relationalSurface is skipped. Returns the joined markup, or an empty string
        /// after logging if anything throws, which also drops any markup already built.
        /// </summary>
        private static string BuildChildSurfaceApps(oSurface _surface)
        {
            string returnItem = string.Empty;
            StringBuilder sb = new StringBuilder();
            try
            {
                ArrayList surfaceFields = new ArrayList();
                ArrayList childSurfaces = new ArrayList();

                // The criteria pair surfaceId with this surface's recId and surfaceFieldTypeId
                // with the Grid type number, so only this surface's Grid fields are returned.
                surfaceFields = xData.GetTypedByCriteriaDistinct("recId", typeof(oSurfaceField), "surfaceId,surfaceFieldTypeId", _surface.recId.ToString() + "," + ((int)pNums.FieldType.Grid).ToString(), "relationalSurface", "relationalSurface", "pal_", false);
                foreach (oSurfaceField field in surfaceFields)
                {
                    string surfaceTypeConnected = field.relationalSurface;
                    if (surfaceTypeConnected != string.Empty)
                    {
                        // Child surfaces are found by name and must be active. Each surface
                        // matching the name gets its own block.
                        foreach (oSurface childitem in xData.GetTypedByCriteriaSpecific("recId", typeof(oSurface), "isActive,name", "1," + surfaceTypeConnected, "", "pal_"))
                        {
                            sb.AppendLine(BuildChildSurfaceModal(childitem));
                        }
                    }
                }

                // Blocks are joined in field order, each ending with a line break from AppendLine.
                returnItem = sb.ToString();
            }
            catch (Exception ex)
            {
                exception.HandleException("handler:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, HttpContext.Current.Session["user"], true);
            }
            return returnItem;
        }

        /// <summary>
        /// Produces one child modal: a Register directive for the control at
        /// ~/controls/surface/{name}.ascx and a dialog wrapping an instance of it. Every id comes
        /// from the surface name. A surface named Orders yields modChild_Orders for the dialog,
        /// upChildOrders for the update panel, lblChildTitle_Orders for the title and
        /// surfaceChildControl_Orders for the control.
        /// </summary>
        private static string BuildChildSurfaceModal(oSurface _surface)
        {
            string returnItem = string.Empty;
            StringBuilder sb = new StringBuilder();
            try
            {
                // The tag name ucSurface_{name} declared here is the one used by the control tag
                // in the modal body, so the two must stay in step.
                sb.AppendLine("<%@ Register Src=\"~/controls/surface/" + _surface.name + ".ascx\" TagPrefix=\"uc1\" TagName=\"ucSurface_" + _surface.name + "\" %>");
                // aria-labelledby points at the heading id ChildLabel_{name} written below, so
                // those two ids must match.
                sb.AppendLine("<div class=\"modal fade\" id=\"modChild_" + _surface.name + "\" tabindex=\"-1\" role=\"dialog\" aria-labelledby=\"ChildLabel_" + _surface.name + "\" aria-hidden=\"true\">");
                sb.AppendLine("<div class=\"modal-dialog modal-lg\">");
                sb.AppendLine("<div class=\"modal-content\">");
                // The update panel is conditional, so it refreshes on postbacks from its own
                // children or when updated explicitly, rather than on every asynchronous postback.
                sb.AppendLine("<asp:UpdatePanel ID=\"upChild" + _surface.name + "\" runat=\"server\" UpdateMode=\"Conditional\" ChildrenAsTriggers=\"true\">");
                sb.AppendLine("<ContentTemplate>");
                sb.AppendLine("<div class=\"modal-header\">");
                // The title label is written empty.
                sb.AppendLine("<h4 class=\"modal-title\" id=\"ChildLabel_" + _surface.name + "\"><asp:Label ID=\"lblChildTitle_" + _surface.name + "\" runat=\"server\"></asp:Label></h4>");
                sb.AppendLine("</div>");
                sb.AppendLine("<div class=\"modal-body\">");
                // The child surface's control is placed inside the panel's template, so its
                // postbacks refresh only this modal's content.
                sb.AppendLine("<uc1:ucSurface_" + _surface.name + " ID=\"surfaceChildControl_" + _surface.name + "\" runat=\"server\" />");
                sb.AppendLine("</div>");
                sb.AppendLine("</ContentTemplate>");
                sb.AppendLine("</asp:UpdatePanel>");
                sb.AppendLine("</div>");
                sb.AppendLine("</div>");
                sb.AppendLine("</div>");

                returnItem = sb.ToString();
            }
            catch (Exception ex)
            {
                // On failure the error is logged and an empty string is returned, so the caller
                // adds nothing for this child.
                exception.HandleException("handler:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, HttpContext.Current.Session["user"], true);
            }
            return returnItem;
        }


    }
}
