/*
 * Lets Web API obtain services from a DryIoc container. GetService returns null rather than
 * throwing for an unregistered type, while GetServices resolves an IEnumerable of the type and
 * returns an empty list if that fails. BeginScope wraps a web-request scope in a new resolver, so
 * that resolver's Dispose releases the scope rather than the root container.
 */
using DryIoc;
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Resolver
{
    public class DryIocResolver : System.Web.Http.Dependencies.IDependencyResolver
    {
        protected IContainer _container;

        public DryIocResolver(IContainer container)
        {
            if (container == null)
                throw new ArgumentNullException("container");
            _container = container;
        }

        public object GetService(Type serviceType)
        {
            try
            {
                return _container.Resolve(serviceType, IfUnresolved.ReturnDefault);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public IEnumerable<object> GetServices(Type serviceType)
        {
            try
            {
                // For a serviceType of ILogger this resolves IEnumerable<ILogger>, which holds
                // every registered implementation.
                return (IEnumerable<object>)_container.Resolve(typeof(IEnumerable<>).MakeGenericType(serviceType));
            }
            catch
            {
                return new List<object>();
            }

        }

        public System.Web.Http.Dependencies.IDependencyScope BeginScope()
        {
            return new DryIocResolver(_container.OpenScope(Reuse.WebRequestScopeName));
        }


        public void Dispose()
        {
            _container.Dispose();
        }
    }
}
