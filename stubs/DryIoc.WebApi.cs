// Stand-in for the DryIoc.WebApi package (not served by any registry): registers the Web API controllers of the given
// assemblies in the DryIoc stand-in, one instance per web request scope (the scope DryIocResolver.BeginScope opens).
using System.Linq;
using System.Reflection;
using System.Web.Http.Controllers;

namespace DryIoc.WebApi
{
    public static class DryIocWebApi
    {
        public static void RegisterWebApiControllers(this IContainer container, params Assembly[] controllerAssemblies)
        {
            foreach (var type in controllerAssemblies.SelectMany(a => a.GetTypes())
                .Where(t => t.IsClass && t.IsVisible && !t.IsAbstract && t.Name.EndsWith("Controller") && typeof(IHttpController).IsAssignableFrom(t)))
                container.Register(type, type, Reuse.InWebRequest);
        }
    }
}
