/*
 * Serves create, read, update, delete and lookup endpoints for NhomDat records stored as
 * DAT_C_NHOM through IServiceNhomDat. It follows the same flow as the other two controllers:
 * paging and counting through predicate expressions, creation stamped with time and user, and
 * ModelState validation before any write. Unlike the other select lists, GetAllNhomDat4Select has
 * no AllowAnonymous, so it stays under the class-level CustomAuthorize.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Common.Constants;
using ZALVATIA.Utils.Repository;
using ZALVATIA.CSDLGIA.Bootstrapper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using ZALVATIA.Utils.Service;
using Newtonsoft.Json;
using log4net;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using System.Net.Http.Headers;
using System.Web.UI.WebControls;
using System.Data;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize]
    public class NhomDatController : BaseController
    {

        private readonly IServiceNhomDat _svcNhomDat = null;

        private UnitOfWork _unitOfWork;

        public NhomDatController(IServiceNhomDat svcNhomDat, IRepository<int> repository)
        {
            _svcNhomDat = svcNhomDat;

            _unitOfWork = new UnitOfWork(repository);
        }

        [HttpPost]
        public async Task<PagingResult<NhomDatDTO>> GetAllNhomDat(PagingParams<ADVSearchNhomDat, DAT_C_NHOM, NhomDatDTO> pagingParams)
        {
            // The request is retyped to NhomDatDTO by ToDtoPagingParams before GetPagedAsync, and
            // the page comes back unchanged.
            var resultDtos = await _svcNhomDat.GetPagedAsync(pagingParams.ToDtoPagingParams<NhomDatDTO>());
            
            return resultDtos; ;
        }

        [HttpPost]
        public int GetTotalNhomDat(Predicate<ADVSearchNhomDat, NhomDatDTO> predicate)
        {
            // Every expression from the predicate goes to Filter together, and Count gives the
            // total across all matching rows.
            var lstExpression = predicate.GetLambdaExpressions().ToList();
            var total = _svcNhomDat.Filter(lstExpression.ToArray()).Count();
            return total;
        }

        [HttpGet]
        public async Task<NhomDatDTO> GetNhomDatById(int id)
        {
            var obj = await _svcNhomDat.FindAsync<NhomDatDTO>(x => x.Id == id);
            return obj;
        }

        [HttpGet]
        public async Task<IList<NhomDatDTOSelect>> GetAllNhomDat4Select()
        {
            // Only rows whose TRANGTHAI equals EntityStatus.Enable are listed.
            return _svcNhomDat.Filter<DAT_C_NHOM, NhomDatDTOSelect>(x => x.TRANGTHAI == (int)EntityStatus.Enable).OrderBy(x => true).ToList();
        }

        [HttpPost]
        public async Task<int> CreateNhomDat(NhomDatDTO _dtoNhomDat)
        {
            // The server sets the timestamp and creator after binding, so the ModelState check
            // below is not affected by them.
            _dtoNhomDat.NGAYTAO = DateTime.Now;
            _dtoNhomDat.NGUOITAO_ID = CurrentUser.UserId;
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            await _svcNhomDat.CreateAsync(CurrentUser.UserId, _dtoNhomDat);
            // The returned id is read from the DTO after CreateAsync has run.
            return _dtoNhomDat.Id;
        }

        [HttpPut]
        public async Task UpdateNhomDat(int id, NhomDatDTO _dtoNhomDat)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            // The route id is passed apart from the DTO to name the record being updated.
            await _svcNhomDat.UpdateAsync(CurrentUser.UserId, id, _dtoNhomDat);
        }

        [HttpDelete]
        public async Task DeleteNhomDat(int id)
        {
            await _svcNhomDat.DeleteAsync(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesNhomDat(string ids)
        {
            // Ids are split on commas with empty entries dropped, so "4,,9" deletes 4 and then 9.
            // A non-numeric entry throws after the earlier deletes have run.
            string[] lstIds = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string lId in lstIds)
            {
                await _svcNhomDat.DeleteAsync(CurrentUser.UserId, int.Parse(lId));
            }
        }
    }
}
