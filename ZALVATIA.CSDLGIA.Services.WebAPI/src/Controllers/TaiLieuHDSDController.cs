/*
 * Serves TAILIEU_HDSD records and related data over HTTP. The list, lookup and count actions go
 * through IServiceTaiLieuHDSD. The access-statistics action filters IThongKeTruyCapService rows by
 * a fixed set of service codes. The two download actions read C_FILE rows straight from a new
 * CSDLGIA2Entities context and return the decoded content as an attachment. Create, update and
 * single delete run inside a transaction from BeginTransaction, while the bulk delete calls
 * DeleteAsync once per id with no transaction around the loop.
 */
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using System.Threading.Tasks;
using System.Web.Http;
using System.Net.Http;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.CSDLGIA.Data.Context;
using System.Net;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Net.Http.Headers;
using System;
using System.Text;
using OfficeOpenXml;
using ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.Utils.Repository;



namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    /// <summary>
    /// The authorization attribute is declared on the class; the actions marked AllowAnonymous
    /// carry their own attribute on top of it.
    /// </summary>
    [CustomAuthorize()]
    public class TaiLieuHDSDController : BaseController
    {
        private readonly IThongKeTruyCapService _ThongKeTruyCapService;
        private readonly IServiceTaiLieuHDSD _svcTaiLieuHDSD;
        private UnitOfWork _unitOfWork;

        public TaiLieuHDSDController(IServiceTaiLieuHDSD svcTaiLieuHDSD, IRepository<int> repository, IThongKeTruyCapService thongKeTruyCapService)
        {
            _ThongKeTruyCapService = thongKeTruyCapService;
            _svcTaiLieuHDSD = svcTaiLieuHDSD;
            _unitOfWork = new UnitOfWork(repository);
        }

        [HttpPost]
        [AllowAnonymous]
        public async Task<PagingResult<TaiLieuHDSDDTO>> GetAllTaiLieuHDSD(PagingParams<ADVSearchTaiLieuHDSD, TAILIEU_HDSD, TaiLieuHDSDDTO> pagingParams)
        {
            // Unlike the LoaiHangHoa listing, this one awaits the asynchronous paged query of the
            // service.
            return await _svcTaiLieuHDSD.GetPagedAsync<TaiLieuHDSDDTO>(pagingParams.ToDtoPagingParams());
        }
        [HttpGet]
        [AllowAnonymous]
        public async Task<List<ThongKeTruyCapDTO>> GetAllLuotTruyCap()
        {
            List<ThongKeTruyCapDTO> listLuotTruyCap = new List<ThongKeTruyCapDTO>();
            List<string> listDichVu = new List<string>
            {
                "NSSH",
                "TDMN",
                "TTMS",
                "DGSDD",
                "DATCL",
                "RUNG",
                "NOXH",
                "CTKC",
                "TDG",
                "KKGHHDV",
                "HHDVBOG"
            };
            // Only statistics rows whose LOAI_DICH_VU is one of the listed codes are returned; the
            // match is exact, so case or spacing differences exclude a row.
            return _ThongKeTruyCapService.Filter<ThongKeTruyCapDTO>(x=> listDichVu.Contains(x.LOAI_DICH_VU)).ToList();
        }
        [HttpGet]
        [AllowAnonymous]
        public async Task<List<TaiLieuHDSDDTO>> GetAllTaiLieu()
        {
            List<TaiLieuHDSDDTO> listTaiLieu = new List<TaiLieuHDSDDTO>();
            // Only rows with TRANGTHAI equal to 1 are returned, with the highest Id first.
            return _svcTaiLieuHDSD.Filter<TaiLieuHDSDDTO>(x => x.TRANGTHAI == 1).OrderByDescending(x => x.Id).ToList();
        }
        [HttpGet]
        [AllowAnonymous]
        public HttpResponseMessage GetByFileId(int fileId)
        {
            HttpResponseMessage response = new HttpResponseMessage(HttpStatusCode.OK);
            int taiLieuId = fileId;
            CSDLGIA2Entities context = new CSDLGIA2Entities();
            // Takes the first file row linked to the given TL_HDSD_ID; when none exists the
            // response stays an empty 200 OK.
            var fileJoin = context.C_FILE.FirstOrDefault(c => c.TL_HDSD_ID == taiLieuId);
            if (fileJoin != null)
            {
                // DATA_FILE holds text whose payload is base64 after the first comma. Decoding it
                // as ASCII gives one character per byte, so the byte length is also the string
                // length.
                string fileHeader = Encoding.ASCII.GetString(fileJoin.DATA_FILE);
                // With no comma, IndexOf gives -1 and from becomes 0, so the whole text is decoded
                // as base64. For text of length 30 with the comma at index 21, the substring
                // starts at 22 and is 8 characters long.
                var from = fileHeader.IndexOf(",") + 1;
                var to = fileJoin.DATA_FILE.Length;
                response.Content = new ByteArrayContent(Convert.FromBase64String(fileHeader.Substring(from, to - from)));
                response.Content.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("attachment");
                response.Content.Headers.ContentDisposition.FileName = fileJoin.TEN_FILE;
            }
            return response;
        }
        [HttpGet]
        [AllowAnonymous]
        public HttpResponseMessage GetByVanBanFileId(int fileId)
        {
            HttpResponseMessage response = new HttpResponseMessage(HttpStatusCode.OK);
            int taiLieuId = fileId;
            var context = new CSDLGIA2Entities();
            // Same decoding as GetByFileId, but the file is looked up by HSVB_QLNN_ID.
            var fileJoin = context.C_FILE.FirstOrDefault(c => c.HSVB_QLNN_ID == taiLieuId);
            if (fileJoin != null)
            {
                string fileHeader = Encoding.ASCII.GetString(fileJoin.DATA_FILE);
                var from = fileHeader.IndexOf(",") + 1;
                var to = fileJoin.DATA_FILE.Length;
                response.Content = new ByteArrayContent(Convert.FromBase64String(fileHeader.Substring(from, to - from)));
                response.Content.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("attachment");
                response.Content.Headers.ContentDisposition.FileName = fileJoin.TEN_FILE;
            }
            else
            {
                // Unlike GetByFileId, a missing file ends in an exception with a user-facing
                // message instead of an empty response.
                throw new NullReferenceException("Văn bản này chưa có tệp đính kèm.");
            }
            return response;
        }
        
        [HttpPost]
        public int GetTotalTaiLieuHDSD(Predicate<ADVSearchTaiLieuHDSD, TaiLieuHDSDDTO> predicate)
        {
            var lstlambda = predicate.GetLambdaExpressions().ToList();
            return _svcTaiLieuHDSD.Filter(lstlambda.ToArray<System.Linq.Expressions.Expression<Func<TaiLieuHDSDDTO, bool>>>()).Count();
        }

        [HttpGet]
        public async Task<TaiLieuHDSDDTO> GetTaiLieuHDSDById(int id)
        {
            var data = new TaiLieuHDSDDTO();
            // The record is found first, then its file row is looked up by TAILIEU_HDSD_ID and its
            // data and name are copied onto the result.
            data =  _svcTaiLieuHDSD.Find<TaiLieuHDSDDTO>(x => x.Id == id);
            var dataFile = _svcTaiLieuHDSD.Find<C_FILE, FileHDSDDTO>(x => x.TAILIEU_HDSD_ID == id);
            if (dataFile != null)
            {
                data.FILE_DATA = dataFile.FILE_DATA;
                data.FILE_NAME = dataFile.FILE_NAME;
            }
            return data;
        }

        [HttpGet]
        public async Task<IList<TaiLieuHDSDDTOSelect>> GetAllTaiLieuHDSD4Select()
        {
            return _svcTaiLieuHDSD.Filter<TAILIEU_HDSD, TaiLieuHDSDDTOSelect>(x => x.TRANGTHAI == 1).OrderBy(x => true).ToList();
        }

        [HttpPost]
        public void CreateTaiLieuHDSD(TaiLieuHDSDDTO model)
        {
            try
            {
                // Commit is reached only when the service call returns normally; an exception
                // skips it, and the transaction is disposed without being committed.
                using (var transaction = _svcTaiLieuHDSD.BeginTransaction())
                {
                    var userId = this.CurrentUser.UserId;
                    // The record is created by the service's own CreateTaiLieuHDSD, not by the
                    // generic CreateAsync, and the current user's id is passed in.
                    _svcTaiLieuHDSD.CreateTaiLieuHDSD(model, userId);
                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        [HttpPut]
        public async Task UpdateTaiLieuHDSD(int id, TaiLieuHDSDDTO model)
        {
            using (var transaction = _svcTaiLieuHDSD.BeginTransaction())
            {
                var userId = this.CurrentUser.UserId;
                // Runs under the same transaction pattern as create, so a failure inside
                // UpdateTaiLieuHDSD leaves the transaction uncommitted.
                _svcTaiLieuHDSD.UpdateTaiLieuHDSD(id, model, userId);
                transaction.Commit();
            }
        }

        [HttpDelete]
        public async Task DeleteTaiLieuHDSD(int id)
        {
            using (var transaction = _svcTaiLieuHDSD.BeginTransaction())
            {
                var userId = this.CurrentUser.UserId;
                // The single delete uses the dedicated DeleteTaiLieuHDSDById inside a transaction,
                // while the bulk delete below does not.
                _svcTaiLieuHDSD.DeleteTaiLieuHDSDById(id, userId);
                transaction.Commit();
            }
        }

        [HttpDelete]
        public async Task DeletesTaiLieuHDSD(string ids)
        {
            // Each non-empty comma-separated piece is parsed and deleted in turn, so a bad piece
            // throws after the earlier ids are already gone.
            var listId = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in listId)
            {
                await _svcTaiLieuHDSD.DeleteAsync<int>(CurrentUser.UserId, int.Parse(item));
            }
        }
        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            // The answer for the code ma comes entirely from the service's CheckDublicate.
            return _svcTaiLieuHDSD.CheckDublicate(ma);
        }
    }

}
