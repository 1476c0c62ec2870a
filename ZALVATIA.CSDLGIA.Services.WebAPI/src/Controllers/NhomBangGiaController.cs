/*
 * Exposes HTTP endpoints for price-table groups. Paging, lookup, duplicate checks, creation,
 * update and deletion are handed to the injected group service, with the current user passed on
 * writes. Paged reads for the "DATUBNN" service type also query the base Repository for
 * CH_FORM_NHAP rows, so that each item on the page can be flagged as in use. Creation fills in the
 * id, the creation time, the creator and, for "KCB" groups, the next sequence number before the
 * model state is checked.
 */
using DryIoc;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Repository;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;


namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{

    [CustomAuthorize()]
    public class NhomBangGiaController : BaseController
    {
        /// <summary>
        /// Serves every query and write in this controller, except the in-use check, which goes
        /// through the base Repository.
        /// </summary>
        private readonly IServiceNhomBangGia _svcNhomBangGia;
        private UnitOfWork _unitOfWork;

        public NhomBangGiaController(IServiceNhomBangGia svcNhomBangGia, IRepository<int> repository)
        {
            _svcNhomBangGia = svcNhomBangGia;
            _unitOfWork = new UnitOfWork(repository);
        }


        [HttpPost]

        public async Task<PagingResult<NhomBangGiaDTO>> GetAllNhomBangGia(PagingParams<ADVSearchNhomBangGia, C_NHOM_BANG_GIA, NhomBangGiaDTO> pagingParams)
        {
            // The group list is paged first, so the in-use flag below is set only on the items of
            // this page, with one repository query per item.
            PagingResult<NhomBangGiaDTO> paging = _svcNhomBangGia.GetPaged<NhomBangGiaDTO>(pagingParams.ToDtoPagingParams<NhomBangGiaDTO>());
            // Only the "DATUBNN" service type is checked against CH_FORM_NHAP; for other types
            // isUsedPlace is left as the service returned it.
            if (pagingParams.Predicate.AdvanceSearchInfo.LOAI_DICH_VU == "DATUBNN")
            {
                foreach (NhomBangGiaDTO item in paging.Items)
                {
                    List<CH_FORM_NHAP> abc = this.Repository.Filter<CH_FORM_NHAP>(x => x.NHOM_BANG_GIA_ID == item.NHOM_BANG_GIA_ID).ToList();
                    // A group referenced by at least one CH_FORM_NHAP row is marked as used; one
                    // matching row or several give the same result.
                    if (abc != null && abc.Count() > 0)
                    {
                        item.isUsedPlace = true;
                    }
                }
            }
            // All the work above runs synchronously, and Task.FromResult only wraps the finished
            // page.
            return await Task.FromResult(paging);
        }

        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            return _svcNhomBangGia.CheckDublicate(ma);
        }

        [HttpPost]

        public int GetTotalNhomBangGia(Predicate<ADVSearchNhomBangGia, NhomBangGiaDTO> predicate)
        {

            var predicates = predicate.GetLambdaExpressions().ToList();
            // Counts the groups that match the expressions built from the predicate, without
            // paging.
            return _svcNhomBangGia.Filter<NhomBangGiaDTO>(predicates.ToArray()).Count();
        }

        [HttpGet]

        public async Task<NhomBangGiaDTO> GetNhomBangGiaById(Guid id)
        {
            NhomBangGiaDTO data = await _svcNhomBangGia.FindAsync<NhomBangGiaDTO>(x => x.NHOM_BANG_GIA_ID == id);
            // Attaches the positions whose TRANG_THAI is 1; the list is the same whatever id was
            // requested.
            data.ListViTri = _svcNhomBangGia.Filter<C_VI_TRI, ViTriDatDTO>(x => x.TRANG_THAI == 1).ToList();
            return data;
        }

        [HttpGet]

        public async Task<IList<NhomBangGiaDTOSelect>> GetAllNhomBangGia4Select(string dichVu = "DAT")
        {
            // LOAI_DICH_VU is matched as a substring, so the default "DAT" also selects groups of
            // type "DATUBNN".
            return _svcNhomBangGia.Filter<C_NHOM_BANG_GIA, NhomBangGiaDTOSelect>(x=>x.TRANGTHAI==1&&x.LOAI_DICH_VU.Contains(dichVu)).OrderBy(x => true).ToList();
        }

        [HttpPost]
        public async Task<Guid> CreateNhomBangGia(NhomBangGiaDTO _dtoNhomBangGia)
        {
            _dtoNhomBangGia.NGAY_TAO = DateTime.Now;
            _dtoNhomBangGia.NGUOI_TAO = CurrentUser.UserId;
            _dtoNhomBangGia.NHOM_BANG_GIA_ID = Guid.NewGuid();
            if (_dtoNhomBangGia.LOAI_DICH_VU == "KCB")
            {
                // Sequence numbers are counted within the KCB type: with KCB groups at STT 3 and
                // 7, max is 7 and the new group gets 8; with no KCB groups, the nullable Max
                // yields null and the new group gets 1.
                int? max = _svcNhomBangGia.Filter<C_NHOM_BANG_GIA, NhomBangGiaDTO>(x => x.LOAI_DICH_VU == "KCB").Max(x => (int?)x.STT);
                _dtoNhomBangGia.STT = max.GetValueOrDefault() + 1;
            }
            // The values stamped above do not change this check, because ModelState reflects the
            // body as it was bound.
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }

            await _svcNhomBangGia.CreateAsync<NhomBangGiaDTO>(CurrentUser.UserId, _dtoNhomBangGia);

            // The id generated above is returned to the caller, not one produced by the service.
            return _dtoNhomBangGia.NHOM_BANG_GIA_ID;

        }


        [HttpPut]
        public async Task UpdateNhomBangGia(Guid id, NhomBangGiaDTO _dtoNhomBangGia)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }

            await _svcNhomBangGia.UpdateAsync<NhomBangGiaDTO>(CurrentUser.UserId, id, _dtoNhomBangGia);
        }

        [HttpPut]
        public async Task UpdateViTriNhomBangGia(Guid id, NhomBangGiaDTO _dtoNhomBangGia)
        {
            // The id route value is unused; only the DTO reaches UpdateViTri, with no model-state
            // check and no user id.
            await _svcNhomBangGia.UpdateViTri(_dtoNhomBangGia);
        }
        [HttpDelete]

        public async Task DeleteNhomBangGia(Guid id)
        {
            await _svcNhomBangGia.DeleteAsync<Guid>(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesNhomBangGia(string ids)
        {
            // Empty entries are dropped, so "a,,b" deletes a and b; an entry that is not a GUID makes
            // Guid.Parse throw after the earlier ids were already deleted.
            string[] idss = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string id in idss)
            {
                // Each id is deleted in its own call, in the order given.
                await _svcNhomBangGia.DeleteAsync<Guid>(CurrentUser.UserId, Guid.Parse(id));
            }
        }
    }
}
