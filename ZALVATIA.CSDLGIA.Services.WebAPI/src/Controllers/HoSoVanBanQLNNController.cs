/*
 * Serves HTTP endpoints for HOSO_VANBAN_QLNN records and their C_FILE attachments. For listings,
 * the controller computes a validity flag for each item from its end date. The detail lookup also
 * loads the record's attachments, decoding the stored bytes as ASCII text. CreateFileUpload
 * performs the reverse encoding and saves one attachment directly through the DbContext under the
 * record ID the caller supplies. Single create, update and delete calls go through service methods
 * inside a service-opened transaction, while batch delete calls the generic DeleteAsync once per
 * ID.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using Microsoft.Owin.Security.OAuth;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Web.Http;
using Newtonsoft.Json;
using System.Data.Entity;
using System.Text;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [Authorization.CustomAuthorize]
    public class HoSoVanBanQLNNController : BaseController
    {
        private readonly IServiceHoSoVanBanQLNN _svcHoSoVanBanQLNN;
        private UnitOfWork _unitOfWork;

        public HoSoVanBanQLNNController(IServiceHoSoVanBanQLNN svcHoSoVanBanQLNN, IRepository<int> repository)
        {
            _svcHoSoVanBanQLNN = svcHoSoVanBanQLNN;
            _unitOfWork = new UnitOfWork(repository);

        }

        #region ---------------------- HoSoVanBanQLNN ---------------------- 

        [HttpPost]
        public async Task<PagingResult<HoSoVanBanQLNNDTO>> GetAllHoSoVanBanQLNN(PagingParams<ADVSearchHoSoVanBanQLNN, HOSO_VANBAN_QLNN, HoSoVanBanQLNNDTO> pagingParams)
        {
            var datas = await _svcHoSoVanBanQLNN.GetPagedAsync<HoSoVanBanQLNNDTO>(pagingParams.ToDtoPagingParams());
            // CON_HIEU_LUC is true when HIEULUC_DENNGAY is empty or not earlier than now. For
            // example, an end date of yesterday gives false, and a missing end date gives true.
            foreach (HoSoVanBanQLNNDTO item in datas.Items)
            {
                item.CON_HIEU_LUC = true;
                if (!item.HIEULUC_DENNGAY.HasValue || item.HIEULUC_DENNGAY >= DateTime.Now)
                {
                    item.CON_HIEU_LUC = true;
                }
                else
                {
                    item.CON_HIEU_LUC = false;
                }
            }
            return datas;
        }

        [HttpPost]
        public int GetTotalHoSoVanBanQLNN(Predicate<ADVSearchHoSoVanBanQLNN, HoSoVanBanQLNNDTO> predicate)
        {
            var lstLambdaEx = predicate.GetLambdaExpressions().ToList();
            return _svcHoSoVanBanQLNN.Filter(lstLambdaEx.ToArray()).Count();
        }

        [HttpGet]
        public async Task<HoSoVanBanQLNNDTO> GetHoSoVanBanQLNNById(int id)
        {
            HoSoVanBanQLNNDTO result = new HoSoVanBanQLNNDTO();
            result = _svcHoSoVanBanQLNN.Find<HoSoVanBanQLNNDTO>(x => x.Id == id);
            // Attachments are read from C_FILE through the base controller's Repository, matching
            // on HSVB_QLNN_ID rather than going through the service.
            var file = await Repository.Filter<C_FILE>(x => x.HSVB_QLNN_ID == id).ToListAsync();
            result.ListFileHSVB = new List<FileHSVBQLNNDTO>();
            foreach (var item in file)
            {
                FileHSVBQLNNDTO itemfile = new FileHSVBQLNNDTO();
                // An empty byte array yields an empty string. Any other array is decoded as ASCII,
                // mirroring the Encoding.ASCII.GetBytes call in CreateFileUpload.
                itemfile.FILE_DATA = item.DATA_FILE.Count() > 0 ? Encoding.ASCII.GetString(item.DATA_FILE) : "";
                itemfile.FILE_NAME = item.TEN_FILE;
                itemfile.HSVB_QLNN_ID = item.HSVB_QLNN_ID;
                itemfile.FILE_ID = item.FILE_ID;
                result.ListFileHSVB.Add(itemfile);
            }
            return result;
        }

        /// <summary>
        /// This is the only action in the controller marked AllowAnonymous.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public async Task<IList<HoSoVanBanQLNNDTOSelect>> GetAllHoSoVanBanQLNN4Select()
        {
            // Only records with TRANGTHAI equal to 1 are returned, and the constant sort key
            // imposes no particular ordering.
            return await _svcHoSoVanBanQLNN.Filter<HOSO_VANBAN_QLNN, HoSoVanBanQLNNDTOSelect>(x => x.TRANGTHAI == 1)
                                        .OrderBy(x => true).ToListAsync();
        }

        [HttpPost]
        public void CreateHoSoVanBanQLNN(HoSoVanBanQLNNDTO model)
        {
            // Commit is reached only if the service call returns without throwing. Otherwise the
            // using block disposes the transaction without committing it.
            using (var transaction = _svcHoSoVanBanQLNN.BeginTransaction())
            {
                int userId = CurrentUser.UserId;
                _svcHoSoVanBanQLNN.CreateHoSoVanBanQLNN(model, userId);
                transaction.Commit();
            }
        }

        [HttpPost]
        public async Task<int> CreateFileUpload(int id, HoSoVanBanQLNNDTO fileModel)
        {
            try
            {
                var data = Repository.GetDbContext<CSDLGIA2Entities>();
                // A file is saved only when both its name and its data are non-empty. In either
                // case the same id is returned.
                if (!string.IsNullOrEmpty(fileModel.FILE_NAME) && !string.IsNullOrEmpty(fileModel.FILE_DATA))
                {
                    var itemFile = new C_FILE
                    {
                        HSVB_QLNN_ID = id,
                        TEN_FILE = fileModel.FILE_NAME,
                        DATA_FILE = Encoding.ASCII.GetBytes(fileModel.FILE_DATA)
                    };
                    data.Set<C_FILE>().Add(itemFile);
                    // SaveChanges writes the attachment at once, outside any service transaction,
                    // and each call adds one C_FILE row.
                    data.SaveChanges();
                }
                return id;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        [HttpPut]
        public async Task UpdateHoSoVanBanQLNN(int id, HoSoVanBanQLNNDTO model)
        {
            // Uses the same commit-only-on-success transaction pattern as creation, with the route
            // id passed separately from the model.
            using (var transaction = _svcHoSoVanBanQLNN.BeginTransaction())
            {
                int userId = CurrentUser.UserId;
                _svcHoSoVanBanQLNN.UpdateHoSoVanBanQLNN(id, model, userId);
                transaction.Commit();
            }
        }

        [HttpDelete]
        public async Task DeleteHoSoVanBanQLNN(int id)
        {
            using (var transaction = _svcHoSoVanBanQLNN.BeginTransaction())
            {
                int userId = CurrentUser.UserId;
                // Single deletion goes through the service's own DeleteHoSoVanBanQLNNById inside a
                // transaction, while the batch endpoint below calls the generic DeleteAsync for
                // each ID.
                _svcHoSoVanBanQLNN.DeleteHoSoVanBanQLNNById(id, userId);
                transaction.Commit();
            }
        }

        [HttpDelete]
        public async Task DeletesHoSoVanBanQLNN(string ids)
        {
            // Splitting drops empty entries, so "5,,8" deletes 5 and then 8. A non-numeric entry
            // throws at its turn after the earlier IDs are already deleted.
            var lstId = ids.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var id in lstId)
            {
                await _svcHoSoVanBanQLNN.DeleteAsync<int>(CurrentUser.UserId, int.Parse(id));
            }
        }
        #endregion

        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            // The code ma is passed to the service unchanged, and the service decides what the
            // returned flag means.
            return _svcHoSoVanBanQLNN.CheckDublicate(ma);
        }

    }
}
