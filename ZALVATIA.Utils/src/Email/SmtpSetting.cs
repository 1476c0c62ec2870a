namespace ZALVATIA.Utils.Email
{
    /// <summary>
    /// SMTP choice passed to EmailHelper.SendEmail; callers pass null, so Web.config's
    /// system.net/mailSettings is what is used.
    /// </summary>
    public class SmtpSetting
    {
    }
}
