/*
 * Checks that a licence key made from a customer name, date and code decodes back to the same
 * values. It also checks that validation reports each field that does not match and refuses a
 * string that is not a key.
 */
using System;
using Framework.Business.Frontend;
using Xunit;

namespace framework_business.tests
{
    public class LicenceTests
    {
        [Fact]
        public void CreatedKeyDecodesToItsCustomer()
        {
            // CreateLicence is expected to return the licence with its licenceKey filled in, which
            // GetLicence then decodes.
            oLicence licence = licenceHandler.CreateLicence(new oLicence { customerName = "Acme Clinic", licenceDate = new DateTime(2027, 3, 1), customerCode = "ACME-1" });

            oLicence decoded = licenceHandler.GetLicence(licence.licenceKey);

            Assert.NotEqual("", licence.licenceKey);
            Assert.Equal("Acme Clinic", decoded.customerName);
            Assert.Equal(new DateTime(2027, 3, 1), decoded.licenceDate);
            Assert.Equal("ACME-1", decoded.customerCode);
        }

        [Fact]
        public void ValidateLicenceRefusesWrongNameDateCodeAndGarbage()
        {
            string key = licenceHandler.CreateLicence(new oLicence { customerName = "Acme Clinic", licenceDate = new DateTime(2027, 3, 1), customerCode = "ACME-1" }).licenceKey;

            // Name, date and code all differ here, so all three mismatch reasons are expected
            // together. Validation therefore collects every failure rather than stopping at the
            // first.
            oLicenceResult wrong = licenceHandler.ValidateLicence("Other Clinic", key, new DateTime(2027, 4, 1), "OTHER-1");
            // The fields match, but the key is not one that CreateLicence made, so the
            // invalid-licence reason is expected.
            oLicenceResult garbage = licenceHandler.ValidateLicence("Acme Clinic", "not-a-key", new DateTime(2027, 3, 1), "ACME-1");

            Assert.False(wrong.successful);
            Assert.Contains("Customer Name does not match.", wrong.failedReasons);
            Assert.Contains("License Date does not match.", wrong.failedReasons);
            Assert.Contains("Customer Code dont match.", wrong.failedReasons);
            Assert.False(garbage.successful);
            Assert.Contains("Invalid Licence.", garbage.failedReasons);
        }
    }
}
