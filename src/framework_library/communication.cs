using System;
using System.Net.Mail;

namespace framework_library
{
    /// <summary>
    /// Sends mail through SmtpClient with the config file's system.net/mailSettings.
    /// </summary>
    public static class communication
    {
        /// <summary>
        /// Returns false, after logging, when the mail could not be handed to SMTP. The attachment
        /// files are released before it returns.
        /// </summary>
        public static bool SendAnEmail(oEmail email, string fromDisplayName)
        {
            try
            {
                using (MailMessage message = new MailMessage())
                using (SmtpClient client = new SmtpClient())
                {
                    if (!string.IsNullOrEmpty(email.fromAddress))
                        message.From = new MailAddress(email.fromAddress, fromDisplayName ?? string.Empty);
                    AddAddresses(message.To, email.toAddress);
                    AddAddresses(message.CC, email.ccAddress);
                    AddAddresses(message.Bcc, email.bccAddress);
                    message.Subject = email.Subject;
                    message.Body = email.Body;
                    message.IsBodyHtml = true;
                    foreach (string file in email.Attachments)
                        message.Attachments.Add(new Attachment(file));

                    client.Send(message);
                }
                return true;
            }
            catch (Exception ex)
            {
                exception.HandleException("communication:", "SendAnEmail", ex, null, true);
                return false;
            }
        }

        private static void AddAddresses(MailAddressCollection addresses, string list)
        {
            foreach (string address in (list ?? string.Empty).Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (address.Trim() != string.Empty)
                    addresses.Add(address.Trim());
            }
        }
    }
}
