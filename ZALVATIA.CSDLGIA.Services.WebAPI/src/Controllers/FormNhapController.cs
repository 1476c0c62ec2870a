/*
 * Serves data-entry forms (CH_FORM_NHAP) and their column definitions (CH_FORM_NHAP_COT) under
 * api/FormNhap, behind CustomAuthorize. Plain CRUD goes through the injected IServiceFormNhap. The
 * controller also turns flat column lists into two-level trees. Rows with an empty parent become
 * roots, and each root gets as children the rows whose parent equals its key. GetFormNhapById
 * splits a form's columns into "label" and non-label sets and builds one tree for each. Updates
 * run in two awaited steps: the form record first, then its columns.
 */
using DryIoc.WebApi;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.Utils.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize]
    [RoutePrefix("api/FormNhap")]
    public class FormNhapController : BaseController
    {
        /// <summary>
        /// Service used for form records, column queries and column updates.
        /// </summary>
        private readonly IServiceFormNhap _svcFormNhap;
        private readonly Services.Base.UnitOfWork _unitOfWork = null;
        public FormNhapController(IServiceFormNhap svcFormNhap, IRepository<int> repository)
        {
            _svcFormNhap = svcFormNhap;
            // Built once per controller instance from the repository supplied by the container.
            _unitOfWork = new Services.Base.UnitOfWork(repository);
        }

        [HttpPost]
        [Route("GetAllFormNhap", Name = "GetAllFormNhap")]
        public async Task<PagingResult<FormNhapDTO>> GetAllFormNhap(PagingParams<ADVSearchFormNhap, CH_FORM_NHAP, FormNhapDTO> pagingParams)
        {
            // The paging request is converted to DTO-level parameters before the service runs the
            // paged query.
            return _svcFormNhap.GetPaged<FormNhapDTO>(pagingParams.ToDtoPagingParams());
        }

        [HttpGet]
        [Route("GetAllFormNhap4Select", Name = "GetAllFormNhap4Select")]
        public async Task<IList<FormNhapDTOSelect>> GetAllFormNhap4Select(int trangThai = 1, Guid? nhomBGId = null, string loaiDichVu = "")
        {
            // With a group id, the filter also requires a matching NHOM_BANG_GIA_ID and
            // LOAI_DICH_VU containing loaiDichVu as a substring. Without one, only the status
            // (default 1) is checked and loaiDichVu is ignored.
            if(nhomBGId!=null)
                return _svcFormNhap.Filter<CH_FORM_NHAP, FormNhapDTOSelect>(x => x.TRANG_THAI == trangThai && x.NHOM_BANG_GIA_ID == nhomBGId && x.LOAI_DICH_VU.Contains(loaiDichVu)).OrderBy(x => true).ToList();
            else
                return _svcFormNhap.Filter<CH_FORM_NHAP, FormNhapDTOSelect>(x => x.TRANG_THAI == trangThai).OrderBy(x => true).ToList();
        }

        [HttpGet]
        [Route("GetAllCotHienThiByFormIdSelect", Name = "GetAllCotHienThiByFormIdSelect")]
        public async Task<IList<CotTreeNodeDataDTO>> GetAllCotHienThiByFormIdSelect(int id)
        {
            // Flat list of every column belonging to form id.
            var listCol = _svcFormNhap.Filter<CH_FORM_NHAP_COT, CotTreeNodeDataDTO>(x => x.FORM_NHAP_ID == id).OrderBy(x => true).ToList();
            // Roots are the columns with a null or empty parent.
            var parents = listCol.Where(x => String.IsNullOrEmpty(x.parent)).ToList();
            foreach (var item in parents)
            {
                // Only one level is attached. Given A (no parent), B (parent A) and C (parent B),
                // the result is [A] with children [B], and C appears nowhere.
                item.children = listCol.Where(x => x.parent == item.key).ToList();
                item.expanded = true;
            }
            // Non-root columns are returned only inside their root's children.
            return parents;
        }

        [HttpPost]
        [Route("GetTotalFormNhap", Name = "GetTotalFormNhap")]
        public int GetTotalFormNhap(Predicate<ADVSearchFormNhap, FormNhapDTO> predicate)
        {
            var lstExp = predicate.GetLambdaExpressions().ToList();
            // Counts over the same DTO type that GetAllFormNhap pages.
            return _svcFormNhap.Filter<FormNhapDTO>(lstExp.ToArray()).Count();
        }

        [HttpGet]
        [Route("GetFormNhapById", Name = "GetFormNhapById")]
        public async Task<FormNhapDTO> GetFormNhapById(int id)
        {
            var formDto = await _svcFormNhap.FindAsync<FormNhapDTO>(x => x.FORM_NHAP_ID == id);
            // Columns with datatype "label" go in one set and all others in a second set, so every
            // column lands in exactly one.
            var allCotDB = _svcFormNhap.Filter<CH_FORM_NHAP_COT, CotTreeNodeDataDTO>(x => x.FORM_NHAP_ID == id && x.datatype == "label").ToList();
            var allCotNDL = _svcFormNhap.Filter<CH_FORM_NHAP_COT, CotTreeNodeDataDTO>(x => x.FORM_NHAP_ID == id && x.datatype != "label").ToList();

            // Tree built from the "label" columns.
            var parentsCotNDL = allCotDB.Where(x => String.IsNullOrEmpty(x.parent)).ToList();
            foreach (var item in parentsCotNDL)
            {
                item.children = allCotDB.Where(x => x.parent == item.key).ToList();
                item.expanded = true;
            }

            // Tree built from the non-label columns.
            var parentsCotHT = allCotNDL.Where(x => String.IsNullOrEmpty(x.parent)).ToList();
            foreach (var item in parentsCotHT)
            {
                item.children = allCotNDL.Where(x => x.parent == item.key).ToList();
                item.expanded = true;
            }

            // The non-label tree is assigned to ListCotNhapDuLieu and the label tree to
            // ListCotHienThi.
            formDto.ListCotNhapDuLieu = parentsCotHT;
            formDto.ListCotHienThi = parentsCotNDL;

            return formDto;
        }

        [HttpGet]
        [Route("GetListCotByNhomBangGia", Name = "GetListCotByNhomBangGia")]
        public async Task<List<CotTreeNodeDataDTO>> GetListCotByNhomBangGia(Guid id, int type = 0)
        {
            var listCotHienThi = new List<CotTreeNodeDataDTO>();
            // Lookup by price-group id; type defaults to 0 and is passed through unchanged.
            return await _svcFormNhap.GetListCotByNhomBangGia(id, type);
        }

        [HttpPost]
        [Route("CreateFormNhap", Name = "CreateFormNhap")]
        public async Task<int?> CreateFormNhap(FormNhapDTO _dtoFormNhap)
        {
            if (!ModelState.IsValid)
            {
                //Refresh validation errors on model
                throw ThrowValidateException(ModelState);
            }
            // Creation time and creator are set on the server, overwriting client values.
            _dtoFormNhap.NGAY_TAO = DateTime.Now;
            _dtoFormNhap.NGUOI_TAO = CurrentUser.UserId;
            // Creation goes through the form-specific CreateFormNhap rather than the generic
            // CreateAsync, which suggests it covers the form's columns as well.
            await _svcFormNhap.CreateFormNhap(CurrentUser.UserId, _dtoFormNhap);
            // FORM_NHAP_ID is read from the DTO after creation has completed.
            return _dtoFormNhap.FORM_NHAP_ID;
        }

        [HttpPut]
        [Route("UpdateFormNhap", Name = "UpdateFormNhap")]
        public async Task UpdateFormNhap(int id, FormNhapDTO _dtoFormNhap)
        {
            if (!ModelState.IsValid)
            {
                //Refresh validation errors on model
                throw ThrowValidateException(ModelState);
            }
            // The form record is updated first. UpdateFormCot runs only after this await
            // completes, so if it throws, the form update has already been applied.
            await _svcFormNhap.UpdateAsync<FormNhapDTO>(CurrentUser.UserId, id, _dtoFormNhap);
            await _svcFormNhap.UpdateFormCot(CurrentUser.UserId, _dtoFormNhap);
        }
        [HttpPut]
        [Route("UpdateTrangThai", Name = "UpdateTrangThai")]
        public async Task UpdateTrangThai(int id)
        {
            // Only the id is passed; unlike the other writes, no user id is sent.
            await _svcFormNhap.UpdateTrangThai(id);
        }
        [HttpDelete]
        [Route("DeleteFormNhap", Name = "DeleteFormNhap")]
        public async Task DeleteFormNhap(int id)
        {
            await _svcFormNhap.DeleteAsync<int>(CurrentUser.UserId, id);
        }

        [HttpDelete]
        [Route("DeletesFormNhap", Name = "DeletesFormNhap")]
        public async Task DeletesFormNhap(string ids)
        {
            // Same splitting as DeletesDichVuKhamChuaBenh: empty entries are dropped, and null ids
            // throws.
            var arrId = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var id in arrId)
            {
                // Deletes run one at a time; a non-numeric entry throws after the earlier ids have
                // already been deleted.
                await _svcFormNhap.DeleteAsync<int>(CurrentUser.UserId, Int32.Parse(id));
            }
        }
    }
}
