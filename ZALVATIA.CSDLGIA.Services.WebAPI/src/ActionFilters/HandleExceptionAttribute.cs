using System.IO;
using System.Net;
using System.Net.Http;
using System.Web.Http.Filters;
using log4net;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.ActionFilters
{
    /// <summary>
    /// Logs an exception thrown by the action and answers with its message: 404 for a missing
    /// file, 500 otherwise.
    /// </summary>
    public class HandleExceptionAttribute : ExceptionFilterAttribute
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(HandleExceptionAttribute));

        public override void OnException(HttpActionExecutedContext context)
        {
            logger.Error(context.Exception);
            var status = context.Exception is FileNotFoundException ? HttpStatusCode.NotFound : HttpStatusCode.InternalServerError;
            context.Response = context.Request.CreateErrorResponse(status, context.Exception.Message);
        }
    }
}
