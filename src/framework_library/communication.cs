using System;
using System.Configuration;
using System.Net;
using System.Net.Configuration;
using System.Net.Mail;

namespace framework_library
{
    /// <summary>
    /// Sends mail through SmtpClient with the config file's system.net/mailSettings.
    /// </summary>
    public static class communication
    {
        /// <summary>
        /// Returns false, after logging, when the mail has no recipient or could not be handed to
        /// SMTP. The attachment files are released before it returns.
        /// </summary>
        public static bool SendAnEmail(oEmail email, string fromDisplayName)
        {
            try
            {
                using (MailMessage message = new MailMessage())
                using (SmtpClient client = new SmtpClient())
                {
                    SmtpSection settings = ApplyMailSettings(client);
                    if (settings != null && !string.IsNullOrEmpty(settings.From))
                        message.From = new MailAddress(settings.From);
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

                    // .NET Framework's SmtpClient refuses a message without a recipient; Mono's would write it.
                    if (message.To.Count + message.CC.Count + message.Bcc.Count == 0)
                        throw new InvalidOperationException("A recipient must be specified.");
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

        /// <summary>
        /// Mono's SmtpClient does not read system.net/mailSettings/smtp itself, so a client that
        /// came up without a host or pickup folder takes the section's settings here.
        /// </summary>
        private static SmtpSection ApplyMailSettings(SmtpClient client)
        {
            SmtpSection settings = ConfigurationManager.GetSection("system.net/mailSettings/smtp") as SmtpSection;
            if (settings == null || !string.IsNullOrEmpty(client.Host) || !string.IsNullOrEmpty(client.PickupDirectoryLocation))
                return settings;
            client.DeliveryMethod = settings.DeliveryMethod;
            if (settings.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
                client.PickupDirectoryLocation = settings.SpecifiedPickupDirectory.PickupDirectoryLocation;
            else if (!string.IsNullOrEmpty(settings.Network.Host))
            {
                client.Host = settings.Network.Host;
                client.Port = settings.Network.Port;
                client.EnableSsl = settings.Network.EnableSsl;
                if (!string.IsNullOrEmpty(settings.Network.UserName))
                    client.Credentials = new NetworkCredential(settings.Network.UserName, settings.Network.Password);
            }
            return settings;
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
