// Stand-in for the Microsoft.Owin.Security.OAuth package (not served, and no OWIN host is): the OAuth 2 authorization
// server and bearer-token check, run inside System.Web by the IHttpModule OAuthAuthorizationServerModule. Its token
// endpoint takes form posts with grant_type=password or refresh_token, drives OAuthAuthorizationServerProvider and the
// refresh IAuthenticationTokenProvider, and answers the OAuth JSON; every other request with a valid
// "Authorization: Bearer" token gets the ticket's ClaimsPrincipal as HttpContext.User and Thread.CurrentPrincipal.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Security.Claims;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Microsoft.Owin.Security.Infrastructure;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Microsoft.Owin.Security.OAuth
{
    public class OAuthAuthorizationServerOptions
    {
        public string AuthenticationType { get; set; } = "Bearer";
        public PathString TokenEndpointPath { get; set; }
        public OAuthAuthorizationServerProvider Provider { get; set; } = new OAuthAuthorizationServerProvider();
        public IAuthenticationTokenProvider RefreshTokenProvider { get; set; }
        public TimeSpan AccessTokenExpireTimeSpan { get; set; } = TimeSpan.FromMinutes(20);
        public bool AllowInsecureHttp { get; set; }
        public TicketDataFormat AccessTokenFormat { get; set; } = new TicketDataFormat("Access_Token");
        public TicketDataFormat RefreshTokenFormat { get; set; } = new TicketDataFormat("Refresh_Token");
    }

    public class OAuthAuthorizationServerProvider
    {
        public virtual Task ValidateClientAuthentication(OAuthValidateClientAuthenticationContext context) => Task.FromResult(0);
        public virtual Task GrantResourceOwnerCredentials(OAuthGrantResourceOwnerCredentialsContext context) => Task.FromResult(0);
        public virtual Task GrantRefreshToken(OAuthGrantRefreshTokenContext context) { context.Validated(); return Task.FromResult(0); }
        public virtual Task TokenEndpoint(OAuthTokenEndpointContext context) => Task.FromResult(0);
    }

    public class BaseValidatingContext
    {
        protected BaseValidatingContext(IOwinContext context, OAuthAuthorizationServerOptions options) { OwinContext = context; Options = options; }

        public IOwinContext OwinContext { get; }
        public OAuthAuthorizationServerOptions Options { get; }
        public bool IsValidated { get; private set; }
        public bool HasError { get; private set; }
        public string Error { get; private set; }
        public string ErrorDescription { get; private set; }

        public bool Validated() { IsValidated = true; HasError = false; return true; }

        public void SetError(string error, string errorDescription = null)
        {
            Error = error;
            ErrorDescription = errorDescription;
            IsValidated = false;
            HasError = true;
        }
    }

    public class BaseValidatingTicketContext : BaseValidatingContext
    {
        protected BaseValidatingTicketContext(IOwinContext context, OAuthAuthorizationServerOptions options, AuthenticationTicket ticket) : base(context, options) { Ticket = ticket; }

        public AuthenticationTicket Ticket { get; private set; }
        public bool Validated(AuthenticationTicket ticket) { Ticket = ticket; return Validated(); }
    }

    public class OAuthValidateClientAuthenticationContext : BaseValidatingContext
    {
        private readonly string _authorization;

        public OAuthValidateClientAuthenticationContext(IOwinContext context, OAuthAuthorizationServerOptions options, NameValueCollection parameters, string authorization)
            : base(context, options) { Parameters = parameters; _authorization = authorization; }

        public NameValueCollection Parameters { get; }
        public string ClientId { get; private set; }

        public bool TryGetFormCredentials(out string clientId, out string clientSecret)
        {
            clientId = Parameters["client_id"];
            clientSecret = null;
            if (string.IsNullOrEmpty(clientId)) { clientId = null; return false; }
            clientSecret = Parameters["client_secret"];
            ClientId = clientId;
            return true;
        }

        public bool TryGetBasicCredentials(out string clientId, out string clientSecret)
        {
            clientId = clientSecret = null;
            if (_authorization == null || !_authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return false;
            try
            {
                var text = Encoding.UTF8.GetString(Convert.FromBase64String(_authorization.Substring(6).Trim()));
                var colon = text.IndexOf(':');
                if (colon < 0) return false;
                ClientId = clientId = text.Substring(0, colon);
                clientSecret = text.Substring(colon + 1);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }
    }

    public class OAuthGrantResourceOwnerCredentialsContext : BaseValidatingTicketContext
    {
        public OAuthGrantResourceOwnerCredentialsContext(IOwinContext context, OAuthAuthorizationServerOptions options, string clientId, string userName, string password)
            : base(context, options, null) { ClientId = clientId; UserName = userName; Password = password; }

        public string ClientId { get; }
        public string UserName { get; }
        public string Password { get; }
    }

    public class OAuthGrantRefreshTokenContext : BaseValidatingTicketContext
    {
        public OAuthGrantRefreshTokenContext(IOwinContext context, OAuthAuthorizationServerOptions options, AuthenticationTicket ticket, string clientId)
            : base(context, options, ticket) { ClientId = clientId; }

        public string ClientId { get; }
    }

    public class OAuthTokenEndpointContext
    {
        public OAuthTokenEndpointContext(IOwinContext context, OAuthAuthorizationServerOptions options, AuthenticationTicket ticket)
        {
            OwinContext = context;
            Options = options;
            Identity = ticket.Identity;
            Properties = ticket.Properties;
        }

        public IOwinContext OwinContext { get; }
        public OAuthAuthorizationServerOptions Options { get; }
        public ClaimsIdentity Identity { get; }
        public AuthenticationProperties Properties { get; }
        public IDictionary<string, object> AdditionalResponseParameters { get; } = new Dictionary<string, object>(StringComparer.Ordinal);
    }

    /// <summary>
    /// The OAuth server as an IHttpModule. The start sets Options (TokenEndpointPath, Provider, RefreshTokenProvider, ...);
    /// Web.config names the module "Microsoft.Owin.Security.OAuth.OAuthAuthorizationServerModule, Stubs".
    /// </summary>
    public class OAuthAuthorizationServerModule : IHttpModule
    {
        /// <summary>
        /// One static Options serves every module instance and request, whereas Katana receives its
        /// options per pipeline through UseOAuthAuthorizationServer. While Options is null, both
        /// handlers return without touching the request.
        /// </summary>
        public static OAuthAuthorizationServerOptions Options { get; set; }

        public void Init(HttpApplication application)
        {
            application.BeginRequest += (sender, e) => HandleTokenEndpoint(application);
            application.AuthenticateRequest += (sender, e) => Authenticate(application.Context);
        }

        public void Dispose() { }

        private static void Authenticate(HttpContext http)
        {
            var options = Options;
            var header = http.Request.Headers["Authorization"];
            if (options == null || header == null || !header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)) return;
            var ticket = options.AccessTokenFormat.Unprotect(header.Substring(7).Trim());
            if (ticket == null || ticket.Properties.ExpiresUtc < DateTimeOffset.UtcNow) return;
            http.User = Thread.CurrentPrincipal = new ClaimsPrincipal(ticket.Identity);
        }

        private static void HandleTokenEndpoint(HttpApplication application)
        {
            var options = Options;
            var http = application.Context;
            var request = http.Request;
            if (options == null || options.TokenEndpointPath.Value == null || request.HttpMethod != "POST"
                || !string.Equals(request.AppRelativeCurrentExecutionFilePath.TrimStart('~'), options.TokenEndpointPath.Value, StringComparison.OrdinalIgnoreCase)
                || !options.AllowInsecureHttp && !request.IsSecureConnection) return;
            // In Katana, the provider contexts carry the request's own OWIN context. Here the
            // providers get a fresh OwinContext that is not built from this request, so the form
            // and the Authorization header reach them only through the context objects made in
            // InvokeTokenEndpointAsync.
            var owin = new OwinContext();
            try
            {
                // The request thread blocks here until the whole token exchange has finished,
                // whereas Katana's middleware awaits it without holding a thread.
                var result = RequestThread.Run(() => InvokeTokenEndpointAsync(options, request, owin));
                var response = http.Response;
                response.StatusCode = result.Item1;
                response.ContentType = "application/json;charset=UTF-8";
                response.AppendHeader("Cache-Control", "no-cache");
                response.AppendHeader("Pragma", "no-cache");
                response.AppendHeader("Expires", "-1");
                foreach (var header in owin.Response.Headers)
                {
                    var values = (header.Value ?? new string[0]).Where(v => v != null).ToArray();
                    if (values.Length > 0) response.AppendHeader(header.Key, string.Join(",", values));
                }
                response.Write(result.Item2);
            }
            finally
            {
                // Every IDisposable value left in the context's environment is disposed here, even
                // when the exchange threw. ToList copies the values first, so disposing cannot
                // disturb the dictionary while it is being enumerated.
                foreach (var disposable in owin.Environment.Values.OfType<IDisposable>().ToList()) disposable.Dispose();
            }
            application.CompleteRequest();
        }

        private static async Task<Tuple<int, string>> InvokeTokenEndpointAsync(OAuthAuthorizationServerOptions options, HttpRequest request, OwinContext owin)
        {
            var form = request.Form;
            var now = DateTimeOffset.UtcNow;
            var client = new OAuthValidateClientAuthenticationContext(owin, options, form, request.Headers["Authorization"]);
            await options.Provider.ValidateClientAuthentication(client);
            if (!client.IsValidated) return Error(client.HasError ? client.Error : "invalid_client", client.ErrorDescription);

            BaseValidatingTicketContext grant;
            switch (form["grant_type"])
            {
                case "password":
                    var passwordGrant = new OAuthGrantResourceOwnerCredentialsContext(owin, options, client.ClientId, form["username"], form["password"]);
                    await options.Provider.GrantResourceOwnerCredentials(passwordGrant);
                    grant = passwordGrant;
                    break;
                case "refresh_token":
                    if (string.IsNullOrEmpty(form["refresh_token"])) return Error("invalid_request", null);
                    var receive = new AuthenticationTokenReceiveContext(owin, options.RefreshTokenFormat, form["refresh_token"]);
                    if (options.RefreshTokenProvider != null) await options.RefreshTokenProvider.ReceiveAsync(receive);
                    if (receive.Ticket == null || !(receive.Ticket.Properties.ExpiresUtc >= now)) return Error("invalid_grant", null);
                    var refreshGrant = new OAuthGrantRefreshTokenContext(owin, options, receive.Ticket, client.ClientId);
                    await options.Provider.GrantRefreshToken(refreshGrant);
                    grant = refreshGrant;
                    break;
                // Katana also handles authorization_code and client_credentials and passes other
                // grant types to GrantCustomExtension; here every grant type except password and
                // refresh_token is refused.
                default:
                    return Error("unsupported_grant_type", null);
            }
            if (!grant.IsValidated || grant.Ticket == null) return Error(grant.HasError ? grant.Error : "invalid_grant", grant.ErrorDescription);

            grant.Ticket.Properties.IssuedUtc = now;
            grant.Ticket.Properties.ExpiresUtc = now.Add(options.AccessTokenExpireTimeSpan);
            var endpoint = new OAuthTokenEndpointContext(owin, options, grant.Ticket);
            await options.Provider.TokenEndpoint(endpoint);
            var ticket = new AuthenticationTicket(endpoint.Identity, endpoint.Properties);
            var expires = ticket.Properties.ExpiresUtc;
            var json = new JObject { ["access_token"] = options.AccessTokenFormat.Protect(ticket), ["token_type"] = "bearer" };
            if (expires.HasValue) json["expires_in"] = (long)(expires.Value - now).TotalSeconds;
            var refresh = new AuthenticationTokenCreateContext(owin, options.RefreshTokenFormat, ticket);
            if (options.RefreshTokenProvider != null) await options.RefreshTokenProvider.CreateAsync(refresh);
            if (!string.IsNullOrEmpty(refresh.Token)) json["refresh_token"] = refresh.Token;
            foreach (var parameter in endpoint.AdditionalResponseParameters)
                json[parameter.Key] = parameter.Value == null ? JValue.CreateNull() : JToken.FromObject(parameter.Value);
            return Tuple.Create(200, json.ToString(Formatting.None));
        }

        private static Tuple<int, string> Error(string error, string description)
        {
            var json = new JObject { ["error"] = error };
            if (!string.IsNullOrEmpty(description)) json["error_description"] = description;
            return Tuple.Create(400, json.ToString(Formatting.None));
        }

        /// <summary>
        /// Runs the providers and all their await continuations on the request thread with the execution context
        /// left in place: under Mono, System.Web has no synchronization context and HttpContext.Current (which the
        /// providers read after their awaits) is thread call-context data that a switched execution context drops.
        /// </summary>
        private sealed class RequestThread : SynchronizationContext
        {
            private readonly BlockingCollection<KeyValuePair<SendOrPostCallback, object>> _queue = new BlockingCollection<KeyValuePair<SendOrPostCallback, object>>();

            public override void Post(SendOrPostCallback callback, object state)
            {
                // A continuation posted after CompleteAdding, once the pump below has ended, goes
                // to the thread pool instead of being lost.
                try { _queue.Add(new KeyValuePair<SendOrPostCallback, object>(callback, state)); }
                catch (InvalidOperationException) { ThreadPool.QueueUserWorkItem(s => callback(s), state); }
            }

            internal static T Run<T>(Func<Task<T>> work)
            {
                var previous = Current;
                var context = new RequestThread();
                SetSynchronizationContext(context);
                var flow = ExecutionContext.SuppressFlow();
                try
                {
                    var task = work();
                    // When the task finishes, the queue stops taking work and the pumping loop
                    // ends. The continuation runs on the default scheduler, because this context's
                    // own thread is busy pumping.
                    task.ContinueWith(t => context._queue.CompleteAdding(), TaskScheduler.Default);
                    foreach (var item in context._queue.GetConsumingEnumerable()) item.Key(item.Value);
                    return task.GetAwaiter().GetResult();
                }
                finally
                {
                    flow.Undo();
                    SetSynchronizationContext(previous);
                }
            }
        }
    }
}
