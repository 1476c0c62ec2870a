/*
 * Web API controller that passes each request for these price records to the injected
 * IServiceGiaGiaoDichDat. The paging and count endpoints turn the client's search model into
 * lambda predicates for the service. The detail endpoint adds the data of the linked file to the
 * record. Create, update and single delete each run the service call inside a service transaction,
 * pass the current user's id, and commit afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Context.Commons;
using ZALVATIA.CSDLGIA.Data.Context.Commons.GiaGiaoDichDat;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ADVSearch = ZALVATIA.CSDLGIA.Services.WebAPI.Models.ADVSearchGiaGiaoDichDat;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    /// <summary>
    /// The attribute on the class applies to every action below.
    /// </summary>
    [CustomAuthorize]
    public class GiaGiaoDichDatController : BaseController
    {
        private readonly IServiceGiaGiaoDichDat _svcGiaGiaoDichDat;
        private UnitOfWork _unitOfWork;

        public GiaGiaoDichDatController(IServiceGiaGiaoDichDat svcGiaGiaoDichDat, IRepository<int> repository)
        {
            _svcGiaGiaoDichDat = svcGiaGiaoDichDat;
            _unitOfWork = new UnitOfWork(repository);
        }

        [HttpPost]
        public async Task<PagingResult<GiaGiaoDichDatDTO>> GetAllGiaGiaoDichDat(PagingParams<ADVSearch, D_DULIEU_BANGGIA_GDTTTT, GiaGiaoDichDatDTO> pagingParams)
        {
            // ToDtoPagingParams turns the client's paging and search model into the parameters the
            // service pages over. Each item on the returned page that has a LOAI_GIA code then
            // gets its display name from LoaiGia. Items with a null code keep TEN_LOAI_GIA as the
            // service returned it.
            var result = await _svcGiaGiaoDichDat.GetPagedAsync(pagingParams.ToDtoPagingParams());
            foreach (var item in  result.Items)
            {
                if(item.LOAI_GIA != null)
                    item.TEN_LOAI_GIA = LoaiGia.GetLoaiGia(item.LOAI_GIA);
            }
       
            return result;
        }

        [HttpPost]
        public int GetTotalGiaGiaoDichDat(Predicate<ADVSearch, GiaGiaoDichDatDTO> predicate)
        {
            // The advanced search becomes a set of lambda expressions, which Filter applies
            // together before Count.
            var exps = predicate.GetLambdaExpressions().ToList();
            return _svcGiaGiaoDichDat.Filter(exps.ToArray()).Count();
        }

        [HttpGet]
        public async Task<GiaGiaoDichDatDTO> GetGiaGiaoDichDatById(int id)
        {
            GiaGiaoDichDatDTO result = new GiaGiaoDichDatDTO();
            // The record and its file are both looked up by the same id, through DULIEU_BANGGIA_ID
            // and BANGGIA_GDTT_ID. When no file matches, FILE_DATA and FILE_NAME keep the values
            // of the found record.
            result = _svcGiaGiaoDichDat.Find<GiaGiaoDichDatDTO>(x => x.DULIEU_BANGGIA_ID == id);
              var file = _svcGiaGiaoDichDat.Find<C_FILE, FileLuuDTO>(x => x.BANGGIA_GDTT_ID == id);
            if(file != null)
            {
                result.FILE_DATA = file.FILE_DATA;
                result.FILE_NAME = file.FILE_NAME;
            }
            return result;
        }

        [HttpGet]
        public async Task<IList<GiaGiaoDichDatDTOSelect>> GetAllGiaGiaoDichDat4Select()
        {
            try
            {
                // Only rows with TRANGTHAI equal to 1 are listed. OrderBy(x => true) gives every
                // row the same key, so the rows keep the order Filter produced.
                return _svcGiaGiaoDichDat.Filter<D_DULIEU_BANGGIA_GDTTTT, GiaGiaoDichDatDTOSelect>(x=>x.TRANGTHAI== 1).OrderBy(x => true).ToList();
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        [HttpPost]
        public void CreateGiaGiaoDichDat(GiaGiaoDichDatDTO model)
        {
            // Commit is reached only when the service call returns without throwing.
            using (var tran = _svcGiaGiaoDichDat.BeginTransaction())
            {
                var currentUserId = CurrentUser.UserId;
                _svcGiaGiaoDichDat.CreateGiaGiaoDichDat(model, currentUserId);
                tran.Commit();
            }
        }

        [HttpPost]
        public async Task<PagingResult<LichSuGiaGiaoDichDTO>> GetPageLichSuQuyetDinh(PagingParams<Models.LichSuGiaGiaoDichAdvanceSearch, C_LICHSU, LichSuGiaGiaoDichDTO> pagingParams, int id)
        {

            var result =
                await
                    _svcGiaGiaoDichDat.GetPagedAsync(pagingParams.ToDtoPagingParams(x => x.BANGGIA_GDTT_ID == id));

            return result;
        }

        [HttpPut]
        public void UpdateGiaGiaoDichDat(int id, GiaGiaoDichDatDTO model)
        {
            using (var tran = _svcGiaGiaoDichDat.BeginTransaction())
            {
                var currentUserId = CurrentUser.UserId;
                // The id comes from the request, apart from the model, and the service receives
                // both along with the user id.
                _svcGiaGiaoDichDat.UpdateGiaGiaoDichDat(id, model, currentUserId);
                tran.Commit();
            }
        }

        [HttpDelete]
        public async Task DeleteGiaGiaoDichDat(int id)
        {
            using (var tran = _svcGiaGiaoDichDat.BeginTransaction())
            {
                var currentUserId = CurrentUser.UserId;
                _svcGiaGiaoDichDat.DeleteGiaGiaoDichDatById(id, currentUserId);
                tran.Commit();
            }
        }

        [HttpDelete]
        public async Task DeletesGiaGiaoDichDat(string ids)
        {
            // RemoveEmptyEntries drops blanks, so "3,,5," gives "3" and "5". A non-numeric entry
            // makes int.Parse throw a FormatException, which stops the loop at that entry.
            var arrayIds = ids.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);

            foreach (var item in arrayIds)
            {
                // Each id is deleted in order, one at a time, with the same current
                // user.
                _svcGiaGiaoDichDat.DeleteGiaGiaoDichDatById(int.Parse(item), CurrentUser.UserId);
            }
        }
    }
}
