/*
 * Writes each unhandled Web API exception it receives to log4net at error level, giving the
 * request's HTTP method and absolute URL, then a new line and the exception's full text. LogAsync
 * does the writing before returning the base task, and the synchronous Log does nothing.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.ExceptionHandling;
using log4net;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Logging
{
    public class TraceExceptionLogger : ExceptionLogger
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(TraceExceptionLogger));
        public override void Log(ExceptionLoggerContext context)
        {
        }
        public override Task LogAsync(ExceptionLoggerContext context, CancellationToken cancellationToken)
        {
            DoLog(context);
            return base.LogAsync(context, cancellationToken);
        }
        public override bool ShouldLog(ExceptionLoggerContext context)
        {
            return base.ShouldLog(context);
        }
        private void DoLog(ExceptionLoggerContext context)
        {
            // The request is reached through the URL helper, so a null anywhere in that chain
            // throws here.
            var message = string.Format("Error occurred for request : \"{0} {1}\". {2}Detail: {3}",
                context.ExceptionContext.RequestContext.Url.Request.Method.Method,
                context.ExceptionContext.RequestContext.Url.Request.RequestUri.AbsoluteUri,
                Environment.NewLine,
                context.ExceptionContext.Exception.ToString());
            logger.Error(message);
        }
    }
}
