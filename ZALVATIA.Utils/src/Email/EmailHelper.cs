/*
 * Both send methods build a new SmtpClient through CreateClient, which reads the smtp
 * configuration section, fills a missing sender from it and resolves the pickup folder, and they
 * dispose the client after sending.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net.Configuration;
using System.Net.Mail;
using System.Threading.Tasks;

namespace ZALVATIA.Utils.Email
{
    /// <summary>
    /// Sends mail through System.Net.Mail, configured by system.net/mailSettings/smtp (a network
    /// server or a pickup directory, which may be given relative to the application folder).
    /// </summary>
    public class EmailHelper : IEmailHelper
    {
        public void SendEmail(MailMessage message, SmtpSetting setting)
        {
            using (var client = CreateClient(message))
            {
                client.Send(message);
            }
        }

        /// <summary>
        /// The await sits inside the using block, so the client is disposed only after the send
        /// completes.
        /// </summary>
        public async Task SendEmailAsync(MailMessage message)
        {
            using (var client = CreateClient(message))
            {
                await client.SendMailAsync(message);
            }
        }

        /// <summary>
        /// This writes to the caller's message: it may set message.From.
        /// </summary>
        private static SmtpClient CreateClient(MailMessage message)
        {
            var client = new SmtpClient();
            var section = ConfigurationManager.GetSection("system.net/mailSettings/smtp") as SmtpSection;
            // Without the section the client keeps its constructor defaults.
            if (section != null)
            {
                // A sender already set on the message is kept.
                if (message.From == null && !string.IsNullOrEmpty(section.From))
                {
                    message.From = new MailAddress(section.From);
                }
                client.DeliveryMethod = section.DeliveryMethod;
                var pickup = section.SpecifiedPickupDirectory == null ? null : section.SpecifiedPickupDirectory.PickupDirectoryLocation;
                if (section.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory && !string.IsNullOrEmpty(pickup))
                {
                    // A relative folder such as "App_Data\Mail" under base C:\site\ becomes
                    // C:\site\App_Data\Mail and is created if absent; an absolute one stays as
                    // given, since Path.Combine returns it unchanged.
                    client.PickupDirectoryLocation = Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, pickup)).FullName;
                }
            }
            return client;
        }
    }
}
