/*
 * Sets up one static DryIoc container with the data context, email, cache, repository and generic
 * service registrations, and resolves services from it. Inside a web request, Resolve uses the
 * request's dependency scope instead. Outside a request, Config must run before Resolve, or
 * container is still null.
 */
using DryIoc;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.Common;
using ZALVATIA.CSDLGIA.Services.HeThong;
using ZALVATIA.Utils.Cache;
using ZALVATIA.Utils.Email;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;
using System.Net.Http;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceFactory
    {
        private static DryIoc.Container container;

        /// <summary>
        /// Khởi tạo
        /// </summary>
        public static void Config()
        {
            // Only the first call creates and fills the container; every later call returns here
            // without registering again.
            if (container == null)
            {
                // This rule lets disposable types such as the entities context be registered as
                // transients without an exception.
                container = new DryIoc.Container(rules => rules.WithoutThrowOnRegisteringDisposableTransient());
            }
            else
            {
                return;
            }

            //Data
            container.Register<CSDLGIA2Entities>();

            container.Register<IEmailHelper, EmailHelper>();
            container.Register<ICacheHelper, Utils.Cache.MemCached.MemCachedHelper>();
            container.Register<CacheService>();
            //Base
            container.Register<IRepository<int>, CSDLGIARepository>();
            container.Register<IBaseService<int>, BaseService<int>>();
            // This open generic registration maps any IGenericService<TEntity, TKey> to the
            // matching GenericService.
            container.Register(typeof(IGenericService<,>), typeof(GenericService<,>));

            //Repos
            container.Register<IUserService, UserService>();
            container.Register<IRoleService, RoleService>();
           
        }

        /// <summary>
        /// Lớp hỗ trợ phân giải, giải quyết lớp hiện thực của giao diện service 
        /// </summary>
        /// <typeparam name="T">Giao diện Service</typeparam>
        public static T Resolve<T>() where T : class
        {
                // During a request, the service comes from the HttpRequestMessage stored in Items
                // under "MS_HttpRequestMessage" and its dependency scope.
                if (HttpContext.Current != null)
                {
                    return (HttpContext.Current.Items["MS_HttpRequestMessage"] as HttpRequestMessage).GetDependencyScope().GetService(typeof(T)) as T;
                }

                return container.Resolve<T>();
        }
    }
}
