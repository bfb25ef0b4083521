/*
 * Creates and checks licence keys. A key is the encrypted text
 * customerName|yyyy-MM-dd|customerCode, and decrypting a key gives those three fields back.
 * ValidateLicence decodes the key through GetLicence, compares each field with the supplied
 * values, and records one reason per mismatch.
 */
using framework_library;
using Framework.Business.Frontend;
using System;
using System.Web;

namespace framework_business
{
    public class licenceHandler
    {
        /// <summary>
        /// If the key does not decode into three parts, the decoded licence keeps its default key,
        /// the equality check fails and only "Invalid Licence." is reported. Names are compared
        /// trimmed, dates by day only, and codes exactly.
        /// </summary>
        public static oLicenceResult ValidateLicence(string customerName, string licenceKey, DateTime licenceDate, string customerCode)
        {
            oLicenceResult result = new oLicenceResult();
            // The flag is raised whenever any check fails, and result.successful is its negation.
            bool bValid = false;
            encryption encyrptionHelper = new encryption("<LICENCE_ENCRYPTION_KEY>");

            oLicence _license = GetLicence(licenceKey);
            if (_license.licenceKey == licenceKey)
            {
                //valid license key
                if (_license.customerName.Trim() != customerName.Trim())
                {
                    bValid = true;
                    result.failedReasons.Add("Customer Name does not match.");
                }
                if (_license.licenceDate.ToString("yyyy-MM-dd") != licenceDate.ToString("yyyy-MM-dd"))
                {
                    bValid = true;
                    result.failedReasons.Add("License Date does not match.");
                }
                if (_license.customerCode != customerCode)
                {
                    bValid = true;
                    result.failedReasons.Add("Customer Code dont match.");
                }

            }
            else
            {
                bValid = true;
                result.failedReasons.Add("Invalid Licence.");
            }

            if (bValid)
                result.successful = false;
            else
                result.successful = true;

            return result;
        }

        /// <summary>
        /// Changes and returns the same object that was passed in. If encryption yields an empty
        /// string, the existing licenceKey is kept. A customer name containing "|" would decode
        /// into more than three parts, and GetLicence would reject the key.
        /// </summary>
        public static oLicence CreateLicence(oLicence Licence)
        {
            oLicence _licence = new oLicence();

            encryption encyrptionHelper = new encryption("<LICENCE_ENCRYPTION_KEY>");

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(Licence.customerName + "|");
            sb.Append(Licence.licenceDate.ToString("yyyy-MM-dd") + "|");

            sb.Append(Licence.customerCode);
            string result = encyrptionHelper.encryptValue(sb.ToString());
            if (result != string.Empty)
            {
                Licence.licenceKey = result;
            }
            _licence = Licence;

            return _licence;
        }

        public static oLicence GetLicence(string licenceKey)
        {
            oLicence _licence = new oLicence();

            encryption encyrptionHelper = new encryption("<LICENCE_ENCRYPTION_KEY>");
            string result = encyrptionHelper.decryptData(licenceKey);
            string[] dataArray = result.Split(char.Parse("|"));
            // Any other part count leaves the fields at their defaults. A malformed middle part
            // makes DateTime.Parse throw.
            if (dataArray.Length == 3)
            {
                _licence.customerName = dataArray[0];
                _licence.licenceDate = DateTime.Parse(dataArray[1]);
                _licence.customerCode = dataArray[2];
                _licence.licenceKey = licenceKey;
            }
            return _licence;
        }
    }
}
