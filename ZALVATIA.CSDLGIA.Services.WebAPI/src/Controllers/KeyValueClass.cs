/*
 * Holds a pair of strings, a display text and its value, with no logic of its own.
 */
using System.Web;
using System.Web.Http;
using Microsoft.AspNet.Identity;
using Microsoft.Owin.Security.OAuth;
using Microsoft.Owin.Security;
using System.Security.Claims;
using System.Net.Http;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using System.Web.Script.Serialization;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.CSDLGIA.Data;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    public class KeyValueClass
    {
        /// <summary>
        /// Both properties stay null until a caller assigns them; nothing here checks or links
        /// them.
        /// </summary>
        public string Text { get; set; }
        public string Value { get; set; }
    }
}
