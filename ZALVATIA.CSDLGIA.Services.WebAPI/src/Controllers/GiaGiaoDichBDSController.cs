/*
 * Serves HTTP endpoints for D_DULIEU_BANGGIA_GDBDS transaction price records, exposed as
 * GiaGiaoDichBDSDTO, along with their attached C_FILE document and their C_LICHSU history entries.
 * Paging and counting turn posted search criteria into filters for IServiceGiaGiaoDichBDS, while
 * the single-record read merges the record with its file's data and name. Create, update and
 * single delete each run one service call inside a transaction opened from that same service. The
 * file download reads C_FILE through its own CSDLGIA2Entities context and is the one action marked
 * AllowAnonymous under the class-wide CustomAuthorize.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Web.Http;
using ZALVATIA.Utils.Repository;
using System.Data.Entity.Validation;
using System.Data;
using System.Net.Http;
using System.Net;
using System.Net.Http.Headers;
using System.Text;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize()]
    public class GiaGiaoDichBDSController : BaseController
    {
        private readonly IServiceGiaGiaoDichBDS _svcGiaGiaoDichBDS;
        private UnitOfWork _unitOfWork;
        public GiaGiaoDichBDSController(IServiceGiaGiaoDichBDS svcGiaGiaoDichBDS, IRepository<int> repository)
        {
            this._svcGiaGiaoDichBDS = svcGiaGiaoDichBDS;
            this._unitOfWork = new UnitOfWork(repository);
        }
        [HttpPost]
        public async Task<PagingResult<GiaGiaoDichBDSDTO>> GetAllGiaGiaoDichBDS(PagingParams<ADVSearchGiaGiaoDichBDS, D_DULIEU_BANGGIA_GDBDS, GiaGiaoDichBDSDTO> pagingParams)
        {
            return await _svcGiaGiaoDichBDS.GetPagedAsync(pagingParams.ToDtoPagingParams());
        }

        [HttpPost]
        public int GetTotalGiaGiaoDichBDS(Predicate<ADVSearchGiaGiaoDichBDS, GiaGiaoDichBDSDTO> predicate)
        {
            // Each posted search criterion becomes one lambda expression, and all of them go to
            // Filter together before the matches are counted.
            var filters = predicate.GetLambdaExpressions().ToList();
            return _svcGiaGiaoDichBDS.Filter(filters.ToArray()).Count();
        }

        [HttpGet]
        [AllowAnonymous]
        public HttpResponseMessage GetByFileId(int fileId)
        {
            var toWindowResponseMessage = new HttpResponseMessage(HttpStatusCode.OK);
            var taiLieuId = fileId;
            // Takes the first C_FILE whose BANGGIA_GDBDS_ID matches, through a fresh context
            // rather than the service. When none matches, the response is a 200 with no content.
            var taiLieuBanDo = new CSDLGIA2Entities().C_FILE.FirstOrDefault(c => c.BANGGIA_GDBDS_ID == taiLieuId);
            if (taiLieuBanDo != null)
            {
                // DATA_FILE holds base64 text preceded by a prefix up to a comma. ASCII decoding
                // gives one char per byte, so the string length equals DATA_FILE.Length and the
                // Substring keeps everything after the first comma. With a comma at index 27,
                // ViTriPhaySau is 28 and the length taken is Length minus 28. With no comma,
                // IndexOf gives -1, so the whole text is decoded.
                string dt = Encoding.ASCII.GetString(taiLieuBanDo.DATA_FILE);
                int ViTriPhaySau = dt.IndexOf(',') + 1;
                int chuoiCon = taiLieuBanDo.DATA_FILE.Length;
                toWindowResponseMessage.Content = new ByteArrayContent(Convert.FromBase64String(dt.Substring(ViTriPhaySau, chuoiCon - ViTriPhaySau)));
                // An attachment disposition named after TEN_FILE tells clients to save the body as
                // a file.
                toWindowResponseMessage.Content.Headers.ContentDisposition =
                new System.Net.Http.Headers.ContentDispositionHeaderValue("attachment");
                toWindowResponseMessage.Content.Headers.ContentDisposition.FileName = taiLieuBanDo.TEN_FILE;
            }
            return (toWindowResponseMessage);
        }

        [HttpGet]
        public async Task<GiaGiaoDichBDSDTO> GetGiaGiaoDichBDSById(int id)
        {
            try
            {
                var result = new GiaGiaoDichBDSDTO();
                // The record is matched on DULIEU_BANGGIA_ID and its file on BANGGIA_GDBDS_ID,
                // both against the same id. The empty DTO created above is replaced by this
                // result.
                result = _svcGiaGiaoDichBDS.Find<GiaGiaoDichBDSDTO>(x => x.DULIEU_BANGGIA_ID == id);


                var filedto = _svcGiaGiaoDichBDS.Find<ZALVATIA.CSDLGIA.Data.Context.C_FILE, ZALVATIA.CSDLGIA.Data.Dto.FileBDSDTO>(x => x.BANGGIA_GDBDS_ID == id);
                // When no linked file is found, FILE_DATA and FILE_NAME are left as Find mapped
                // them.
                if (filedto != null)
                {
                    result.FILE_DATA = filedto.FILE_DATA;
                    result.FILE_NAME = filedto.FILE_NAME;

                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        [HttpGet]
        public async Task<IList<GiaGiaoDichBDSDTOSelect>> GetAllGiaGiaoDichBDS4Select()
        {
            try
            {
                // Only rows whose TRANGTHAI equals 1 are projected into the lightweight select
                // DTO.
                return _svcGiaGiaoDichBDS.Filter<D_DULIEU_BANGGIA_GDBDS, GiaGiaoDichBDSDTOSelect>(x => x.TRANGTHAI == 1).OrderBy(x => true).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        [HttpPost]
        public void CreateGiaGiaoDichBDS(GiaGiaoDichBDSDTO model)
        {
            // Commit is reached only when CreateGiaGiaoDichBDS returns without throwing. An
            // exception leaves the using block with the transaction uncommitted.
            using (var transaction = _svcGiaGiaoDichBDS.BeginTransaction())
            {
                var userId = CurrentUser.UserId;
                _svcGiaGiaoDichBDS.CreateGiaGiaoDichBDS(model, userId);
                transaction.Commit();
            }
        }

        [HttpPost]
        public async Task<PagingResult<LichSuGiaGiaoDichDTO>> GetPageLichSuQuyetDinh(PagingParams<LichSuGiaGiaoDichAdvanceSearch, C_LICHSU, LichSuGiaGiaoDichDTO> pagingParams, int id)
        {
            // The extra expression limits the history page to C_LICHSU entries whose
            // BANGGIA_GDBDS_ID equals the id argument, on top of any posted search criteria.
            var pd = pagingParams.ToDtoPagingParams(x => x.BANGGIA_GDBDS_ID == id);
            var result = await _svcGiaGiaoDichBDS.GetPagedAsync<C_LICHSU, LichSuGiaGiaoDichDTO>(pd);
            foreach (LichSuGiaGiaoDichDTO qdv in result.Items)
            {
            }
            return result;

        }

        [HttpPut]
        public async Task UpdateGiaGiaoDichBDS(int id, GiaGiaoDichBDSDTO model)
        {
            // As with create, the commit only runs if UpdateGiaGiaoDichBDS returns normally.
            using (var transaction = _svcGiaGiaoDichBDS.BeginTransaction())
            {
                var userId = CurrentUser.UserId;
                _svcGiaGiaoDichBDS.UpdateGiaGiaoDichBDS(id, model, userId);
                transaction.Commit();
            }

        }

        [HttpDelete]
        public async Task DeleteGiaGiaoDichBDS(int id)
        {
            // The delete and its commit share one transaction, so the commit is skipped if
            // DeleteBDSById throws.
            using (var transaction = _svcGiaGiaoDichBDS.BeginTransaction())
            {
                var userId = CurrentUser.UserId;
                _svcGiaGiaoDichBDS.DeleteBDSById(id, userId);
                transaction.Commit();
            }
        }

        [HttpDelete]
        public async Task DeletesGiaGiaoDichBDS(string ids)
        {
            // Ids are split on commas with empty entries dropped, then each is parsed and deleted
            // in its own call outside any transaction opened here. For "4,x", id 4 is deleted
            // before int.Parse throws on x.
            var splitIds = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in splitIds)
            {
                _svcGiaGiaoDichBDS.DeleteBDSById(int.Parse(item), CurrentUser.UserId);
            }
        }
    }
}
