/*
 * Adapts ASP.NET Identity's message sending to an injected email helper: SendAsync passes each
 * IdentityMessage to a private method that copies its destination, subject and body into a
 * MailMessage and awaits the helper's send.
 */
using System;
using System.Net.Mail;
using System.Threading.Tasks;
using Microsoft.AspNet.Identity;
using ZALVATIA.Utils.Email;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Provider
{
    public class EmailService : IIdentityMessageService
    {
        private IEmailHelper _emailHelper;

        public EmailService(IEmailHelper emailHelper)
        {
            _emailHelper = emailHelper;
        }
        public async Task SendAsync(IdentityMessage message)
        {
            await configSendGridasync(message);
        }

        private async Task configSendGridasync(IdentityMessage message)
        {
            var emailMessage = new MailMessage();
            // Destination is added as the To recipient; Cc and Bcc stay empty.
            emailMessage.To.Add(message.Destination);
            emailMessage.Subject = message.Subject;
            emailMessage.Body = message.Body;

            await _emailHelper.SendEmailAsync(emailMessage);
        }
    }
}
