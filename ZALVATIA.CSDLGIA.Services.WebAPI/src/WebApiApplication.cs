/*
 * Starts the Web API application once and prepares each request. Application_Start configures
 * logging, registers two custom SQLite functions and a command interceptor with Entity Framework,
 * builds the DryIoc container and hands it to both OWIN and Web API, configures AutoMapper, then
 * the OAuth token server and the Web API pipeline. Application_BeginRequest installs a per-request
 * synchronization context that restores HttpContext.Current on async continuations.
 */
using System;
using System.Data.SQLite;
using System.Threading;
using System.Web;
using System.Web.Http;
using System.Web.Http.ExceptionHandling;
using DryIoc;
using DryIoc.WebApi;
using Microsoft.Owin;
using Microsoft.Owin.Security.OAuth;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Services.WebAPI.Logging;
using ZALVATIA.CSDLGIA.Services.WebAPI.Provider;
using ZALVATIA.CSDLGIA.Services.WebAPI.Resolver;

namespace ZALVATIA.CSDLGIA.Services.WebAPI
{
    /// <summary>
    /// The start (Global.asax): DI container, AutoMapper, Web API routes and JSON, and the OAuth
    /// token server with bearer checking.
    /// </summary>
    public class WebApiApplication : HttpApplication
    {
        protected void Application_Start()
        {
            log4net.Config.XmlConfigurator.Configure();
            SQLiteFunction.RegisterFunction(typeof(TruncateTimeFunction));
            SQLiteFunction.RegisterFunction(typeof(CharIndexFunction));
            System.Data.Entity.Infrastructure.Interception.DbInterception.Add(new CastToTextInterceptor());
            // By default DryIoc throws when a transient that implements IDisposable is registered;
            // this rule lets such registrations through.
            var container = new Container(rules => rules.WithoutThrowOnRegisteringDisposableTransient());
            Bootstrapper.DryIoC.Configure(container);
            container.RegisterWebApiControllers(typeof(WebApiApplication).Assembly);
            // OWIN middleware resolves from the same container as the controllers, so both
            // pipelines share one set of registrations.
            DryIoc.Owin.DryIocOwin.Container = container;
            Bootstrapper.AutoMapper.Configure();
            // Tokens are issued at /token; access tokens expire after one day, and refresh tokens
            // are handled by RefreshTokenProvider.
            OAuthAuthorizationServerModule.Options = new OAuthAuthorizationServerOptions
            {
                TokenEndpointPath = new PathString("/token"),
                Provider = new OAuthProvider(),
                RefreshTokenProvider = new RefreshTokenProvider(),
                AccessTokenExpireTimeSpan = TimeSpan.FromDays(1),
                AllowInsecureHttp = true
            };
            GlobalConfiguration.Configure(config =>
            {
                // Routes name the action explicitly, as in api/Values/Get, with the id segment
                // optional.
                config.Routes.MapHttpRoute("DefaultApi", "api/{controller}/{action}/{id}", new { id = RouteParameter.Optional });
                // With the XML formatter removed, JSON is the only response format.
                config.Formatters.Remove(config.Formatters.XmlFormatter);
                // Reference loops between entity navigation properties are skipped during
                // serialization instead of throwing.
                config.Formatters.JsonFormatter.SerializerSettings.ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore;
                config.Services.Add(typeof(IExceptionLogger), new TraceExceptionLogger());
                config.DependencyResolver = new DryIocResolver(container);
            });
        }

        protected void Application_BeginRequest()
        {
            // Set at the start of every request, before any action runs, so awaits in that request
            // post back through the context below.
            SynchronizationContext.SetSynchronizationContext(new HttpContextSynchronizationContext(HttpContext.Current));
        }

        /// <summary>
        /// Mono's System.Web runs a request without a synchronization context, so HttpContext.Current
        /// would be lost after the first await of an action; this one puts it back for each continuation.
        /// </summary>
        private class HttpContextSynchronizationContext : SynchronizationContext
        {
            private readonly HttpContext _context;

            public HttpContextSynchronizationContext(HttpContext context)
            {
                _context = context;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                // Each continuation first restores HttpContext.Current and this context, so code
                // after an await sees the request and any further await keeps using it.
                base.Post(s => { HttpContext.Current = _context; SetSynchronizationContext(this); d(s); }, state);
            }

            public override SynchronizationContext CreateCopy()
            {
                // A copy keeps the same HttpContext, so a captured context still restores this
                // request.
                return new HttpContextSynchronizationContext(_context);
            }
        }
    }
}
