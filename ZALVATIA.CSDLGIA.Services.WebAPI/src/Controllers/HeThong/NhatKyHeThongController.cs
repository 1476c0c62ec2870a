/*
 * Serves the system audit log and the choice of which entity types are audited. Log listing loads
 * two sources, AUDITLOG and HI_BANGGIA_QUYETDINH, both projected to AuditLogInfo, and merges them
 * in memory before it filters, sorts and pages. The total comes from separate counts on each
 * source. The set of auditable types is found by reflection, and the selected set is kept as a
 * comma-separated system parameter named NHAT_KY_HE_THONG. Saving the selection also writes the
 * split list to the cache, so readers of the cache see the change at once.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Predicates;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System.Data.Entity;
using ZALVATIA.Utils.Common;
using System.Linq;
using System;
using System.Reflection;
using ZALVATIA.Utils.Repository.Audit;
using System.Web.Http;
using System.Collections;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq.Expressions;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using System.Linq.Dynamic;
using ZALVATIA.CSDLGIA.Services.HeThong;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers.HeThong
{
    [CustomAuthorize(new Permission[] { })]
    public class NhatKyHeThongController : BaseController
    {
        ISystemParameterService _systemParamterService;

        public NhatKyHeThongController(ISystemParameterService systemParamterService)
        {
            _systemParamterService = systemParamterService;
        }

        // Both sources are read in full, unfiltered, before any condition runs, so the filtering,
        // sorting and paging below all happen in memory on the merged list. Union also drops items
        // that are equal under AuditLogInfo's equality.
        [HttpPost]
        public async Task<IEnumerable<AuditLogInfo>> GetAllLogData(PagingParams<NhatKyHeThongAdvanceSearch, AUDITLOG, AuditLogInfo> pagingParams)
        {
            var predicates = new List<Expression<Func<AuditLogInfo, bool>>>();

            //Lấy log từ bảng AUDITLOG
            var auditLog = await Service.Filter<AUDITLOG, AuditLogInfo>().ToListAsync();
            var countAUDITLOG = auditLog.Count();
            // A condition is added only when its field is supplied, so an empty search returns
            // every merged row. The lambdas capture pagingParams and read its values when they are
            // applied.
            if (!string.IsNullOrEmpty(pagingParams.Predicate.AdvanceSearchInfo.Username))
            {
                predicates.Add(x => x.Username == pagingParams.Predicate.AdvanceSearchInfo.Username);
            }
            if (pagingParams.Predicate.AdvanceSearchInfo.FromDate.HasValue)
            {
                // Both date bounds are inclusive, so a row logged exactly at FromDate or ToDate is
                // kept.
                predicates.Add(x => x.LogDate >= pagingParams.Predicate.AdvanceSearchInfo.FromDate);
            }
            if (pagingParams.Predicate.AdvanceSearchInfo.ToDate.HasValue)
            {
                predicates.Add(x => x.LogDate <= pagingParams.Predicate.AdvanceSearchInfo.ToDate);
            }

            //Lấy log từ bảng HI_BANGGIA_QUYETDINH
            var tvpl_bieu_tso = await Service.Filter<HI_BANGGIA_QUYETDINH, AuditLogInfo>().ToListAsync();

            //Gộp log của bảng HI_BANGGIA_QUYETDINH và AUDITLOG
            var result = auditLog.Union(tvpl_bieu_tso).ToList().AsQueryable();

            if (pagingParams == null)
            {
                throw new ArgumentNullException(nameof(pagingParams));
            }

            if (predicates != null)
            {
                result = result.WhereMany(predicates.ToArray());
            }

            // Skip runs only when a sort expression is given. With a sort, StartingIndex 20 and
            // PageSize 10 return rows 21 to 30; with no sort, the same call returns the first 10
            // rows.
            if (pagingParams.SortExpression != null)
            {
                result = result.OrderBy(pagingParams.SortExpression);
                if (pagingParams.StartingIndex > 0)
                {
                    result = result.Skip(pagingParams.StartingIndex);
                }
            }

            if (pagingParams.PageSize > 0)
            {
                result = result.Take(pagingParams.PageSize);
            }

            return result.ToList();
        }

        // The same predicate expressions are applied to each source on its own and the counts are
        // added, for example 120 audit rows plus 30 other rows gives 150. This pairs with
        // GetAllLogData for paging.
        [HttpPost]
        public async Task<int> GetTotalLogData(Predicate<NhatKyHeThongAdvanceSearch, AuditLogInfo> predicate)
        {
            var countAUDITLOG = await Service.CountAsync<AUDITLOG, AuditLogInfo>(predicate.GetLambdaExpressions());
            var countTVPL_BIEU_TSO = await Service.CountAsync<HI_BANGGIA_QUYETDINH, AuditLogInfo>(predicate.GetLambdaExpressions());
            return countAUDITLOG + countTVPL_BIEU_TSO;
        }

        // The query is lazy, so the reflection runs each time the result is enumerated. Value
        // falls back to the type name when the attribute is missing or has no GroupName, so types
        // that share a GroupName give duplicate Values.
        [HttpGet]
        public IEnumerable<SelectListItem<string>> GetDanhSachBangDuocLuuVet()
        {
            var dictionary = Assembly.GetAssembly(typeof(AUDITLOG))
                                .GetTypes()
                                .Where(x => x.IsClass && typeof(IEnableAuditLog<int>).IsAssignableFrom(x))
                                .Select(x =>
                                {
                                    var attribute = x.GetCustomAttribute<AuditLogAttribute>();
                                    return new SelectListItem<string>
                                    {
                                        Value = attribute != null ? attribute.GroupName ?? x.Name : x.Name,
                                        Text = attribute != null ? attribute.Description : x.Name
                                    };
                                });
            return dictionary;
        }

        [HttpGet]
        public IEnumerable<SelectListItem<string>> GetCauHinhBangDuocLuuVet()
        {
            var result = GetDanhSachBangDuocLuuVet().ToList();
            // A missing parameter becomes an empty string, and splitting it gives one empty entry,
            // so no item is marked unless its Value is empty. Matching is exact, so with "A, B"
            // the item B is not selected because of the leading space.
            var modules = (_systemParamterService.GetValue("NHAT_KY_HE_THONG") ?? string.Empty).Split(',');
            foreach (var item in result)
            {
                item.Selected = modules.Contains(item.Value);
            }
            return result;
        }

        // The parameter is saved first and the cache is then refreshed with the split list. A null
        // setting is cached as an empty list rather than being split.
        [HttpPost]
        public void UpdateCauHinhBangDuocLuuVet(string cauHinh)
        {
            _systemParamterService.UpdateParameter("NHAT_KY_HE_THONG", cauHinh);
            CacheService.Store(CacheKeys.AUDIT_LOG_MODULES, cauHinh == null ? new List<string>() : cauHinh.Split(',').ToList());
        }
    }
}
