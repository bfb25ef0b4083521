/*
 * Static data-access helpers that each describe one database request as an oInteraction, serialize
 * it with utils.ObjectToByteArray, hand the bytes to ProcesDynamicInteraction and read the
 * deserialized reply. ProcesDynamicInteraction sends the bytes either to the framework service
 * client or to an in-process dynamicInteraction, depending on the caller's service flag. The
 * generic methods turn comma-separated criteria names and values into the interaction's where
 * clause, while the later regions send fixed SQL text or stored procedure names with oDynamicParam
 * lists. Replies are checked through interSucess or through the returned tables, and reported
 * failures are rethrown as an Exception whose message joins interExceptions with commas.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using framework_library;
using framework_library.enums;
using framework_business.framework_service;

namespace framework_business {
    /// <summary>
    /// Holds no instance state: every member is static and the only shared data are the two
    /// constants below, so calls may be made in any order without setup. Methods that query or
    /// change data each build a fresh oInteraction, while GetVersion and SaveVersion call the
    /// framework service client directly.
    /// </summary>
    public class xDataAlt {
        /// <summary>
        /// Connection key handed to ProcesDynamicInteraction by every method in this class, so all
        /// interactions here name the same connection and changing it redirects every call at once.
        /// </summary>
        private const string _ConnectionKey = "connAlt";
        /// <summary>
        /// Default value for the optional tablePrefix parameters of the generic fetch, save,
        /// update, verify and delete methods. The surface, sales, account and report methods do not
        /// use it and pass pal_ or an empty prefix as literals instead.
        /// </summary>
        private const string _tablePrefix = "";

        /// <summary>
        /// Renders one item of a SQL IN list, or a single identity value. The item is trimmed, and
        /// a null item counts as empty. Text that parses as a decimal under NumberStyles.Number and
        /// the invariant culture is returned bare, so numeric keys compare as numbers. Anything
        /// else is passed through utils.formatSqlString and wrapped in single quotes. Examples: "
        /// 42 " gives 42, "-3.5" gives -3.5, and open gives a quoted open.
        /// </summary>
        private static string formatSqlListItem(string value) {
            string item = (value ?? string.Empty).Trim();
            decimal number;
            // The trimmed text is returned, not the parsed decimal, so the caller's digits reach
            // the SQL unchanged. The invariant culture fixes the decimal point to '.', so 1.5
            // counts as numeric whatever the server locale is.
            if (decimal.TryParse(item, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out number)) { return item; }
            // An item that is already wrapped in single quotes is unwrapped first and its doubled
            // quotes are collapsed, so 'O''Brien' becomes O'Brien before formatting and is not
            // quoted twice. The length check leaves a lone quote character as it is, while ''
            // becomes an empty string.
            if (item.Length > 1 && item.StartsWith("'") && item.EndsWith("'")) { item = item.Substring(1, item.Length - 2).Replace("''", "'"); }
            return "'" + utils.formatSqlString(item) + "'";
        }

        /// <summary>
        /// Turns a separator-delimited value list into the body of an IN clause. Each piece goes
        /// through formatSqlListItem, and the results are joined with a comma and a space. Example
        /// with ',': 3,7,open gives 3, 7 and a quoted open. Empty pieces, as in 3,,7, become quoted
        /// empty literals. valueList must not be null, because Split is called on it directly.
        /// </summary>
        private static string formatSqlInList(string valueList, char separator) {
            List<string> items = new List<string>();
            foreach (string itm in valueList.Split(separator)) { items.Add(formatSqlListItem(itm)); }
            return String.Join(", ", items.ToArray());
        }

        /// <summary>
        /// Sends one serialized oInteraction for processing and returns the serialized reply. With
        /// useService true, the bytes go to an Iframework_serviceClient built from the endpoint
        /// configuration named Iframework_service; otherwise a new dynamicInteraction processes
        /// them in this process. Both paths receive the same connection key, transaction flag,
        /// table prefix and collection flag. Every caller in this class passes false for
        /// isTransactional. Callers pass true for isCollection when they read interList, interInt,
        /// interBool or only interSucess from the reply, and false when they read interSet.
        /// </summary>
        private static byte[] ProcesDynamicInteraction(byte[] interactionData, string connectionKey, bool isTransactional, string tablePrefix, bool isCollection, bool useService) {
            byte[] outData = null;
            try {
                if (useService == true) {
                    Iframework_serviceClient client = new Iframework_serviceClient("Iframework_service");
                    // The reply replaces interactionData, and the client is closed only after
                    // ProcessInteraction has returned that reply.
                    interactionData = client.ProcessInteraction(interactionData, connectionKey, isTransactional, tablePrefix, isCollection);
                    client.Close();
                } else {
                    dynamicInteraction dynObj = new dynamicInteraction();
                    // The in-process path takes the identical argument list, so switching
                    // useService changes where the work runs but not what is sent.
                    interactionData = dynObj.ProcessInteraction(interactionData, connectionKey, isTransactional, tablePrefix, isCollection);
                }
                outData = interactionData;
            }
            catch (Exception exception) { throw exception; }

            return outData;
        }

        /// <summary>
        /// Gets a list of objects based on generic type
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="orderBy">Order By clause</param>
        /// <returns>ArrayList</returns>
        public static ArrayList GetTypedCollection(string identityField, Type type, string orderBy = "", String tablePrefix = _tablePrefix, bool userService = false) {
            // Fetches every row of type as objects. The interaction carries only the identity
            // field, the Fetch type and an optional order clause, with no where clause. On success
            // the reply's interList replaces the empty list created here. On failure an exception
            // is thrown instead, so this placeholder list is never returned.
            ArrayList outObj = new ArrayList();
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = type;
                // An empty orderBy leaves orderClause at the value a new oInteraction starts with,
                // rather than writing an empty clause.
                if (orderBy != string.Empty) { interObj.orderClause = orderBy; }

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                // The request travels as bytes. It is serialized above and processed here with
                // isCollection true, because the rows are read from interList. It is then
                // deserialized below back into interObj, which from then on holds the reply rather
                // than the request.
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, true, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                // interSucess decides between result and error. On failure the interExceptions
                // messages are joined with commas into one Exception message, so messages A and B
                // give A,B. Its inner exception carries an empty message.
                if (interObj.interSucess) { outObj = interObj.interList; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return outObj;
        }

        /// <summary>
        /// Gets a list of objects based on generic type and a search criteria (exact match)
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="criteriaName">The name of the criteria field</param>
        /// <param name="criteriaValue">The value of the criteria field</param>
        /// <param name="orderBy">Order By clause</param>
        /// <returns>ArrayList</returns>
        public static ArrayList GetTypedByCriteriaSpecific(string identityField, Type type, string criteriaNameList, string criteriaValueList, string orderBy = "", String tablePrefix = _tablePrefix, bool userService = false) {
            // Fetches objects through a small criteria language. criteriaNameList and
            // criteriaValueList are comma-separated and paired by position, and the conditions are
            // joined with AND. Names may start with ~ISNULL or ~DATEONLY, and values with an
            // operator prefix, as described below. Both lists must be non-null strings; passing
            // two empty strings fetches without any filter.
            ArrayList outObj = new ArrayList();
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = type;

                // The filter is built if either list is non-empty. So a lone name with an empty
                // value still produces an equality test: status with no value compares status
                // against a quoted empty string.
                if ((criteriaValueList != string.Empty) || (criteriaNameList != string.Empty)) {
                    // Only a comma in the name list selects the multi-criteria path. With a single
                    // name, the value list is handled by the else branch, where commas mean an IN
                    // list.
                    if (criteriaNameList.Contains(",")) {
                        // Both lists are split on ',', so an individual value cannot contain a
                        // comma on this path. Several values for one name go through the ~()
                        // operator with '|' separators instead.
                        string[] criteriaNameArray = criteriaNameList.Split(char.Parse(","));
                        string[] criteriaValueArray = criteriaValueList.Split(char.Parse(","));

                        int J = 0;

                        //Loops through all the names
                        foreach (string Name in criteriaNameArray) {
                            string Name2 = Name;
                            // A ~ISNULL name is the prefix, then the default, then '|', then the
                            // column. The text between the 7-character prefix and '|' becomes the
                            // default, and the part after '|' becomes the column, so
                            // ~ISNULLN|status becomes ISNULL(status,'N'). The name must contain
                            // '|' so that the column part exists, and the length check requires at
                            // least one character after the prefix.
                            if (Name.Length > 7 && Name.Substring(0, 7) == "~ISNULL") {
                                string[] ISNULLParts = Name2.Split('|');
                                ISNULLParts[0] = ISNULLParts[0].Substring(7);
                                Name2 = "ISNULL(" + ISNULLParts[1] + ",'" + ISNULLParts[0] + "')";
                            }
                            // ~DATEONLY followed by a column compares only the date part:
                            // ~DATEONLYcreatedOn becomes CAST(createdOn AS DATE). Both prefix
                            // checks read the original Name, and the two prefixes cannot both
                            // match the same name.
                            if (Name.Length > 9 && Name.Substring(0, 9) == "~DATEONLY") {
                                Name2 = "CAST(" + Name.Substring(9) + " AS DATE)";
                            }
                            J = J + 1;
                            int I = 0;
                            //Finds the respective value
                            foreach (string Value in criteriaValueArray) {
                                I = I + 1;
                                if (I == J) {
                                    // Values of length 0 or 1 skip the operator checks, which read
                                    // two or three characters with Substring and would fail on
                                    // shorter text. Such values become plain equality tests.
                                    if (Value.Length > 1) {
                                        // Three-character operators are tested before ~< and ~>;
                                        // otherwise a value such as ~<=10 would match ~< and
                                        // compare against the text =10. Each operator branch
                                        // strips its prefix, passes the rest through
                                        // utils.formatSqlString and quotes it. So status with ~<>X
                                        // yields status <> followed by the quoted X and a trailing
                                        // space.
                                        if (Value.Length > 2 && Value.Substring(0, 3) == "~<>") {
                                            interObj.whereClause = interObj.whereClause + Name2 + " <> '" + utils.formatSqlString(Value.Substring(3)) + "' ";
                                        }
                                        else if (Value.Length > 2 && Value.Substring(0, 3) == "~<=") {
                                            interObj.whereClause = interObj.whereClause + Name2 + " <= '" + utils.formatSqlString(Value.Substring(3)) + "' ";
                                        }
                                        else if (Value.Length > 2 && Value.Substring(0, 3) == "~>=") {
                                            interObj.whereClause = interObj.whereClause + Name2 + " >= '" + utils.formatSqlString(Value.Substring(3)) + "' ";
                                        }
                                        else if (Value.Length > 2 && Value.Substring(0, 3) == "~()") {
                                            interObj.whereClause = interObj.whereClause + Name2 + " IN (";
                                            bool first = true;
                                            foreach (string itm in Value.Substring(3).Split('|')) {
                                                interObj.whereClause = interObj.whereClause + (first ? "" : ", ") + formatSqlListItem(itm);
                                                first = false;
                                            }
                                            interObj.whereClause = interObj.whereClause + ")";
                                        }
                                        else if (Value.Substring(0, 2) == "~<") {
                                            interObj.whereClause = interObj.whereClause + Name2 + " < '" + utils.formatSqlString(Value.Substring(2)) + "' ";
                                        }
                                        else if (Value.Substring(0, 2) == "~>") {
                                            interObj.whereClause = interObj.whereClause + Name2 + " > '" + utils.formatSqlString(Value.Substring(2)) + "' ";
                                        }
                                        else {
                                            // Any other value is an equality test on the whole
                                            // text; a ~ appearing later in the value has no
                                            // special meaning.
                                            interObj.whereClause = interObj.whereClause + Name2 + " = '" + utils.formatSqlString(Value) + "' ";
                                        }
                                    }
                                    else {
                                        interObj.whereClause = interObj.whereClause + Name2 + " = '" + utils.formatSqlString(Value) + "' ";
                                    }

                                    // The AND joiner follows every matched pair except the one for
                                    // the last name. So names a,b with values 1,2 give a = '1' AND
                                    // b = '2', with the spacing each piece contributes.
                                    if (J != criteriaNameArray.Length) { interObj.whereClause = interObj.whereClause + " AND "; }

                                    // break ends the value scan once the paired value is used.
                                    // Each name therefore consumes at most one value, and the next
                                    // name starts counting values from the beginning.
                                    break;
                                }
                            }
                        }
                    }
                    else {
                        // Single name: a comma in the value list turns the filter into an IN list
                        // via formatSqlInList, so recId with 3,7 gives recId IN (3, 7). Otherwise
                        // the value becomes one quoted equality. Name and value prefixes are not
                        // interpreted on this path, so a value such as ~<5 is compared literally.
                        if (criteriaValueList.Contains(",")) { interObj.whereClause = criteriaNameList + " IN (" + formatSqlInList(criteriaValueList, ',') + ") "; }
                        else { interObj.whereClause = criteriaNameList + " = '" + utils.formatSqlString(criteriaValueList) + "' "; }
                    }
                }

                // Ordering is applied independently of the filter, and only when orderBy is
                // non-empty.
                if (orderBy != string.Empty) { interObj.orderClause = orderBy; }

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                // The built whereClause and orderClause travel inside the serialized interaction;
                // ProcesDynamicInteraction receives only the bytes plus the routing arguments.
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, true, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);

                // A successful reply hands back interList as the result; otherwise the joined
                // interExceptions messages are thrown.
                if (interObj.interSucess) { outObj = interObj.interList; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return outObj;
        }

        /// <summary>
        /// Gets a list of objects based on generic type and a search criteria (exact match) top criteria
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="criteriaName">The name of the criteria field</param>
        /// <param name="criteriaValue">The value of the criteria field</param>
        /// <param name="orderBy">Order By clause</param>
        /// <param name="recordCount">Record Count required</param>
        /// <returns>ArrayList</returns>
        public static ArrayList GetTypedByCriteriaSpecificTop(string identityField, Type type, string criteriaNameList, string criteriaValueList, string orderBy = "", int recordCount = 0, String tablePrefix = _tablePrefix, bool userService = false) {
            // Same criteria language as GetTypedByCriteriaSpecific without ~DATEONLY, plus an
            // optional row cap. Name and value lists are still paired by position and joined with
            // AND.
            ArrayList outObj = new ArrayList();
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                if (recordCount > 0) interObj.interRecordLimit = recordCount;
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = type;

                if ((criteriaValueList != string.Empty) || (criteriaNameList != string.Empty)) {
                    if (criteriaNameList.Contains(",")) {
                        string[] criteriaNameArray = criteriaNameList.Split(char.Parse(","));
                        string[] criteriaValueArray = criteriaValueList.Split(char.Parse(","));

                        int J = 0;

                        //Loops through all the names
                        foreach (string Name in criteriaNameArray) {
                            string Name2 = Name;
                            // ~ISNULL handling matches the specific fetch: ~ISNULL0|qty becomes
                            // ISNULL(qty,'0'). A name starting with ~DATEONLY is not rewritten
                            // here and is used exactly as written.
                            if (Name.Length > 7 && Name.Substring(0, 7) == "~ISNULL") {
                                string[] _isnP = Name2.Split('|');
                                _isnP[0] = _isnP[0].Substring(7);
                                Name2 = "ISNULL(" + _isnP[1] + ",'" + _isnP[0] + "')";
                            }
                            J = J + 1;
                            int I = 0;
                            //Finds the respective value
                            foreach (string Value in criteriaValueArray) {
                                I = I + 1;
                                if (I == J) {
                                    // Values shorter than two characters go straight to equality,
                                    // because the prefix checks below take substrings of two or
                                    // three characters.
                                    if (Value.Length > 1) {
                                        // Longer operators are checked first, so ~>=1 means
                                        // greater-or-equal rather than greater-than the text =1.
                                        if (Value.Length > 2 && Value.Substring(0, 3) == "~<>") {
                                            interObj.whereClause = interObj.whereClause + Name2 + " <> '" + utils.formatSqlString(Value.Substring(3)) + "' ";
                                        }
                                        else if (Value.Length > 2 && Value.Substring(0, 3) == "~<=") {
                                            interObj.whereClause = interObj.whereClause + Name2 + " <= '" + utils.formatSqlString(Value.Substring(3)) + "' ";
                                        }
                                        else if (Value.Length > 2 && Value.Substring(0, 3) == "~>=") {
                                            interObj.whereClause = interObj.whereClause + Name2 + " >= '" + utils.formatSqlString(Value.Substring(3)) + "' ";
                                        }
                                        else if (Value.Length > 2 && Value.Substring(0, 3) == "~()") {
                                            interObj.whereClause = interObj.whereClause + Name2 + " IN (";
                                            bool first = true;
                                            foreach (string itm in Value.Substring(3).Split('|')) {
                                                interObj.whereClause = interObj.whereClause + (first ? "" : ", ") + formatSqlListItem(itm);
                                                first = false;
                                            }
                                            interObj.whereClause = interObj.whereClause + ")";
                                        }
                                        else if (Value.Substring(0, 2) == "~<") {
                                            interObj.whereClause = interObj.whereClause + Name2 + " < '" + utils.formatSqlString(Value.Substring(2)) + "' ";
                                        }
                                        else if (Value.Substring(0, 2) == "~>") {
                                            interObj.whereClause = interObj.whereClause + Name2 + " > '" + utils.formatSqlString(Value.Substring(2)) + "' ";
                                        }
                                        else {
                                            interObj.whereClause = interObj.whereClause + Name2 + " = '" + utils.formatSqlString(Value) + "' ";
                                        }
                                    }
                                    else {
                                        interObj.whereClause = interObj.whereClause + Name2 + " = '" + utils.formatSqlString(Value) + "' ";
                                    }

                                    // Conditions are joined with AND, with none after the last
                                    // name, and break limits each name to the value at its own
                                    // position.
                                    if (J != criteriaNameArray.Length) { interObj.whereClause = interObj.whereClause + " AND "; }

                                    break;
                                }
                            }
                        }
                    }
                    else {
                        // With one name, values 4,9 give name IN (4, 9); a single value gives a
                        // quoted equality.
                        if (criteriaValueList.Contains(",")) { interObj.whereClause = criteriaNameList + " IN (" + formatSqlInList(criteriaValueList, ',') + ") "; }
                        else { interObj.whereClause = criteriaNameList + " = '" + utils.formatSqlString(criteriaValueList) + "' "; }
                    }
                }

                if (orderBy != string.Empty) { interObj.orderClause = orderBy; }

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                // The row cap travels in interRecordLimit inside the serialized interaction.
                // isCollection is true because the rows return in interList.
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, true, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);

                if (interObj.interSucess) { outObj = interObj.interList; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return outObj;
        }

        /// <summary>
        /// Gets a list of objects based on generic type and a search criteria (exact match) and data sets come back distincted by a column
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="criteriaName">The name of the criteria field</param>
        /// <param name="criteriaValue">The value of the criteria field</param>
        /// <param name="distinctName">The name of the criteria field</param>
        /// <param name="orderBy">Order By clause</param>
        /// <returns>ArrayList</returns>
        public static ArrayList GetTypedByCriteriaDistinct(string identityField, Type type, string criteriaNameList, string criteriaValueList, string distinctName, string orderBy = "", String tablePrefix = _tablePrefix, bool userService = false) {
            // Exact-match object fetch that also sets interDistinct to distinctName. Criteria are
            // plain Name = 'Value' pairs joined with AND. No ~ISNULL, ~DATEONLY or operator prefix
            // is interpreted, so ~<5 is compared as literal text.
            ArrayList outObj = new ArrayList();
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = type;
                interObj.interDistinct = distinctName;

                if ((criteriaValueList != string.Empty) || (criteriaNameList != string.Empty)) {
                    if (criteriaNameList.Contains(",")) {
                        string[] criteriaNameArray = criteriaNameList.Split(char.Parse(","));
                        string[] criteriaValueArray = criteriaValueList.Split(char.Parse(","));

                        int J = 0;

                        //Loops through all the names
                        foreach (string Name in criteriaNameArray) {
                            J = J + 1;
                            int I = 0;
                            //Finds the respective value
                            foreach (string Value in criteriaValueArray) {
                                I = I + 1;
                                if (I == J) {
                                    // Every paired value is quoted, so names type,size with values
                                    // A,10 give type = 'A' AND size = '10'.
                                    interObj.whereClause = interObj.whereClause + Name + " = '" + utils.formatSqlString(Value) + "' ";

                                    if (J != criteriaNameArray.Length) { interObj.whereClause = interObj.whereClause + " AND "; }

                                    break;
                                }
                            }
                        }
                    }
                    else {
                        // A single name with several comma-separated values becomes an IN list
                        // through formatSqlInList; one value becomes a quoted equality.
                        if (criteriaValueList.Contains(",")) { interObj.whereClause = criteriaNameList + " IN (" + formatSqlInList(criteriaValueList, ',') + ") "; }
                        else { interObj.whereClause = criteriaNameList + " = '" + utils.formatSqlString(criteriaValueList) + "' "; }
                    }
                }

                if (orderBy != string.Empty) { interObj.orderClause = orderBy; }
                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                // The distinct column travels inside the interaction; the interaction type remains
                // Fetch and isCollection is true.
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, true, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);

                if (interObj.interSucess) { outObj = interObj.interList; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return outObj;
        }

        /// <summary>
        /// Gets a list of objects based on generic type and a search criteria (contains match)
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="criteriaName">The name of the criteria field</param>
        /// <param name="criteriaValue">The value of the criteria field</param>
        /// <param name="orderBy">Order By clause</param>
        /// <returns>ArrayList</returns>
        public static ArrayList GetTypedByCriteriaContains(string identityField, Type type, string criteriaNameList, string criteriaValueList, string orderBy = "", String tablePrefix = _tablePrefix, bool userService = false) {
            // Substring search over objects. Each paired value becomes Name LIKE '%value%'. Unlike
            // the exact-match methods, the conditions are joined with OR, so a row matching any
            // one pair is returned.
            ArrayList outObj = new ArrayList();
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = type;

                if ((criteriaValueList != string.Empty) || (criteriaNameList != string.Empty)) {
                    if (criteriaNameList.Contains(",")) {
                        string[] criteriaNameArray = criteriaNameList.Split(char.Parse(","));
                        string[] criteriaValueArray = criteriaValueList.Split(char.Parse(","));

                        int J = 0;

                        //Loops through all the names
                        foreach (string Name in criteriaNameArray) {
                            J = J + 1;
                            int I = 0;
                            //Finds the respective value
                            foreach (string Value in criteriaValueArray) {
                                I = I + 1;
                                if (I == J) {
                                    // Empty values are skipped, so names a,b with values ,x
                                    // produce only b LIKE '%x%'. The first condition written
                                    // starts the clause, and later ones are prefixed with OR.
                                    if (Value != string.Empty) {
                                        if (interObj.whereClause == string.Empty)
                                            interObj.whereClause = Name + " LIKE '%" + utils.formatSqlString(Value) + "%' ";
                                        else
                                            interObj.whereClause = interObj.whereClause + " OR " + Name + " LIKE '%" + utils.formatSqlString(Value) + "%' ";
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    else {
                        // Single name: the whole value text, commas included, becomes one LIKE
                        // pattern, so name with a,b searches for the text a,b. An empty value
                        // gives LIKE '%%', which matches every non-null value.
                        interObj.whereClause = criteriaNameList + " LIKE '%" + utils.formatSqlString(criteriaValueList) + "%' ";
                    }
                }

                if (orderBy != string.Empty) { interObj.orderClause = orderBy; }

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, true, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);

                if (interObj.interSucess) { outObj = interObj.interList; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return outObj;
        }

        /// <summary>
        /// Gets a list of objects based on generic type and a search criteria (begins match)
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="criteriaName">The name of the criteria field</param>
        /// <param name="criteriaValue">The value of the criteria field</param>
        /// <param name="orderBy">Order By clause</param>
        /// <returns>ArrayList</returns>
        public static ArrayList GetTypedByCriteriaBegins(string identityField, Type type, string criteriaNameList, string criteriaValueList, string orderBy = "", String tablePrefix = _tablePrefix, bool userService = false) {
            // Prefix search over objects. The pattern is 'value%', so code with AB matches AB1 and
            // ABX but not XAB. Pairs are joined with OR and empty values are skipped, as in the
            // contains variant.
            ArrayList outObj = new ArrayList();
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = type;

                if ((criteriaValueList != string.Empty) || (criteriaNameList != string.Empty)) {
                    if (criteriaNameList.Contains(",")) {
                        string[] criteriaNameArray = criteriaNameList.Split(char.Parse(","));
                        string[] criteriaValueArray = criteriaValueList.Split(char.Parse(","));

                        int J = 0;

                        //Loops through all the names
                        foreach (string Name in criteriaNameArray) {
                            J = J + 1;
                            int I = 0;
                            //Finds the respective value
                            foreach (string Value in criteriaValueArray) {
                                I = I + 1;
                                if (I == J) {
                                    // Skipping empty values keeps an empty entry from becoming
                                    // LIKE '%', which would match every non-null value and widen
                                    // the OR clause to nearly all rows.
                                    if (Value != string.Empty) {
                                        if (interObj.whereClause == string.Empty)
                                            interObj.whereClause = Name + " LIKE '" + utils.formatSqlString(Value) + "%' ";
                                        else
                                            interObj.whereClause = interObj.whereClause + " OR " + Name + " LIKE '" + utils.formatSqlString(Value) + "%' ";
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    else {
                        // Single name: the full value text is the prefix, so name with Jo matches
                        // values that start with Jo.
                        interObj.whereClause = criteriaNameList + " LIKE '" + utils.formatSqlString(criteriaValueList) + "%' ";
                    }
                }

                if (orderBy != string.Empty) { interObj.orderClause = orderBy; }

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, true, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);

                if (interObj.interSucess) { outObj = interObj.interList; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return outObj;
        }

        /// <summary>
        /// Gets a list of objects based on generic type
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="customQuery">A custom SQL query to be used to execute the request</param>
        /// <param name="orderBy">Order By clause</param>
        /// <returns>ArrayList</returns>
        public static ArrayList GetCustomCollection(string identityField, Type type, string customQuery, string orderBy = "", String tablePrefix = _tablePrefix, bool userService = false) {
            // Sends customQuery in the interaction's query field instead of building a where
            // clause. It goes with the Fetch type, type and identityField, and with isCollection
            // true, and the reply's interList is returned.
            ArrayList outObj = new ArrayList();
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = type;
                interObj.query = customQuery;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, true, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { outObj = interObj.interList; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return outObj;
        }

        /// <summary>
        /// Gets a DataTable uses GetTypedTable function to get all the records available on the database
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="orderBy">The field or fields to use to order objects</param>
        /// <returns>DataTable</returns>
        public static DataTable GetDynamicTable(string identityField, Type type, string orderBy = "", String tablePrefix = _tablePrefix, List<string> virtualColumnList = null, bool userService = false) {
            // Fetches all rows of type as a DataTable, with includeDynamics set. A non-null
            // virtualColumnList is passed as interCustomSubQueries; null leaves that field as a
            // new oInteraction has it. isCollection is false, and the first table of interSet is
            // returned.
            DataTable dtOut = new DataTable();
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = type;
                // orderClause is assigned unconditionally here, so an empty orderBy is sent as an
                // empty clause.
                interObj.orderClause = orderBy;
                interObj.includeDynamics = true;
                if (virtualColumnList != null) interObj.interCustomSubQueries = virtualColumnList;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                // On success the first table of interSet is returned, so the reply must contain at
                // least one table for Tables[0] to exist.
                if (interObj.interSucess) { dtOut = interObj.interSet.Tables[0]; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dtOut;
        }

        /// <summary>
        /// Gets a DataTable uses GetTypedTable function to get all the records available on the database based on search criteria (exact match)
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="criteriaName">The name of the criteria field</param>
        /// <param name="criteriaValue">The value of the criteria field</param>
        /// <param name="orderBy">The field or fields to use to order objects</param>
        /// <returns>DataTable</returns>
        public static DataTable GetDynamicByCriteriaSpecific(string identityField, Type type, string criteriaNameList, string criteriaValueList, string orderBy = "", String tablePrefix = _tablePrefix, List<string> virtualColumnList = null, bool userService = false) {
            // Exact-match DataTable fetch with includeDynamics and optional virtual columns.
            // Criteria are plain Name = 'Value' pairs joined with AND, and no prefixes are
            // interpreted.
            DataTable dtOut = new DataTable();
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = type;
                // orderClause is written here, before the filter, and again after it when orderBy
                // is non-empty. This earlier write is what sends an empty orderBy as an empty
                // clause.
                interObj.orderClause = orderBy;
                interObj.includeDynamics = true;
                if (virtualColumnList != null) interObj.interCustomSubQueries = virtualColumnList;

                if ((criteriaValueList != string.Empty) || (criteriaNameList != string.Empty)) {
                    if (criteriaNameList.Contains(",")) {
                        string[] criteriaNameArray = criteriaNameList.Split(char.Parse(","));
                        string[] criteriaValueArray = criteriaValueList.Split(char.Parse(","));

                        int J = 0;

                        //Loops through all the names
                        foreach (string Name in criteriaNameArray) {
                            J = J + 1;
                            int I = 0;
                            //Finds the respective value
                            foreach (string Value in criteriaValueArray) {
                                I = I + 1;
                                if (I == J) {
                                    // Names id,kind with values 5,B give id = '5' AND kind = 'B'.
                                    // A missing value at a name's position adds nothing for that
                                    // name.
                                    interObj.whereClause = interObj.whereClause + Name + " = '" + utils.formatSqlString(Value) + "' ";

                                    if (J != criteriaNameArray.Length) { interObj.whereClause = interObj.whereClause + " AND "; }

                                    break;
                                }
                            }
                        }
                    }
                    else {
                        // With one name, a comma in the values makes an IN list, so id with 5,6
                        // gives id IN (5, 6).
                        if (criteriaValueList.Contains(",")) { interObj.whereClause = criteriaNameList + " IN (" + formatSqlInList(criteriaValueList, ',') + ") "; }
                        else { interObj.whereClause = criteriaNameList + " = '" + utils.formatSqlString(criteriaValueList) + "' "; }
                    }
                }

                if (orderBy != string.Empty) { interObj.orderClause = orderBy; }

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                // isCollection is false because the result is read from interSet rather than
                // interList.
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { dtOut = interObj.interSet.Tables[0]; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dtOut;
        }

        /// <summary>
        /// Gets a DataTable uses GetTypedTable function to get all the records available on the database based on search criteria (exact match)
        /// with distinct in the column list
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="criteriaName">The name of the criteria field</param>
        /// <param name="criteriaValue">The value of the criteria field</param>
        /// <param name="distinctName">The name of the criteria field</param>
        /// <param name="orderBy">The field or fields to use to order objects</param>
        /// <returns>DataTable</returns>
        public static DataTable GetDynamicByCriteriaDistinct(string identityField, Type type, string criteriaNameList, string criteriaValueList, string distinctName, string orderBy = "", String tablePrefix = _tablePrefix, List<string> virtualColumnList = null, bool userService = false) {
            // Dynamic DataTable fetch with interDistinct set. The interaction type stays Fetch
            // here, whereas GetTypedByCriteriaDistinctTable sends FetchAndDistinct.
            DataTable dtOut = new DataTable();
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = type;
                interObj.orderClause = orderBy;
                interObj.includeDynamics = true;
                if (virtualColumnList != null) interObj.interCustomSubQueries = virtualColumnList;
                // The virtual columns and the distinct column are both set before the filter is
                // built. Their order relative to the where clause does not matter, because
                // everything is serialized together afterwards.
                interObj.interDistinct = distinctName;

                if ((criteriaValueList != string.Empty) || (criteriaNameList != string.Empty)) {
                    if (criteriaNameList.Contains(",")) {
                        string[] criteriaNameArray = criteriaNameList.Split(char.Parse(","));
                        string[] criteriaValueArray = criteriaValueList.Split(char.Parse(","));

                        int J = 0;

                        //Loops through all the names
                        foreach (string Name in criteriaNameArray) {
                            J = J + 1;
                            int I = 0;
                            //Finds the respective value
                            foreach (string Value in criteriaValueArray) {
                                I = I + 1;
                                if (I == J) {
                                    // Plain equality pairs joined with AND; operator prefixes are
                                    // not interpreted.
                                    interObj.whereClause = interObj.whereClause + Name + " = '" + utils.formatSqlString(Value) + "' ";

                                    if (J != criteriaNameArray.Length) { interObj.whereClause = interObj.whereClause + " AND "; }

                                    break;
                                }
                            }
                        }
                    }
                    else {
                        // Single name: several comma-separated values become an IN list through
                        // formatSqlInList.
                        if (criteriaValueList.Contains(",")) { interObj.whereClause = criteriaNameList + " IN (" + formatSqlInList(criteriaValueList, ',') + ") "; }
                        else { interObj.whereClause = criteriaNameList + " = '" + utils.formatSqlString(criteriaValueList) + "' "; }
                    }
                }

                if (orderBy != string.Empty) { interObj.orderClause = orderBy; }

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { dtOut = interObj.interSet.Tables[0]; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dtOut;
        }

        /// <summary>
        /// Gets a DataTable uses GetTypedTable function to get all the records available on the database based on search criteria (contains match)
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="criteriaName">The name of the criteria field</param>
        /// <param name="criteriaValue">The value of the criteria field</param>
        /// <param name="orderBy">The field or fields to use to order objects</param>
        /// <returns>DataTable</returns>
        public static DataTable GetDynamicByCriteriaContains(string identityField, Type type, string criteriaNameList, string criteriaValueList, string orderBy = "", String tablePrefix = _tablePrefix, List<string> virtualColumnList = null, bool userService = false) {
            // Substring search returning a DataTable, with includeDynamics and optional virtual
            // columns. Pairs become Name LIKE '%value%' joined with OR.
            DataTable dtOut = new DataTable();
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = type;
                interObj.orderClause = orderBy;
                interObj.includeDynamics = true;
                if (virtualColumnList != null) interObj.interCustomSubQueries = virtualColumnList;

                if ((criteriaValueList != string.Empty) || (criteriaNameList != string.Empty)) {
                    if (criteriaNameList.Contains(",")) {
                        string[] criteriaNameArray = criteriaNameList.Split(char.Parse(","));
                        string[] criteriaValueArray = criteriaValueList.Split(char.Parse(","));

                        int J = 0;

                        //Loops through all the names
                        foreach (string Name in criteriaNameArray) {
                            J = J + 1;
                            int I = 0;
                            //Finds the respective value
                            foreach (string Value in criteriaValueArray) {
                                I = I + 1;
                                if (I == J) {
                                    // Empty values add nothing; with names a,b and values x,y the
                                    // clause is a LIKE '%x%' OR b LIKE '%y%'.
                                    if (Value != string.Empty) {
                                        if (interObj.whereClause == string.Empty)
                                            interObj.whereClause = Name + " LIKE '%" + utils.formatSqlString(Value) + "%' ";
                                        else
                                            interObj.whereClause = interObj.whereClause + " OR " + Name + " LIKE '%" + utils.formatSqlString(Value) + "%' ";
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    else {
                        // Single name: the entire value text is searched as one substring.
                        interObj.whereClause = criteriaNameList + " LIKE '%" + utils.formatSqlString(criteriaValueList) + "%' ";
                    }
                }

                if (orderBy != string.Empty) { interObj.orderClause = orderBy; }

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { dtOut = interObj.interSet.Tables[0]; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dtOut;
        }

        /// <summary>
        /// Gets a DataTable uses GetTypedTable function to get all the records available on the database based on search criteria (begins match)
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="criteriaName">The name of the criteria field</param>
        /// <param name="criteriaValue">The value of the criteria field</param>
        /// <param name="orderBy">The field or fields to use to order objects</param>
        /// <returns>DataTable</returns>
        public static DataTable GetDynamicByCriteriaBegins(string identityField, Type type, string criteriaNameList, string criteriaValueList, string orderBy = "", String tablePrefix = _tablePrefix, List<string> virtualColumnList = null, bool userService = false) {
            // Prefix search returning a DataTable, with includeDynamics and optional virtual
            // columns. Pairs become Name LIKE 'value%' joined with OR.
            DataTable dtOut = new DataTable();
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = type;
                interObj.orderClause = orderBy;
                interObj.includeDynamics = true;
                if (virtualColumnList != null) interObj.interCustomSubQueries = virtualColumnList;

                if ((criteriaValueList != string.Empty) || (criteriaNameList != string.Empty)) {
                    if (criteriaNameList.Contains(",")) {
                        string[] criteriaNameArray = criteriaNameList.Split(char.Parse(","));
                        string[] criteriaValueArray = criteriaValueList.Split(char.Parse(","));

                        int J = 0;

                        //Loops through all the names
                        foreach (string Name in criteriaNameArray) {
                            J = J + 1;
                            int I = 0;
                            //Finds the respective value
                            foreach (string Value in criteriaValueArray) {
                                I = I + 1;
                                if (I == J) {
                                    // Empty values are skipped, so they cannot turn into a
                                    // match-everything LIKE '%'.
                                    if (Value != string.Empty) {
                                        if (interObj.whereClause == string.Empty)
                                            interObj.whereClause = Name + " LIKE '" + utils.formatSqlString(Value) + "%' ";
                                        else
                                            interObj.whereClause = interObj.whereClause + " OR " + Name + " LIKE '" + utils.formatSqlString(Value) + "%' ";
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    else {
                        // Single name: one prefix pattern built from the whole value text.
                        interObj.whereClause = criteriaNameList + " LIKE '" + utils.formatSqlString(criteriaValueList) + "%' ";
                    }
                }

                if (orderBy != string.Empty) { interObj.orderClause = orderBy; }

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { dtOut = interObj.interSet.Tables[0]; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dtOut;
        }

        /// <summary>
        /// Gets a DataTable uses GetTypedTable function to get all the records available on the database
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="orderBy">The field or fields to use to order objects</param>
        /// <returns>DataTable</returns>
        public static DataTable GetTypedTable(string identityField, Type type, string orderBy = "", String tablePrefix = _tablePrefix, bool userService = false) {
            // Whole-table fetch returning the first DataTable. It differs from GetDynamicTable
            // only in not setting includeDynamics and in taking no virtual columns.
            DataTable dtOut = new DataTable();
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = type;
                interObj.orderClause = orderBy;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { dtOut = interObj.interSet.Tables[0]; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dtOut;
        }

        /// <summary>
        /// Gets a DataTable uses GetTypedTable function to get all the records available on the database based on search criteria (exact match)
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="criteriaName">The name of the criteria field</param>
        /// <param name="criteriaValue">The value of the criteria field</param>
        /// <param name="orderBy">The field or fields to use to order objects</param>
        /// <returns>DataTable</returns>
        public static DataTable GetTypedByCriteriaSpecificTable(string identityField, Type type, string criteriaNameList, string criteriaValueList, string orderBy = "", String tablePrefix = _tablePrefix, bool userService = false) {
            // Exact-match DataTable fetch with its own form of the criteria language. Names may
            // use ~DATEONLY, also on the single-name path, but ~ISNULL is not recognized. Values
            // recognize ~<>, ~(), ~< and ~>.
            DataTable dtOut = new DataTable();
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = type;
                interObj.orderClause = orderBy;

                if ((criteriaValueList != string.Empty) || (criteriaNameList != string.Empty)) {
                    if (criteriaNameList.Contains(",")) {
                        string[] criteriaNameArray = criteriaNameList.Split(char.Parse(","));
                        string[] criteriaValueArray = criteriaValueList.Split(char.Parse(","));

                        int J = 0;

                        //Loops through all the names
                        foreach (string Name in criteriaNameArray) {
                            string Name2 = Name;
                            // ~DATEONLYdueOn becomes CAST(dueOn AS DATE), so a plain value is
                            // compared against the date part only.
                            if (Name.Length > 9 && Name.Substring(0, 9) == "~DATEONLY") {
                                Name2 = "CAST(" + Name.Substring(9) + " AS DATE)";
                            }
                            J = J + 1;
                            int I = 0;
                            //Finds the respective value
                            foreach (string Value in criteriaValueArray) {
                                I = I + 1;
                                if (I == J) {
                                    // Values of length 0 or 1 skip the prefix checks and become
                                    // plain equality tests.
                                    if (Value.Length > 1) {
                                        if (Value.Length > 2 && Value.Substring(0, 3) == "~<>") {
                                            interObj.whereClause = interObj.whereClause + Name2 + " <> '" + utils.formatSqlString(Value.Substring(3)) + "' ";
                                        }
                                        else if (Value.Length > 2 && Value.Substring(0, 3) == "~()") {
                                            interObj.whereClause = interObj.whereClause + Name2 + " IN (";
                                            if (!(Value.Substring(3).Contains("|"))) {
                                                interObj.whereClause = interObj.whereClause + formatSqlListItem(Value.Substring(3));
                                            }
                                            else {
                                                string vals = Value.Substring(3);
                                                bool first = true;
                                                foreach (string v in vals.Split('|')) {
                                                    if (first) {
                                                        interObj.whereClause = interObj.whereClause + formatSqlListItem(v);
                                                    }
                                                    else {
                                                        interObj.whereClause = interObj.whereClause + "," + formatSqlListItem(v);
                                                    }
                                                    first = false;
                                                }
                                            }
                                            interObj.whereClause = interObj.whereClause + ")";
                                        }
                                        else if (Value.Substring(0, 2) == "~<") {
                                            interObj.whereClause = interObj.whereClause + Name2 + " < '" + utils.formatSqlString(Value.Substring(2)) + "' ";
                                        }
                                        else if (Value.Substring(0, 2) == "~>") {
                                            interObj.whereClause = interObj.whereClause + Name2 + " > '" + utils.formatSqlString(Value.Substring(2)) + "' ";
                                        }
                                        else {
                                            interObj.whereClause = interObj.whereClause + Name2 + " = '" + utils.formatSqlString(Value) + "' ";
                                        }
                                    }
                                    else {
                                        interObj.whereClause = interObj.whereClause + Name2 + " = '" + utils.formatSqlString(Value) + "' ";
                                    }

                                    // AND joins the conditions except after the last name, and
                                    // break limits each name to its positional value.
                                    if (J != criteriaNameArray.Length) { interObj.whereClause = interObj.whereClause + " AND "; }

                                    break;
                                }
                            }
                        }
                    }
                    else {
                        // A single name with comma-separated values uses an IN list and leaves the
                        // name as written. Only the single-value branch below rewrites a ~DATEONLY
                        // name.
                        if (criteriaValueList.Contains(",")) { interObj.whereClause = criteriaNameList + " IN (" + formatSqlInList(criteriaValueList, ',') + ") "; }
                        else {
                            string newCriteriaName = criteriaNameList;
                            // ~DATEONLYpaidOn with one value gives CAST(paidOn AS DATE) = followed
                            // by the quoted value. Names of nine characters or fewer are left
                            // unchanged.
                            if (criteriaNameList.Length > 9 && criteriaNameList.Substring(0, 9) == "~DATEONLY") {
                                newCriteriaName = "CAST(" + criteriaNameList.Substring(9) + " AS DATE)";
                            }
                            interObj.whereClause = newCriteriaName + " = '" + utils.formatSqlString(criteriaValueList) + "' ";
                        }
                    }
                }

                if (orderBy != string.Empty) { interObj.orderClause = orderBy; }

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { dtOut = interObj.interSet.Tables[0]; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dtOut;
        }

        /// <summary>
        /// Gets a DataTable uses GetTypedTable function to get all the records available on the database based on search criteria (exact match)
        /// with distinct in the column list selected
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="criteriaName">The name of the criteria field</param>
        /// <param name="criteriaValue">The value of the criteria field</param>
        /// <param name="distinctName">The name of the criteria field</param>
        /// <param name="orderBy">The field or fields to use to order objects</param>
        /// <returns>DataTable</returns>
        public static DataTable GetTypedByCriteriaDistinctTable(string identityField, Type type, string criteriaNameList, string criteriaValueList, string distinctName, string orderBy = "", String tablePrefix = _tablePrefix, bool userService = false) {
            // Exact-match DataTable fetch sent as InteractionType.FetchAndDistinct with
            // interDistinct set, unlike the dynamic and set variants, which keep Fetch. Criteria
            // are plain equality pairs joined with AND.
            DataTable dtOut = new DataTable();
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.FetchAndDistinct;
                interObj.interType = type;
                interObj.interDistinct = distinctName;
                interObj.orderClause = orderBy;

                if ((criteriaValueList != string.Empty) || (criteriaNameList != string.Empty)) {
                    if (criteriaNameList.Contains(",")) {
                        string[] criteriaNameArray = criteriaNameList.Split(char.Parse(","));
                        string[] criteriaValueArray = criteriaValueList.Split(char.Parse(","));

                        int J = 0;

                        //Loops through all the names
                        foreach (string Name in criteriaNameArray) {
                            J = J + 1;
                            int I = 0;
                            //Finds the respective value
                            foreach (string Value in criteriaValueArray) {
                                I = I + 1;
                                if (I == J) {
                                    // Each name is compared with its positional value, quoted; no
                                    // operator prefixes apply.
                                    interObj.whereClause = interObj.whereClause + Name + " = '" + utils.formatSqlString(Value) + "' ";

                                    if (J != criteriaNameArray.Length) { interObj.whereClause = interObj.whereClause + " AND "; }

                                    break;
                                }
                            }
                        }
                    }
                    else {
                        // Single name: several values become an IN list through formatSqlInList,
                        // so id with 2,4 gives id IN (2, 4).
                        if (criteriaValueList.Contains(",")) { interObj.whereClause = criteriaNameList + " IN (" + formatSqlInList(criteriaValueList, ',') + ") "; }
                        else { interObj.whereClause = criteriaNameList + " = '" + utils.formatSqlString(criteriaValueList) + "' "; }
                    }
                }

                if (orderBy != string.Empty) { interObj.orderClause = orderBy; }

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                // isCollection is false, and the first table of interSet is returned on success.
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { dtOut = interObj.interSet.Tables[0]; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dtOut;
        }

        /// <summary>
        /// Gets a DataTable uses GetTypedTable function to get all the records available on the database based on search criteria (contains match)
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="criteriaName">The name of the criteria field</param>
        /// <param name="criteriaValue">The value of the criteria field</param>
        /// <param name="orderBy">The field or fields to use to order objects</param>
        /// <returns>DataTable</returns>
        public static DataTable GetTypedByCriteriaContainsTable(string identityField, Type type, string criteriaNameList, string criteriaValueList, string orderBy = "", String tablePrefix = _tablePrefix, bool userService = false) {
            // Substring search returning a DataTable without dynamics. Pairs become Name LIKE
            // '%value%' joined with OR, and empty values are skipped.
            DataTable dtOut = new DataTable();
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = type;
                interObj.orderClause = orderBy;

                if ((criteriaValueList != string.Empty) || (criteriaNameList != string.Empty)) {
                    if (criteriaNameList.Contains(",")) {
                        string[] criteriaNameArray = criteriaNameList.Split(char.Parse(","));
                        string[] criteriaValueArray = criteriaValueList.Split(char.Parse(","));

                        int J = 0;

                        //Loops through all the names
                        foreach (string Name in criteriaNameArray) {
                            J = J + 1;
                            int I = 0;
                            //Finds the respective value
                            foreach (string Value in criteriaValueArray) {
                                I = I + 1;
                                if (I == J) {
                                    if (Value != string.Empty) {
                                        if (interObj.whereClause == string.Empty)
                                            interObj.whereClause = Name + " LIKE '%" + utils.formatSqlString(Value) + "%' ";
                                        else
                                            interObj.whereClause = interObj.whereClause + " OR " + Name + " LIKE '%" + utils.formatSqlString(Value) + "%' ";
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    else {
                        // Single name: one LIKE '%value%' over the full value text, commas
                        // included.
                        interObj.whereClause = criteriaNameList + " LIKE '%" + utils.formatSqlString(criteriaValueList) + "%' ";
                    }
                }

                if (orderBy != string.Empty) { interObj.orderClause = orderBy; }

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { dtOut = interObj.interSet.Tables[0]; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dtOut;
        }

        /// <summary>
        /// Gets a DataTable uses GetTypedTable function to get all the records available on the database based on search criteria (begins match)
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="criteriaName">The name of the criteria field</param>
        /// <param name="criteriaValue">The value of the criteria field</param>
        /// <param name="orderBy">The field or fields to use to order objects</param>
        /// <returns>DataTable</returns>
        public static DataTable GetTypedByCriteriaBeginsTable(string identityField, Type type, string criteriaNameList, string criteriaValueList, string orderBy = "", String tablePrefix = _tablePrefix, bool userService = false) {
            // Prefix search returning a DataTable without dynamics. Pairs become Name LIKE
            // 'value%' joined with OR.
            DataTable dtOut = new DataTable();
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = type;
                interObj.orderClause = orderBy;

                if ((criteriaValueList != string.Empty) || (criteriaNameList != string.Empty)) {
                    if (criteriaNameList.Contains(",")) {
                        string[] criteriaNameArray = criteriaNameList.Split(char.Parse(","));
                        string[] criteriaValueArray = criteriaValueList.Split(char.Parse(","));

                        int J = 0;

                        //Loops through all the names
                        foreach (string Name in criteriaNameArray) {
                            J = J + 1;
                            int I = 0;
                            //Finds the respective value
                            foreach (string Value in criteriaValueArray) {
                                I = I + 1;
                                if (I == J) {
                                    // A row matches if any non-empty value is a prefix of its
                                    // paired column. So names code,name with values A,B match rows
                                    // whose code starts with A or whose name starts with B.
                                    if (Value != string.Empty) {
                                        if (interObj.whereClause == string.Empty)
                                            interObj.whereClause = Name + " LIKE '" + utils.formatSqlString(Value) + "%' ";
                                        else
                                            interObj.whereClause = interObj.whereClause + " OR " + Name + " LIKE '" + utils.formatSqlString(Value) + "%' ";
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    else {
                        // Single name: the whole value text becomes one prefix pattern.
                        interObj.whereClause = criteriaNameList + " LIKE '" + utils.formatSqlString(criteriaValueList) + "%' ";
                    }
                }

                if (orderBy != string.Empty) { interObj.orderClause = orderBy; }

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { dtOut = interObj.interSet.Tables[0]; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dtOut;
        }

        /// <summary>
        /// Gets a DataTable from a custom query
        /// </summary>
        /// <param name="customQuery">A custom SQL query to be used to execute the request</param>
        /// <returns>DataTable</returns>
        public static DataTable GetCustomTypedTable(string customQuery, bool userService = false) {
            // Runs customQuery and returns the first table. No identityField or interType is set,
            // the table prefix argument is an empty string, and the result is read from interSet.
            DataTable dtOut = new DataTable();
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.query = customQuery;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "", false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { dtOut = interObj.interSet.Tables[0]; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dtOut;
        }

        /// <summary>
        /// Gets a DataSet with all the records available on the database
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="orderBy">The field or fields to use to order objects</param>
        /// <returns>DataSet</returns>
        public static DataSet GetTypedSet(string identityField, Type type, string orderBy = "", String tablePrefix = _tablePrefix, bool userService = false) {
            // Returns the whole interSet instead of its first table, so callers can read every
            // table in the reply.
            DataSet dstOut = new DataSet();
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = type;
                interObj.orderClause = orderBy;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { dstOut = interObj.interSet; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dstOut;
        }

        /// <summary>
        /// Gets a DataTable uses GetTypedTable function to get all the records available on the database based on search criteria (exact match)
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="criteriaName">The name of the criteria field</param>
        /// <param name="criteriaValue">The value of the criteria field</param>
        /// <param name="orderBy">The field or fields to use to order objects</param>
        /// <returns>DataTable</returns>
        public static DataSet GetTypedByCriteriaSpecificSet(string identityField, Type type, string criteriaNameList, string criteriaValueList, string orderBy = "", String tablePrefix = _tablePrefix, bool userService = false) {
            // Exact-match fetch returning the whole DataSet, with plain Name = 'Value' pairs
            // joined by AND.
            DataSet dstOut = new DataSet();
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = type;
                interObj.orderClause = orderBy;

                if ((criteriaValueList != string.Empty) || (criteriaNameList != string.Empty)) {
                    if (criteriaNameList.Contains(",")) {
                        string[] criteriaNameArray = criteriaNameList.Split(char.Parse(","));
                        string[] criteriaValueArray = criteriaValueList.Split(char.Parse(","));

                        int J = 0;

                        //Loops through all the names
                        foreach (string Name in criteriaNameArray) {
                            J = J + 1;
                            int I = 0;
                            //Finds the respective value
                            foreach (string Value in criteriaValueArray) {
                                I = I + 1;
                                if (I == J) {
                                    // Names a,b with values 1,2 give a = '1' AND b = '2'; values
                                    // beyond the last name are ignored.
                                    interObj.whereClause = interObj.whereClause + Name + " = '" + utils.formatSqlString(Value) + "' ";

                                    if (J != criteriaNameArray.Length) { interObj.whereClause = interObj.whereClause + " AND "; }

                                    break;
                                }
                            }
                        }
                    }
                    else {
                        if (criteriaValueList.Contains(",")) { interObj.whereClause = criteriaNameList + " IN (" + formatSqlInList(criteriaValueList, ',') + ") "; }
                        else { interObj.whereClause = criteriaNameList + " = '" + utils.formatSqlString(criteriaValueList) + "' "; }
                    }
                }

                if (orderBy != string.Empty) { interObj.orderClause = orderBy; }

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                // The full DataSet is returned, not only Tables[0].
                if (interObj.interSucess) { dstOut = interObj.interSet; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dstOut;
        }

        /// <summary>
        /// Gets a DataTable uses GetTypedTable function to get all the records available on the database based on search criteria (exact match)
        /// with distinct in the column list
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="criteriaName">The name of the criteria field</param>
        /// <param name="criteriaValue">The value of the criteria field</param>
        /// <param name="distinctName">The name of the criteria field</param>
        /// <param name="orderBy">The field or fields to use to order objects</param>
        /// <returns>DataTable</returns>
        public static DataSet GetTypedByCriteriaDistinctSet(string identityField, Type type, string criteriaNameList, string criteriaValueList, string distinctName, string orderBy = "", String tablePrefix = _tablePrefix, bool userService = false) {
            // Exact-match DataSet fetch with interDistinct set; the interaction type stays Fetch.
            DataSet dstOut = new DataSet();
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = type;
                interObj.orderClause = orderBy;
                interObj.interDistinct = distinctName;

                if ((criteriaValueList != string.Empty) || (criteriaNameList != string.Empty)) {
                    if (criteriaNameList.Contains(",")) {
                        string[] criteriaNameArray = criteriaNameList.Split(char.Parse(","));
                        string[] criteriaValueArray = criteriaValueList.Split(char.Parse(","));

                        int J = 0;

                        //Loops through all the names
                        foreach (string Name in criteriaNameArray) {
                            J = J + 1;
                            int I = 0;
                            //Finds the respective value
                            foreach (string Value in criteriaValueArray) {
                                I = I + 1;
                                if (I == J) {
                                    // Each name is compared for equality with its positional
                                    // value; prefixes are not interpreted.
                                    interObj.whereClause = interObj.whereClause + Name + " = '" + utils.formatSqlString(Value) + "' ";

                                    if (J != criteriaNameArray.Length) { interObj.whereClause = interObj.whereClause + " AND "; }

                                    break;
                                }
                            }
                        }
                    }
                    else {
                        if (criteriaValueList.Contains(",")) { interObj.whereClause = criteriaNameList + " IN (" + formatSqlInList(criteriaValueList, ',') + ") "; }
                        else { interObj.whereClause = criteriaNameList + " = '" + utils.formatSqlString(criteriaValueList) + "' "; }
                    }
                }

                if (orderBy != string.Empty) { interObj.orderClause = orderBy; }

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { dstOut = interObj.interSet; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dstOut;
        }

        /// <summary>
        /// Gets a DataTable uses GetTypedTable function to get all the records available on the database based on search criteria (contains match)
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="criteriaName">The name of the criteria field</param>
        /// <param name="criteriaValue">The value of the criteria field</param>
        /// <param name="orderBy">The field or fields to use to order objects</param>
        /// <returns>DataTable</returns>
        public static DataSet GetTypedByCriteriaContainsSet(string identityField, Type type, string criteriaNameList, string criteriaValueList, string orderBy = "", String tablePrefix = _tablePrefix, bool userService = false) {
            // Substring search returning the whole DataSet. Pairs become Name LIKE '%value%'
            // joined with OR, and empty values are skipped.
            DataSet dstOut = new DataSet();
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = type;
                interObj.orderClause = orderBy;

                if ((criteriaValueList != string.Empty) || (criteriaNameList != string.Empty)) {
                    if (criteriaNameList.Contains(",")) {
                        string[] criteriaNameArray = criteriaNameList.Split(char.Parse(","));
                        string[] criteriaValueArray = criteriaValueList.Split(char.Parse(","));

                        int J = 0;

                        //Loops through all the names
                        foreach (string Name in criteriaNameArray) {
                            J = J + 1;
                            int I = 0;
                            //Finds the respective value
                            foreach (string Value in criteriaValueArray) {
                                I = I + 1;
                                if (I == J) {
                                    if (Value != string.Empty) {
                                        if (interObj.whereClause == string.Empty)
                                            interObj.whereClause = Name + " LIKE '%" + utils.formatSqlString(Value) + "%' ";
                                        else
                                            interObj.whereClause = interObj.whereClause + " OR " + Name + " LIKE '%" + utils.formatSqlString(Value) + "%' ";
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    else {
                        // Single name: one substring pattern over the whole value text.
                        interObj.whereClause = criteriaNameList + " LIKE '%" + utils.formatSqlString(criteriaValueList) + "%' ";
                    }
                }

                if (orderBy != string.Empty) { interObj.orderClause = orderBy; }

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { dstOut = interObj.interSet; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dstOut;
        }

        /// <summary>
        /// Gets a DataTable uses GetTypedTable function to get all the records available on the database based on search criteria (begins match)
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="criteriaName">The name of the criteria field</param>
        /// <param name="criteriaValue">The value of the criteria field</param>
        /// <param name="orderBy">The field or fields to use to order objects</param>
        /// <returns>DataTable</returns>
        public static DataSet GetTypedByCriteriaBeginsSet(string identityField, Type type, string criteriaNameList, string criteriaValueList, string orderBy = "", String tablePrefix = _tablePrefix, bool userService = false) {
            // Prefix search returning the whole DataSet. Pairs become Name LIKE 'value%' joined
            // with OR, and empty values are skipped.
            DataSet dstOut = new DataSet();
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = type;
                interObj.orderClause = orderBy;

                if ((criteriaValueList != string.Empty) || (criteriaNameList != string.Empty)) {
                    if (criteriaNameList.Contains(",")) {
                        string[] criteriaNameArray = criteriaNameList.Split(char.Parse(","));
                        string[] criteriaValueArray = criteriaValueList.Split(char.Parse(","));

                        int J = 0;

                        //Loops through all the names
                        foreach (string Name in criteriaNameArray) {
                            J = J + 1;
                            int I = 0;
                            //Finds the respective value
                            foreach (string Value in criteriaValueArray) {
                                I = I + 1;
                                if (I == J) {
                                    if (Value != string.Empty) {
                                        if (interObj.whereClause == string.Empty)
                                            interObj.whereClause = Name + " LIKE '" + utils.formatSqlString(Value) + "%' ";
                                        else
                                            interObj.whereClause = interObj.whereClause + " OR " + Name + " LIKE '" + utils.formatSqlString(Value) + "%' ";
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    else {
                        // Single name: one prefix pattern over the whole value text.
                        interObj.whereClause = criteriaNameList + " LIKE '" + utils.formatSqlString(criteriaValueList) + "%' ";
                    }
                }

                if (orderBy != string.Empty) { interObj.orderClause = orderBy; }

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { dstOut = interObj.interSet; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dstOut;
        }

        /// <summary>
        /// Saves a given object into the database. With new entries, the interaction uses the identityField value provided to create new records.
        /// With other records, the interaction still uses insert.
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="obj">The object to be saved to the db</param>
        /// <returns>int</returns>
        public static int SaveTyped(string identityField, Type type, object obj, String tablePrefix = _tablePrefix, bool userService = false) {
            // Saves one object. obj travels in interObject with the Save type, and on success the
            // reply's interInt is returned. Failure throws, so a 0 from this method can only come
            // from the reply itself.
            int outValue = 0;
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Save;
                interObj.interType = type;
                interObj.interObject = obj;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                // isCollection is true here even though a single object is sent; the result is
                // read from interInt.
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, true, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { outValue = interObj.interInt; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return outValue;
        }

        /// <summary>
        /// Saves a given array list collection of objects.  All objects in the collection are for a specified generic type.
        /// With new entries, the interaction uses the identityField value provided to create new records.
        /// With other records, the interaction still uses insert.
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="obj">The object to be saved to the db</param>
        /// <returns>int</returns>
        public static int SaveTypedCollection(string identityField, Type type, ArrayList objList, String tablePrefix = _tablePrefix, bool userService = false) {
            // Saves many objects in one Save interaction. Every element of objList is copied into
            // interObj.interObjects, and the reply's interInt is returned.
            int outValue = 0;
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Save;
                interObj.interType = type;
                // objList must be non-null because it is enumerated directly. Elements are added
                // in list order and as given, and type is the single type declared for all of
                // them. An empty list still sends a Save interaction with no objects.
                foreach (object itm in objList) {
                    interObj.interObjects.Add(itm);
                }

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, true, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { outValue = interObj.interInt; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return outValue;
        }

        /// <summary>
        /// Updates a collection of specific typed objects in the array list using a specific identity value for the upgrade.
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="objList">The collection of objects to use for the update</param>
        /// <returns>bool</returns>
        public static bool UpdateTypedCollection(string identityField, Type type, ArrayList objList, String tablePrefix = _tablePrefix, bool userService = false) {
            // Updates many objects in one Update interaction; no where clause is built here. The
            // result is interSucess, which is true whenever the method returns, because a failed
            // reply throws.
            bool outValue = false;
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Update;
                interObj.interType = type;
                foreach (object itm in objList) {
                    interObj.interObjects.Add(itm);
                }

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, true, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { outValue = interObj.interSucess; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return outValue;
        }

        /// <summary>
        /// Updates a specific typed objects using a specific identity value for the upgrade.
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="identityValue">A value to uniquely indentify a record incase criteria fails or does not exist</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="obj">The object to be updated into the db</param>
        /// <returns>bool</returns>
        public static bool UpdateTyped(string identityField, string identityValue, Type type, object obj, String tablePrefix = _tablePrefix, bool userService = false) {
            // Updates one object whose row is selected by identityField = identityValue.
            // formatSqlListItem keeps numeric identity values bare and quotes others, so recId
            // with 15 gives recId = 15, while code with A1 gives code = followed by a quoted A1.
            bool outValue = false;
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Update;
                interObj.interType = type;
                interObj.interObject = obj;
                // Unlike DeleteTyped, a comma in identityField is not split here; the whole text
                // is used as one column expression.
                interObj.whereClause = identityField + " = " + formatSqlListItem(identityValue);

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, true, userService);

                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                // On success interSucess, and therefore true, is returned; a failed reply throws.
                if (interObj.interSucess) { outValue = interObj.interSucess; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return outValue;
        }

        /// <summary>
        /// Runs a custom query with no response.  Use this DAL when doing custom deletions or inserts.
        /// </summary>
        /// <param name="query">The query statement to run</param>
        /// <returns>bool</returns>
        public static bool RunCustomQuery(string query, bool userService = false) {
            // Executes query as an Update interaction with no type, identity field or table
            // prefix. It returns true on success and throws otherwise, so it never returns false.
            bool outValue = false;
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.interactionType = global::framework_library.enums.InteractionType.Update;
                interObj.query = query;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                // isCollection is true and the table prefix is empty; the query text is sent
                // exactly as given.
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "", true, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { outValue = interObj.interSucess; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return outValue;
        }

        /// <summary>
        /// Check if a given object exists in the database
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="criteriaName">The name of the criteria field</param>
        /// <param name="criteriaValue">The value of the criteria field</param>
        /// <param name="orderBy">The field or fields to use to order objects</param>
        /// <returns>bool</returns>
        public static bool VerifyExists(string identityField, Type type, string criteriaNameList, string criteriaValueList, string orderBy = "", String tablePrefix = _tablePrefix, bool userService = false) {
            // Asks whether matching rows exist through a Verify interaction and returns the
            // reply's interBool. A name list that is empty or only whitespace skips the request
            // entirely and returns false.
            bool outObj = false;
            oInteraction interObj = new oInteraction();
            try {
                // criteriaNameList must be non-null, because Trim is called on it before any other
                // check.
                if (criteriaNameList.Trim() != string.Empty) {
                    //INFO: setup interaction
                    interObj.identityField = identityField;
                    interObj.interactionType = global::framework_library.enums.InteractionType.Verify;
                    interObj.interType = type;

                    // Only the value list gates the filter here, so an empty value list sends the
                    // Verify interaction with no where clause.
                    if ((criteriaValueList != string.Empty)) {
                        if (criteriaNameList.Contains(",")) {
                            string[] criteriaNameArray = criteriaNameList.Split(char.Parse(","));
                            string[] criteriaValueArray = criteriaValueList.Split(char.Parse(","));

                            int J = 0;

                            //Loops through all the names
                            foreach (string Name in criteriaNameArray) {
                                J = J + 1;
                                int I = 0;
                                //Finds the respective value
                                foreach (string Value in criteriaValueArray) {
                                    I = I + 1;
                                    if (I == J) {
                                        // Plain equality pairs joined with AND, so names a,b with
                                        // values 1,2 test a = '1' AND b = '2'.
                                        interObj.whereClause = interObj.whereClause + Name + " = '" + utils.formatSqlString(Value) + "' ";

                                        if (J != criteriaNameArray.Length) { interObj.whereClause = interObj.whereClause + " AND "; }

                                        break;
                                    }
                                }
                            }
                        }
                        else {
                            if (criteriaValueList.Contains(",")) { interObj.whereClause = criteriaNameList + " IN (" + formatSqlInList(criteriaValueList, ',') + ") "; }
                            else { interObj.whereClause = criteriaNameList + " = '" + utils.formatSqlString(criteriaValueList) + "' "; }
                        }
                    }

                    if (orderBy != string.Empty) { interObj.orderClause = orderBy; }

                    //INFO: process interaction
                    byte[] interactionData = utils.ObjectToByteArray(interObj);
                    interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, true, userService);
                    interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                    // The answer is read from interBool once interSucess confirms the request; a
                    // failed request throws.
                    if (interObj.interSucess) { outObj = interObj.interBool; }
                    else {
                        Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                        throw exception;
                    }
                }
            }
            catch (Exception exception) { throw exception; }
            return outObj;
        }

        /// <summary>
        /// Delete a specific typed objects using a specific identity value for the upgrade.
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="identityValue">A value to uniquely indentify a record incase criteria fails or does not exist</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <returns>bool</returns>
        public static bool DeleteTyped(string identityField, string identityValue, Type type, String tablePrefix = _tablePrefix, bool userService = false) {
            // Deletes rows matched by identityField and identityValue, which may list several key
            // columns and values separated by commas. An empty identityField sends the Delete
            // interaction without a where clause. The reply's interBool is returned.
            bool outObj = false;
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Delete;
                interObj.interType = type;
                if (identityField != string.Empty) {
                    // Composite keys pair by position, so orderId,productId with 5,9 give orderId
                    // = '5' AND productId = '9'. Values are always quoted here, unlike
                    // UpdateTyped, which leaves numbers bare.
                    if (identityField.Contains(",")) {
                        string[] criteriaNameArray = identityField.Split(char.Parse(","));
                        string[] criteriaValueArray = identityValue.Split(char.Parse(","));

                        int J = 0;

                        //Loops through all the names
                        foreach (string Name in criteriaNameArray) {
                            J = J + 1;
                            int I = 0;
                            //Finds the respective value
                            foreach (string Value in criteriaValueArray) {
                                I = I + 1;
                                if (I == J) {
                                    interObj.whereClause = interObj.whereClause + Name + " = '" + utils.formatSqlString(Value) + "' ";

                                    if (J != criteriaNameArray.Length) { interObj.whereClause = interObj.whereClause + " AND "; }

                                    break;
                                }
                            }
                        }
                    }
                    else
                        interObj.whereClause = identityField + " = '" + utils.formatSqlString(identityValue) + "' ";
                }

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, true, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { outObj = interObj.interBool; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return outObj;
        }

        /// <summary>
        /// Gets a DataTable uses GetTypedTableByProc function to get all the records available on the database. Data is gotten from a stored procedure.
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value.</param>
        /// <param name="type">The object type to use in the interaction.</param>
        /// <param name="StoredProcName">The name of the stored procedure to use in the interaction.</param>
        /// <returns>DataTable</returns>
        public static DataTable GetDynamicTableByProc(string identityField, Type type, string StoredProcName, List<oDynamicParam> StoredProcParams, int recordLimit, String tablePrefix = _tablePrefix, List<string> virtualColumnList = null, bool userService = false) {
            // Runs StoredProcName with StoredProcParams, sets interStoredProcDynamicSelect and
            // includeDynamics, and returns the first table. recordLimit is copied to
            // interRecordLimit as given, zero included, unlike the Top fetch, which skips
            // non-positive counts.
            DataTable dtOut = new DataTable();
            oInteraction interObj = new oInteraction();
            try {

                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = type;
                interObj.interStoredProc = true;
                interObj.interStoredProcName = StoredProcName;
                interObj.interStoredProcParams = StoredProcParams;
                interObj.interStoredProcDynamicSelect = true;
                interObj.includeDynamics = true;
                interObj.interRecordLimit = recordLimit;
                // A null virtualColumnList leaves interCustomSubQueries as a new oInteraction has
                // it.
                if (virtualColumnList != null) interObj.interCustomSubQueries = virtualColumnList;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { dtOut = interObj.interSet.Tables[0]; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dtOut;
        }

        /// <summary>
        /// Gets a list of objects based on generic type. Data is gotten from a stored procedure.
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="StoredProcName">The name of the stored procedure to use in the interaction.</param>
        /// <returns>ArrayList</returns>
        public static ArrayList GetTypedCollectionByProc(string identityField, Type type, string StoredProcName, List<oDynamicParam> StoredProcParams, String tablePrefix = _tablePrefix, bool userService = false) {
            // Stored procedure fetch read back as objects from interList, hence isCollection true.
            // No where or order clause is built; the procedure and its parameter list define the
            // rows.
            ArrayList outObj = new ArrayList();
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = type;
                interObj.interStoredProc = true;
                interObj.interStoredProcName = StoredProcName;
                interObj.interStoredProcParams = StoredProcParams;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, true, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { outObj = interObj.interList; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return outObj;
        }

        /// <summary>
        /// Gets a DataTable uses GetTypedTableByProc function to get all the records available on the database.
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value.</param>
        /// <param name="type">The object type to use in the interaction.</param>
        /// <param name="StoredProcName">The name of the stored procedure to use in the interaction.</param>
        /// <returns>DataTable</returns>
        public static DataTable GetTypedTableByProc(string identityField, Type type, string StoredProcName, List<oDynamicParam> StoredProcParams, String tablePrefix = _tablePrefix, bool userService = false) {
            // Stored procedure fetch returning the first table, without the dynamic-select and
            // dynamics flags that GetDynamicTableByProc sets.
            DataTable dtOut = new DataTable();
            oInteraction interObj = new oInteraction();
            try {

                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = type;
                interObj.interStoredProc = true;
                interObj.interStoredProcName = StoredProcName;
                interObj.interStoredProcParams = StoredProcParams;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { dtOut = interObj.interSet.Tables[0]; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dtOut;
        }

        /// <summary>
        /// Gets a Dataset uses GetTypedSetByProc function to get all the records available on the database.
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value.</param>
        /// <param name="type">The object type to use in the interaction.</param>
        /// <param name="StoredProcName">The name of the stored procedure to use in the interaction.</param>
        /// <returns>DataSet</returns>
        public static DataSet GetTypedSetByProc(string identityField, Type type, string StoredProcName, List<oDynamicParam> StoredProcParams, String tablePrefix = _tablePrefix, bool userService = false) {
            // Stored procedure fetch returning the whole DataSet, so every table the procedure
            // produces is available.
            DataSet dstOut = new DataSet();
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = type;
                interObj.interStoredProc = true;
                interObj.interStoredProcName = StoredProcName;
                interObj.interStoredProcParams = StoredProcParams;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { dstOut = interObj.interSet; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dstOut;
        }

        /// <summary>
        /// Saves a given object into the database. With new entries, the interaction uses the identityField value provided to create new records.
        /// With other records, the interaction still uses insert. Uses a stored procedure for the save.
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="obj">The object to be saved to the db</param>
        /// <returns>int</returns>
        public static int SaveTypedByProc(string identityField, Type type, object obj, string StoredProcName, List<oDynamicParam> StoredProcParams, String tablePrefix = _tablePrefix, bool userService = false) {
            // Save through a stored procedure. obj goes in interObject, the procedure name and
            // parameters go alongside it, and interInt is returned on success.
            int outValue = 0;
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Save;
                interObj.interType = type;
                interObj.interObject = obj;
                interObj.interStoredProc = true;
                interObj.interStoredProcName = StoredProcName;
                interObj.interStoredProcParams = StoredProcParams;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, true, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { outValue = interObj.interInt; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return outValue;
        }

        /// <summary>
        /// Updates a specific typed objects using a specific identity value for the upgrade.
        /// Uses a stored procedure for the update.
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <param name="obj">The object to be updated into the db</param>
        /// <returns>bool</returns>
        public static bool UpdateTypedByProc(string identityField, Type type, object obj, string StoredProcName, List<oDynamicParam> StoredProcParams, String tablePrefix = _tablePrefix, bool userService = false) {
            // Update through a stored procedure carrying obj. It returns interSucess, which is
            // true whenever the method returns normally.
            bool outValue = false;
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Update;
                interObj.interType = type;
                interObj.interObject = obj;
                interObj.interStoredProc = true;
                interObj.interStoredProcName = StoredProcName;
                interObj.interStoredProcParams = StoredProcParams;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, true, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { outValue = interObj.interSucess; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return outValue;
        }

        /// <summary>
        /// Check if a given object exists in the database. Uses a stored procedure for the verify.
        /// </summary>
        /// <param name="identityField">A default indentity value to uniquely identify records incase a record has not been given an identity value</param>
        /// <param name="type">The object type to use in the interaction</param>
        /// <returns>bool</returns>
        public static bool VerifyExistsByProc(string identityField, Type type, object obj, string StoredProcName, List<oDynamicParam> StoredProcParams, String tablePrefix = _tablePrefix, bool userService = false) {
            // Existence check through a stored procedure with obj attached; the answer is the
            // reply's interBool.
            bool outObj = false;
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = identityField;
                interObj.interactionType = global::framework_library.enums.InteractionType.Verify;
                interObj.interType = type;
                interObj.interObject = obj;
                interObj.interStoredProc = true;
                interObj.interStoredProcName = StoredProcName;
                interObj.interStoredProcParams = StoredProcParams;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, tablePrefix, true, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { outObj = interObj.interBool; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return outObj;
        }

        #region "SurfaceUI DAL"

        /// <summary>
        /// Calls sp_GetSurfaceDataCount with SurfaceID, UserLink and Filter and returns the Count
        /// column of the first row. If the reply has no tables, or its first table has no rows, the
        /// result stays 0.
        /// </summary>
        public static int GetSurfaceDataCount(int surfaceId, int userLink, string filter = "", bool userService = false) {
            int iCount = 0;
            oInteraction interObj = new oInteraction();
            try {
                // setup parameter
                List<oDynamicParam> parameters = new List<oDynamicParam>();
                parameters.Add(new oDynamicParam { paramDisplayName = "SurfaceID", paramObject = surfaceId });
                parameters.Add(new oDynamicParam { paramDisplayName = "UserLink", paramObject = userLink });
                parameters.Add(new oDynamicParam { paramDisplayName = "Filter", paramObject = filter });

                //INFO: setup interaction
                interObj.identityField = "recId";
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = typeof(oSurface);
                interObj.interStoredProc = true;
                interObj.interStoredProcName = "sp_GetSurfaceDataCount";
                interObj.interStoredProcParams = parameters;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                // The table prefix pal_ is passed explicitly, and isCollection is false because
                // the count is read from interSet.
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "pal_", false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) {
                    if (interObj.interSet.Tables.Count > 0) {
                        foreach (DataRow dr in interObj.interSet.Tables[0].Rows) {
                            // The cell is converted through its string form with int.Parse, so it
                            // must hold an integer. break stops after the first row.
                            iCount = int.Parse(dr["Count"].ToString());
                            break;
                        }
                    }
                }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return iCount;
        }
        /// <summary>
        /// Passes surface, paging, ordering, search, user and filter values to
        /// sp_GetSurfaceDataPaged and returns its first table. startIndex and MaxRows are passed
        /// through unchanged, so any paging arithmetic belongs to the procedure. If the reply has
        /// no tables, an empty DataTable is returned.
        /// </summary>
        public static DataTable GetSurfaceDataPaged(int surfaceId, int startIndex, int MaxRows, string orderBy, string search, int userLink = 0, string filter = "", bool useService = false) {
            DataTable dtResult = new DataTable();
            oInteraction interObj = new oInteraction();
            try {
                // setup parameter
                List<oDynamicParam> parameters = new List<oDynamicParam>();
                parameters.Add(new oDynamicParam { paramDisplayName = "SurfaceID", paramObject = surfaceId });
                parameters.Add(new oDynamicParam { paramDisplayName = "StartIndex", paramObject = startIndex });
                parameters.Add(new oDynamicParam { paramDisplayName = "MaxRows", paramObject = MaxRows });
                parameters.Add(new oDynamicParam { paramDisplayName = "OrderBy", paramObject = orderBy });
                parameters.Add(new oDynamicParam { paramDisplayName = "Search", paramObject = search });
                parameters.Add(new oDynamicParam { paramDisplayName = "UserLink", paramObject = userLink });
                parameters.Add(new oDynamicParam { paramDisplayName = "Filter", paramObject = filter });

                //INFO: setup interaction
                interObj.identityField = "recId";
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = typeof(oSurface);
                interObj.interStoredProc = true;
                interObj.interStoredProcName = "sp_GetSurfaceDataPaged";
                interObj.interStoredProcParams = parameters;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "pal_", false, useService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) {
                    // The table-count check lets a procedure that returns no result set yield an
                    // empty DataTable rather than an error.
                    if (interObj.interSet.Tables.Count > 0)
                        dtResult = interObj.interSet.Tables[0];
                }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dtResult;
        }
        /// <summary>
        /// Fetches the first table of sp_GetSurfaceData for one surfaceId. An empty DataTable comes
        /// back when the reply has no tables.
        /// </summary>
        public static DataTable GetSurfaceData(int surfaceId, bool userService = false) {
            DataTable dtResult = new DataTable();
            oInteraction interObj = new oInteraction();
            try {
                // setup parameter
                List<oDynamicParam> parameters = new List<oDynamicParam>();
                parameters.Add(new oDynamicParam { paramDisplayName = "SurfaceID", paramObject = surfaceId });

                //INFO: setup interaction
                interObj.identityField = "recId";
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = typeof(oSurface);
                interObj.interStoredProc = true;
                interObj.interStoredProcName = "sp_GetSurfaceData";
                interObj.interStoredProcParams = parameters;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "pal_", false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) {
                    if (interObj.interSet.Tables.Count > 0)
                        dtResult = interObj.interSet.Tables[0];
                }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dtResult;
        }
        /// <summary>
        /// Fetches the first table of sp_GetSurfaceDataAll for one surfaceId, with the activeOnly
        /// flag passed along.
        /// </summary>
        public static DataTable GetSurfaceDataAll(int surfaceId, bool activeOnly, bool userService = false) {
            DataTable dtResult = new DataTable();
            oInteraction interObj = new oInteraction();
            try {
                // setup parameter
                List<oDynamicParam> parameters = new List<oDynamicParam>();
                parameters.Add(new oDynamicParam { paramDisplayName = "SurfaceID", paramObject = surfaceId });
                // activeOnly is sent as the string 1 or 0 rather than as a bool, so true becomes 1
                // and false becomes 0.
                parameters.Add(new oDynamicParam { paramDisplayName = "activeOnly", paramObject = activeOnly ? "1" : "0" });

                //INFO: setup interaction
                interObj.identityField = "recId";
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = typeof(oSurface);
                interObj.interStoredProc = true;
                interObj.interStoredProcName = "sp_GetSurfaceDataAll";
                interObj.interStoredProcParams = parameters;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "pal_", false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) {
                    if (interObj.interSet.Tables.Count > 0)
                        dtResult = interObj.interSet.Tables[0];
                }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dtResult;
        }
        /// <summary>
        /// Fetches the first table of sp_GetSurfaceItemGridData for a surfaceId and surfaceItemId
        /// pair.
        /// </summary>
        public static DataTable GetSurfaceItemGridData(int surfaceId, int surfaceItemId, bool userService = false) {
            DataTable dtResult = new DataTable();
            oInteraction interObj = new oInteraction();
            try {
                // setup parameter
                List<oDynamicParam> parameters = new List<oDynamicParam>();
                parameters.Add(new oDynamicParam { paramDisplayName = "SurfaceID", paramObject = surfaceId });
                parameters.Add(new oDynamicParam { paramDisplayName = "SurfaceItemID", paramObject = surfaceItemId });

                //INFO: setup interaction
                interObj.identityField = "recId";
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = typeof(oSurface);
                interObj.interStoredProc = true;
                interObj.interStoredProcName = "sp_GetSurfaceItemGridData";
                interObj.interStoredProcParams = parameters;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "pal_", false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                // Tables[0] is read directly, so the reply must contain a table on success.
                if (interObj.interSucess) { dtResult = interObj.interSet.Tables[0]; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dtResult;
        }
        /// <summary>
        /// Fetches the first table of sp_GetSurfaceItemData for a surfaceId and surfaceItemId pair.
        /// </summary>
        public static DataTable GetSurfaceItemData(int surfaceId, int surfaceItemId, bool userService = false) {
            DataTable dtResult = new DataTable();
            oInteraction interObj = new oInteraction();
            try {
                // setup parameter
                List<oDynamicParam> parameters = new List<oDynamicParam>();
                parameters.Add(new oDynamicParam { paramDisplayName = "SurfaceID", paramObject = surfaceId });
                parameters.Add(new oDynamicParam { paramDisplayName = "SurfaceItemID", paramObject = surfaceItemId });

                //INFO: setup interaction
                interObj.identityField = "recId";
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = typeof(oSurface);
                interObj.interStoredProc = true;
                interObj.interStoredProcName = "sp_GetSurfaceItemData";
                interObj.interStoredProcParams = parameters;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "pal_", false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { dtResult = interObj.interSet.Tables[0]; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dtResult;
        }

        #endregion

        #region "Framework Update"
        /// <summary>
        /// Requests bytes from the framework service client, passing customerCode, licenceKey,
        /// versionNo and file straight through. There is no in-process path and no service flag, so
        /// this call always goes to the Iframework_service endpoint.
        /// </summary>
        public static byte[] GetVersion(string customerCode, string licenceKey, string versionNo, string file) {
            byte[] outData = null;
            try {
                Iframework_serviceClient client = new Iframework_serviceClient("Iframework_service");
                outData = client.GetVersion(customerCode, licenceKey, versionNo, file);
                // The client is closed only after the reply has been stored in outData.
                client.Close();
            }
            catch (Exception exception) { throw exception; }
            return outData;
        }

        /// <summary>
        /// Sends versionData, versionNo and file to the framework service client and returns its
        /// bool reply; like GetVersion, it always uses the service endpoint.
        /// </summary>
        public static bool SaveVersion(byte[] versionData, string versionNo, string file) {
            bool outData = false;
            try {
                Iframework_serviceClient client = new Iframework_serviceClient("Iframework_service");
                outData = client.SaveVersion(versionData, versionNo, file);
                client.Close();
            }
            catch (Exception exception) { throw exception; }
            return outData;
        }
        #endregion

        #region "Content and Products"

        /// <summary>
        /// Keyword search over page content, returning canvases as objects. The where clause is
        /// written by hand, the identity field is recId and the table prefix argument is empty.
        /// </summary>
        public static ArrayList SearchPageContent(string keyword, string orderBy = "", bool userService = false) {
            ArrayList outObj = new ArrayList();
            oInteraction interObj = new oInteraction();
            try {
                // The keyword is formatted once and reused in all four LIKE patterns.
                string safeKeyword = utils.formatSqlString(keyword);
                //INFO: setup interaction
                interObj.identityField = "recId";
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = typeof(oCanvas);
                // A canvas matches when its display or description contains the keyword. It also
                // matches when its recId is a canvasId in pal_CanvasMetaData whose moduleId equals
                // pNums.Module.Content.GetHashCode(), written as a number, and whose entityId is a
                // pal_Content row with the keyword in title or contentHTML. Only rows with
                // isActive '1' are kept.
                interObj.whereClause = " (display LIKE '%" + safeKeyword + "%' OR description LIKE '%" + safeKeyword + "%' OR recId IN (Select canvasId FROM pal_CanvasMetaData Where moduleId = " + pNums.Module.Content.GetHashCode().ToString() + " AND entityId IN (Select recId FROM pal_Content WHERE title LIKE '%" + safeKeyword + "%' OR contentHTML LIKE '%" + safeKeyword + "%'))) AND isActive = '1' ";
                if (orderBy != string.Empty) interObj.orderClause = orderBy;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "", true, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { outObj = interObj.interList; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return outObj;
        }

        /// <summary>
        /// Product search combining an optional keyword with optional category, type and brand
        /// filters. It is always restricted to active products and returns products as objects.
        /// </summary>
        public static ArrayList SearchProducts(string keyword, int catId, int typeId, int brandId, string orderBy = "", bool userService = false) {
            ArrayList outObj = new ArrayList();
            oInteraction interObj = new oInteraction();
            byte[] interactionData;
            string whereClause = string.Empty;
            try {
                // The active filter opens the clause, so every other filter below is appended with
                // AND.
                whereClause = "isActive = '1'";
                // A non-empty keyword is matched as a substring of name, display, fileName,
                // description or specifications; a match in any one column is enough.
                if (keyword != string.Empty) {
                    string safeKeyword = utils.formatSqlString(keyword);
                    whereClause = whereClause + "AND (name LIKE '%" + safeKeyword + "%'  OR display LIKE '%" + safeKeyword + "%' OR  fileName LIKE '%" + safeKeyword + "%' OR description LIKE '%" + safeKeyword + "%' OR specifications LIKE '%" + safeKeyword + "%') ";
                }
                // Category, type and brand filters apply only to positive ids; 0 or less leaves
                // that column unfiltered. For example, catId 3 with typeId 0 and brandId 0 adds
                // only the catId test.
                if (catId > 0)
                    whereClause = whereClause + "AND (catId = " + catId.ToString() + ") ";
                if (typeId > 0)
                    whereClause = whereClause + "AND (typeId = " + typeId.ToString() + ") ";
                if (brandId > 0)
                    whereClause = whereClause + "AND (brandId = " + brandId.ToString() + ") ";

                //INFO: setup interaction
                interObj.identityField = "recId";
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = typeof(oProduct);
                interObj.whereClause = whereClause;
                if (orderBy != string.Empty) interObj.orderClause = orderBy;

                //INFO: process interaction
                interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "", true, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) {
                    outObj = interObj.interList;
                }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return outObj;
        }

        /// <summary>
        /// Builds display rows for one order. It loads the order's items and, for each item, looks
        /// up its product, the product's category and its brand, copying fields into an
        /// oProductOrder. With one product per item, an order of N items issues up to 1 + 3N
        /// interactions. Items keep the order in which the first fetch returned them.
        /// </summary>
        public static ArrayList FetchProductOrderItems(int orderId, bool userService = false) {
            ArrayList outObj = new ArrayList();
            try {
                //[1]load order items
                ArrayList itemList = xDataAlt.GetTypedByCriteriaSpecific("recId", typeof(oOrderItems), "orderId", orderId.ToString(), "", "", false);
                foreach (oOrderItems itm in itemList) {
                    oProductOrder obj = new oProductOrder();
                    obj.recId = itm.recId;
                    // The price is formatted with two decimals, a .00 ending is removed, the rest
                    // goes through utils.returnFormattedDecimal, and R is prefixed. So 25 gives
                    // 25.00 and then 25, while 12.5 keeps 12.50.
                    obj.priceDisplay = "R" + utils.returnFormattedDecimal((string.Format("{0:0.00}", itm.unitPrice)).Replace(".00", ""), false);
                    obj.productId = itm.productId;
                    obj.qty = itm.qty;
                    // The total is unitPrice times qty, formatted the same way; 12.50 times 2
                    // gives 25.00 and then 25 before utils.returnFormattedDecimal.
                    obj.totalDisplay = "R" + utils.returnFormattedDecimal((string.Format("{0:0.00}", (itm.unitPrice * itm.qty))).Replace(".00", ""), false);
                    obj.unitPrice = itm.unitPrice;
                    //[2]get product
                    foreach (oProduct prd in xDataAlt.GetTypedByCriteriaSpecific("recId", typeof(oProduct), "recId", itm.productId.ToString(), "", "", false)) {
                        obj.name = prd.display;
                        obj.fileName = prd.fileName;
                        //[3]get category
                        foreach (oProductCategory cat in xDataAlt.GetTypedByCriteriaSpecific("recId", typeof(oProductCategory), "recId", prd.catId.ToString(), "", "", false)) {
                            obj.category = cat.category;
                            obj.caption = cat.caption;
                            break;
                        }
                        //[3]get brand
                        foreach (oProductBrand brand in xDataAlt.GetTypedByCriteriaSpecific("recId", typeof(oProductBrand), "recId", prd.brandId.ToString(), "", "", false)) {
                            // Only the first brand returned is used; the break stops after it.
                            obj.brand = brand.brand;
                            break;
                        }
                    }
                    // An item is added even when its product lookup returns nothing. In that case
                    // name, fileName, category, caption and brand stay at their initial values.
                    outObj.Add(obj);
                }
            }
            catch (Exception exception) { throw exception; }
            return outObj;
        }

        #endregion

        #region "Practice Portal"
        /// <summary>
        /// Seeds tariff rates for a plan with one INSERT ... SELECT. Every pal_Procedure row yields
        /// a pal_TariffRate row holding the plan code, the procedure's code and a rate of 0.00.
        /// </summary>
        public static bool CreateRatesForPlan(string planCode, bool userService = false) {
            bool outObj = false;
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = "recId";
                interObj.interactionType = global::framework_library.enums.InteractionType.Save;
                interObj.interType = typeof(oTariffRate);
                interObj.query = "INSERT INTO pal_TariffRate ([planCode] ,[procedureCode] ,[rate]) ";
                // The plan code is formatted and quoted once and appears as a constant column in
                // the SELECT.
                interObj.query = interObj.query + "SELECT '" + utils.formatSqlString(planCode) + "' AS [planCode], code, 0.00 AS [rate] FROM pal_Procedure ";

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "", true, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { outObj = interObj.interSucess; }
                else {
                    // A failed reply with no exception messages returns false instead of throwing;
                    // only reported messages become an exception.
                    if (interObj.interExceptions.Count > 0) {
                        Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                        throw exception;
                    }
                }
            }
            catch (Exception exception) { throw exception; }
            return outObj;
        }

        /// <summary>
        /// Sets the rate for one procedure code, either in one plan or, when planCode is empty, in
        /// every plan that has that procedure.
        /// </summary>
        public static bool UpdateRates(string planCode, string procedureCode, decimal rate, bool userService = false) {
            bool outObj = false;
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = "recId";
                interObj.interactionType = global::framework_library.enums.InteractionType.Update;
                interObj.interType = typeof(oTariffRate);
                // The invariant culture fixes the decimal point, so a rate of 150.5 is written as
                // 150.5 whatever the server locale is.
                interObj.query = "UPDATE pal_TariffRate SET rate = " + rate.ToString(System.Globalization.CultureInfo.InvariantCulture) + " ";
                interObj.query = interObj.query + "WHERE procedureCode = '" + utils.formatSqlString(procedureCode) + "' ";
                if (planCode != string.Empty) { interObj.query = interObj.query + "AND planCode = '" + utils.formatSqlString(planCode) + "' "; }


                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "", true, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { outObj = interObj.interSucess; }
                else {
                    if (interObj.interExceptions.Count > 0) {
                        Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                        throw exception;
                    }
                }
            }
            catch (Exception exception) { throw exception; }
            return outObj;
        }

        /// <summary>
        /// Sums pal_Sales amounts, excluding itemType QT and keeping only visible, non-draft rows.
        /// It covers all items when surfaceItemId is 0, or one item otherwise, optionally up to an
        /// end date.
        /// </summary>
        public static decimal GetSalesBalance(int surfaceItemId = 0, DateTime? endDate = null, bool userService = false) {
            decimal outObj = 0m;
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = "recId";
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = typeof(oAccount);
                if (surfaceItemId == 0) { interObj.query = "SELECT SUM(amount) As Balance FROM pal_Sales Where itemType <> 'QT' AND isVisible = 1 AND isDraft = 0 "; }
                else { interObj.query = "SELECT SUM(amount) As Balance FROM pal_Sales Where surfaceItemId = " + surfaceItemId.ToString() + " AND itemType <> 'QT'  AND isVisible = 1 AND isDraft = 0 "; }

                // The end date is moved forward one day and compared with <, so every time on the
                // end date itself is included. An end date of day D keeps dateOfService values
                // before the start of day D plus one.
                if (endDate != null) interObj.query = interObj.query + " AND dateOfService < '" + utils.fixDate(((DateTime)endDate).AddDays(1)) + "'";

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "", false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                // Success is judged by the presence of a row rather than by interSucess. A SUM
                // over no rows returns NULL, which converts to an empty string, so TryParse fails
                // and the balance is 0.
                if (interObj.interSet.Tables.Count > 0 && interObj.interSet.Tables[0].Rows.Count > 0) {
                    Decimal.TryParse((Convert.ToString(interObj.interSet.Tables[0].Rows[0][0])),  out outObj);
                }
                else {
                    // With no table or no row and no exception messages, 0 is returned without an
                    // error.
                    if (interObj.interExceptions.Count > 0) {
                        Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                        throw exception;
                    }
                }
            }
            catch (Exception exception) { throw exception; }
            return outObj;
        }

        /// <summary>
        /// Computes the next sales receipt number as the highest receiptNo in pal_Sales plus one,
        /// raised to the setup's saleRCTNextNum when that is larger.
        /// </summary>
        public static int GetNextRecNoSales(bool userService = false) {
            int iInvNo = 0;
            oInteraction interObj = new oInteraction();
            try {

                //load next rec no
                interObj.identityField = "recId";
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = typeof(oSales);
                // IsNull turns an empty table into 0, so the first receipt number is 1 before the
                // setup floor applies.
                interObj.query = "SELECT IsNull(Max(receiptNo), 0) + 1 As InvNo FROM pal_Sales ";

                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "", false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSet.Tables.Count > 0 && interObj.interSet.Tables[0].Rows.Count > 0) {

                    Int32.TryParse((Convert.ToString(interObj.interSet.Tables[0].Rows[0][0])), out iInvNo);

                    oSetup setupObj = handler.ReturnSetup(false);
                    // The setup value acts as a floor: a maximum of 41 gives 42, but with
                    // saleRCTNextNum 100 the result is 100. The setup is read only when a row came
                    // back.
                    if (iInvNo < setupObj.saleRCTNextNum) iInvNo = setupObj.saleRCTNextNum;
                }
                else {
                    if (interObj.interExceptions.Count > 0) {
                        Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                        throw exception;
                    }
                }
            }
            catch (Exception exception) { throw exception; }
            return iInvNo;
        }

        /// <summary>
        /// Gets the next document number for itemType from sp_GetInvoiceNoSales, then raises it to
        /// the setup floor for that type.
        /// </summary>
        public static int GetInvoiceNoSales(string itemType, bool userService = false) {
            DataTable dt = new DataTable();
            int iInvNo = 0;
            try {
                // setup parameter
                List<oDynamicParam> parameters = new List<oDynamicParam>();
                parameters.Add(new oDynamicParam { paramDisplayName = "ItemType", paramObject = itemType });

                //INFO: setup interaction
                oInteraction interObj = new oInteraction();
                interObj.identityField = "recId";
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = typeof(oSales);
                interObj.interStoredProc = true;
                interObj.interStoredProcName = "sp_GetInvoiceNoSales";
                interObj.interStoredProcParams = parameters;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "pal_", false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) {
                    dt = interObj.interSet.Tables[0];
                    // The first cell of the first row holds the number, so the procedure must
                    // return at least one row.
                    iInvNo = Convert.ToInt32(dt.Rows[0][0]);

                    oSetup setupObj = handler.ReturnSetup(false);
                    // QT, TI and CN each have their own setup floor: saleQTENextNum,
                    // saleINVNextNum and saleCRNNextNum. Any other itemType keeps the procedure's
                    // number unchanged.
                    switch (itemType) {
                        case "QT":
                            if (iInvNo < setupObj.saleQTENextNum) iInvNo = setupObj.saleQTENextNum;
                            break;
                        case "TI":
                            if (iInvNo < setupObj.saleINVNextNum) iInvNo = setupObj.saleINVNextNum;
                            break;
                        case "CN":
                            if (iInvNo < setupObj.saleCRNNextNum) iInvNo = setupObj.saleCRNNextNum;
                            break;
                    }
                }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return iInvNo;
        }

        /// <summary>
        /// Returns the next sales sequence for a service date and surfaceItemId from
        /// sp_GetNextSequenceSales.
        /// </summary>
        public static int GetNextSequenceSales(DateTime dtDateOfService, int surfaceItemId, bool userService = false) {
            DataTable dt = new DataTable();
            // 1 is only the starting value; a successful reply overwrites it with the first cell,
            // and a failure throws.
            int iSeq = 1;
            try {
                // setup parameter
                List<oDynamicParam> parameters = new List<oDynamicParam>();
                parameters.Add(new oDynamicParam { paramDisplayName = "serviceDate", paramObject = dtDateOfService });
                parameters.Add(new oDynamicParam { paramDisplayName = "surfaceItemId", paramObject = surfaceItemId });

                //INFO: setup interaction
                oInteraction interObj = new oInteraction();
                interObj.identityField = "recId";
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = typeof(oAccount);
                interObj.interStoredProc = true;
                interObj.interStoredProcName = "sp_GetNextSequenceSales";
                interObj.interStoredProcParams = parameters;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "pal_", false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) {
                    dt = interObj.interSet.Tables[0];
                    iSeq = Convert.ToInt32(dt.Rows[0][0]);
                }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return iSeq;
        }

        /// <summary>
        /// Returns the next quote sequence for a service date and surfaceItemId from
        /// sp_GetNextSequenceQuote, read from the first cell of the first table.
        /// </summary>
        public static int GetNextSequenceQuote(DateTime dtDateOfService, int surfaceItemId, bool userService = false) {
            DataTable dt = new DataTable();
            int iSeq = 1;
            try {
                // setup parameter
                List<oDynamicParam> parameters = new List<oDynamicParam>();
                parameters.Add(new oDynamicParam { paramDisplayName = "serviceDate", paramObject = dtDateOfService });
                parameters.Add(new oDynamicParam { paramDisplayName = "surfaceItemId", paramObject = surfaceItemId });

                //INFO: setup interaction
                oInteraction interObj = new oInteraction();
                interObj.identityField = "recId";
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = typeof(oAccount);
                interObj.interStoredProc = true;
                interObj.interStoredProcName = "sp_GetNextSequenceQuote";
                interObj.interStoredProcParams = parameters;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "pal_", false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) {
                    dt = interObj.interSet.Tables[0];
                    iSeq = Convert.ToInt32(dt.Rows[0][0]);
                }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return iSeq;
        }

        /// <summary>
        /// Gets the next quote number from sp_GetQuoteNoSales and raises it to saleQTENextNum when
        /// that is larger, matching the QT case of GetInvoiceNoSales.
        /// </summary>
        public static int GetQuoteNoSales(bool userService = false) {
            DataTable dt = new DataTable();
            int iInvNo = 0;

            try {
                // setup parameter
                List<oDynamicParam> parameters = new List<oDynamicParam>();

                //INFO: setup interaction
                oInteraction interObj = new oInteraction();
                interObj.identityField = "recId";
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = typeof(oSales);
                interObj.interStoredProc = true;
                interObj.interStoredProcName = "sp_GetQuoteNoSales";
                // An empty parameter list is sent, so the procedure receives no arguments from
                // this call.
                interObj.interStoredProcParams = parameters;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "pal_", false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) {
                    dt = interObj.interSet.Tables[0];
                    iInvNo = Convert.ToInt32(dt.Rows[0][0]);

                    oSetup setupObj = handler.ReturnSetup(false);
                    if (iInvNo < setupObj.saleQTENextNum) iInvNo = setupObj.saleQTENextNum;
                }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return iInvNo;
        }

        /// <summary>
        /// Fetches sales rows for a surfaceItemId, type, date range and statuses through
        /// sp_GetSalesData. The dates and statuses are passed as strings, exactly as the caller
        /// formatted them.
        /// </summary>
        public static DataTable GetSalesData(int surfaceItemId, string type, string from, string to, string statuses, bool useService = false) {
            DataTable dtResult = new DataTable();
            oInteraction interObj = new oInteraction();
            try {
                // setup parameter
                List<oDynamicParam> parameters = new List<oDynamicParam>();
                parameters.Add(new oDynamicParam { paramDisplayName = "SurfaceItemID", paramObject = surfaceItemId });
                parameters.Add(new oDynamicParam { paramDisplayName = "Type", paramObject = type });
                parameters.Add(new oDynamicParam { paramDisplayName = "DateFrom", paramObject = from });
                parameters.Add(new oDynamicParam { paramDisplayName = "DateTo", paramObject = to });
                parameters.Add(new oDynamicParam { paramDisplayName = "Statuses", paramObject = statuses });

                //INFO: setup interaction
                interObj.identityField = "recId";
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = typeof(oSales);
                interObj.interStoredProc = true;
                interObj.interStoredProcName = "sp_GetSalesData";
                interObj.interStoredProcParams = parameters;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "pal_", false, useService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                // A reply with no tables, or with a first table that has no rows, returns an empty
                // DataTable with no columns, unless exception messages were reported.
                if (interObj.interSet.Tables.Count > 0 && interObj.interSet.Tables[0].Rows.Count > 0) {
                    dtResult = interObj.interSet.Tables[0];
                }
                else {
                    if (interObj.interExceptions.Count > 0) {
                        Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                        throw exception;
                    }
                }
            }
            catch (Exception exception) { throw exception; }
            return dtResult;
        }

        /// <summary>
        /// Runs sp_GetSubjectivesBySurfaceItemId for one surfaceItemId and returns the first table,
        /// with surfaceItemId as the identity field.
        /// </summary>
        public static DataTable GetSubjectivesBySurfaceItemId(int surfaceItemId) {
            DataTable dtOut = new DataTable();
            oInteraction interObj = new oInteraction();
            try {

                //INFO: setup interaction
                List<oDynamicParam> StoredProcParams = new List<oDynamicParam>();
                oDynamicParam surfaceItemIdParam = new oDynamicParam();
                surfaceItemIdParam.paramObject = surfaceItemId;
                surfaceItemIdParam.paramDisplayName = "surfaceItemId";
                StoredProcParams.Add(surfaceItemIdParam);

                interObj.identityField = "surfaceItemId";
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = typeof(ovMedicalPatientSubjectiveDetails);
                interObj.interStoredProc = true;
                interObj.interStoredProcName = "sp_GetSubjectivesBySurfaceItemId";
                interObj.interStoredProcParams = StoredProcParams;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                // The service flag is the literal false, so this request always runs through
                // dynamicInteraction in-process.
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "pal_", false, false);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { dtOut = interObj.interSet.Tables[0]; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dtOut;
        }

        /// <summary>
        /// Runs sp_GetSubjectivesAndNotesBySurfaceItemId for one surfaceItemId and returns the
        /// first table. Like the previous method, it always runs in-process.
        /// </summary>
        public static DataTable GetSubjectivesAndNotesBySurfaceItemId(int surfaceItemId) {
            DataTable dtOut = new DataTable();
            oInteraction interObj = new oInteraction();
            try {

                //INFO: setup interaction
                List<oDynamicParam> StoredProcParams = new List<oDynamicParam>();
                oDynamicParam surfaceItemIdParam = new oDynamicParam();
                surfaceItemIdParam.paramObject = surfaceItemId;
                surfaceItemIdParam.paramDisplayName = "surfaceItemId";
                StoredProcParams.Add(surfaceItemIdParam);

                interObj.identityField = "surfaceItemId";
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = typeof(ovMedicalPatientSubjectiveDetails);
                interObj.interStoredProc = true;
                interObj.interStoredProcName = "sp_GetSubjectivesAndNotesBySurfaceItemId";
                interObj.interStoredProcParams = StoredProcParams;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "pal_", false, false);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { dtOut = interObj.interSet.Tables[0]; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dtOut;
        }

        /// <summary>
        /// Sums pal_Account amounts for one surfaceItemId, leaving out rows whose procedureType is
        /// PA or CA.
        /// </summary>
        public static decimal GetAccountBalance(int surfaceItemId, bool userService = false) {
            decimal outObj = 0m;
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = "recId";
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = typeof(oAccount);
                interObj.query = "SELECT SUM(amount) As Balance FROM pal_Account Where surfaceItemId = " + surfaceItemId.ToString() + " AND procedureType <> 'PA' AND procedureType <> 'CA' ";

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "", false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                // As with GetSalesBalance, a missing row or a NULL sum yields 0 through TryParse,
                // and only reported exception messages cause an error.
                if (interObj.interSet.Tables.Count > 0 && interObj.interSet.Tables[0].Rows.Count > 0) {
                    Decimal.TryParse((Convert.ToString(interObj.interSet.Tables[0].Rows[0][0])), out outObj);
                }
                else {
                    if (interObj.interExceptions.Count > 0) {
                        Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                        throw exception;
                    }
                }
            }
            catch (Exception exception) { throw exception; }
            return outObj;
        }

        /// <summary>
        /// Runs sp_DebtorsAgeReport with a service date and a balance filter and returns its first
        /// table.
        /// </summary>
        public static DataTable CreateDebtorsAgeReport(DateTime serviceDate, int filter, bool userService = false) {
            DataTable dtResult = new DataTable();
            oInteraction interObj = new oInteraction();
            try {
                // setup parameter
                List<oDynamicParam> parameters = new List<oDynamicParam>();
                parameters.Add(new oDynamicParam { paramDisplayName = "ServiceDate", paramObject = serviceDate });
                parameters.Add(new oDynamicParam { paramDisplayName = "BalanceFilter", paramObject = filter });

                //INFO: setup interaction
                interObj.identityField = "recId";
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = typeof(oAccount);
                interObj.interStoredProc = true;
                interObj.interStoredProcName = "sp_DebtorsAgeReport";
                interObj.interStoredProcParams = parameters;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "pal_", false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { dtResult = interObj.interSet.Tables[0]; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dtResult;
        }

        /// <summary>
        /// Runs sp_DebtorsAgeReportResult with the same two parameters as CreateDebtorsAgeReport
        /// and returns its first table.
        /// </summary>
        public static DataTable CreateDebtorsAgeReportResult(DateTime serviceDate, int filter, bool userService = false) {
            DataTable dtResult = new DataTable();
            oInteraction interObj = new oInteraction();
            try {
                // setup parameter
                List<oDynamicParam> parameters = new List<oDynamicParam>();
                parameters.Add(new oDynamicParam { paramDisplayName = "ServiceDate", paramObject = serviceDate });
                parameters.Add(new oDynamicParam { paramDisplayName = "BalanceFilter", paramObject = filter });

                //INFO: setup interaction
                interObj.identityField = "recId";
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = typeof(oAccount);
                interObj.interStoredProc = true;
                interObj.interStoredProcName = "sp_DebtorsAgeReportResult";
                interObj.interStoredProcParams = parameters;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "pal_", false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { dtResult = interObj.interSet.Tables[0]; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dtResult;
        }

        /// <summary>
        /// Runs sp_DebtorsAssistedReportResult without assigning a parameter list and returns its
        /// first table.
        /// </summary>
        public static DataTable CreateDebtorsAssistedReportResult(bool userService = false) {
            DataTable dtResult = new DataTable();
            oInteraction interObj = new oInteraction();
            try {
                //INFO: setup interaction
                interObj.identityField = "recId";
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = typeof(oAccount);
                interObj.interStoredProc = true;
                interObj.interStoredProcName = "sp_DebtorsAssistedReportResult";

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "pal_", false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) { dtResult = interObj.interSet.Tables[0]; }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return dtResult;
        }

        /// <summary>
        /// Computes the next invoice number as the highest invoiceNo in pal_Account plus one, or 1
        /// for an empty table. Unlike the sales numbers, no setup floor is applied.
        /// </summary>
        public static int GetNextInvNo(bool userService = false) {
            int iInvNo = 0;
            oInteraction interObj = new oInteraction();
            try {
                //load account
                interObj.identityField = "recId";
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = typeof(oAccount);
                interObj.query = "SELECT IsNull(Max(invoiceNo), 0) + 1 As InvNo FROM pal_Account ";

                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "", false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSet.Tables.Count > 0 && interObj.interSet.Tables[0].Rows.Count > 0) {
                    Int32.TryParse((Convert.ToString(interObj.interSet.Tables[0].Rows[0][0])), out iInvNo);
                }
                else {
                    if (interObj.interExceptions.Count > 0) {
                        Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                        throw exception;
                    }
                }
            }
            catch (Exception exception) { throw exception; }
            return iInvNo;
        }

        /// <summary>
        /// Computes the next receipt number as the highest receiptNo in pal_Account plus one, or 1
        /// for an empty table, with no setup floor.
        /// </summary>
        public static int GetNextRecNo(bool userService = false) {
            int iInvNo = 0;
            oInteraction interObj = new oInteraction();
            try {
                //load account
                interObj.identityField = "recId";
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = typeof(oAccount);
                interObj.query = "SELECT IsNull(Max(receiptNo), 0) + 1 As InvNo FROM pal_Account ";

                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "", false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSet.Tables.Count > 0 && interObj.interSet.Tables[0].Rows.Count > 0) {
                    Int32.TryParse((Convert.ToString(interObj.interSet.Tables[0].Rows[0][0])), out iInvNo);
                }
                else {
                    if (interObj.interExceptions.Count > 0) {
                        Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                        throw exception;
                    }
                }
            }
            catch (Exception exception) { throw exception; }
            return iInvNo;
        }

        /// <summary>
        /// Gets an invoice number from sp_GetInvoiceNo for a service date, surfaceItemId,
        /// placeOfService and icd10 value, read from the first cell of the first table.
        /// </summary>
        public static int GetInvoiceNo(DateTime dtDateOfService, int surfaceItemId, int placeOfService, string icd10, bool userService = false) {
            DataTable dt = new DataTable();
            int iInvNo = 0;
            try {
                // setup parameter
                List<oDynamicParam> parameters = new List<oDynamicParam>();
                parameters.Add(new oDynamicParam { paramDisplayName = "serviceDate", paramObject = dtDateOfService });
                parameters.Add(new oDynamicParam { paramDisplayName = "surfaceItemId", paramObject = surfaceItemId });
                parameters.Add(new oDynamicParam { paramDisplayName = "placeOfService", paramObject = placeOfService });
                parameters.Add(new oDynamicParam { paramDisplayName = "icd10", paramObject = icd10 });

                //INFO: setup interaction
                oInteraction interObj = new oInteraction();
                interObj.identityField = "recId";
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = typeof(oAccount);
                interObj.interStoredProc = true;
                interObj.interStoredProcName = "sp_GetInvoiceNo";
                interObj.interStoredProcParams = parameters;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "pal_", false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) {
                    dt = interObj.interSet.Tables[0];
                    iInvNo = Convert.ToInt32(dt.Rows[0][0]);
                }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return iInvNo;
        }

        /// <summary>
        /// Returns the next sequence for a service date and surfaceItemId from sp_GetNextSequence;
        /// a successful reply overwrites the starting 1.
        /// </summary>
        public static int GetNextSequence(DateTime dtDateOfService, int surfaceItemId, bool userService = false) {
            DataTable dt = new DataTable();
            int iSeq = 1;
            try {
                // setup parameter
                List<oDynamicParam> parameters = new List<oDynamicParam>();
                parameters.Add(new oDynamicParam { paramDisplayName = "serviceDate", paramObject = dtDateOfService });
                parameters.Add(new oDynamicParam { paramDisplayName = "surfaceItemId", paramObject = surfaceItemId });

                //INFO: setup interaction
                oInteraction interObj = new oInteraction();
                interObj.identityField = "recId";
                interObj.interactionType = global::framework_library.enums.InteractionType.Fetch;
                interObj.interType = typeof(oAccount);
                interObj.interStoredProc = true;
                interObj.interStoredProcName = "sp_GetNextSequence";
                interObj.interStoredProcParams = parameters;

                //INFO: process interaction
                byte[] interactionData = utils.ObjectToByteArray(interObj);
                interactionData = ProcesDynamicInteraction(interactionData, _ConnectionKey, false, "pal_", false, userService);
                interObj = (global::framework_library.oInteraction)utils.ByteArrayToObject(interactionData);
                if (interObj.interSucess) {
                    dt = interObj.interSet.Tables[0];
                    iSeq = Convert.ToInt32(dt.Rows[0][0]);
                }
                else {
                    Exception exception = new Exception(String.Join(",", interObj.interExceptions.ToArray()), new Exception(""));
                    throw exception;
                }
            }
            catch (Exception exception) { throw exception; }
            return iSeq;
        }
        #endregion
    }
}
