/*
 * Serves HTTP endpoints over C_DINHMUC_SUDUNG records by passing each request to the injected
 * IServiceDinhMucSuDung, which does the data work. Write actions pass CurrentUser.UserId to the
 * service as the acting user. CustomAuthorize on the class covers every action, and only the
 * selection list carries AllowAnonymous.
 */
namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    using ZALVATIA.CSDLGIA.Data.Context;
    using ZALVATIA.CSDLGIA.Data.Dto;
    using ZALVATIA.CSDLGIA.Services.Base;
    using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
    using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
    using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
    using ZALVATIA.TSNNTT.Data.Context;
    using ZALVATIA.Utils.Repository;
    using ZALVATIA.Utils.Service.Base;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using System.Web.Http;
    [CustomAuthorize()]
    public class DinhMucSuDungController : BaseController
    {
        private readonly IServiceDinhMucSuDung _svcDinhMucSuDung;
        private UnitOfWork _unitOfWork;
        public DinhMucSuDungController(IServiceDinhMucSuDung svcDinhMucSuDung, IRepository<int> repository)
        {
            this._svcDinhMucSuDung = svcDinhMucSuDung;
            this._unitOfWork = new UnitOfWork(repository);
        }

        [HttpPost]
        public async Task<ZALVATIA.Utils.Repository.PagingResult<DinhMucSuDungDTO>> GetAllDinhMucSuDung(PagingParams<ADVSearchDinhMucSuDung, C_DINHMUC_SUDUNG, DinhMucSuDungDTO> pagingParams)
        {
            var result = _svcDinhMucSuDung.GetPaged<DinhMucSuDungDTO>(pagingParams.ToDtoPagingParams());
            return result;
        }

        [HttpPost]
        public int GetTotalDinhMucSuDung(Predicate<ADVSearchDinhMucSuDung, DinhMucSuDungDTO> predicate)
        {
            // The predicate is turned into lambda expressions over the DTO, all of them go to
            // Filter at once, and the count is taken on what Filter returns.
            List<Expression<Func<DinhMucSuDungDTO, bool>>> expres = predicate.GetLambdaExpressions().ToList();
            return _svcDinhMucSuDung.Filter<DinhMucSuDungDTO>(expres.ToArray()).Count();
        }

        [HttpGet]
        public async Task<DinhMucSuDungDTO> GetDinhMucSuDungById(int id)
        {
            var module = await _svcDinhMucSuDung.FindAsync<DinhMucSuDungDTO>(
                   x => x.Id == id);
            return module;
        }

        [HttpGet]
        [AllowAnonymous]
        public async Task<IList<DinhMucSuDungDTOSelect>> GetAllDinhMucSuDung4Select()
        {
            // Returns only rows whose TRANGTHAI is 1, projected from the entity into the select
            // DTO; the OrderBy key is the same constant for every row, so it adds no ordering of
            // its own.
            var allcm = _svcDinhMucSuDung.Filter<C_DINHMUC_SUDUNG, DinhMucSuDungDTOSelect>(x => x.TRANGTHAI == 1).OrderBy(x => true).ToList();
            return allcm;
        }

        [HttpPost]
        public async Task<int> CreateDinhMucSuDung(DinhMucSuDungDTO _dtoDinhMucSuDung)
        {
            // Creation time and creator are stamped on the server before validation, replacing
            // whatever the client sent in these two fields.
            _dtoDinhMucSuDung.NGAYTAO = DateTime.Now;
            _dtoDinhMucSuDung.NGUOITAO_ID = CurrentUser.UserId;
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }

            await _svcDinhMucSuDung.CreateAsync(CurrentUser.UserId, _dtoDinhMucSuDung);
            // The Id is read back from the same DTO after CreateAsync, so the caller gets the new
            // key only if the service writes it onto the object it was given.
            return _dtoDinhMucSuDung.Id;
        }

        [HttpPut]
        public async Task UpdateDinhMucSuDung(int id, DinhMucSuDungDTO _dtoDinhMucSuDung)
        {
            if (!ModelState.IsValid)
            {
                throw ThrowValidateException(ModelState);
            }

            // The route id and the DTO go to the service separately; this method does not compare
            // the id with the DTO's own Id.
            await _svcDinhMucSuDung.UpdateAsync(CurrentUser.UserId, id, _dtoDinhMucSuDung);
        }

        [HttpDelete]
        public async Task DeleteDinhMucSuDung(int id)
        {
            await _svcDinhMucSuDung.DeleteAsync(CurrentUser.UserId, id);
        }

        [HttpDelete]
        public async Task DeletesDinhMucSuDung(string ids)
        {
            // Splits on commas and drops empty pieces, so "3,,7," deletes 3 and then 7, one after
            // another; a piece that int.Parse rejects, such as "x", throws FormatException after
            // the earlier ids are already deleted.
            string[] _splitted = ids.Split(new[] { ","
                                       }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in _splitted)
            {
                await _svcDinhMucSuDung.DeleteAsync(CurrentUser.UserId, int.Parse(item));
            }
        }

        [HttpGet]
        public bool CheckDublicate(string ma)
        {
            return _svcDinhMucSuDung.CheckDublicate(ma);
        }
    }
}
