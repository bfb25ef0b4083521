/*
 * Wraps a generated SOAP client for an SMS gateway so that callers can send one or many messages,
 * look up a sent message by id, read the account's credit balance and turn gateway error codes
 * into text. Each public method creates its own client from the "sendeasy_service" endpoint
 * configuration, makes one call, and then closes or aborts that client, so nothing is shared
 * between calls. Exceptions are not rethrown here: they are passed to
 * framework_library.exception.HandleException, and the method returns its default value instead.
 * Phone numbers are cleaned before sending by formatMobileNumber and formatMobileNumbers.
 */
using System;
using System.Web;

namespace framework_business
{
    public class xSendEasy
	{
        /// <summary>
        /// Returns the value from the gateway's SendSMS call, or 0 if any exception is caught. Its
        /// error handler is given userId, while the other methods pass the session's "user" value.
        /// </summary>
        public static long SendSMS(string userId, string password, string mobileNumber, string body, string source = "", string deliverydate = "", string mask = "", string trackingCode1 = "", string trackingCode2 = "", string trackingCode3 = "")
        {
            long returnValue = 0;

            framework_business.send_easy.SMS_V2SoapClient oClient = new framework_business.send_easy.SMS_V2SoapClient("sendeasy_service");

            try
            {
                // If formatMobileNumber throws, for example on a null number, it returns an empty
                // string, and that empty string is still sent to the gateway.
                returnValue = oClient.SendSMS(userId, password, formatMobileNumber(mobileNumber), body, source, deliverydate, mask, trackingCode1, trackingCode2, trackingCode3);
            }
            catch (Exception ex)
            {
                framework_library.exception.HandleException("xSendEasy:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, userId, true);
            }
            finally
            {
                // Close runs in finally so the client is closed whether the call succeeded or
                // failed. A faulted client cannot be closed, so it is aborted instead.
                if (oClient.State == System.ServiceModel.CommunicationState.Faulted) oClient.Abort();
                else oClient.Close();
            }

            return returnValue;
        }

        /// <summary>
        /// Returns the gateway's SendSMSMulti result, or 0 on an exception. The catch block reads
        /// HttpContext.Current.Session, so it expects to run within a web request that has a
        /// session.
        /// </summary>
        public static int SendSMSBatch(string userId, string password, string[] mobileNumbers, string body, string source = "", string deliverydate = "", string mask = "", string trackingCode1 = "", string trackingCode2 = "", string trackingCode3 = "")
        {
            int returnValue = 0;

            framework_business.send_easy.SMS_V2SoapClient oClient = new framework_business.send_easy.SMS_V2SoapClient("sendeasy_service");

            try
            {
                // The list can be shorter than mobileNumbers, because entries that are empty after
                // cleaning are dropped.
                returnValue = oClient.SendSMSMulti(userId, password, formatMobileNumbers(mobileNumbers), body, source, deliverydate, mask, trackingCode1, trackingCode2, trackingCode3);
            }
            catch (Exception ex)
            {
                framework_library.exception.HandleException("xSendEasy:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, HttpContext.Current.Session["user"], true);
            }
            finally
            {
                if (oClient.State == System.ServiceModel.CommunicationState.Faulted) oClient.Abort();
                else oClient.Close();
            }

            return returnValue;
        }

        /// <summary>
        /// Returns the string from QuerySMS unchanged, or an empty string if the call throws.
        /// </summary>
        public static string validateSMS(string userId, string password, long smsId)
        {
            string returnValue = string.Empty;

            framework_business.send_easy.SMS_V2SoapClient oClient = new framework_business.send_easy.SMS_V2SoapClient("sendeasy_service");

            try
            {
                returnValue = oClient.QuerySMS(userId, password, smsId);
            }
            catch (Exception ex)
            {
                framework_library.exception.HandleException("xSendEasy:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, HttpContext.Current.Session["user"], true);
            }
            finally
            {
                if (oClient.State == System.ServiceModel.CommunicationState.Faulted) oClient.Abort();
                else oClient.Close();
            }

            return returnValue;
        }

        public static decimal queryCreditBalance(string userId, string password)
        {
            decimal returnValue = 0;

            framework_business.send_easy.SMS_V2SoapClient oClient = new framework_business.send_easy.SMS_V2SoapClient("sendeasy_service");

            try
            {
                // Convert.ToDecimal runs inside the try block, so a value that cannot be converted
                // is handled like a service error and 0 is returned.
                returnValue = Convert.ToDecimal(oClient.QueryCreditBalance(userId, password));
            }
            catch (Exception ex)
            {
                framework_library.exception.HandleException("xSendEasy:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, HttpContext.Current.Session["user"], true);
            }
            finally
            {
                if (oClient.State == System.ServiceModel.CommunicationState.Faulted) oClient.Abort();
                else oClient.Close();
            }

            return returnValue;
        }

        /// <summary>
        /// Only the seven negative codes below have text. Any other code, including 0 or a positive
        /// id, gives an empty string: -25 gives "Insufficient credit.", but -30 gives "".
        /// </summary>
        public static string ReturnErrorDetail(int errorCode)
        {
            string returnValue = string.Empty;

            switch (errorCode)
            {
                case -80:
                    returnValue = "Bulk SMS file could not be saved.";
                    break;
                case -70:
                    returnValue = "Bulk SMS file could not be read.";
                    break;
                case -60:
                    returnValue = "SMS not found.";
                    break;
                case -50:
                    returnValue = "Error queuing SMS.";
                    break;
                case -40:
                    returnValue = "Partially Sent.";
                    break;
                case -25:
                    returnValue = "Insufficient credit.";
                    break;
                case -10:
                    returnValue = "Invalid Login.";
                    break;
            }

            return returnValue;
        }

        private static string formatMobileNumber(string number)
        {
            string returnValue = string.Empty;

            try
            {
                // Removes plus signs, spaces, hyphens and parentheses. For example, "+27 (82)
                // 123-4567" becomes "27821234567", and "082 123-4567" becomes "0821234567".
                returnValue = number.Replace("+", "").Replace(" ", "").Replace("-", "").Replace("(", "").Replace(")", "");

                // Only one leading 0 is replaced with 27, so "0821234567" becomes "27821234567". A
                // number that already starts with 27, or with any digit other than 0, is left as
                // it is.
                if (returnValue.StartsWith("0"))
                {
                    returnValue = "27" + returnValue.Substring(1);
                }
            }
            catch (Exception ex)
            {
                framework_library.exception.HandleException("xSendEasy:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, HttpContext.Current.Session["user"], true);
            }

            return returnValue;
        }

        /// <summary>
        /// Cleans each number by the same steps as formatMobileNumber. If the array or one of its
        /// elements is null, the exception is handled and the numbers added up to that point are
        /// returned.
        /// </summary>
        private static framework_business.send_easy.ArrayOfString formatMobileNumbers(string[] numbers)
        {
            framework_business.send_easy.ArrayOfString returnValue = new framework_business.send_easy.ArrayOfString();

            try
            {
                string number = string.Empty;

                foreach (string singleNumber in numbers)
                {
                    number = singleNumber.Replace("+", "").Replace(" ", "").Replace("-", "").Replace("(", "").Replace(")", "");

                    if (number.StartsWith("0"))
                    {
                        number = "27" + number.Substring(1);
                    }

                    // Entries that are empty after cleaning, such as " " or "-", are skipped, and
                    // an empty input array gives an empty list.
                    if (number != string.Empty) returnValue.Add(number);
                }
            }
            catch (Exception ex)
            {
                framework_library.exception.HandleException("xSendEasy:", System.Reflection.MethodBase.GetCurrentMethod().Name, ex, HttpContext.Current.Session["user"], true);
            }

            return returnValue;
        }
    }
}
