/*
 * Handles HTTP actions for LoaiDatKG records, which are stored as C_PHAN_LOAI_DAT, through
 * IServiceLoaiDatKG. It offers a paged list, a count by predicate, a lookup by Id, a select list
 * that can be limited to one NHOM_DAT_ID group, create, update, single and bulk delete, and a
 * duplicate check on a code. Writes carry CurrentUser.UserId. Create and update throw through
 * ThrowValidateException when model state is invalid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize]
    public class LoaiDatKGController : BaseController
    {
        private readonly IServiceLoaiDatKG _svcLoaiDatKG;
        private ZALVATIA.CSDLGIA.Services.Base.UnitOfWork _unitOfWork;
        public LoaiDatKGController(IServiceLoaiDatKG svcLoaiDatKG, Utils.Repository.IRepository<int> repository)
        {
            _svcLoaiDatKG = svcLoaiDatKG;
            // Wraps the injected repository in a unit of work for this controller instance.
            _unitOfWork = new ZALVATIA.CSDLGIA.Services.Base.UnitOfWork(repository);
        }

        [HttpPost]
        public async Task<Utils.Repository.PagingResult<LoaiDatKGDTO>> GetAllLoaiDatKG(PagingParams<ADVSearchLoaiDatKG, ZALVATIA.CSDLGIA.Data.Context.C_PHAN_LOAI_DAT, LoaiDatKGDTO> pagingParams)
        {
            // Unlike the single-type calls, GetPaged is given both the entity type C_PHAN_LOAI_DAT
            // and the DTO type, along with the converted paging parameters.
            return _svcLoaiDatKG.GetPaged<ZALVATIA.CSDLGIA.Data.Context.C_PHAN_LOAI_DAT, LoaiDatKGDTO>(pagingParams.ToDtoPagingParams());
        }

        [HttpPost]
        public int GetTotalLoaiDatKG(Predicate<ADVSearchLoaiDatKG, LoaiDatKGDTO> predicate)
        {
            // Turns the search model into lambda expressions and counts the records that Filter
            // returns for all of them.
            var predicatesDTO = predicate.GetLambdaExpressions().ToList();
            return _svcLoaiDatKG.Filter(predicatesDTO.ToArray()).Count();
        }

        [HttpGet]
        public async Task<LoaiDatKGDTO> GetLoaiDatKGById(int id)
        {
            return await _svcLoaiDatKG.FindAsync<LoaiDatKGDTO>(x => x.Id == id);
        }

        [HttpGet]
        public async Task<IList<LoaiDatKGDTOSelect>> GetAllLoaiDatKG4Select(Guid? nhomDat = null)
        {
            // When a group Guid is supplied, only active rows in that NHOM_DAT_ID group are
            // listed. When it is omitted, every row with TRANGTHAI 1 is listed. The constant
            // OrderBy key sorts on no field in either branch.
            if (nhomDat != null)
            {
                return _svcLoaiDatKG.
                    Filter<ZALVATIA.CSDLGIA.Data.Context.C_PHAN_LOAI_DAT, LoaiDatKGDTOSelect>(x => x.TRANGTHAI == 1 && x.NHOM_DAT_ID == nhomDat).
                    OrderBy(x => true).
                    ToList();
            }
            else
            {
                return _svcLoaiDatKG.
                    Filter<ZALVATIA.CSDLGIA.Data.Context.C_PHAN_LOAI_DAT, LoaiDatKGDTOSelect>(x => x.TRANGTHAI == 1).
                    OrderBy(x => true).
                    ToList();
            }
        }

        [HttpPost]
        public async Task<int?> CreateLoaiDatKG(LoaiDatKGDTO _dtoLoaiDatKG)
        {
            // NGAYTAO and NGUOITAO_ID are filled on the server before validation, replacing any
            // values the client posted.
            _dtoLoaiDatKG.NGAYTAO = DateTime.Now;
            _dtoLoaiDatKG.NGUOITAO_ID = CurrentUser.UserId;

            if (!ModelState.IsValid)
                throw ThrowValidateException(ModelState);

            await _svcLoaiDatKG.CreateAsync<LoaiDatKGDTO>(CurrentUser.UserId, _dtoLoaiDatKG);

            // The nullable Id is read from the DTO after the create call and returned as is.
            return _dtoLoaiDatKG.Id;
        }

        [HttpPut]
        public async Task UpdateLoaiDatKG(int id, LoaiDatKGDTO _dtoLoaiDatKG)
        {
            if (!ModelState.IsValid)
                throw ThrowValidateException(ModelState);

            // Model validation has already passed at this point, so only errors from UpdateAsync
            // reach this block.
            try
            {
                await _svcLoaiDatKG.UpdateAsync<LoaiDatKGDTO>(CurrentUser.UserId, id, _dtoLoaiDatKG);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        [HttpDelete]
        public async Task DeleteLoaiDatKG(int id)
        {
            await _svcLoaiDatKG.DeleteAsync<int>(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesLoaiDatKG(string ids)
        {
            // Splits on commas and drops empty entries, so "5,,9" gives "5" and "9". A null ids
            // string throws at Split.
            var id_collection = ids.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var id in id_collection)
            {
                // Each piece is parsed and deleted in sequence. A piece that is not an integer
                // throws from int.Parse, and ids deleted before it stay deleted.
                await _svcLoaiDatKG.DeleteAsync<int>(CurrentUser.UserId, int.Parse(id));
            }
        }

        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            // Passes the code straight to the service, which decides whether a duplicate exists.
            return _svcLoaiDatKG.CheckDublicate(ma);
        }
    }
}
