/*
 * Exposes HTTP endpoints for LoaiHangHoa records, and every action hands its read or write to the
 * injected IServiceLoaiHangHoa. The paged list and the count turn the posted search parameters
 * into DTO paging parameters or lambda predicates before querying. The select-list action keeps
 * only rows whose TRANGTHAI is true. Create and update check ModelState before calling the
 * service, and every write passes CurrentUser.UserId to the service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Repository;


namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize()]
    public class LoaiHangHoaController : BaseController
    {
        private readonly IServiceLoaiHangHoa _svcLoaiHangHoa;
        private UnitOfWork _unitOfWork;

        /// <summary>
        /// Both dependencies are injected; the repository is wrapped in a new UnitOfWork for this
        /// controller instance.
        /// </summary>
        public LoaiHangHoaController(IServiceLoaiHangHoa svcLoaiHangHoa, IRepository<int> repository)
        {
            _svcLoaiHangHoa = svcLoaiHangHoa;
            _unitOfWork = new UnitOfWork(repository);
        }

        [HttpPost]
        public async Task<PagingResult<LoaiHangHoaDTO>> GetAllLoaiHangHoa(PagingParams<ADVSearchLoaiHangHoa, THAU_C_LOAI_HANGHOA, LoaiHangHoaDTO> pagingParams)
        {
            // The client's search and paging input is converted to DTO-level paging parameters,
            // and the service does the filtering and paging.
            return _svcLoaiHangHoa.GetPaged<LoaiHangHoaDTO>(pagingParams.ToDtoPagingParams());
        }

        [HttpPost]
        public int GetTotalLoaiHangHoa(Predicate<ADVSearchLoaiHangHoa, LoaiHangHoaDTO> predicate)
        {
            // Each search condition becomes one lambda over LoaiHangHoaDTO, and all of them go to
            // Filter together before the rows are counted.
            var lstlambda = predicate.GetLambdaExpressions().ToList();
            return _svcLoaiHangHoa.Filter(lstlambda.ToArray<System.Linq.Expressions.Expression<Func<LoaiHangHoaDTO, bool>>>()).Count();
        }

        [HttpGet]
        public async Task<LoaiHangHoaDTO> GetLoaiHangHoaById(int id)
        {
            return await _svcLoaiHangHoa.FindAsync<LoaiHangHoaDTO>(x => x.ID == id);
        }

        [HttpGet]
        public async Task<IList<LoaiHangHoaDTOSelect>> GetAllLoaiHangHoa4Select()
        {
            // Sorting on the constant key true imposes no order of its own, so the rows keep the
            // order Filter yields.
            return _svcLoaiHangHoa.Filter<THAU_C_LOAI_HANGHOA, LoaiHangHoaDTOSelect>(x => x.TRANGTHAI == true).OrderBy(x => true).ToList();
        }

        [HttpPost]
        public async Task<int> CreateLoaiHangHoa(LoaiHangHoaDTO _dtoLoaiHangHoa)
        {
            // The creation time and creator are set on the server before validation, so values the
            // client sends for them are overwritten.
            _dtoLoaiHangHoa.NGAYTAO = DateTime.Now;
            _dtoLoaiHangHoa.NGUOITAO_ID = CurrentUser.UserId;

            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            await _svcLoaiHangHoa.CreateAsync(CurrentUser.UserId, _dtoLoaiHangHoa);
            // Returns whatever ID the DTO holds once CreateAsync has completed.
            return _dtoLoaiHangHoa.ID;
        }

        [HttpPut]
        public async Task UpdateLoaiHangHoa(int id, LoaiHangHoaDTO _dtoLoaiHangHoa)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            await _svcLoaiHangHoa.UpdateAsync(CurrentUser.UserId, id, _dtoLoaiHangHoa);
        }

        [HttpDelete]
        public async Task DeleteLoaiHangHoa(int id)
        {
            await _svcLoaiHangHoa.DeleteAsync<int>(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesLoaiHangHoa(string ids)
        {
            // Empty pieces are dropped, so "3,,7," deletes 3 and then 7; a non-numeric piece makes
            // int.Parse throw after the earlier ids were already deleted.
            var listId = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in listId)
            {
                await _svcLoaiHangHoa.DeleteAsync<int>(CurrentUser.UserId, int.Parse(item));
            }
        }
    }
}
