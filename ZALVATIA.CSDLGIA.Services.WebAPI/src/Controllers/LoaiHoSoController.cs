/*
 * Exposes HTTP endpoints for HOSO_C_LOAI records, each delegating to the injected IServiceLoaiHoSo
 * and exchanging LoaiHoSoDTO or LoaiHoSoDTOSelect. Reads return paged, counted, single or
 * full-list results, while creates, updates and deletes pass CurrentUser.UserId to the service
 * together with the data. A create sets the creation time and creator on the DTO before checking
 * validation and answers with the DTO's ID afterwards.
 */
namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    using System;
    using System.Data.Entity;
    using System.Linq.Dynamic;
    using System.Net.Http;
    using System.Web.Http;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using ZALVATIA.Utils.Repository;
    using ZALVATIA.CSDLGIA.Data.Dto;
    using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
    using Context = ZALVATIA.CSDLGIA.Data.Context;
    using CommonContext = ZALVATIA.TSNNTT.Data.Context;
    using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
    using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
	using ZALVATIA.Utils.Service.Base;

    /// <summary>
    /// Every action below inherits the class-level CustomAuthorize attribute.
    /// </summary>
    [CustomAuthorize]
    public class LoaiHoSoController : BaseController
    {
        private readonly IServiceLoaiHoSo _svcLoaiHoSo;
		private ZALVATIA.CSDLGIA.Services.Base.UnitOfWork _unitOfWork;

		public LoaiHoSoController(IServiceLoaiHoSo svcLoaiHoSo, IRepository<int> repository)
        {
            _svcLoaiHoSo = svcLoaiHoSo;
			// The UnitOfWork is built from the same injected repository at construction.
			_unitOfWork = new ZALVATIA.CSDLGIA.Services.Base.UnitOfWork(repository);
        }
		#region Functions
        [HttpPost]
        public async Task<PagingResult<LoaiHoSoDTO>> GetAllLoaiHoSo(
                                PagingParams<ADVSearchLoaiHoSo, Context.HOSO_C_LOAI, LoaiHoSoDTO> pagingParams)
        {
            // Paging parameters are converted to their DTO form and handed to GetPaged unchanged
            // otherwise.
            return _svcLoaiHoSo.GetPaged<LoaiHoSoDTO>(pagingParams.ToDtoPagingParams());
        }

        [HttpPost]
        public int GetTotalLoaiHoSo(Predicate<ADVSearchLoaiHoSo, LoaiHoSoDTO> predicate)
        {
            var filters = predicate.GetLambdaExpressions().ToList();
            // Returns the count of records matching all filter expressions built from the
            // predicate, not the records themselves.
            return _svcLoaiHoSo.Filter<LoaiHoSoDTO>(filters.ToArray()).Count();
        }

        [HttpGet]
        public async Task<LoaiHoSoDTO> GetLoaiHoSoById(int id)
        {
            // FindAsync receives an ID-equality lambda; its behaviour when nothing matches is its
            // own.
            return await _svcLoaiHoSo.FindAsync<LoaiHoSoDTO>(x => x.ID == id);
        }

        [HttpGet]
        public async Task<IList<LoaiHoSoDTOSelect>> GetAllLoaiHoSo4Select()
        {
            // The predicate x => true matches every record, so the list holds all of them in
            // select-DTO form.
            return _svcLoaiHoSo.Filter<Context.HOSO_C_LOAI, LoaiHoSoDTOSelect>(
                                                x => true)
                                .OrderBy(x => true)
                                .ToList();
        }


        [HttpPost]
        public async Task<int> CreateLoaiHoSo(LoaiHoSoDTO _dtoLoaiHoSo)
        {
            // Creation time and creator are set on the server, replacing anything the client sent.
            _dtoLoaiHoSo.NGAYTAO = DateTime.Now;
            _dtoLoaiHoSo.NGUOITAO_ID = CurrentUser.UserId;
            // This check reflects binding-time validation, which ran before the two assignments
            // above.
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }

            await _svcLoaiHoSo.CreateAsync(CurrentUser.UserId, _dtoLoaiHoSo);

            // The returned id is the DTO's ID as it stands once CreateAsync completes.
            return _dtoLoaiHoSo.ID;
        }

        [HttpPut]
        public async Task UpdateLoaiHoSo(int id, LoaiHoSoDTO _dtoLoaiHoSo)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            // The id argument, not the DTO, picks the record passed to UpdateAsync.
            await _svcLoaiHoSo.UpdateAsync(CurrentUser.UserId, id, _dtoLoaiHoSo);
        }

        [HttpDelete]
        public async Task DeleteLoaiHoSo(int id)
        {
            await _svcLoaiHoSo.DeleteAsync(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesLoaiHoSo(string ids)
        {
            // Empty pieces are discarded, so a trailing comma as in "7,8," deletes 7 and 8 only.
            var arrIds = ids.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach(var item in arrIds)
            {
                // Deletes run one at a time; a piece int.Parse rejects ends the loop with an
                // exception, leaving earlier deletes already issued.
                await _svcLoaiHoSo.DeleteAsync(CurrentUser.UserId, int.Parse(item));
            }
        }

		#endregion
    }
}
