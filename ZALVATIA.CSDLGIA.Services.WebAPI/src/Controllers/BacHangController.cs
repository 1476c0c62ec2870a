/*
 * Serves HTTP actions over C_BAC_HANG records, each a thin pass-through to the injected
 * IServiceBacHang. Read actions page, count, fetch one row by BAC_HANG_ID, list rows for
 * selection, or check a code. Write actions first check ModelState and throw the exception built
 * by ThrowValidateException. They then hand CurrentUser.UserId to the service as the acting user.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    [CustomAuthorize(new Permission[] { })]
    public class BacHangController : BaseController
    {
        private readonly IServiceBacHang _svcBacHang;
        private UnitOfWork _unitOfWork;
        // Each controller instance wraps the injected repository in its own new UnitOfWork.
        public BacHangController(IServiceBacHang svcBacHang, IRepository<int> repository)
        {
            _svcBacHang = svcBacHang;
            _unitOfWork = new UnitOfWork(repository);
        }

        [HttpPost]
        public async Task<PagingResult<BacHangDTO>> GetAllBacHang(PagingParams<ADVSearchBacHang, C_BAC_HANG, BacHangDTO> pagingParams)
        {
            PagingResult<BacHangDTO> paging = await _svcBacHang.GetPagedAsync(pagingParams.ToDtoPagingParams<BacHangDTO>());
            return paging;
        }

        [HttpPost]
        public int GetTotalBacHang(Predicate<ADVSearchBacHang, BacHangDTO> predicate)
        {
            int result = 0;
            // The advanced-search predicate becomes a list of lambda expressions, which Filter
            // receives as an array; the number of matching rows is returned.
            var list = predicate.GetLambdaExpressions().ToList();
            result = _svcBacHang.Filter<BacHangDTO>(list.ToArray()).Count();
            return result;
        }

        [HttpGet]
        public async Task<BacHangDTO> GetBacHangById(int id)
        {
            BacHangDTO result = await _svcBacHang.FindAsync<BacHangDTO>(x => x.BAC_HANG_ID == id);
            return result;
        }

        [HttpGet]
        public async Task<IList<BacHangDTOSelect>> GetAllBacHang4Select()
        {
            // Selects every row mapped to BacHangDTOSelect; the OrderBy key is the constant true,
            // so it sorts by no field.
            IList<BacHangDTOSelect> lstBacHang = _svcBacHang.Filter<C_BAC_HANG, BacHangDTOSelect>(x => true).OrderBy(x => true).ToList();
            return lstBacHang;
        }

        [HttpPost]
        public async Task<int> CreateBacHang(BacHangDTO _dtoBacHang)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            // The server stamps the creation date and creator here, overwriting any values the
            // client sent.
            _dtoBacHang.NGAY_TAO = DateTime.Now;
            _dtoBacHang.NGUOI_TAO = CurrentUser.UserId;
            var objResult = await _svcBacHang.CreateAsync(CurrentUser.UserId, _dtoBacHang);
            // The id is read from the DTO, not from objResult, so the caller sees a new id only if
            // CreateAsync writes it back into this object.
            return _dtoBacHang.BAC_HANG_ID;
        }

        [HttpPut]
        public async Task UpdateBacHang(int id,BacHangDTO _dtoBacHang)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }
            await _svcBacHang.UpdateAsync(CurrentUser.UserId, id, _dtoBacHang);
        }

        [HttpDelete]
        public async Task DeleteBacHang(int id)
        {
            await _svcBacHang.DeleteAsync<int>(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesBacHang(string ids)
        {
            // Input such as "3,,7" yields "3" and "7" because empty entries are dropped. Each id
            // is parsed and deleted in turn, so a non-numeric entry makes int.Parse throw after
            // the earlier ids are already deleted.
            string[] arrIds = ids.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string id in arrIds)
            {
                await _svcBacHang.DeleteAsync<int>(CurrentUser.UserId, int.Parse(id));
            }
        }
        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            return _svcBacHang.CheckDublicate(ma);
        }
    }
}
