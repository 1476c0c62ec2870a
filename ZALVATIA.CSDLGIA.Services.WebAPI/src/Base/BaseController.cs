/*
 * Base Web API controller that lazily pulls a service, cache service, repository, system parameter
 * service, logger and the caller's identity, caching each in a field for the controller's
 * lifetime. All but the logger and identity come from the request's dependency scope, so derived
 * controllers must use them only once Request is set, not from constructors. On disposal it also
 * takes a CSDLGIA2Entities context from that scope and disposes it. A helper turns model-state
 * errors into one Exception whose message is an HTML list fragment.
 */
using System;
using System.Data.Entity;
using System.Web.Http;
using System.Linq;
using System.Web.Http.ModelBinding;
using System.Linq.Expressions;
using System.Net.Http;
using AutoMapper;
using DryIoc.WebApi;
using Newtonsoft.Json;
using log4net;
using Microsoft.AspNet.Identity;
using System.Security.Claims;
using System.Web;
using System.Security.Principal;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Repository;
using ZALVATIA.CSDLGIA.Services.Common;
using ZALVATIA.CSDLGIA.Services.HeThong;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Common;
using ZALVATIA.TSNNTT.Data.Context;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Base
{
    public abstract class BaseController : ApiController
    {
        private IBaseService<int> _service;
        private CacheService _cacheService;
        private ILog _logger;
        private UserIdentity _currentUser;
        private IRepository<int> _repository;
        private ISystemParameterService _systemParamterService;

        /// <summary>
        /// Service base, su dung trong cac Controller
        /// </summary>
        protected IBaseService<int> Service
        {
            get
            {
                // Resolved on first access and then reused; if the scope yields nothing of this
                // type the field stays null and the next access asks the scope again.
                if (_service == null)
                {
                    _service = Request.GetDependencyScope().GetService(typeof(IBaseService<int>)) as IBaseService<int>;
                }
                return _service;
            }
        }

        protected CacheService CacheService
        {
            get
            {
                if (_cacheService == null)
                {
                    _cacheService = Request.GetDependencyScope().GetService(typeof(CacheService)) as CacheService;
                }
                return _cacheService;
            }
        }

        /// <summary>
        /// Always reads false; any assignment is accepted and discarded.
        /// </summary>
        public bool TuDongTinhLaiSoLieu
        {
            get
            {
                return false;
            }
            set { }
        }

        /// <summary>
        /// Logger
        /// </summary>
        protected ILog Logger
        {
            get
            {
                if (_logger == null)
                {
                    // GetType() is the runtime type, so entries are logged under the derived
                    // controller's name rather than BaseController.
                    _logger = LogManager.GetLogger(GetType());
                }
                return _logger;
            }
        }

        /// <summary>
        /// User Identity
        /// </summary>
        protected UserIdentity CurrentUser
        {
            get
            {
                if (_currentUser == null)
                {
                    // Built on first access and cached, so later calls in this controller instance
                    // see the same snapshot of the claims.
                    _currentUser = UserIdentity.GetCurrentUserIdentity();
                }
                return _currentUser;
            }
        }

        /// <summary>
        /// Repository base, su dung trong cac Controller
        /// </summary>
        protected IRepository<int> Repository
        {
            get
            {
                // When the repository constructor supplied a value, this branch is skipped and the
                // scope is never consulted.
                if (_repository == null)
                {
                    _repository = Request.GetDependencyScope().GetService(typeof(IRepository<int>)) as IRepository<int>;
                }
                return _repository;
            }
        }

        protected ISystemParameterService SystemParamterService
        {
            get
            {
                if (_systemParamterService == null)
                {
                    _systemParamterService = Request.GetDependencyScope().GetService(typeof(ISystemParameterService)) as ISystemParameterService;
                }
                return _systemParamterService;
            }
        }

        /// <summary>
        /// Contructor
        /// </summary>
        protected BaseController()
        {
            
        }

        protected BaseController(IRepository<int> repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Hàm Dispose use case để dispose các kết nối (Context) với Database theo phạm vi kết nối của Controller,
        /// sẽ được gọi khi khỏi tạo 1 kết nối mới sau khi đã Dispose kết nối trước đó.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Without a request there is no dependency scope in which to look up the context.
            if (Request == null)
            {
                return;
            }

            // Any failure while resolving or disposing the context is caught below and not
            // rethrown, so this block cannot make Dispose throw.
            try
            {
                var dbContext = Request.GetDependencyScope().GetService(typeof(CSDLGIA2Entities)) as CSDLGIA2Entities;
                if (dbContext != null)
                {
                    dbContext.Dispose();
                }
            }
            catch (Exception ex)
            {
                var exx = ex.Message;
            }
        }

        /// <summary>
        /// Generic, uncached form of the lookups above; the as cast gives null when the resolved
        /// object is not a TService.
        /// </summary>
        protected TService Resolve<TService>()
            where TService : class
        {
            return Request.GetDependencyScope().GetService(typeof(TService)) as TService;
        }

        /// <summary>
        /// Returns the exception for the caller to throw. For each model-state entry with errors,
        /// only its first error is used, appended as an &lt;li&gt; item after the fixed heading.
        /// </summary>
        public Exception ThrowValidateException(ModelStateDictionary modelState)
        {
            var error = "Lỗi validating dữ liệu:";
            modelState.ToList().ForEach(
                state => 
                {
                    if (state.Value.Errors.Count > 0)
                    {
                        // A JSON parse error carries an Exception; a validation attribute's error
                        // carries only its message text.
                        var exception = state.Value.Errors[0].Exception?.Message ?? state.Value.Errors[0].ErrorMessage;
                        // Cuts a parse error's text before ", line ".
                        if (exception.IndexOf(", line ") >= 0) exception = exception.Substring(0, exception.IndexOf(", line "));
                        exception = exception.Replace(". Path ", " ở trường ");
                        exception = exception.Replace("Input string ", "");
                        exception = exception.Replace("is not a valid decimal", "không đúng kiểu decimal");
                        error += string.Format("<li>{1}</li>", state.Key, exception);
                    }
                });

            return new Exception(error);
        }
    }
}
