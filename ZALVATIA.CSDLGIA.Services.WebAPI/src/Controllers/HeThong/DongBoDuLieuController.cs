/*
 * Sets up a Web API controller, under the custom authorization attribute with an empty permission
 * list, that keeps an injected sync service and holds a private helper for fetching a token from a
 * remote endpoint. The helper reads the base URL and credentials from app settings and calls the
 * token generation route with a GET request. It returns the token as text, or an empty string when
 * a step yields nothing usable.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.HeThong;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.CSDLGIA.Services.WebAPI.Predicates;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Email;
using Microsoft.AspNet.Identity;
using Newtonsoft.Json;
using System;
using System.Configuration;
using System.Data.Entity;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.HeThong
{
    [CustomAuthorize(new Permission[] { })]
    public class DongBoDuLieuController : BaseController
    {
        private IDongBoDuLieuService _dongBoDuLieuService;

        public DongBoDuLieuController(IDongBoDuLieuService dongBoDuLieuService)
        {
            _dongBoDuLieuService = dongBoDuLieuService;
        }

        // Callers get an empty string instead of an exception when the status is not a success or
        // the body deserializes to null, so they must check for empty before using the token.
        private async Task<string> GetTokenCSDLQG()
        {
            string urlDomain = ConfigurationManager.AppSettings["urlDomainQLCB"];
            string username = ConfigurationManager.AppSettings["UsernameDomainCSDLQG"];
            string password = ConfigurationManager.AppSettings["PasswordDomainCSDLQG"];

            using (var client = new HttpClient())
            {
                // The credentials are URL-escaped so characters such as & or = cannot split the
                // query string, and a missing setting becomes an empty value because
                // Uri.EscapeDataString throws on null.
                var response = await client.GetAsync(urlDomain + "/api/token/generatetoken?username=" + Uri.EscapeDataString(username ?? string.Empty) + "&password=" + Uri.EscapeDataString(password ?? string.Empty));
                if (!response.IsSuccessStatusCode)
                {
                    return string.Empty;
                }

                var result = response.Content.ReadAsStringAsync();
                if (result == null)
                {
                    return string.Empty;
                }
                // Reading result.Result blocks until the body has been read, and the token is
                // taken from the Data member of the parsed reply.
                var objResult = JsonConvert.DeserializeObject<CSDLQGApiResult>(result.Result);
                if (objResult == null)
                {
                    return string.Empty;
                }
                return objResult.Data.ToString();
            }
        }
    }
}
