/*
 * Sends messages through the SMS gateway configured for the tests and checks the message record,
 * the delivery status, the credit balance and the error texts. The two successful-send tests read
 * the balance before sending and expect it to drop by one per message sent.
 */
using System.Configuration;
using System.IO;
using Xunit;

namespace framework_business.tests
{
    /// <summary>
    /// Through the SMS gateway stand-in started by .ci/services (user sms-user, password sms-pass).
    /// </summary>
    public class SmsTests
    {
        private const string user = "sms-user";
        private const string password = "sms-pass";

        private static string ReadRecord(long id)
        {
            // Each sent message is recorded as its id plus .json in the folder named by the
            // sendeasyFolder app setting.
            return File.ReadAllText(Path.Combine(ConfigurationManager.AppSettings["sendeasyFolder"], id + ".json"));
        }

        [Fact]
        public void SendOneRecordsTheNormalisedNumberAndTrackingCode()
        {
            WebHost.Start();
            decimal before = xSendEasy.queryCreditBalance(user, password);

            long id = xSendEasy.SendSMS(user, password, "(082) 123-4567", "Your appointment is at 10:00", trackingCode1: "APPT-7");

            Assert.True(id > 0);
            string record = ReadRecord(id);
            // The destination is expected with spaces, brackets and dashes removed, and the
            // leading 0 replaced by 27.
            Assert.Contains("\"destination\": \"27821234567\"", record);
            Assert.Contains("\"trackingCode1\": \"APPT-7\"", record);
            Assert.Equal("Sent", xSendEasy.validateSMS(user, password, id));
            Assert.Equal(before - 1, xSendEasy.queryCreditBalance(user, password));
        }

        [Fact]
        public void BatchDropsEmptyNumbersAndTakesACreditEach()
        {
            WebHost.Start();
            decimal before = xSendEasy.queryCreditBalance(user, password);

            // The empty number is dropped before sending and the other two count, one of them
            // already in +27 form.
            int sent = xSendEasy.SendSMSBatch(user, password, new[] { "082 555 0001", "", "+27 83 555 0002" }, "Reminder");

            Assert.Equal(2, sent);
            Assert.Equal(before - 2, xSendEasy.queryCreditBalance(user, password));
        }

        [Fact]
        public void WrongPasswordGivesTheGatewayCodeAndItsText()
        {
            WebHost.Start();

            long result = xSendEasy.SendSMS(user, "wrong", "0821234567", "x");

            // A negative result is a gateway error code, and ReturnErrorDetail maps it to text,
            // e.g. -10 to an invalid login.
            Assert.Equal(-10, result);
            Assert.Equal("Invalid Login.", xSendEasy.ReturnErrorDetail((int)result));
            // For an unknown message id, validateSMS returns an error code as text instead of a
            // status, so it is parsed before the lookup.
            Assert.Equal("SMS not found.", xSendEasy.ReturnErrorDetail(int.Parse(xSendEasy.validateSMS(user, password, 999999))));
        }
    }
}
