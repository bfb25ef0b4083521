/*
 * Read and update helpers for the sales and purchases ledgers, tariff rates, quote items and
 * patient subjectives. They live on the partial class xData. Every method fills an oInteraction
 * with an identity field, an interaction type, a row type, and either a raw SQL string or a stored
 * procedure name with its oDynamicParam list. It then passes that to ProcesDynamicInteraction with
 * _ConnectionKey and _tablePrefix and reads the first cell or first table of interSet. Errors come
 * back as one Exception whose message joins interExceptions with commas. Number-issuing methods
 * lift the database value to a floor read from the oSetup that handler.ReturnSetup returns.
 */
using framework_business;
using framework_library;
using enums = framework_library.enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Policy;

namespace framework_business
{
public partial class xData
		{
		#region "Tariff Code"

		/// <summary>
		/// Sets the rate on pal_TariffRate rows matching procedureCode, and planCode when one is
		/// given. Returns interSucess, throws the joined interaction errors, or returns false when
		/// the update fails without recorded errors.
		/// </summary>
		public static bool UpdateRates(string planCode, string procedureCode, decimal rate, bool userService = false)
    {
	
        bool status = false;
        oInteraction newInt = new oInteraction();
        try
        {

            newInt.identityField = "recId";
            newInt.interactionType = enums.InteractionType.Update;
            newInt.interType = typeof(oTariffRate);
			
			// Formatting with the invariant culture keeps a dot as the decimal separator whatever
			// the thread culture is. For example, 12.5 is written as 12.5 and never as 12,5, which
			// SQL would misread.
			newInt.query = "UPDATE pal_TariffRate SET rate = " + rate.ToString(System.Globalization.CultureInfo.InvariantCulture) + " ";
			// Doubling single quotes keeps a code such as O'Neil inside the string literal. A null
			// code is treated as an empty string, so it matches rows whose procedureCode is empty.
			newInt.query = newInt.query + "WHERE procedureCode = '" + (procedureCode ?? string.Empty).Replace("'", "''") + "' ";
			
			// Only an exactly empty planCode skips the plan filter, so the update then touches
			// that procedure in every plan. A null planCode passes this test and, after
			// coalescing, filters on planCode = ''.
			if (planCode != string.Empty)
			{
				newInt.query = newInt.query + "AND planCode = '" + (planCode ?? string.Empty).Replace("'", "''") + "' ";	
			}

            // This call passes true as the fifth argument, where the read methods in this file
            // pass false.
            newInt = ProcesDynamicInteraction(newInt, _ConnectionKey, false,
                                            _tablePrefix,
                                            true
                                              , userService);;


            // Only a reported success sets the result. A failure with an empty error list falls
            // through and returns false.
            if (newInt.interSucess)
                status = newInt.interSucess;
            else
            {
                if (newInt.interExceptions.Count > 0)
                {
                    // All recorded interaction errors are folded into one message. The inner
                    // exception carries no detail of its own.
                    Exception ex = new Exception(String.Join(",", newInt.interExceptions.ToArray()), new Exception(""));
                    throw ex;
                }
            }


        }
        catch (Exception excError)
        {
            throw excError;
        }
        return status;

    }

		#endregion
		#region "Accounts (Sales)"

		/// <summary>
		/// Sums amount over Sales rows that are visible, not drafts and not quotes (itemType QT). A
		/// surfaceItemId of 0 means no item filter, so the total covers the whole ledger.
		/// </summary>
		public static decimal GetSalesBalance(int surfaceItemId = 0, DateTime? endDate = null, bool userService = false)
		{
			decimal retBal = 0;
			oInteraction newInt = new oInteraction();
			try
			{

				newInt.identityField = "recId";
				newInt.interactionType = enums.InteractionType.Select;
				newInt.interType = typeof(oAccount);

				if (surfaceItemId == 0)
				{
					newInt.query = "SELECT SUM(amount) As Balance FROM " + _tablePrefix + "Sales Where itemType <> 'QT' AND isVisible = 1 AND isDraft = 0 ";
				}
				else
				{ 
					newInt.query = "SELECT SUM(amount) As Balance FROM " + _tablePrefix + "Sales Where surfaceItemId = " + surfaceItemId.ToString() + " AND itemType <> 'QT'  AND isVisible = 1 AND isDraft = 0 ";
				}
					
				// Adding a day and comparing with strict less-than makes endDate inclusive across
				// the whole day. An endDate of 31 March becomes dateOfService < 1 April, so a row
				// stamped 31 March 17:00 still counts.
				if (endDate.HasValue)
					newInt.query = newInt.query + " AND dateOfService < '" + utils.fixDate(endDate.Value.AddDays(1)) + "'";

				newInt = ProcesDynamicInteraction(newInt, _ConnectionKey, false,
												_tablePrefix,
												false, userService); ;


				// SUM over no matching rows yields NULL. Convert.ToString turns DBNull into an
				// empty string, TryParse fails, and the balance stays 0 instead of throwing.
				if (newInt.interSet.Tables.Count > 0 && newInt.interSet.Tables[0].Rows.Count > 0)
				{
					decimal.TryParse(Convert.ToString(newInt.interSet.Tables[0].Rows[0][0]), out retBal);
				}
				else
				{
					// With no rows and no recorded errors the method returns 0 quietly, so a zero
					// balance does not prove the query ran.
					if (newInt.interExceptions.Count > 0)
					{
						Exception ex = new Exception(String.Join(",", newInt.interExceptions.ToArray()), new Exception(""));
						throw ex;
					}
				}
			}
			catch (Exception excError)
			{
				throw excError;
			}
			return retBal;

		}

		/// <summary>
		/// Proposes the next sales receipt number as the larger of one past the highest stored
		/// receiptNo and the configured saleRCTNextNum. Nothing is written, so the number is not
		/// reserved by this call.
		/// </summary>
		public static int GetNextRecNoSales(bool userService = false)
		{
			int retBal = 0;
			oInteraction newInt = new oInteraction();
			try
			{

				newInt.identityField = "recId";
				newInt.interactionType = enums.InteractionType.Select;
				newInt.interType = typeof(oSales);
				// IsNull makes an empty Sales table yield 1 rather than NULL.
				newInt.query = "SELECT IsNull(Max(receiptNo), 0) + 1 As InvNo FROM " + _tablePrefix + "Sales ";

				newInt = ProcesDynamicInteraction(newInt, _ConnectionKey, false,
												_tablePrefix,
												false, userService); ;


				if (newInt.interSet.Tables.Count > 0 && newInt.interSet.Tables[0].Rows.Count > 0)
				{
					int.TryParse(Convert.ToString(newInt.interSet.Tables[0].Rows[0][0]), out retBal);

                    // The setup floor lets numbering start above existing data. With a stored
                    // maximum of 41 the query gives 42, but a saleRCTNextNum of 100 raises the
                    // result to 100. A saleRCTNextNum of 30 leaves it at 42.
                    oSetup setup = handler.ReturnSetup(false);
                    if (retBal < setup.saleRCTNextNum)
                        retBal = setup.saleRCTNextNum;
                }
				else
				{
					if (newInt.interExceptions.Count > 0)
					{
						Exception ex = new Exception(String.Join(",", newInt.interExceptions.ToArray()), new Exception(""));
						throw ex;
					}
				}
			}
			catch (Exception excError)
			{
				throw excError;
			}
			return retBal;
		}

		/// <summary>
		/// Gets the next sales document number for itemType from sp_GetInvoiceNoSales, then raises
		/// it to the matching setup floor. Callers that already hold an oSetup can pass it to skip
		/// reloading it.
		/// </summary>
		public static int GetInvoiceNoSales(string itemType, bool userService = false, oSetup setup = null)
		{
			DataTable dtInteract = new DataTable();
			int invNo = 0;
			oInteraction newInt = new oInteraction();
			try
			{
				List<oDynamicParam> spParams = new List<oDynamicParam>();
				oDynamicParam dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "ItemType";
				dataItem.paramObject = itemType;
				spParams.Add(dataItem);

				newInt.identityField = "recId";
				newInt.interactionType = enums.InteractionType.Select;
				newInt.interType = typeof(oSales);
				newInt.interStoredProc = true;
				newInt.interStoredProcName = "sp_GetInvoiceNoSales";
				newInt.interStoredProcParams = spParams;


				newInt = ProcesDynamicInteraction(newInt, _ConnectionKey, false, _tablePrefix, false, userService);
				if (newInt.interSucess)
				{
					dtInteract = newInt.interSet.Tables[0];
					// If the procedure returns no row, indexing Rows[0] throws. A NULL cell makes
					// Convert.ToInt32 throw. Either error leaves through the rethrow below.
					invNo = Convert.ToInt32(dtInteract.Rows[0][0]);
					if (setup == null)
                    {
                        setup = handler.ReturnSetup(false);
                    }
					
					// QT, TI and CN each have their own floor field. Any other itemType returns
					// the procedure's value unchanged. The match is case-sensitive, so "ti" takes
					// the default branch.
					switch (itemType)
					{
						case "QT":
							if (invNo < setup.saleQTENextNum)
								invNo = setup.saleQTENextNum;
							break;
						case "TI":
							if (invNo < setup.saleINVNextNum)
									invNo = setup.saleINVNextNum;
							break;
						case "CN":
							if (invNo < setup.saleCRNNextNum)
								invNo = setup.saleCRNNextNum;
							break;
						default:

							break;
					}

				}
				else
				{
					Exception ex = new Exception(String.Join(",", newInt.interExceptions.ToArray()), new Exception(""));
					throw ex;
				}
			}
			catch (Exception excError)
			{
				throw excError;
			}
			return invNo;
		}


		/// <summary>
		/// Asks sp_GetNextSequenceSales for the next sequence number for one item on one service
		/// date. The date goes to the procedure as a DateTime, not as a formatted string.
		/// </summary>
		public static int GetNextSequenceSales(DateTime dtDateOfService, int surfaceItemId, bool userService = false)
		{
			DataTable dtInteract = new DataTable();
			int seqnNo = 1;
			oInteraction newInt = new oInteraction();
			try
			{
				List<oDynamicParam> spParams = new List<oDynamicParam>();
				oDynamicParam dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "serviceDate";
				dataItem.paramObject = dtDateOfService;
				spParams.Add(dataItem);

				dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "surfaceItemId";
				dataItem.paramObject = surfaceItemId;
				spParams.Add(dataItem);

				newInt.identityField = "recId";
				newInt.interactionType = enums.InteractionType.Select;
				newInt.interType = typeof(oAccount);
                newInt.interStoredProc = true;
                newInt.interStoredProcName = "sp_GetNextSequenceSales";
                newInt.interStoredProcParams = spParams;


				newInt = ProcesDynamicInteraction(newInt, _ConnectionKey, false, _tablePrefix, false, userService);
				// On success the initial 1 is always overwritten by the procedure's first cell. On
				// failure the method throws, so the default is never returned.
				if (newInt.interSucess)
				{
					dtInteract = newInt.interSet.Tables[0];
					seqnNo = Convert.ToInt32(dtInteract.Rows[0][0]);

				}
				else
				{
					Exception ex = new Exception(String.Join(",", newInt.interExceptions.ToArray()), new Exception(""));
					throw ex;
				}
			}
			catch (Exception excError)
			{
				throw excError;
			}
			return seqnNo;
		}

		/// <summary>
		/// Same shape as GetNextSequenceSales but calls sp_GetNextSequenceQuote. The purchase quote
		/// sequence uses that same procedure too.
		/// </summary>
		public static int GetNextSequenceQuote(DateTime dtDateOfService, int surfaceItemId, bool userService = false)
		{
			DataTable dtInteract = new DataTable();
			int seqnNo = 1;
			oInteraction newInt = new oInteraction();
			try
			{
				List<oDynamicParam> spParams = new List<oDynamicParam>();
				oDynamicParam dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "serviceDate";
				dataItem.paramObject = dtDateOfService;
				spParams.Add(dataItem);

				dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "surfaceItemId";
				dataItem.paramObject = surfaceItemId;
				spParams.Add(dataItem);

				newInt.identityField = "recId";
				newInt.interactionType = enums.InteractionType.Select;
				newInt.interType = typeof(oAccount);
				newInt.interStoredProc = true;
				newInt.interStoredProcName = "sp_GetNextSequenceQuote";
				newInt.interStoredProcParams = spParams;


				newInt = ProcesDynamicInteraction(newInt, _ConnectionKey, false, _tablePrefix, false, userService);
				if (newInt.interSucess)
				{
					dtInteract = newInt.interSet.Tables[0];
					seqnNo = Convert.ToInt32(dtInteract.Rows[0][0]);

				}
				else
				{
					Exception ex = new Exception(String.Join(",", newInt.interExceptions.ToArray()), new Exception(""));
					throw ex;
				}
			}
			catch (Exception excError)
			{
				throw excError;
			}
			return seqnNo;
		}

		/// <summary>
		/// Gets the next sales quote number from sp_GetQuoteNoSales, which takes no parameters, and
		/// floors it with saleQTENextNum. It always reloads setup, unlike GetInvoiceNoSales, which
		/// can reuse a passed oSetup.
		/// </summary>
		public static int GetQuoteNoSales(bool userService = false)
		{
			DataTable dtInteract = new DataTable();
			int invNo = 0;
			oInteraction newInt = new oInteraction();
			try
			{
				List<oDynamicParam> spParams = new List<oDynamicParam>();

				newInt.identityField = "recId";
				newInt.interactionType = enums.InteractionType.Select;
				newInt.interType = typeof(oSales);
				newInt.interStoredProc = true;
				newInt.interStoredProcName = "sp_GetQuoteNoSales";
				newInt.interStoredProcParams = spParams;


				newInt = ProcesDynamicInteraction(newInt, _ConnectionKey, false, _tablePrefix, false, userService);
				if (newInt.interSucess)
				{
					dtInteract = newInt.interSet.Tables[0];
					invNo = Convert.ToInt32(dtInteract.Rows[0][0]);

					oSetup setup = handler.ReturnSetup(false);
					if (invNo < setup.saleQTENextNum)
						invNo = setup.saleQTENextNum;
				}
				else
				{
					Exception ex = new Exception(String.Join(",", newInt.interExceptions.ToArray()), new Exception(""));
					throw ex;
				}
			}
			catch (Exception excError)
			{
				throw excError;
			}
			return invNo;
		}

		/// <summary>
		/// Runs sp_GetSalesData with the item, type, date range and status filter, and returns its
		/// first table. The dates and statuses go through as strings, so their format is whatever
		/// the procedure expects.
		/// </summary>
		public static DataTable GetSalesData(int surfaceItemId, string type, string from, string to, string statuses, bool useService = false)
		{
			DataTable accTable = new DataTable();

			oInteraction newInt = new oInteraction();

			try
			{

				List<oDynamicParam> spParams = new List<oDynamicParam>();
				oDynamicParam dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "SurfaceItemID";
				dataItem.paramObject = surfaceItemId;
				spParams.Add(dataItem);

				dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "Type";
				dataItem.paramObject = type;
				spParams.Add(dataItem);

				dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "DateFrom";
				dataItem.paramObject = from;
				spParams.Add(dataItem);

				dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "DateTo";
				dataItem.paramObject = to;
				spParams.Add(dataItem);

				dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "Statuses";
				dataItem.paramObject = statuses;
				spParams.Add(dataItem);

				newInt.identityField = "recId";
				newInt.interactionType = enums.InteractionType.Select;
				newInt.interType = typeof(oSales);
				newInt.interStoredProc = true;
				newInt.interStoredProcName = "sp_GetSalesData";
				newInt.interStoredProcParams = spParams;

				newInt = ProcesDynamicInteraction(newInt, _ConnectionKey, false, _tablePrefix, false, useService);



				// When the procedure returns no rows and records no error, the caller gets the
				// fresh DataTable built above. That table has no columns, so code that reads
				// columns by name must check Rows.Count or Columns first.
				if (newInt.interSet.Tables.Count > 0 && newInt.interSet.Tables[0].Rows.Count > 0)
				{
					accTable = newInt.interSet.Tables[0];

				}
				else
				{
					if (newInt.interExceptions.Count > 0)
					{
						Exception ex = new Exception(String.Join(",", newInt.interExceptions.ToArray()), new Exception(""));
						throw ex;
					}
				}
			}
			catch (Exception excError)
			{
				throw excError;
			}
			return accTable;
		}


		/// <summary>
		/// Identical to GetSalesData except for the procedure it calls, sp_GetSalesDataWithQuotes.
		/// Changes to the parameter list need to be made in both methods.
		/// </summary>
		public static DataTable GetSalesDataWithQuotes(int surfaceItemId, string type, string from, string to, string statuses, bool useService = false)
		{
			DataTable accTable = new DataTable();

			oInteraction newInt = new oInteraction();

			try
			{

				List<oDynamicParam> spParams = new List<oDynamicParam>();
				oDynamicParam dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "SurfaceItemID";
				dataItem.paramObject = surfaceItemId;
				spParams.Add(dataItem);

				dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "Type";
				dataItem.paramObject = type;
				spParams.Add(dataItem);

				dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "DateFrom";
				dataItem.paramObject = from;
				spParams.Add(dataItem);

				dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "DateTo";
				dataItem.paramObject = to;
				spParams.Add(dataItem);

				dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "Statuses";
				dataItem.paramObject = statuses;
				spParams.Add(dataItem);

				newInt.identityField = "recId";
				newInt.interactionType = enums.InteractionType.Select;
				newInt.interType = typeof(oSales);
				newInt.interStoredProc = true;
				newInt.interStoredProcName = "sp_GetSalesDataWithQuotes";
				newInt.interStoredProcParams = spParams;

				newInt = ProcesDynamicInteraction(newInt, _ConnectionKey, false, _tablePrefix, false, useService);



				if (newInt.interSet.Tables.Count > 0 && newInt.interSet.Tables[0].Rows.Count > 0)
				{
					accTable = newInt.interSet.Tables[0];

				}
				else
				{
					if (newInt.interExceptions.Count > 0)
					{
						Exception ex = new Exception(String.Join(",", newInt.interExceptions.ToArray()), new Exception(""));
						throw ex;
					}
				}
			}
			catch (Exception excError)
			{
				throw excError;
			}
			return accTable;
		}

		/// <summary>
		/// Returns the rows from sp_GetQuoteItemsFinal for one parent surface item. An empty result
		/// yields a blank table with no columns.
		/// </summary>
		public static DataTable GetQuoteItemsFinal(int parentSurfaceItemId, bool useService = false)
		{
			DataTable accTable = new DataTable();

			oInteraction newInt = new oInteraction();

			try
			{

				List<oDynamicParam> spParams = new List<oDynamicParam>();
				oDynamicParam dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "parentSurfaceItemId";
				dataItem.paramObject = parentSurfaceItemId;
				spParams.Add(dataItem);
				newInt.identityField = "recId";
				newInt.interactionType = enums.InteractionType.Select;
                newInt.interType = typeof(oQuoteItemsFinal);
				newInt.interStoredProc = true;
                newInt.interStoredProcName = "sp_GetQuoteItemsFinal";
                newInt.interStoredProcParams = spParams;

				newInt = ProcesDynamicInteraction(newInt, _ConnectionKey, false, _tablePrefix, false, useService);



				if (newInt.interSet.Tables.Count > 0 && newInt.interSet.Tables[0].Rows.Count > 0)
				{
					accTable = newInt.interSet.Tables[0];

				}
				else
				{
					if (newInt.interExceptions.Count > 0)
					{
						Exception ex = new Exception(String.Join(",", newInt.interExceptions.ToArray()), new Exception(""));
						throw ex;
					}
				}
			}
			catch (Exception excError)
			{
				throw excError;
			}
			return accTable;
		}


		/// <summary>
		/// Looks up customers by trading name through sp_GetCustomerFromTradingName. The name
		/// travels as a procedure parameter, so quotes in it need no escaping here. The row type
		/// reuses oQuoteItemsFinal.
		/// </summary>
		public static DataTable GetCustomerFromTradingName(string tradingName, bool useService = false)
		{
			DataTable accTable = new DataTable();

			oInteraction newInt = new oInteraction();

			try
			{

				List<oDynamicParam> spParams = new List<oDynamicParam>();
				oDynamicParam dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "tradingName";
				dataItem.paramObject = tradingName;
				spParams.Add(dataItem);
				newInt.identityField = "recId";
				newInt.interactionType = enums.InteractionType.Select;
                newInt.interType = typeof(oQuoteItemsFinal);
				newInt.interStoredProc = true;
				newInt.interStoredProcName = "sp_GetCustomerFromTradingName";
				newInt.interStoredProcParams = spParams;

				newInt = ProcesDynamicInteraction(newInt, _ConnectionKey, false, _tablePrefix, false, useService);



				if (newInt.interSet.Tables.Count > 0 && newInt.interSet.Tables[0].Rows.Count > 0)
				{
					accTable = newInt.interSet.Tables[0];

				}
				else
				{
					if (newInt.interExceptions.Count > 0)
					{
						Exception ex = new Exception(String.Join(",", newInt.interExceptions.ToArray()), new Exception(""));
						throw ex;
					}
				}
			}
			catch (Exception excError)
			{
				throw excError;
			}
			return accTable;
		}
		#endregion
		#region "Accounts (Purchases)"


		/// <summary>
		/// Purchases counterpart of GetSalesBalance, with the same filters and the same inclusive
		/// endDate. A surfaceItemId of 0 totals the whole Purchases table.
		/// </summary>
		public static decimal GetPurchasesBalance(int surfaceItemId = 0, DateTime? endDate = null, bool userService = false)
		{
			decimal retBal = 0;
			oInteraction newInt = new oInteraction();
			try
			{

				newInt.identityField = "recId";
				newInt.interactionType = enums.InteractionType.Select;
				newInt.interType = typeof(oAccount);

				if (surfaceItemId == 0)
				{
					newInt.query = "SELECT SUM(amount) As Balance FROM " + _tablePrefix + "Purchases Where itemType <> 'QT' AND isVisible = 1 AND isDraft = 0 ";
				}
				else
				{
					newInt.query = "SELECT SUM(amount) As Balance FROM " + _tablePrefix + "Purchases Where surfaceItemId = " + surfaceItemId.ToString() + " AND itemType <> 'QT'  AND isVisible = 1 AND isDraft = 0 ";
				}

				// For example, an endDate of 30 June filters dateOfService < 1 July, so all of 30
				// June is included.
				if (endDate.HasValue)
					newInt.query = newInt.query + " AND dateOfService < '" + utils.fixDate(endDate.Value.AddDays(1)) + "'";
				newInt = ProcesDynamicInteraction(newInt, _ConnectionKey, false,
												_tablePrefix,
												false, userService);


				// An empty sum arrives as DBNull, fails TryParse, and leaves the balance at 0.
				if (newInt.interSet.Tables.Count > 0 && newInt.interSet.Tables[0].Rows.Count > 0)
				{
					decimal.TryParse(Convert.ToString(newInt.interSet.Tables[0].Rows[0][0]), out retBal);
				}
				else
				{
					if (newInt.interExceptions.Count > 0)
					{
						Exception ex = new Exception(String.Join(",", newInt.interExceptions.ToArray()), new Exception(""));
						throw ex;
					}
				}
			}
			catch (Exception excError)
			{
				throw excError;
			}
			return retBal;

		}

		/// <summary>
		/// Purchases counterpart of GetNextRecNoSales. It takes the larger of one past the highest
		/// stored receiptNo and purchaseRCTNextNum, and reserves nothing.
		/// </summary>
		public static int GetNextRecNoPurchases(bool userService = false)
		{
			int retBal = 0;
			oInteraction newInt = new oInteraction();
			try
			{

				newInt.identityField = "recId";
				newInt.interactionType = enums.InteractionType.Select;
				newInt.interType = typeof(oPurchases);
				newInt.query = "SELECT IsNull(Max(receiptNo), 0) + 1 As InvNo FROM " + _tablePrefix + "Purchases ";

				newInt = ProcesDynamicInteraction(newInt, _ConnectionKey, false,
												_tablePrefix,
												false, userService);


				if (newInt.interSet.Tables.Count > 0 && newInt.interSet.Tables[0].Rows.Count > 0)
				{
					int.TryParse(Convert.ToString(newInt.interSet.Tables[0].Rows[0][0]), out retBal);

					// For example, with no purchases the query returns 1, and a purchaseRCTNextNum
					// of 500 lifts the result to 500.
					oSetup setup = handler.ReturnSetup(false);
					if (retBal < setup.purchaseRCTNextNum)
						retBal = setup.purchaseRCTNextNum;
				}
				else
				{
					if (newInt.interExceptions.Count > 0)
					{
						Exception ex = new Exception(String.Join(",", newInt.interExceptions.ToArray()), new Exception(""));
						throw ex;
					}
				}
			}
			catch (Exception excError)
			{
				throw excError;
			}
			return retBal;
		}

		/// <summary>
		/// Purchases counterpart of GetInvoiceNoSales using sp_GetInvoiceNoPurchases and the
		/// purchase floor fields. It has no oSetup parameter, so setup is always loaded on success.
		/// </summary>
		public static int GetInvoiceNoPurchases(string itemType, bool userService = false)
		{
			DataTable dtInteract = new DataTable();
			int invNo = 0;
			oInteraction newInt = new oInteraction();
			try
			{
				List<oDynamicParam> spParams = new List<oDynamicParam>();
				oDynamicParam dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "ItemType";
				dataItem.paramObject = itemType;
				spParams.Add(dataItem);

				newInt.identityField = "recId";
				newInt.interactionType = enums.InteractionType.Select;
				newInt.interType = typeof(oPurchases);
				newInt.interStoredProc = true;
				newInt.interStoredProcName = "sp_GetInvoiceNoPurchases";
				newInt.interStoredProcParams = spParams;


				newInt = ProcesDynamicInteraction(newInt, _ConnectionKey, false, _tablePrefix, false, userService);
				if (newInt.interSucess)
				{
					dtInteract = newInt.interSet.Tables[0];
					invNo = Convert.ToInt32(dtInteract.Rows[0][0]);

					oSetup setup = handler.ReturnSetup(false);
					// Only QT, TI and CN are floored. Other types keep the procedure's number.
					switch (itemType)
					{
						case "QT":
							if (invNo < setup.purchaseQTENextNum)
								invNo = setup.purchaseQTENextNum;
							break;
						case "TI":
							if (invNo < setup.purchaseINVNextNum)
								invNo = setup.purchaseINVNextNum;
							break;
						case "CN":
							if (invNo < setup.purchaseCRNNextNum)
								invNo = setup.purchaseCRNNextNum;
							break;
						default:

							break;
					}

				}
				else
				{
					Exception ex = new Exception(String.Join(",", newInt.interExceptions.ToArray()), new Exception(""));
					throw ex;
				}
			}
			catch (Exception excError)
			{
				throw excError;
			}
			return invNo;
		}

		/// <summary>
		/// Gets the next purchase sequence for one item and service date from
		/// sp_GetNextSequencePurchases. It throws when the procedure reports failure.
		/// </summary>
		public static int GetNextSequencePurchases(DateTime dtDateOfService, int surfaceItemId, bool userService = false)
		{
			DataTable dtInteract = new DataTable();
			int seqnNo = 1;
			oInteraction newInt = new oInteraction();
			try
			{
				List<oDynamicParam> spParams = new List<oDynamicParam>();
				oDynamicParam dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "serviceDate";
				dataItem.paramObject = dtDateOfService;
				spParams.Add(dataItem);

				dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "surfaceItemId";
				dataItem.paramObject = surfaceItemId;
				spParams.Add(dataItem);

				newInt.identityField = "recId";
				newInt.interactionType = enums.InteractionType.Select;
				newInt.interType = typeof(oAccount);
				newInt.interStoredProc = true;
				newInt.interStoredProcName = "sp_GetNextSequencePurchases";
				newInt.interStoredProcParams = spParams;


				newInt = ProcesDynamicInteraction(newInt, _ConnectionKey, false, _tablePrefix, false, userService);
				if (newInt.interSucess)
				{
					dtInteract = newInt.interSet.Tables[0];
					seqnNo = Convert.ToInt32(dtInteract.Rows[0][0]);

				}
				else
				{
					Exception ex = new Exception(String.Join(",", newInt.interExceptions.ToArray()), new Exception(""));
					throw ex;
				}
			}
			catch (Exception excError)
			{
				throw excError;
			}
			return seqnNo;
		}

		/// <summary>
		/// Calls sp_GetNextSequenceQuote, the same procedure as GetNextSequenceQuote. For the same
		/// date and item the two methods therefore make identical calls.
		/// </summary>
		public static int GetNextSequencePurchaseQuote(DateTime dtDateOfService, int surfaceItemId, bool userService = false)
		{
			DataTable dtInteract = new DataTable();
			int seqnNo = 1;
			oInteraction newInt = new oInteraction();
			try
			{
				List<oDynamicParam> spParams = new List<oDynamicParam>();
				oDynamicParam dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "serviceDate";
				dataItem.paramObject = dtDateOfService;
				spParams.Add(dataItem);

				dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "surfaceItemId";
				dataItem.paramObject = surfaceItemId;
				spParams.Add(dataItem);

				newInt.identityField = "recId";
				newInt.interactionType = enums.InteractionType.Select;
				newInt.interType = typeof(oAccount);
				newInt.interStoredProc = true;
				newInt.interStoredProcName = "sp_GetNextSequenceQuote";
				newInt.interStoredProcParams = spParams;


				newInt = ProcesDynamicInteraction(newInt, _ConnectionKey, false, _tablePrefix, false, userService);
				if (newInt.interSucess)
				{
					dtInteract = newInt.interSet.Tables[0];
					seqnNo = Convert.ToInt32(dtInteract.Rows[0][0]);

				}
				else
				{
					Exception ex = new Exception(String.Join(",", newInt.interExceptions.ToArray()), new Exception(""));
					throw ex;
				}
			}
			catch (Exception excError)
			{
				throw excError;
			}
			return seqnNo;
		}

		/// <summary>
		/// Gets the next purchase quote number from sp_GetQuoteNoPurchases, which takes no
		/// parameters. The value is raised to purchaseQTENextNum when it is lower.
		/// </summary>
		public static int GetQuoteNoPurchases(bool userService = false)
		{
			DataTable dtInteract = new DataTable();
			int invNo = 0;
			oInteraction newInt = new oInteraction();
			try
			{
				List<oDynamicParam> spParams = new List<oDynamicParam>();

				newInt.identityField = "recId";
				newInt.interactionType = enums.InteractionType.Select;
				newInt.interType = typeof(oPurchases);
				newInt.interStoredProc = true;
				newInt.interStoredProcName = "sp_GetQuoteNoPurchases";
				newInt.interStoredProcParams = spParams;


				newInt = ProcesDynamicInteraction(newInt, _ConnectionKey, false, _tablePrefix, false, userService);
				if (newInt.interSucess)
				{
					dtInteract = newInt.interSet.Tables[0];
					invNo = Convert.ToInt32(dtInteract.Rows[0][0]);

					oSetup setup = handler.ReturnSetup(false);
					if (invNo < setup.purchaseQTENextNum)
						invNo = setup.purchaseQTENextNum;
				}
				else
				{
					Exception ex = new Exception(String.Join(",", newInt.interExceptions.ToArray()), new Exception(""));
					throw ex;
				}
			}
			catch (Exception excError)
			{
				throw excError;
			}
			return invNo;
		}

		/// <summary>
		/// Purchases counterpart of GetSalesData with the same five parameters, calling
		/// sp_GetPurchasesData. It returns a column-less table when nothing matches.
		/// </summary>
		public static DataTable GetPurchasesData(int surfaceItemId, string type, string from, string to, string statuses, bool useService = false)
		{
			DataTable accTable = new DataTable();

			oInteraction newInt = new oInteraction();

			try
			{

				List<oDynamicParam> spParams = new List<oDynamicParam>();
				oDynamicParam dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "SurfaceItemID";
				dataItem.paramObject = surfaceItemId;
				spParams.Add(dataItem);

				dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "Type";
				dataItem.paramObject = type;
				spParams.Add(dataItem);

				dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "DateFrom";
				dataItem.paramObject = from;
				spParams.Add(dataItem);

				dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "DateTo";
				dataItem.paramObject = to;
				spParams.Add(dataItem);

				dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "Statuses";
				dataItem.paramObject = statuses;
				spParams.Add(dataItem);

				newInt.identityField = "recId";
				newInt.interactionType = enums.InteractionType.Select;
				newInt.interType = typeof(oPurchases);
				newInt.interStoredProc = true;
				newInt.interStoredProcName = "sp_GetPurchasesData";
				newInt.interStoredProcParams = spParams;

				newInt = ProcesDynamicInteraction(newInt, _ConnectionKey, false, _tablePrefix, false, useService);



				if (newInt.interSet.Tables.Count > 0 && newInt.interSet.Tables[0].Rows.Count > 0)
				{
					accTable = newInt.interSet.Tables[0];

				}
				else
				{
					if (newInt.interExceptions.Count > 0)
					{
						Exception ex = new Exception(String.Join(",", newInt.interExceptions.ToArray()), new Exception(""));
						throw ex;
					}
				}
			}
			catch (Exception excError)
			{
				throw excError;
			}
			return accTable;
		}

		/// <summary>
		/// Returns the subjective details for one surface item from
		/// sp_GetSubjectivesBySurfaceItemId. The service flag is fixed to false here, with no
		/// caller override.
		/// </summary>
		public static DataTable GetSubjectivesBySurfaceItemId(int surfaceItemId)
		{
			DataTable dtSubjectives = new DataTable();

			oInteraction newInt = new oInteraction();

			try
			{
				List<oDynamicParam> spParams = new List<oDynamicParam>();
				oDynamicParam dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "surfaceItemId";
				dataItem.paramObject = surfaceItemId;
				spParams.Add(dataItem);

				newInt.identityField = "surfaceItemId";
				newInt.interactionType = enums.InteractionType.Select;
				newInt.interType = typeof(ovMedicalPatientSubjectiveDetails);
				newInt.interStoredProc = true;
				newInt.interStoredProcName = "sp_GetSubjectivesBySurfaceItemId";
				newInt.interStoredProcParams = spParams;

				newInt = ProcesDynamicInteraction(newInt, _ConnectionKey, false, _tablePrefix, false, false);

				// This method tests interSucess rather than the row count. A successful empty
				// result returns the interaction's own first table, not a new blank one. Any
				// failure throws.
				if (newInt.interSucess)
					dtSubjectives = newInt.interSet.Tables[0];
				else
				{
					Exception ex = new Exception(String.Join(",", newInt.interExceptions.ToArray()), new Exception(""));
					throw ex;
				}
			}
			catch (Exception excError)
			{
				throw excError;
			}
			return dtSubjectives;
		}

		/// <summary>
		/// Same as GetSubjectivesBySurfaceItemId but calls
		/// sp_GetSubjectivesAndNotesBySurfaceItemId, which by its name adds notes. Its identity
		/// field is also surfaceItemId.
		/// </summary>
		public static DataTable GetSubjectivesAndNotesBySurfaceItemId(int surfaceItemId)
		{
			DataTable dtSubjectives = new DataTable();

			oInteraction newInt = new oInteraction();

			try
			{
				List<oDynamicParam> spParams = new List<oDynamicParam>();
				oDynamicParam dataItem = new oDynamicParam();
				dataItem.paramDisplayName = "surfaceItemId";
				dataItem.paramObject = surfaceItemId;
				spParams.Add(dataItem);

				newInt.identityField = "surfaceItemId";
				newInt.interactionType = enums.InteractionType.Select;
				newInt.interType = typeof(ovMedicalPatientSubjectiveDetails);
				newInt.interStoredProc = true;
				newInt.interStoredProcName = "sp_GetSubjectivesAndNotesBySurfaceItemId";
				newInt.interStoredProcParams = spParams;

				newInt = ProcesDynamicInteraction(newInt, _ConnectionKey, false, _tablePrefix, false, false);

				if (newInt.interSucess)
					dtSubjectives = newInt.interSet.Tables[0];
				else
				{
					Exception ex = new Exception(String.Join(",", newInt.interExceptions.ToArray()), new Exception(""));
					throw ex;
				}
			}
			catch (Exception excError)
			{
				throw excError;
			}
			return dtSubjectives;
		}


		#endregion

		/// <summary>
		/// Builds a display invoice number for one pal_Account row inside the SQL itself. It
		/// returns an empty string when no row matches and no error was recorded.
		/// </summary>
		public static string BuildDebtorsInvoiceNumber(int accountRecId, bool userService = false)
		{
			string retVal = "";

			oInteraction newInt = new oInteraction();
			try
			{

				newInt.identityField = "recId";
				newInt.interactionType = enums.InteractionType.Select;
				newInt.interType = typeof(oAccount);
				// The number is 'INV', then the last two characters of dbo.GetFiscalYear for the
				// transaction date, then invoiceNo right-aligned in six places with spaces turned
				// into zeros. With a fiscal year of 2024 and invoiceNo 42, STR gives "    42",
				// which becomes "000042", for INV24000042. SQL Server's STR returns asterisks when
				// the number needs more than six places.
				newInt.query = @"SELECT 'INV' + CONVERT(VARCHAR(2), RIGHT(dbo.GetFiscalYear(A.dateOfTransaction), 2)) + REPLACE(STR(A.invoiceNo, 6), SPACE(1), '0') AS InvoiceNumber FROM pal_Account a WHERE a.recId = " + accountRecId.ToString();

				newInt = ProcesDynamicInteraction(newInt, _ConnectionKey, false,
												_tablePrefix,
												false, userService);


				// A NULL result, for example from a NULL invoiceNo, converts to an empty string
				// rather than throwing.
				if (newInt.interSet.Tables.Count > 0 && newInt.interSet.Tables[0].Rows.Count > 0)
				{
					retVal = Convert.ToString(newInt.interSet.Tables[0].Rows[0][0]);
				}
				else
				{
					if (newInt.interExceptions.Count > 0)
					{
						Exception ex = new Exception(String.Join(",", newInt.interExceptions.ToArray()), new Exception(""));
						throw ex;
					}
				}
			}
			catch (Exception excError)
			{
				throw excError;
			}
			return retVal;
		}
	}
}
