/*
 * Builds SELECT requests for a mapped Type as oInteraction objects and returns their rows, either
 * as an ArrayList of typed objects or as a DataTable. Each public method sets the identity field,
 * the interaction type, the Type, a WHERE clause built from comma-separated criteria names and
 * values, and an optional order clause, then hands the object to ProcesDynamicInteraction. That
 * helper either processes it in process with dynamicInteraction or serializes it to bytes and
 * sends it through Iframework_serviceClient, returning the processed interaction. Typed methods
 * request a collection and read interList, while the table methods request a data set and read its
 * first table. A result whose interSucess is false becomes an Exception carrying its joined error
 * messages.
 */
using framework_business.framework_service;
using framework_library;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace framework_business
{
    public partial class xData
    {
        /// <summary>
        /// Default for every tablePrefix parameter below; it is only passed through to the
        /// processor, so a caller that supplies its own prefix replaces it for that call.
        /// </summary>
        private const string _tablePrefix = "pal_";

        /// <summary>
        /// Runs one prepared interaction and returns the processed copy, which replaces the
        /// caller's variable; results and errors are read from the returned object, not from the
        /// one passed in. isCollection chooses where results land: callers that pass true read
        /// interList, callers that pass false read interSet. Every caller in this file passes false
        /// for isTransactional.
        /// </summary>
        private static oInteraction ProcesDynamicInteraction(oInteraction interaction, string connectionKey, bool isTransactional = false, string tablePrefix = _tablePrefix, bool isCollection = false, bool userService = false)
        {
            oInteraction processedInteraction = null;
            try
            {
                // The service path must round-trip the interaction through bytes with
                // utils.ObjectToByteArray and utils.ByteArrayToObject, so oInteraction and
                // whatever it holds has to survive that serialization; the local path passes the
                // object straight in.
                if (userService)
                {
                    //Convert to byte[]
                    byte[] byteInteraction = utils.ObjectToByteArray(interaction);

                    //Open service client
                    Iframework_serviceClient serviceProxy = new Iframework_serviceClient("Iframework_service");
                    // The client is built from the endpoint configuration named
                    // "Iframework_service", so that entry must exist in the application's
                    // configuration for userService calls to work; the same five arguments as the
                    // local path travel with the bytes.
                    byteInteraction = serviceProxy.ProcessInteraction(byteInteraction, connectionKey, isTransactional, tablePrefix, isCollection);
                    // Close runs only when ProcessInteraction returns normally; if the call
                    // throws, control jumps to the catch below before this line.
                    serviceProxy.Close();

                    //Convert to object
                    processedInteraction = (oInteraction)utils.ByteArrayToObject(byteInteraction);
                }
                else
                {

                    // A new dynamicInteraction is created for each call, so no processor state is
                    // shared between requests made through this helper.
                    dynamicInteraction daModel = new dynamicInteraction();
                    processedInteraction = daModel.ProcessInteraction(interaction, connectionKey, isTransactional, tablePrefix, isCollection);

                }


            }
            catch (Exception ex)
            {
                throw ex;
            }

            return processedInteraction;
        }

        /// <summary>
        /// Turns a comma-separated value list into a quoted SQL IN list: "x, y" becomes 'x', 'y'
        /// after each trimmed item passes through utils.formatSqlString. An empty string still
        /// yields one item, giving a single pair of quotes.
        /// </summary>
        private static string BuildInValueList(string valueList)
        {
            // Splitting on commas means a value that itself contains a comma cannot be expressed;
            // it always becomes two items.
            string[] items = valueList.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                // Trimming here means the spaces after commas in "A, B" do not end up inside the
                // quoted values.
                items[i] = "'" + utils.formatSqlString(items[i].Trim()) + "'";
            }
            // Items are joined with comma plus space; callers wrap the result in IN ( ... )
            // themselves.
            return string.Join(", ", items);
        }

        /// <summary>
        /// Returns every row of the mapped Type as typed objects, with no WHERE clause, optionally
        /// ordered, using the class's _ConnectionKey.
        /// </summary>
        public static ArrayList GetTypedCollection(string identityField, Type type, string orderBy = "", string tablePrefix = _tablePrefix, bool userService = false)
        {
            //Get elements
            ArrayList elements = new ArrayList();

            try
            {
                //Config interaction
                oInteraction interaction = new oInteraction();
                interaction.identityField = identityField;
                interaction.interactionType = framework_library.enums.InteractionType.SELECT;
                interaction.interType = type;
                // An empty orderBy leaves orderClause untouched rather than writing an empty
                // string into it.
                if (orderBy != string.Empty)
                {
                    interaction.orderClause = orderBy;
                }

                //Process interaction
                interaction = ProcesDynamicInteraction(interaction, _ConnectionKey, false, tablePrefix, true, userService);

                // On success the returned list is the processor's own interList, not a copy built
                // here.
                if (interaction.interSucess) elements = interaction.interList;
                else
                {
                    // All messages the processor collected are joined with commas into one
                    // message, with an inner Exception that has an empty message; the catch below
                    // rethrows it to the caller.
                    Exception internalEx = new Exception(String.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw internalEx;
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }

            return elements;
        }

        /// <summary>
        /// Equality-style search returning typed objects. criteriaNameList and criteriaValueList
        /// are parallel comma-separated lists matched by position, and both special name prefixes
        /// (~ISNULL, ~ISNOTNULL, ~DATEONLY) and value prefixes (~&lt;&gt;, ~&lt;=, ~&gt;=, ~(),
        /// ~&lt;, ~&gt;) are understood. Conditions are joined with AND. Only this method accepts
        /// connectionKey; a null or empty value falls back to _ConnectionKey.
        /// </summary>
        public static ArrayList GetTypedByCriteriaSpecific(string identityField, Type type, string criteriaNameList, string criteriaValueList, string orderBy = "", string tablePrefix = _tablePrefix, bool userService = false, string connectionKey = null)
        {
            //Get elements
            ArrayList elements = new ArrayList();

            try
            {
                //Config interaction
                oInteraction interaction = new oInteraction();
                interaction.identityField = identityField;
                interaction.interactionType = framework_library.enums.InteractionType.SELECT;
                interaction.interType = type;

                // When both lists are empty no WHERE clause is set and all rows come back. If
                // either is non-empty the name list is dereferenced next, so a null name list
                // throws at Contains.
                if (criteriaValueList != string.Empty || criteriaNameList != string.Empty)
                {
                    // A comma in the name list selects the positional multi-criteria path; a
                    // single name instead treats a comma in the value list as an IN list.
                    if (criteriaNameList.Contains(","))
                    {
                        // Names and values are split on commas only and not trimmed, so "A, B"
                        // yields a second name with a leading space that goes into the SQL as
                        // written.
                        string[] criteriaArrayName = criteriaNameList.Split(char.Parse(","));
                        string[] criteriaArrayValue = criteriaValueList.Split(char.Parse(","));

                        // a is the 1-based position of the current name; the inner loop counts b
                        // through the values and uses only the value whose position equals a.
                        // Values beyond the last name are ignored, and a name with no value at its
                        // position adds no condition.
                        int a = 0;



                        // For each name, fieldWithIfNull holds the SQL expression that the
                        // condition will compare, starting as the raw name and rewritten by the
                        // prefix checks below.
                        foreach (string cArrayName in criteriaArrayName)
                        {
                            string fieldWithIfNull = cArrayName;
                            // Requires at least one character after the seven-character prefix.
                            // The text between prefix and the first '|' is the fallback value and
                            // the part after it is the column, so nulls[1] must exist or indexing
                            // throws.
                            if (cArrayName.Length > 7 && cArrayName.Substring(0, 7) == "~ISNULL")
                            {
                                //"~ISNULL0|Remittances.RemittanceInv
                                string[] nulls = fieldWithIfNull.Split('|');
                                // Strips "~ISNULL" from the first piece: for "~ISNULL0|T.Col" the
                                // pieces are "~ISNULL0" and "T.Col", and nulls[0] becomes "0".
                                nulls[0] = nulls[0].Substring(7);
                                // Continuing that example, the expression becomes
                                // ISNULL(T.Col,'0'); the fallback is quoted but not passed through
                                // utils.formatSqlString.
                                fieldWithIfNull = "ISNULL(" + nulls[1] + ",'" + nulls[0] + "')";
                            }
                            // "~ISNOTNULLT.Col" becomes "T.Col IS NOT NULL", a complete condition
                            // on its own; to emit it without a comparison the matching value must
                            // be empty (see the branch further down).
                            if (cArrayName.Length > 10 && cArrayName.Substring(0, 10) == "~ISNOTNULL")
                            {
                                //"~ISNOTNULL<column>"
                                fieldWithIfNull = $"{cArrayName.Substring(10)} IS NOT NULL";
                            }
                            // "~DATEONLYT.Col" becomes CAST(T.Col AS DATE), so a value such as a
                            // date string is compared against the date part only.
                            if (cArrayName.Length > 9 && cArrayName.Substring(0, 9) == "~DATEONLY")
                            {
                                //"~DATEONLY<column>" - datetime column with value only by date "09/10/2019"
                                fieldWithIfNull = "CAST(" + cArrayName.Substring(9) + " AS DATE)";
                            }
                            // Incremented before the value scan, so the first name pairs with b ==
                            // 1, the first value.
                            a++;
                            int b = 0;
                            // This scan is linear for each name, so matching costs names times
                            // values comparisons; the break after a match stops it early.
                            foreach (string cArrayValue in criteriaArrayValue)
                            {
                                b++;
                                if (b == a)
                                {
                                    // Operator prefixes are only looked for in values longer than
                                    // one character, which also makes the two-character Substring
                                    // calls below in range.
                                    if (cArrayValue.Length > 1)
                                    {
                                        // The three-character prefixes are tested before "~<" and
                                        // "~>" because "~<>" and "~<=" also start with "~<" and
                                        // "~>=" with "~>"; moving the short checks first would
                                        // turn "~<>5" into a less-than on ">5". Example: name
                                        // "Qty", value "~>=10" gives Qty >= '10' when
                                        // formatSqlString leaves "10" unchanged.
                                        if (cArrayValue.Length > 2 && cArrayValue.Substring(0, 3) == "~<>")
                                        {
                                            interaction.whereClause += fieldWithIfNull + " <> '" + utils.formatSqlString(cArrayValue.Substring(3)) + "' ";
                                        }
                                        else if (cArrayValue.Length > 2 && cArrayValue.Substring(0, 3) == "~<=")
                                        {
                                            interaction.whereClause += fieldWithIfNull + " <= '" + utils.formatSqlString(cArrayValue.Substring(3)) + "' ";
                                        }
                                        else if (cArrayValue.Length > 2 && cArrayValue.Substring(0, 3) == "~>=")
                                        {
                                            interaction.whereClause += fieldWithIfNull + " >= '" + utils.formatSqlString(cArrayValue.Substring(3)) + "' ";
                                        }
                                        else if (cArrayValue.Length > 2 && cArrayValue.Substring(0, 3) == "~()")
                                        {
                                            // "~()a|b|c" turns into Col IN ('a', 'b', 'c'): items
                                            // after the prefix are split on '|' because commas
                                            // already separate criteria, and each item is quoted
                                            // separately.
                                            interaction.whereClause += fieldWithIfNull + " IN (";
                                            string valueArray = string.Empty;
                                            // Items are not trimmed here, unlike BuildInValueList,
                                            // so spaces around '|' stay inside the quoted values.
                                            foreach (string itemArrayValue in cArrayValue.Substring(3).Split('|'))
                                            {
                                                if (valueArray == string.Empty) valueArray = "'" + utils.formatSqlString(itemArrayValue) + "'";
                                                else valueArray += ", '" + utils.formatSqlString(itemArrayValue) + "'";
                                            }
                                            interaction.whereClause += valueArray + ")";
                                        }
                                        else if (cArrayValue.Substring(0, 2) == "~<")
                                        {
                                            // Reached for values starting "~<" that matched none
                                            // of the longer prefixes; exactly "~<" compares
                                            // against an empty quoted string.
                                            interaction.whereClause += fieldWithIfNull + " < '" + utils.formatSqlString(cArrayValue.Substring(2)) + "' ";
                                        }
                                        else if (cArrayValue.Substring(0, 2) == "~>")
                                        {
                                            interaction.whereClause += fieldWithIfNull + " > '" + utils.formatSqlString(cArrayValue.Substring(2)) + "' ";
                                        }
                                        else
                                        {
                                            // Any other value of two or more characters is
                                            // compared for equality as written, including values
                                            // that start with "~" but match no known prefix.
                                            interaction.whereClause += fieldWithIfNull + " = '" + utils.formatSqlString(cArrayValue) + "' ";
                                        }
                                    }
                                    else if (cArrayValue.Length > 0 || !cArrayName.StartsWith("~ISNOTNULL"))
                                    {
                                        // Values of zero or one character are compared for
                                        // equality, except an empty value under a ~ISNOTNULL name,
                                        // which goes to the branch below; a one-character value
                                        // under ~ISNOTNULL still gets "= '...'" appended.
                                        interaction.whereClause += fieldWithIfNull + " = '" + utils.formatSqlString(cArrayValue) + "' ";
                                    }
                                    else
                                    {
                                        // Emits the bare IS NOT NULL expression with no
                                        // comparison, which is why ~ISNOTNULL criteria need an
                                        // empty value at their position.
                                        interaction.whereClause += fieldWithIfNull + " ";
                                    }
                                    // The separator is added after every condition but the one for
                                    // the last name. Example: names "A,B", values "1,~<>2" give A
                                    // = '1'  AND B <> '2' (given formatSqlString leaves the values
                                    // unchanged).
                                    if (a != criteriaArrayName.Length) interaction.whereClause += " AND ";
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Single-name path: "Status" with "A, B" gives Status IN ('A', 'B');
                        // without a comma it is a plain equality. Operator prefixes are not
                        // interpreted on this path.
                        if (criteriaValueList.Contains(",")) interaction.whereClause = criteriaNameList + " IN (" + BuildInValueList(criteriaValueList) + ") ";
                        else interaction.whereClause = criteriaNameList + " = '" + utils.formatSqlString(criteriaValueList) + "' ";
                    }
                }
                if (orderBy != string.Empty)
                {
                    interaction.orderClause = orderBy;
                }
                // The override applies only to this call's processing; every other method here
                // always uses _ConnectionKey.
                string connKey = (string.IsNullOrEmpty(connectionKey)) ? _ConnectionKey : connectionKey;
                //Process interaction
                interaction = ProcesDynamicInteraction(interaction, connKey, false, tablePrefix, true, userService);

                // Same success and failure handling as GetTypedCollection: interList on success,
                // otherwise one Exception with the joined messages.
                if (interaction.interSucess) elements = interaction.interList;
                else
                {
                    Exception internalEx = new Exception(String.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw internalEx;
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }

            return elements;
        }

        /// <summary>
        /// Same positional AND search as GetTypedByCriteriaSpecific, but with an optional row cap
        /// and a smaller prefix set: only ~ISNULL among name prefixes, and no special handling of
        /// empty values.
        /// </summary>
        public static ArrayList GetTypedByCriteriaSpecificTop(string identityField, Type type, string criteriaNameList, string criteriaValueList, string orderBy = "", int recordCount = 0, string tablePrefix = _tablePrefix, bool userService = false)
        {
            //Get elements
            ArrayList elements = new ArrayList();

            try
            {
                //Config interaction
                oInteraction interaction = new oInteraction();
                // Zero or a negative count leaves interRecordLimit unset, so the cap is applied
                // only for a positive recordCount.
                if (recordCount > 0) interaction.interRecordLimit = recordCount;
                interaction.identityField = identityField;
                interaction.interactionType = framework_library.enums.InteractionType.SELECT;
                interaction.interType = type;

                if (criteriaValueList != string.Empty || criteriaNameList != string.Empty)
                {
                    if (criteriaNameList.Contains(","))
                    {
                        string[] criteriaArrayName = criteriaNameList.Split(char.Parse(","));
                        string[] criteriaArrayValue = criteriaValueList.Split(char.Parse(","));

                        int a = 0;

                        foreach (string cArrayName in criteriaArrayName)
                        {
                            string fieldWithIfNull = cArrayName;
                            // Same ~ISNULL rewrite as in GetTypedByCriteriaSpecific:
                            // "~ISNULL0|T.Col" becomes ISNULL(T.Col,'0'). ~ISNOTNULL and ~DATEONLY
                            // names are not recognised here and pass through as raw text.
                            if (cArrayName.Length > 7 && cArrayName.Substring(0, 7) == "~ISNULL")
                            {
                                //"~ISNULL0|Remittances.RemittanceInv
                                string[] nulls = fieldWithIfNull.Split('|');
                                nulls[0] = nulls[0].Substring(7);
                                fieldWithIfNull = "ISNULL(" + nulls[1] + ",'" + nulls[0] + "')";
                            }
                            // Positional pairing works the same way: the a-th name uses the a-th
                            // value, and surplus values are ignored.
                            a++;
                            int b = 0;
                            foreach (string cArrayValue in criteriaArrayValue)
                            {
                                b++;
                                if (b == a)
                                {
                                    // Value prefixes are checked in the same order as the
                                    // non-limited version, long prefixes before "~<" and "~>".
                                    if (cArrayValue.Length > 1)
                                    {
                                        if (cArrayValue.Length > 2 && cArrayValue.Substring(0, 3) == "~<>")
                                        {
                                            interaction.whereClause += fieldWithIfNull + " <> '" + utils.formatSqlString(cArrayValue.Substring(3)) + "' ";
                                        }
                                        else if (cArrayValue.Length > 2 && cArrayValue.Substring(0, 3) == "~<=")
                                        {
                                            interaction.whereClause += fieldWithIfNull + " <= '" + utils.formatSqlString(cArrayValue.Substring(3)) + "' ";
                                        }
                                        else if (cArrayValue.Length > 2 && cArrayValue.Substring(0, 3) == "~>=")
                                        {
                                            interaction.whereClause += fieldWithIfNull + " >= '" + utils.formatSqlString(cArrayValue.Substring(3)) + "' ";
                                        }
                                        else if (cArrayValue.Length > 2 && cArrayValue.Substring(0, 3) == "~()")
                                        {
                                            interaction.whereClause += fieldWithIfNull + " IN (";
                                            string valueArray = string.Empty;
                                            foreach (string itemArrayValue in cArrayValue.Substring(3).Split('|'))
                                            {
                                                if (valueArray == string.Empty) valueArray = "'" + utils.formatSqlString(itemArrayValue) + "'";
                                                else valueArray += ", '" + utils.formatSqlString(itemArrayValue) + "'";
                                            }
                                            interaction.whereClause += valueArray + ")";
                                        }
                                        else if (cArrayValue.Substring(0, 2) == "~<")
                                        {
                                            interaction.whereClause += fieldWithIfNull + " < '" + utils.formatSqlString(cArrayValue.Substring(2)) + "' ";
                                        }
                                        else if (cArrayValue.Substring(0, 2) == "~>")
                                        {
                                            interaction.whereClause += fieldWithIfNull + " > '" + utils.formatSqlString(cArrayValue.Substring(2)) + "' ";
                                        }
                                        else
                                        {
                                            interaction.whereClause += fieldWithIfNull + " = '" + utils.formatSqlString(cArrayValue) + "' ";
                                        }
                                    }
                                    else
                                    {
                                        // Values of zero or one character always become an
                                        // equality, so an empty value yields Col = ''.
                                        interaction.whereClause += fieldWithIfNull + " = '" + utils.formatSqlString(cArrayValue) + "' ";
                                    }
                                    // Conditions are joined with AND, with none after the last
                                    // name's condition.
                                    if (a != criteriaArrayName.Length) interaction.whereClause += " AND ";
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A single name behaves as in the other equality searches: commas in the
                        // value list make an IN list, otherwise an equality.
                        if (criteriaValueList.Contains(",")) interaction.whereClause = criteriaNameList + " IN (" + BuildInValueList(criteriaValueList) + ") ";
                        else interaction.whereClause = criteriaNameList + " = '" + utils.formatSqlString(criteriaValueList) + "' ";
                    }
                }
                if (orderBy != string.Empty)
                {
                    interaction.orderClause = orderBy;
                }

                //Process interaction
                interaction = ProcesDynamicInteraction(interaction, _ConnectionKey, false, tablePrefix, true, userService);

                // The row limit is enforced by the processor; this method only returns whatever
                // interList holds.
                if (interaction.interSucess) elements = interaction.interList;
                else
                {
                    Exception internalEx = new Exception(String.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw internalEx;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

            return elements;
        }

        /// <summary>
        /// Typed search that asks the processor for distinct results on distinctName, using
        /// TYPED_DISTINCT; criteria here are plain equalities joined with AND, with no name or
        /// value prefixes interpreted.
        /// </summary>
        public static ArrayList GetTypedByCriteriaDistinct(string identityField, Type type, string criteriaNameList, string criteriaValueList, string distinctName, string orderBy = "", string tablePrefix = _tablePrefix, bool userService = false)
        {
            //Get elements
            ArrayList elements = new ArrayList();

            try
            {
                //Config interaction
                oInteraction interaction = new oInteraction();
                interaction.identityField = identityField;
                // TYPED_DISTINCT is used only by this method; the dynamic distinct variant further
                // down keeps SELECT and relies on interDistinct alone.
                interaction.interactionType = framework_library.enums.InteractionType.TYPED_DISTINCT;
                interaction.interType = type;
                // distinctName is passed through as given; what column list it becomes is decided
                // by the processor.
                interaction.interDistinct = distinctName;
                if (criteriaValueList != string.Empty || criteriaNameList != string.Empty)
                {
                    if (criteriaNameList.Contains(","))
                    {
                        string[] criteriaArrayName = criteriaNameList.Split(char.Parse(","));
                        string[] criteriaArrayValue = criteriaValueList.Split(char.Parse(","));

                        int a = 0;

                        // Positional pairing as elsewhere: name a uses value a, and each matched
                        // pair adds Name = 'value'.
                        foreach (string cArrayName in criteriaArrayName)
                        {
                            a++;
                            int b = 0;
                            foreach (string cArrayValue in criteriaArrayValue)
                            {
                                b++;
                                if (b == a)
                                {
                                    // Every value, including ones beginning with "~", is quoted
                                    // and compared for equality literally.
                                    interaction.whereClause += cArrayName + " = '" + utils.formatSqlString(cArrayValue) + "' ";
                                    if (a != criteriaArrayName.Length) interaction.whereClause += " AND ";
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Single-name path: a comma in the values produces an IN list via
                        // BuildInValueList, otherwise one equality.
                        if (criteriaValueList.Contains(",")) interaction.whereClause = criteriaNameList + " IN (" + BuildInValueList(criteriaValueList) + ") ";
                        else interaction.whereClause = criteriaNameList + " = '" + utils.formatSqlString(criteriaValueList) + "' ";
                    }
                }
                if (orderBy != string.Empty)
                {
                    interaction.orderClause = orderBy;
                }

                //Process interaction
                interaction = ProcesDynamicInteraction(interaction, _ConnectionKey, false, tablePrefix, true, userService);

                if (interaction.interSucess) elements = interaction.interList;
                else
                {
                    Exception internalEx = new Exception(String.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw internalEx;
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }

            return elements;
        }

        /// <summary>
        /// Substring search returning typed objects: each non-empty value becomes a LIKE '%value%'
        /// on its paired name, and conditions are joined with OR, so a row matching any one
        /// criterion is returned.
        /// </summary>
        public static ArrayList GetTypedByCriteriaContains(string identityField, Type type, string criteriaNameList, string criteriaValueList, string orderBy = "", string tablePrefix = _tablePrefix, bool userService = false)
        {
            //Get elements
            ArrayList elements = new ArrayList();

            try
            {
                //Config interaction
                oInteraction interaction = new oInteraction();
                interaction.identityField = identityField;
                interaction.interactionType = framework_library.enums.InteractionType.SELECT;
                interaction.interType = type;

                // Both lists empty leaves the WHERE clause unset and returns all rows.
                if (criteriaValueList != string.Empty || criteriaNameList != string.Empty)
                {
                    // Names and values pair by position as in the equality searches, split on
                    // commas without trimming.
                    if (criteriaNameList.Contains(","))
                    {
                        string[] criteriaArrayName = criteriaNameList.Split(char.Parse(","));
                        string[] criteriaArrayValue = criteriaValueList.Split(char.Parse(","));

                        int a = 0;

                        foreach (string cArrayName in criteriaArrayName)
                        {
                            a++;
                            int b = 0;
                            foreach (string cArrayValue in criteriaArrayValue)
                            {
                                b++;
                                if (b == a)
                                {
                                    // Empty values are skipped entirely, so "A,B" with ",x" yields
                                    // only B LIKE '%x%'.
                                    if (cArrayValue != string.Empty)
                                    {
                                        // The first condition is assigned and later ones are
                                        // prefixed with OR, which depends on whereClause starting
                                        // as string.Empty. Example: names "A,B", values "x,y" give
                                        // A LIKE '%x%'  OR B LIKE '%y%'.
                                        if (interaction.whereClause == string.Empty) interaction.whereClause = cArrayName + " LIKE '%" + utils.formatSqlString(cArrayValue) + "%' ";
                                        else interaction.whereClause += " OR " + cArrayName + " LIKE '%" + utils.formatSqlString(cArrayValue) + "%' ";
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // With one name the whole value list, commas included, is used as a single
                        // pattern; no IN list is built here.
                        interaction.whereClause = criteriaNameList + " LIKE '%" + utils.formatSqlString(criteriaValueList) + "%' ";
                    }
                }
                if (orderBy != string.Empty)
                {
                    interaction.orderClause = orderBy;
                }

                //Process interaction
                interaction = ProcesDynamicInteraction(interaction, _ConnectionKey, false, tablePrefix, true, userService);

                if (interaction.interSucess) elements = interaction.interList;
                else
                {
                    Exception internalEx = new Exception(String.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw internalEx;
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }

            return elements;
        }

        /// <summary>
        /// Prefix search returning typed objects: same pairing and OR joining as
        /// GetTypedByCriteriaContains, but each pattern is anchored at the start, value followed by
        /// %.
        /// </summary>
        public static ArrayList GetTypedByCriteriaBegins(string identityField, Type type, string criteriaNameList, string criteriaValueList, string orderBy = "", string tablePrefix = _tablePrefix, bool userService = false)
        {
            //Get elements
            ArrayList elements = new ArrayList();

            try
            {
                //Config interaction
                oInteraction interaction = new oInteraction();
                interaction.identityField = identityField;
                interaction.interactionType = framework_library.enums.InteractionType.SELECT;
                interaction.interType = type;

                if (criteriaValueList != string.Empty || criteriaNameList != string.Empty)
                {
                    if (criteriaNameList.Contains(","))
                    {
                        string[] criteriaArrayName = criteriaNameList.Split(char.Parse(","));
                        string[] criteriaArrayValue = criteriaValueList.Split(char.Parse(","));

                        int a = 0;

                        foreach (string cArrayName in criteriaArrayName)
                        {
                            a++;
                            int b = 0;
                            foreach (string cArrayValue in criteriaArrayValue)
                            {
                                b++;
                                if (b == a)
                                {
                                    if (cArrayValue != string.Empty)
                                    {
                                        // Example: names "Code,Name", values "AB,Jo" give Code
                                        // LIKE 'AB%'  OR Name LIKE 'Jo%'; empty values add
                                        // nothing.
                                        if (interaction.whereClause == string.Empty) interaction.whereClause = cArrayName + " LIKE '" + utils.formatSqlString(cArrayValue) + "%' ";
                                        else interaction.whereClause += " OR " + cArrayName + " LIKE '" + utils.formatSqlString(cArrayValue) + "%' ";
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // With one name the entire value list becomes one prefix pattern, so "a,b"
                        // looks for values beginning with "a,b".
                        interaction.whereClause = criteriaNameList + " LIKE '" + utils.formatSqlString(criteriaValueList) + "%' ";
                    }
                }
                if (orderBy != string.Empty)
                {
                    interaction.orderClause = orderBy;
                }

                //Process interaction
                interaction = ProcesDynamicInteraction(interaction, _ConnectionKey, false, tablePrefix, true, userService);

                if (interaction.interSucess) elements = interaction.interList;
                else
                {
                    Exception internalEx = new Exception(String.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw internalEx;
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }

            return elements;
        }

        /// <summary>
        /// Runs caller-supplied query text instead of a generated WHERE clause; identityField and
        /// type still travel with the request, and the typed result list is returned.
        /// </summary>
        public static ArrayList GetCustomCollection(string identityField, Type type, string customQuery, string orderBy = "", string tablePrefix = _tablePrefix, bool userService = false)
        {
            //Get elements
            ArrayList elements = new ArrayList();

            try
            {
                //Config interaction
                oInteraction interaction = new oInteraction();
                interaction.identityField = identityField;
                interaction.interactionType = framework_library.enums.InteractionType.SELECT;
                interaction.interType = type;
                // The query text goes to the processor exactly as given; nothing in this method
                // quotes or alters it.
                interaction.query = customQuery;

                //Process interaction
                interaction = ProcesDynamicInteraction(interaction, _ConnectionKey, false, tablePrefix, true, userService);

                // Success and failure are handled the same way as the other typed methods.
                if (interaction.interSucess) elements = interaction.interList;
                else
                {
                    Exception internalEx = new Exception(String.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw internalEx;
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }

            return elements;
        }

        /// <summary>
        /// Returns all rows of the mapped Type as the first table of the result set, with
        /// includeDynamics turned on and optional extra columns.
        /// </summary>
        public static DataTable GetDynamicTable(string identityField, Type type, string orderBy = "", string tablePrefix = _tablePrefix, List<string> virtualColumnList = null, bool userService = false)
        {
            //Get elements
            DataTable elements = new DataTable();

            try
            {
                //Config interaction
                oInteraction interaction = new oInteraction();
                interaction.identityField = identityField;
                interaction.interactionType = framework_library.enums.InteractionType.SELECT;
                interaction.interType = type;
                // Unlike the typed methods, orderClause is written even when orderBy is empty.
                interaction.orderClause = orderBy;
                // includeDynamics is set on every DataTable method in this file except
                // GetTypedTable.
                interaction.includeDynamics = true;
                // A null list leaves interCustomSubQueries as the new oInteraction holds it; a
                // non-null list is attached directly, not copied.
                if (virtualColumnList != null) interaction.interCustomSubQueries = virtualColumnList;

                //Process interaction
                interaction = ProcesDynamicInteraction(interaction, _ConnectionKey, false, tablePrefix, false, userService);

                // isCollection was false, so the rows come from interSet; only its first table is
                // returned and any others are dropped.
                if (interaction.interSucess) elements = interaction.interSet.Tables[0];
                else
                {
                    Exception internalEx = new Exception(String.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw internalEx;
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }

            return elements;
        }

        /// <summary>
        /// DataTable version of the equality search: positional names and values joined with AND,
        /// without the ~ prefixes understood by GetTypedByCriteriaSpecific.
        /// </summary>
        public static DataTable GetDynamicByCriteriaSpecific(string identityField, Type type, string criteriaNameList, string criteriaValueList, string orderBy = "", string tablePrefix = _tablePrefix, List<string> virtualColumnList = null, bool userService = false)
        {
            //Get elements
            DataTable elements = new DataTable();

            try
            {
                //Config interaction
                oInteraction interaction = new oInteraction();
                interaction.identityField = identityField;
                interaction.interactionType = framework_library.enums.InteractionType.SELECT;
                interaction.interType = type;
                // Assigned here and again below when non-empty, so the second assignment changes
                // nothing; an empty orderBy still ends up as an empty orderClause.
                interaction.orderClause = orderBy;
                interaction.includeDynamics = true;
                if (virtualColumnList != null) interaction.interCustomSubQueries = virtualColumnList;
                if (criteriaValueList != string.Empty || criteriaNameList != string.Empty)
                {
                    if (criteriaNameList.Contains(","))
                    {
                        string[] criteriaArrayName = criteriaNameList.Split(char.Parse(","));
                        string[] criteriaArrayValue = criteriaValueList.Split(char.Parse(","));

                        int a = 0;

                        foreach (string cArrayName in criteriaArrayName)
                        {
                            a++;
                            int b = 0;
                            foreach (string cArrayValue in criteriaArrayValue)
                            {
                                b++;
                                if (b == a)
                                {
                                    // Each matched pair adds Name = 'value'; a non-final name is
                                    // followed by AND.
                                    interaction.whereClause += cArrayName + " = '" + utils.formatSqlString(cArrayValue) + "' ";
                                    if (a != criteriaArrayName.Length) interaction.whereClause += " AND ";
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Single-name path: comma-separated values become an IN list, otherwise
                        // one equality.
                        if (criteriaValueList.Contains(",")) interaction.whereClause = criteriaNameList + " IN (" + BuildInValueList(criteriaValueList) + ") ";
                        else interaction.whereClause = criteriaNameList + " = '" + utils.formatSqlString(criteriaValueList) + "' ";
                    }
                }
                if (orderBy != string.Empty)
                {
                    interaction.orderClause = orderBy;
                }

                //Process interaction
                interaction = ProcesDynamicInteraction(interaction, _ConnectionKey, false, tablePrefix, false, userService);

                // Rows come from the first table of interSet, as in GetDynamicTable.
                if (interaction.interSucess) elements = interaction.interSet.Tables[0];
                else
                {
                    Exception internalEx = new Exception(String.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw internalEx;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return elements;
        }

        /// <summary>
        /// DataTable version of the distinct search: equality criteria joined with AND plus
        /// interDistinct, with dynamic columns turned on.
        /// </summary>
        public static DataTable GetDynamicByCriteriaDistinct(string identityField, Type type, string criteriaNameList, string criteriaValueList, string distinctName, string orderBy = "", string tablePrefix = _tablePrefix, List<string> virtualColumnList = null, bool userService = false)
        {
            //Get elements
            DataTable elements = new DataTable();

            try
            {
                //Config interaction
                oInteraction interaction = new oInteraction();
                interaction.identityField = identityField;
                // Keeps SELECT as the interaction type; only interDistinct marks the request as
                // distinct, unlike GetTypedByCriteriaDistinct which also uses TYPED_DISTINCT.
                interaction.interactionType = framework_library.enums.InteractionType.SELECT;
                interaction.interType = type;
                interaction.orderClause = orderBy;
                interaction.includeDynamics = true;
                if (virtualColumnList != null) interaction.interCustomSubQueries = virtualColumnList;
                // Set before the criteria so the request carries both the distinct field and the
                // WHERE clause.
                interaction.interDistinct = distinctName;
                if (criteriaValueList != string.Empty || criteriaNameList != string.Empty)
                {
                    if (criteriaNameList.Contains(","))
                    {
                        string[] criteriaArrayName = criteriaNameList.Split(char.Parse(","));
                        string[] criteriaArrayValue = criteriaValueList.Split(char.Parse(","));

                        int a = 0;

                        foreach (string cArrayName in criteriaArrayName)
                        {
                            a++;
                            int b = 0;
                            foreach (string cArrayValue in criteriaArrayValue)
                            {
                                b++;
                                if (b == a)
                                {
                                    // Values are compared literally, with no operator prefixes.
                                    interaction.whereClause += cArrayName + " = '" + utils.formatSqlString(cArrayValue) + "' ";
                                    if (a != criteriaArrayName.Length) interaction.whereClause += " AND ";
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (criteriaValueList.Contains(",")) interaction.whereClause = criteriaNameList + " IN (" + BuildInValueList(criteriaValueList) + ") ";
                        else interaction.whereClause = criteriaNameList + " = '" + utils.formatSqlString(criteriaValueList) + "' ";
                    }
                }
                if (orderBy != string.Empty)
                {
                    interaction.orderClause = orderBy;
                }

                //Process interaction
                interaction = ProcesDynamicInteraction(interaction, _ConnectionKey, false, tablePrefix, false, userService);

                if (interaction.interSucess) elements = interaction.interSet.Tables[0];
                else
                {
                    Exception internalEx = new Exception(String.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw internalEx;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return elements;
        }

        /// <summary>
        /// DataTable version of the substring search: non-empty values become LIKE '%value%' on
        /// their paired names, joined with OR.
        /// </summary>
        public static DataTable GetDynamicByCriteriaContains(string identityField, Type type, string criteriaNameList, string criteriaValueList, string orderBy = "", string tablePrefix = _tablePrefix, List<string> virtualColumnList = null, bool userService = false)
        {
            //Get elements
            DataTable elements = new DataTable();

            try
            {
                //Config interaction
                oInteraction interaction = new oInteraction();
                interaction.identityField = identityField;
                interaction.interactionType = framework_library.enums.InteractionType.SELECT;
                interaction.interType = type;
                interaction.orderClause = orderBy;
                interaction.includeDynamics = true;
                if (virtualColumnList != null) interaction.interCustomSubQueries = virtualColumnList;
                if (criteriaValueList != string.Empty || criteriaNameList != string.Empty)
                {
                    if (criteriaNameList.Contains(","))
                    {
                        string[] criteriaArrayName = criteriaNameList.Split(char.Parse(","));
                        string[] criteriaArrayValue = criteriaValueList.Split(char.Parse(","));

                        int a = 0;

                        foreach (string cArrayName in criteriaArrayName)
                        {
                            a++;
                            int b = 0;
                            foreach (string cArrayValue in criteriaArrayValue)
                            {
                                b++;
                                if (b == a)
                                {
                                    // Empty values are skipped, so a position left blank adds no
                                    // condition and no OR.
                                    if (cArrayValue != string.Empty)
                                    {
                                        if (interaction.whereClause == string.Empty) interaction.whereClause = cArrayName + " LIKE '%" + utils.formatSqlString(cArrayValue) + "%' ";
                                        else interaction.whereClause += " OR " + cArrayName + " LIKE '%" + utils.formatSqlString(cArrayValue) + "%' ";
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // One name uses the whole value list as a single pattern, commas included.
                        interaction.whereClause = criteriaNameList + " LIKE '%" + utils.formatSqlString(criteriaValueList) + "%' ";
                    }
                }
                if (orderBy != string.Empty)
                {
                    interaction.orderClause = orderBy;
                }

                //Process interaction
                interaction = ProcesDynamicInteraction(interaction, _ConnectionKey, false, tablePrefix, false, userService);

                if (interaction.interSucess) elements = interaction.interSet.Tables[0];
                else
                {
                    Exception internalEx = new Exception(String.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw internalEx;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return elements;
        }

        /// <summary>
        /// DataTable version of the prefix search: non-empty values become LIKE 'value%' on their
        /// paired names, joined with OR.
        /// </summary>
        public static DataTable GetDynamicByCriteriaBegins(string identityField, Type type, string criteriaNameList, string criteriaValueList, string orderBy = "", string tablePrefix = _tablePrefix, List<string> virtualColumnList = null, bool userService = false)
        {
            //Get elements
            DataTable elements = new DataTable();

            try
            {
                //Config interaction
                oInteraction interaction = new oInteraction();
                interaction.identityField = identityField;
                interaction.interactionType = framework_library.enums.InteractionType.SELECT;
                interaction.interType = type;
                interaction.orderClause = orderBy;
                interaction.includeDynamics = true;
                if(virtualColumnList != null) interaction.interCustomSubQueries = virtualColumnList;
                if (criteriaValueList != string.Empty || criteriaNameList != string.Empty)
                {
                    if (criteriaNameList.Contains(","))
                    {
                        string[] criteriaArrayName = criteriaNameList.Split(char.Parse(","));
                        string[] criteriaArrayValue = criteriaValueList.Split(char.Parse(","));

                        int a = 0;

                        foreach (string cArrayName in criteriaArrayName)
                        {
                            a++;
                            int b = 0;
                            foreach (string cArrayValue in criteriaArrayValue)
                            {
                                b++;
                                if (b == a)
                                {
                                    // Example: names "A,B", values "x," give only A LIKE 'x%'
                                    // because the empty second value is skipped.
                                    if (cArrayValue != string.Empty)
                                    {
                                        if (interaction.whereClause == string.Empty) interaction.whereClause = cArrayName + " LIKE '" + utils.formatSqlString(cArrayValue) + "%' ";
                                        else interaction.whereClause += " OR " + cArrayName + " LIKE '" + utils.formatSqlString(cArrayValue) + "%' ";
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // One name anchors the whole value list as one prefix pattern.
                        interaction.whereClause = criteriaNameList + " LIKE '" + utils.formatSqlString(criteriaValueList) + "%' ";
                    }
                }
                if (orderBy != string.Empty)
                {
                    interaction.orderClause = orderBy;
                }

                //Process interaction
                interaction = ProcesDynamicInteraction(interaction, _ConnectionKey, false, tablePrefix, false, userService);

                if (interaction.interSucess) elements = interaction.interSet.Tables[0];
                else
                {
                    Exception internalEx = new Exception(String.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw internalEx;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return elements;
        }

        /// <summary>
        /// Returns all rows of the mapped Type as the first table of the result set, like
        /// GetDynamicTable but without includeDynamics or extra columns.
        /// </summary>
        public static DataTable GetTypedTable(string identityField, Type type, string orderBy = "", string tablePrefix = _tablePrefix, bool userService = false)
        {
            //Get elements
            DataTable elements = new DataTable();

            try
            {
                //Config interaction
                oInteraction interaction = new oInteraction();
                interaction.identityField = identityField;
                interaction.interactionType = framework_library.enums.InteractionType.SELECT;
                interaction.interType = type;
                // Written even when empty, as in the dynamic methods.
                interaction.orderClause = orderBy;

                //Process interaction
                interaction = ProcesDynamicInteraction(interaction, _ConnectionKey, false, tablePrefix, false, userService);

                // Only the first table of interSet is returned, and failures surface as one
                // Exception with the joined messages.
                if (interaction.interSucess) elements = interaction.interSet.Tables[0];
                else
                {
                    Exception internalEx = new Exception(String.Join(",", interaction.interExceptions.ToArray()), new Exception(""));
                    throw internalEx;
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }

            return elements;
        }
    }
}
