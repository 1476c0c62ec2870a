/*
 * Serves create, read, update, delete and lookup endpoints for CapCongTrinh records stored as
 * C_CAP_CONG_TRINH, and each action delegates to the injected IServiceCapCongTrinh. Reads pass
 * paging parameters or predicate expressions on to the service's GetPagedAsync, Filter and
 * FindAsync. Writes hand CurrentUser.UserId to the service, and create and update first stop with
 * ThrowValidateException when model binding left ModelState invalid.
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
    public class CapCongTrinhController : BaseController
    {

        private readonly IServiceCapCongTrinh _svcCapCongTrinh = null;

        private UnitOfWork _unitOfWork;

        public CapCongTrinhController(IServiceCapCongTrinh svcCapCongTrinh, IRepository<int> repository)
        {
            _svcCapCongTrinh = svcCapCongTrinh;

            _unitOfWork = new UnitOfWork(repository);
        }

        [HttpPost]
        public async Task<PagingResult<CapCongTrinhDTO>> GetAllCapCongTrinh(PagingParams<ADVSearchCapCongTrinh, C_CAP_CONG_TRINH, CapCongTrinhDTO> pagingParams)
        {
            // ToDtoPagingParams turns the entity-typed paging request into one typed on
            // CapCongTrinhDTO, which is the form GetPagedAsync takes. The page result is returned
            // unchanged.
            var resultDtos = await _svcCapCongTrinh.GetPagedAsync(pagingParams.ToDtoPagingParams<CapCongTrinhDTO>());

            return resultDtos; ;
        }

        [HttpPost]
        public int GetTotalCapCongTrinh(Predicate<ADVSearchCapCongTrinh, CapCongTrinhDTO> predicate)
        {
            // The predicate's search fields become a set of lambda expressions that go to Filter
            // together. The count covers every matching row, not one page.
            var lstExpression = predicate.GetLambdaExpressions().ToList();
            var total = _svcCapCongTrinh.Filter(lstExpression.ToArray()).Count();
            return total;
        }

        [HttpGet]
        public async Task<CapCongTrinhDTO> GetCapCongTrinhById(int id)
        {
            var obj = await _svcCapCongTrinh.FindAsync<CapCongTrinhDTO>(x => x.CAP_CONG_TRINH_ID == id);
            return obj;
        }

        [HttpGet]
        public bool checkCodeExisted(int? Id, string Code)
        {
            var flag = false;
            // With an Id, that record is left out so it cannot clash with its own code. For
            // example, editing record 5 whose MaCap is "A" returns false unless another row also
            // has "A". Without an Id, any row with the code counts, and true means the code is
            // taken.
            if (Id != null)
            {
                flag = _svcCapCongTrinh.Filter<CapCongTrinhDTO>(x => x.MaCap == Code && x.CAP_CONG_TRINH_ID != Id).Any();
            }
            else {
                flag = _svcCapCongTrinh.Filter<CapCongTrinhDTO>(x => x.MaCap == Code).Any();
            }
            return flag;
        }

        [HttpGet]
        [AllowAnonymous]
        public async Task<IList<CapCongTrinhDTOSelect>> GetAllCapCongTrinh4Select()
        {
            // Only rows whose TRANG_THAI equals EntityStatus.Enable are returned, projected to
            // CapCongTrinhDTOSelect.
            return _svcCapCongTrinh.Filter<C_CAP_CONG_TRINH, CapCongTrinhDTOSelect>(x => x.TRANG_THAI == (int)EntityStatus.Enable).OrderBy(x => true).ToList();
        }

        [HttpPost]
        public async Task<int> CreateCapCongTrinh(CapCongTrinhDTO _dtoCapCongTrinh)
        {
            // The server sets the creation time and creator, replacing anything the client sent.
            // ModelState was filled during binding, so these assignments do not change the check
            // below.
            _dtoCapCongTrinh.NgayTao = DateTime.Now;
            _dtoCapCongTrinh.NguoiTaoId = CurrentUser.UserId;
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            await _svcCapCongTrinh.CreateAsync(CurrentUser.UserId, _dtoCapCongTrinh);
            // The id is read from the same DTO after CreateAsync, so it is whatever key the
            // service left on it.
            return _dtoCapCongTrinh.CAP_CONG_TRINH_ID;
        }

        [HttpPut]
        public async Task UpdateCapCongTrinh(int id, CapCongTrinhDTO _dtoCapCongTrinh)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            await _svcCapCongTrinh.UpdateAsync(CurrentUser.UserId, id, _dtoCapCongTrinh);
        }

        [HttpDelete]
        public async Task DeleteCapCongTrinh(int id)
        {
            await _svcCapCongTrinh.DeleteAsync(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesCapCongTrinh(string ids)
        {
            // Empty entries are dropped, so "3,,7," deletes 3 and then 7. Ids are parsed one at a
            // time, so a non-numeric entry throws FormatException after the earlier ids have
            // already gone to DeleteAsync.
            string[] lstIds = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string lId in lstIds)
            {
                await _svcCapCongTrinh.DeleteAsync(CurrentUser.UserId, int.Parse(lId));
            }
        }
    }
}
