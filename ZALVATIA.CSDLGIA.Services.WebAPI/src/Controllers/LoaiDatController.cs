/*
 * Serves create, read, update, delete, lookup and duplicate-check endpoints for LoaiDat records
 * stored as C_PHAN_LOAI_DAT, and each action delegates to IServiceLoaiDat. Create saves through
 * CreateAsync and only then calls CreateorUpdateCH_COT with the same DTO, so that second step sees
 * the DTO as CreateAsync left it. The select list can be narrowed to a single NHOM_DAT_ID. Writes
 * check ModelState before any service call.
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
    public class LoaiDatController : BaseController
    {

        private readonly IServiceLoaiDat _svcLoaiDat = null;

        private UnitOfWork _unitOfWork;

        public LoaiDatController(IServiceLoaiDat svcLoaiDat, IRepository<int> repository)
        {
            _svcLoaiDat = svcLoaiDat;

            _unitOfWork = new UnitOfWork(repository);
        }

        [HttpPost]
        public async Task<PagingResult<LoaiDatDTO>> GetAllLoaiDat(PagingParams<ADVSearchLoaiDat, C_PHAN_LOAI_DAT, LoaiDatDTO> pagingParams)
        {
            // The paging request is retyped to LoaiDatDTO for GetPagedAsync, and its result is
            // returned as is.
            var resultDtos = await _svcLoaiDat.GetPagedAsync(pagingParams.ToDtoPagingParams<LoaiDatDTO>());

            return resultDtos; ;
        }

        [HttpPost]
        public int GetTotalLoaiDat(Predicate<ADVSearchLoaiDat, LoaiDatDTO> predicate)
        {
            // All expressions built from the search predicate go to Filter at once, and the count
            // covers every match, not one page.
            var lstExpression = predicate.GetLambdaExpressions().ToList();
            var total = _svcLoaiDat.Filter(lstExpression.ToArray()).Count();
            return total;
        }

        [HttpGet]
        public async Task<LoaiDatDTO> GetLoaiDatById(int id)
        {
            var obj = await _svcLoaiDat.FindAsync<LoaiDatDTO>(x => x.Id == id);
            return obj;
        }

        [HttpGet]
        [AllowAnonymous]
        public async Task<IList<LoaiDatDTOSelect>> GetAllLoaiDat4Select(Guid? nhomDat = null)
        {
            // When nhomDat is given, only enabled rows with that NHOM_DAT_ID are returned. When it
            // is omitted, every enabled row is returned.
            if (nhomDat.HasValue)
            {
                return _svcLoaiDat.Filter<C_PHAN_LOAI_DAT, LoaiDatDTOSelect>(x => x.TRANGTHAI == (int)EntityStatus.Enable && x.NHOM_DAT_ID == nhomDat).OrderBy(x => true).ToList();
            }
            else {
                return _svcLoaiDat.Filter<C_PHAN_LOAI_DAT, LoaiDatDTOSelect>(x => x.TRANGTHAI == (int)EntityStatus.Enable).OrderBy(x => true).ToList();
            }
        }

        [HttpPost]
        public async Task<int?> CreateLoaiDat(LoaiDatDTO _dtoLoaiDat)
        {
            // userId is read once and used both for the NGUOITAO_ID stamp and for
            // CreateorUpdateCH_COT.
            int userId = CurrentUser.UserId;
            _dtoLoaiDat.NGAYTAO = DateTime.Now;
            _dtoLoaiDat.NGUOITAO_ID = userId;
            // isCreate is passed as 1 to CreateorUpdateCH_COT, and UpdateLoaiDat makes no call to
            // that method.
            int isCreate = 1;
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            await _svcLoaiDat.CreateAsync(CurrentUser.UserId, _dtoLoaiDat);
            // This runs only after CreateAsync has finished, so if it throws, the create call has
            // already completed and the request still fails.
            _svcLoaiDat.CreateorUpdateCH_COT(_dtoLoaiDat, userId, isCreate);
            return _dtoLoaiDat.Id;
        }

        [HttpPut]
        public async Task UpdateLoaiDat(int id, LoaiDatDTO _dtoLoaiDat)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            try
            {
                await _svcLoaiDat.UpdateAsync(CurrentUser.UserId, id, _dtoLoaiDat);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        [HttpDelete]
        public async Task DeleteLoaiDat(int id)
        {
            await _svcLoaiDat.DeleteAsync(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesLoaiDat(string ids)
        {
            // The ids come from a comma-separated list with empty entries dropped. Each id is
            // parsed and deleted in turn, so a bad entry stops the loop after the earlier deletes.
            string[] lstIds = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string lId in lstIds)
            {
                await _svcLoaiDat.DeleteAsync(CurrentUser.UserId, int.Parse(lId));
            }
        }

        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            // Unlike checkCodeExisted in CapCongTrinhController, this takes no id, so no record is
            // left out of the check.
            return _svcLoaiDat.CheckDublicate(ma);
        }
    }
}
