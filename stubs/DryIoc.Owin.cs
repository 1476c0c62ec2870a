// Stand-in for the DryIoc.Owin package (not served by any registry): the request's scoped container of an OWIN context,
// opened on first use from DryIocOwin.Container (named Reuse.WebRequestScopeName) and disposed by the OAuth module
// (Microsoft.Owin.Security.OAuth.cs) when the token request ends.
using System;
using Microsoft.Owin;

namespace DryIoc.Owin
{
    public static class DryIocOwin
    {
        private const string ScopeKey = "DryIoc.Owin.ScopedContainer";

        /// <summary>The root container the start sets; request scopes are opened from it.</summary>
        public static IContainer Container { get; set; }

        public static IContainer GetDryIocScopedContainer(IOwinContext context)
        {
            var scope = context.Get<IContainer>(ScopeKey);
            if (scope == null)
            {
                if (Container == null) throw new InvalidOperationException("Set DryIoc.Owin.DryIocOwin.Container at start.");
                context.Set(ScopeKey, scope = Container.OpenScope(Reuse.WebRequestScopeName));
            }
            return scope;
        }
    }
}

namespace DryIoc
{
    public static class DryIocOwinExtensions
    {
        public static IContainer GetDryIocScopedContainer(this IOwinContext context) => Owin.DryIocOwin.GetDryIocScopedContainer(context);
    }
}
