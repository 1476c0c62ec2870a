/*
 * Holds an API reply: a success flag, an arbitrary payload and an error code.
 */
using System.Web;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class CSDLQGApiResult
    {
        public bool Success { get; set; }
        public object Data { get; set; }
        public string ErrorCode { get; set; }
    }
}
