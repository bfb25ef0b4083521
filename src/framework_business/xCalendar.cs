/*
 * Finds calendar invitee candidates from the modules attached to a calendar. Each method loads the
 * calendar's module rows and, per module, either queries pal_User for the current customer or
 * calls a stored procedure on a surface entity, passing that entity's configured name, surname,
 * email and mobile field names. SearchCalendar returns "display-id" strings for matches on a text
 * prefix; GetUsersForCalendar turns an id list into oUser objects. Results from all modules go
 * into one list, and any exception is passed to exception.HandleException before the results
 * gathered so far are returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using framework_library;

namespace framework_business
{
    public class xCalendar
    {
        /// <summary>
        /// Module types other than Users and Surface add nothing to the result.
        /// </summary>
        public static List<string> SearchCalendar(string prefix, int calendarId)
        {
            List<string> resultList = new List<string>();
            DataTable funcTable = new DataTable();
            try
            {
                oSetup ds = handler.ReturnSetup();

                // Loads the calendar's module rows by calendarId; for Surface modules each row
                // also carries the entity id and its field names.
                ArrayList eventModules = xData.GetTypedByCriteriaSpecific("recId", typeof(oCalendarEventModule), "calendarId", calendarId.ToString(), "", "pal_", false);
                foreach (oCalendarEventModule item in eventModules)
                {
                    //Search for possible Calendar invitees
                    pNums.Module module = (pNums.Module)Enum.ToObject(typeof(pNums.Module), item.moduleId);
                    switch (module)
                    {
                        case pNums.Module.Users:

                            // The prefix is concatenated into SQL text, so single quotes are
                            // doubled, e.g. O'Neil becomes O''Neil. A null prefix becomes empty,
                            // and LIKE '%%' then returns every user of the customer.
                            string safePrefix = (prefix ?? string.Empty).Replace("'", "''");
                            string conditionStr = "SELECT recId, name + ' ' + surname AS [user]  FROM pal_User ";
                            // customerCode comes from the setup record, so only the current
                            // customer's users match. Surname, name, email and tel are each
                            // searched for the prefix anywhere in the value.
                            conditionStr += "WHERE customerCode = '" + ds.code + "' AND ((surname LIKE '%" + safePrefix + "%') OR (name LIKE '%" + safePrefix + "%') OR (email LIKE '%" + safePrefix + "%') OR (tel LIKE '%" + safePrefix + "%')) ";

                            funcTable = xData.GetCustomTypedTable(conditionStr, true);
                            foreach (DataRow dr in funcTable.Rows)
                            {
                                // Each entry is "name surname-recId", e.g. "Ann Lee-42".
                                resultList.Add(String.Format("{0}-{1}", dr["user"].ToString(), dr["recId"].ToString()));
                            }
                            break;

                        case pNums.Module.Surface:

                            List<oDynamicParam> objParamSurfaceCalendarUsers = new List<oDynamicParam>();

                            oDynamicParam objSurfaceId = new oDynamicParam();
                            objSurfaceId.paramDisplayName = "SurfaceID";
                            objSurfaceId.paramObject = item.entityId;
                            objParamSurfaceCalendarUsers.Add(objSurfaceId);

                            oDynamicParam objNameField = new oDynamicParam();
                            objNameField.paramDisplayName = "NameField";
                            objNameField.paramObject = item.entityNameField;
                            objParamSurfaceCalendarUsers.Add(objNameField);

                            oDynamicParam objSurnameField = new oDynamicParam();
                            objSurnameField.paramDisplayName = "SurnameField";
                            objSurnameField.paramObject = item.entitySurnameField;
                            objParamSurfaceCalendarUsers.Add(objSurnameField);

                            oDynamicParam objEmailField = new oDynamicParam();
                            objEmailField.paramDisplayName = "EmailField";
                            objEmailField.paramObject = item.entityEmailField;
                            objParamSurfaceCalendarUsers.Add(objEmailField);

                            oDynamicParam objMobileField = new oDynamicParam();
                            objMobileField.paramDisplayName = "MobileField";
                            objMobileField.paramObject = item.entityMobileField;
                            objParamSurfaceCalendarUsers.Add(objMobileField);

                            oDynamicParam objPrefixField = new oDynamicParam();
                            objPrefixField.paramDisplayName = "Prefix";
                            objPrefixField.paramObject = prefix;  // pass prefix as searchText
                            objParamSurfaceCalendarUsers.Add(objPrefixField);

                            // Here the prefix reaches the procedure as a parameter value, so no
                            // quote doubling is applied.
                            funcTable = xData.GetTypedTableByProc("recId", typeof(oSurfaceItem), "sp_GetSurfaceCalendarUsersBySearch", objParamSurfaceCalendarUsers, "pal_", false);
                            foreach (DataRow dr in funcTable.Rows)
                            {
                                // Columns are read by position, 0 as the id and 3 and 4 as the
                                // display name, giving the same "name surname-id" form as the
                                // Users branch.
                                resultList.Add(String.Format("{0}-{1}", dr[3].ToString() + " " + dr[4].ToString(), dr[0].ToString()));
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure in one module stops the remaining modules, and the entries already
                // added are still returned.
                exception.HandleException("xCalendar:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, 0, true);
            }
            return resultList;
        }

        /// <summary>
        /// userIds goes unchanged into both the criteria value and the ItemIDs parameter; its
        /// format is whatever xData and the procedure accept.
        /// </summary>
        public static ArrayList GetUsersForCalendar(int calendarId, string userIds)
        {
            ArrayList returnValue = new ArrayList();
            DataTable funcTable = new DataTable();
            try
            {
                oSetup ds = handler.ReturnSetup();

                ArrayList eventModules = xData.GetTypedByCriteriaSpecific("recId", typeof(oCalendarEventModule), "calendarId", calendarId.ToString(), "", "pal_", false);
                foreach (oCalendarEventModule item in eventModules)
                {
                    pNums.Module module = (pNums.Module)Enum.ToObject(typeof(pNums.Module), item.moduleId);
                    switch (module)
                    {
                        case pNums.Module.Users:

                            // Users are returned sorted by surname.
                            returnValue.AddRange(xData.GetTypedByCriteriaSpecific("recId", typeof(oUser), "recId", userIds, "surname", "pal_", true));

                            break;

                        case pNums.Module.Surface:

                            List<oDynamicParam> objParamSurfaceCalendarUsers = new List<oDynamicParam>();

                            oDynamicParam objSurfaceId = new oDynamicParam();
                            objSurfaceId.paramDisplayName = "SurfaceID";
                            objSurfaceId.paramObject = item.entityId;
                            objParamSurfaceCalendarUsers.Add(objSurfaceId);

                            oDynamicParam objNameField = new oDynamicParam();
                            objNameField.paramDisplayName = "NameField";
                            objNameField.paramObject = item.entityNameField;
                            objParamSurfaceCalendarUsers.Add(objNameField);

                            oDynamicParam objSurnameField = new oDynamicParam();
                            objSurnameField.paramDisplayName = "SurnameField";
                            objSurnameField.paramObject = item.entitySurnameField;
                            objParamSurfaceCalendarUsers.Add(objSurnameField);

                            oDynamicParam objEmailField = new oDynamicParam();
                            objEmailField.paramDisplayName = "EmailField";
                            objEmailField.paramObject = item.entityEmailField;
                            objParamSurfaceCalendarUsers.Add(objEmailField);

                            oDynamicParam objMobileField = new oDynamicParam();
                            objMobileField.paramDisplayName = "MobileField";
                            objMobileField.paramObject = item.entityMobileField;
                            objParamSurfaceCalendarUsers.Add(objMobileField);

                            oDynamicParam objItemsParam = new oDynamicParam();
                            objItemsParam.paramDisplayName = "ItemIDs";
                            objItemsParam.paramObject = userIds;
                            objParamSurfaceCalendarUsers.Add(objItemsParam);

                            // With an empty userIds the procedure is skipped. funcTable keeps its
                            // initial empty table, since only this branch assigns it, and nothing
                            // is added.
                            if (userIds.Length > 0)
                                funcTable = xData.GetTypedTableByProc("recId", typeof(oSurfaceItem), "sp_GetSurfaceCalendarUsersByIDs", objParamSurfaceCalendarUsers, "pal_", false);

                            foreach (DataRow dr in funcTable.Rows)
                            {
                                // Surface rows become new in-memory oUser objects stamped with the
                                // current customer code. Columns 0 and 3 to 6 supply the id, name,
                                // surname, email and tel; nothing is saved.
                                oUser objSurfaceUser = new oUser();
                                objSurfaceUser.customerCode = ds.code;
                                // int.Parse throws on a non-numeric id; the catch below handles it
                                // and ends the loop.
                                objSurfaceUser.recId = int.Parse(dr[0].ToString());
                                objSurfaceUser.name = dr[3].ToString();
                                objSurfaceUser.surname = dr[4].ToString();
                                objSurfaceUser.email = dr[5].ToString();
                                objSurfaceUser.tel = dr[6].ToString();
                                returnValue.Add(objSurfaceUser);
                            }

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged the same way as in SearchCalendar, and the partial list is returned.
                exception.HandleException("xCalendar:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, 0, true);
            }
            return returnValue;
        }
    }
}
