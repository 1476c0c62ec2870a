/*
 * Async mail contract; EmailHelper implements it and also offers SendEmail.
 */
using System.Net.Mail;
using System.Threading.Tasks;

namespace ZALVATIA.Utils.Email
{
    public interface IEmailHelper
    {
        Task SendEmailAsync(MailMessage message);
    }
}
