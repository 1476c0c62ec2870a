/*
 * Serves HTTP endpoints over a tree of administrative areas stored as C_DIA_BAN rows. Each row
 * links to its parent by a parent code and carries a numeric level Cap plus its own and its
 * ancestors' codes in MaTinh, MaHuyen and MaXa. Queries go either through the injected
 * IDMDiaBanService, which maps rows to DiaBanDTO and similar types, or through the inherited
 * Repository, which works on the entity's upper-case columns. Listing endpoints fill SoCon through
 * CountDirectChildren, one count query per item. CreateDiaBan and UpdateDiaBan derive the ancestor
 * codes from the parent row, and create also generates a zero-padded hierarchical code; both
 * report results as integer status codes.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using ZALVATIA.CSDLGIA.Services.WebAPI.Authorization;
using ZALVATIA.CSDLGIA.Services.WebAPI.Base;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using ZALVATIA.TSNNTT.Data.Context;
using ZALVATIA.Utils.Repository;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Controllers
{
    /// <summary>
    /// Class-level authorization with an empty permission array applies to every action here;
    /// GetDiaBanByChaId also carries AllowAnonymous.
    /// </summary>
    [CustomAuthorize(new Permission[] { })]
    public class DMDiaBanController : BaseController
    {
        // Injected DTO-level service used for paging, filtering, lookups and the create, update
        // and delete calls, while raw entity queries go through the inherited Repository.
        private IDMDiaBanService _diaBanService;

        public DMDiaBanController(IDMDiaBanService diaBanService)
        {
            _diaBanService = diaBanService;
        }

        [HttpPost]
        public async Task<PagingResult<DiaBanDTO>> GetAllDiaBan(PagingParams pagingParams)
        {
            // Only root rows whose parent code is null or empty and whose MaTinh equals this fixed
            // code are paged.
            string maTinh = "27";
            var result = _diaBanService.GetPaged<DiaBanDTO>(pagingParams.ToDtoPagingParams<C_DIA_BAN, DiaBanDTO>(x => string.IsNullOrEmpty(x.MaDiaBanCha) && x.MaTinh == maTinh));
            // SoCon is filled after paging, so each item on the page costs one extra count query.
            foreach (var item in result.Items)
            {
                item.SoCon = CountDirectChildren(item.MaDiaBan);
            }
            return result;
        }

        [HttpGet]
        public async Task<IList<DiaBanDTO>> GetAllByChaId(string id = null)
        {
            // Cap threshold: child counts are computed only when the first returned item has a Cap
            // set that is below 4.
            int xa = 4;
            var items = new List<DiaBanDTO>();
            // The literal string "undefined" is treated like a missing id, so root rows are
            // returned instead of children.
            if (id == "undefined" || id == null)
            {
                items = _diaBanService.Filter<C_DIA_BAN, DiaBanDTO>(x => x.MaDiaBanCha == null).OrderBy(x => x.MaDiaBan).AsEnumerable().Select(x => new DiaBanDTO()
                {
                    MaDiaBanCha = x.MaDiaBanCha,
                    MaDiaBan = x.MaDiaBanCha
                }).ToList();
                if(items.Count()>0)
                {
                    // The decision is taken from items[0] alone and applied to the whole list:
                    // with Cap 3 on the first item every item gets a count, while with Cap 4 or
                    // null none does and SoCon keeps its default.
                    if(items[0].Cap<xa && items[0].Cap != null)
                    {
                        foreach (var item in items)
                        {
                            item.SoCon = CountDirectChildren(item.MaDiaBan);
                        }
                    }
                }
                return items;
            }
            else
            {
                // Children of id come back in service order, whereas the root branch sorts by
                // MaDiaBan.
                items = _diaBanService.Filter<C_DIA_BAN, DiaBanDTO>(x => x.MaDiaBanCha == id).ToList();
                if (items.Count() > 0)
                {
                    if (items[0].Cap < xa && items[0].Cap != null)
                    {
                        foreach (var item in items)
                        {
                            item.SoCon = CountDirectChildren(item.MaDiaBan);
                        }
                    }
                }
                return items;
            }
            
        }

        [HttpGet]
        public async Task<DiaBanDTO> GetMaDiaBanCha(string maDiaBan)
        {
            // Returns the whole matching row, whose MaDiaBanCha holds the parent code.
            return await _diaBanService.FindAsync<DiaBanDTO>(x => x.MaDiaBan == maDiaBan);
        }

        [HttpGet]
        public object GetTHXDiaBan(string id)
        {
            // Each non-empty ancestor code on the row is resolved by a further Find to a name and
            // a code; an unknown id or an empty ancestor code leaves that pair as empty strings.
            var diaBan = Repository.Filter<C_DIA_BAN>(x => x.MA_DIA_BAN == id).FirstOrDefault();
            string maTinh = "", maHuyen = "", maXa = "", tenTinh = "", tenHuyen = "", tenXa = "";
            if (diaBan != null)
            {
                if (!string.IsNullOrEmpty(diaBan.MA_TINH))
                {
                    var dbTinh = Repository.Find<C_DIA_BAN>(x => x.MA_DIA_BAN == diaBan.MA_TINH);
                    tenTinh = dbTinh.TEN_DIA_BAN;
                    maTinh = dbTinh.MA_DIA_BAN;
                }
                if (!string.IsNullOrEmpty(diaBan.MA_HUYEN))
                {
                    var dbHuyen = Repository.Find<C_DIA_BAN>(x => x.MA_DIA_BAN == diaBan.MA_HUYEN);
                    tenHuyen = dbHuyen.TEN_DIA_BAN;
                    maHuyen = dbHuyen.MA_DIA_BAN;
                }
                if (!string.IsNullOrEmpty(diaBan.MA_XA))
                {
                    var dbXa = Repository.Find<C_DIA_BAN>(x => x.MA_DIA_BAN == diaBan.MA_XA);
                    tenXa = dbXa.TEN_DIA_BAN;
                    maXa = dbXa.MA_DIA_BAN;
                }
            }
            return new
            {
                tenTinh = tenTinh,
                tenHuyen = tenHuyen,
                tenXa = tenXa,
                maTinh = maTinh,
                maHuyen = maHuyen,
                maXa = maXa
            };
        }

        [HttpPost]
        public async Task<int> CreateDiaBan(DiaBanDTO diaBan)
        {
            // Cap values handled below are 0 and these three; any other Cap leaves MaTinh, MaHuyen
            // and MaXa as the client sent them.
            const int TINH = 1;
            const int HUYEN = 2;
            const int XA = 3;
            List<string> lstMa = new List<string>();
            C_DIA_BAN diaban = new C_DIA_BAN();
            try
            {
                int len = 0;
                string stringFormat = "";
                List<int> lstInt = new List<int>();
                if (diaBan != null)
                {
                    //Trim
                    diaBan.MaDiaBan = diaBan.MaDiaBan.Trim();
                    diaBan.TenDiaBan = diaBan.TenDiaBan.Trim();
                    // The existence check uses the trimmed code; an existing row makes the method
                    // return 0 without writing.
                    var itemFind = Repository.Find<C_DIA_BAN>(x => x.MA_DIA_BAN == diaBan.MaDiaBan);
                    if (itemFind == null)
                    {
                        //Chọn ra mảng Mã Phân Cấp theo Mã Chuỗi 
                        diaban = Repository.Filter<C_DIA_BAN>(x => x.MA_DIA_BAN == diaBan.MaDiaBanCha).FirstOrDefault();
                        // The parent's own MA_PHAN_CAP is used as a prefix only when the new row
                        // has no siblings yet.
                        if (diaban != null)
                        {
                            stringFormat = diaban.MA_PHAN_CAP;
                        }
                        // Collects the hierarchical codes of all rows sharing the same parent; the
                        // new code is derived from them.
                        lstMa = Repository.Filter<C_DIA_BAN>(x => x.MA_DIA_BAN_CHA == diaBan.MaDiaBanCha).Select(y => y.MA_PHAN_CAP).ToList();
                        //Gan Len Lenght
                        if (lstMa.Count > 0)
                        {
                            // Padding width is taken from the first non-null code among the first
                            // two siblings, and the new code is padded to that one width.
                            if (lstMa[0] == null)
                            {
                                len = lstMa[1].Length;
                            }
                            else
                            {
                                len = lstMa[0].Length;
                            }
                            foreach (var id in lstMa)
                            {
                                // Convert.ToInt32 turns a null code into 0 and throws on
                                // non-numeric text, which ends in the -1 catch.
                                lstInt.Add(Convert.ToInt32(id));
                            }
                            //sinh ma
                            var maUpdate = lstInt.Max() + 1;
                            var maUpdateString = maUpdate.ToString();
                            // tinh do dai chuoi
                            var lengthAdd = len - maUpdateString.Length;
                            // Each pass prepends one zero and stores the running string, so "6"
                            // with lengthAdd 2 becomes "006". When lengthAdd is zero or negative
                            // the number is used unpadded.
                            if (lengthAdd > 0)
                            {
                                for (int i = 0; i < lengthAdd; i++)
                                {
                                    diaBan.MaPhanCap = maUpdateString = "0" + maUpdateString;
                                }
                            }
                            else
                            {
                                diaBan.MaPhanCap = maUpdate.ToString();
                            }
                        }
                        else
                        {
                            // First child: the parent's code plus 001, so parent 027 gives 027001;
                            // if there is no parent row the code is just 001.
                            diaBan.MaPhanCap = stringFormat + "001";
                        }
                        // Ancestor codes come from the parent row fetched above. Cap 0 makes the
                        // row its own MaTinh. Cap 1 copies MaTinh from the parent and puts its own
                        // code in MaHuyen. Cap 2 copies MaTinh and MaHuyen and puts its own code
                        // in MaXa. Cap 3 copies all three from the parent.
                        if (diaBan.Cap == 0)
                        {
                            diaBan.MaTinh = diaBan.MaDiaBan;
                            diaBan.MaHuyen = null;
                            diaBan.MaXa = null;
                        }
                        else if (diaBan.Cap == TINH)
                        {
                            // For a non-zero Cap, a missing parent row makes this dereference
                            // throw, so the method returns -1 and nothing is saved.
                            diaBan.MaTinh = diaban.MA_TINH;
                            diaBan.MaHuyen = diaBan.MaDiaBan;
                            diaBan.MaXa = null;
                        }
                        else if (diaBan.Cap == HUYEN)
                        {
                            diaBan.MaTinh = diaban.MA_TINH;
                            diaBan.MaHuyen = diaban.MA_HUYEN;
                            diaBan.MaXa = diaBan.MaDiaBan;
                        }
                        else if (diaBan.Cap == XA)
                        {
                            diaBan.MaTinh = diaban.MA_TINH;
                            diaBan.MaHuyen = diaban.MA_HUYEN;
                            diaBan.MaXa = diaban.MA_XA;
                        }
                        // Persisted through the service under the current user's id; 1 means the
                        // row was created.
                        await _diaBanService.CreateAsync<DiaBanDTO>(CurrentUser.UserId, diaBan);
                        return 1;
                    }
                    // 0 means a row with this code already exists.
                    return 0;
                }
                else
                {
                    // 2 means no body was bound.
                    return 2;
                }
            }
            catch (Exception ex)
            {
                // -1 covers any exception during lookup, code generation or save; the exception
                // itself is discarded.
                return -1;
            }
        }

        [HttpPut]
        public async Task<int> UpdateDiaBan(string id, DiaBanDTO diaBan)
        {
            const int TINH = 1;
            const int HUYEN = 2;
            const int XA = 3;
            try
            {
                // The ancestor-code rules of CreateDiaBan are reapplied from the parent named in
                // the body. MaPhanCap is not regenerated here.
                var diaban = Repository.Filter<C_DIA_BAN>(x => x.MA_DIA_BAN == diaBan.MaDiaBanCha).FirstOrDefault();
                if (diaBan.Cap == 0)
                {
                    diaBan.MaTinh = diaBan.MaDiaBan;
                    diaBan.MaHuyen = null;
                    diaBan.MaXa = null;
                }
                else if (diaBan.Cap == TINH)
                {
                    diaBan.MaTinh = diaban.MA_TINH;
                    diaBan.MaHuyen = diaBan.MaDiaBan;
                    diaBan.MaXa = null;
                }
                else if (diaBan.Cap == HUYEN)
                {
                    diaBan.MaTinh = diaban.MA_TINH;
                    diaBan.MaHuyen = diaban.MA_HUYEN;
                    diaBan.MaXa = diaBan.MaDiaBan;
                }
                else if (diaBan.Cap == XA)
                {
                    diaBan.MaTinh = diaban.MA_TINH;
                    diaBan.MaHuyen = diaban.MA_HUYEN;
                    diaBan.MaXa = diaban.MA_XA;
                }
                // The update key is the body's MaDiaBan; 1 means success and -1 means any
                // exception was raised.
                await _diaBanService.UpdateAsync(CurrentUser.UserId, diaBan.MaDiaBan, diaBan);
                return 1;
            }
            catch
            {
                return -1;
            }
        }

        [HttpDelete]
        public async Task<int> DeleteDiaBan(string Id)
        {
            try
            {
                // Deletes by key through the service; returns 1 on success and -1 if the delete
                // throws.
                await _diaBanService.DeleteAsync<string>(CurrentUser.UserId, Id);
                return 1;
            }
            catch
            {
                return -1;
            }
        }

        [HttpPost]
        public async Task<IEnumerable<DiaBanDTO>> GetAllDiaBan(PagingParams pagingParams, string keySearchTenDiaBan, string keySearchTenVietTat, string keySearchMaDiaBan)
        {
            // A row matches when its name contains the name keyword or the short-name keyword, or
            // when its code contains the code keyword. All comparisons are lower-cased.
            return await _diaBanService.FilterPaged<DiaBanDTO>(pagingParams.ToDtoPagingParams<C_DIA_BAN, DiaBanDTO>(x =>
                                                            x.TenDiaBan.ToString().ToLower().Contains(keySearchTenDiaBan.ToLower()) ||
                                                            x.TenDiaBan.ToString().ToLower().Contains(keySearchTenVietTat.ToLower()) ||
                                                            x.MaDiaBan.ToString().ToLower().Contains(keySearchMaDiaBan.ToLower()))).ToListAsync();
        }

        [HttpPost]
        public List<DiaBanDTO> GetAllDiaBan(string keySearchDiaBan, int Cap)
        {
            const int TINH = 1;
            const int HUYEN = 2;
            const int XA = 3;
            // Builds the ancestor chain of the searched code, top level first. Cap 0 yields one
            // entry, Cap 1 two, Cap 2 three and Cap 3 four. The Cap argument narrows only the
            // lowest lookup at levels 2 and 3.
            List<DiaBanDTO> dtos = new List<DiaBanDTO>();
            var diaban = new C_DIA_BAN();
            try
            {
                // A null keyword throws here, and the catch returns the still empty list.
                keySearchDiaBan = keySearchDiaBan.Trim();
                if (!string.IsNullOrEmpty(keySearchDiaBan))
                {
                    diaban = Repository.Find<C_DIA_BAN>(x => x.MA_DIA_BAN == keySearchDiaBan);
                }
                if(diaban.CAP == 0)
                {
                    //Chọn ra đối tượng tỉnh
                    DiaBanDTO dtoTinh = _diaBanService.Filter<DiaBanDTO>(x => x.MaDiaBan == diaban.MA_TINH).FirstOrDefault();
                    dtos.Add(dtoTinh);
                }
                else if (diaban.CAP == TINH)
                {
                    //Chọn ra đối tượng tỉnh
                    DiaBanDTO dtoTinh = _diaBanService.Filter<DiaBanDTO>(x => x.MaDiaBan == diaban.MA_TINH).FirstOrDefault();
                    dtos.Add(dtoTinh);
                    //Chọn ra đối tượng huyện
                    DiaBanDTO dtoHuyen = _diaBanService.Filter<DiaBanDTO>(x => x.MaDiaBan == diaban.MA_HUYEN).FirstOrDefault();
                    dtos.Add(dtoHuyen);
                }
                else if (diaban.CAP == HUYEN)
                {
                    //Chọn ra đối tượng tỉnh
                    DiaBanDTO dtoTinh = _diaBanService.Filter<DiaBanDTO>(x => x.MaDiaBan == diaban.MA_TINH).FirstOrDefault();
                    dtos.Add(dtoTinh);
                    //Chọn ra đối tượng huyện
                    DiaBanDTO dtoHuyen = _diaBanService.Filter<DiaBanDTO>(x => x.MaDiaBan == diaban.MA_HUYEN).FirstOrDefault();
                    dtos.Add(dtoHuyen);
                    //Chọn ra đối tượng xã
                    DiaBanDTO dtoXa = _diaBanService.Filter<DiaBanDTO>(x => x.MaDiaBan == diaban.MA_XA && x.Cap == Cap).FirstOrDefault();
                    dtos.Add(dtoXa);
                }
                else if (diaban.CAP == XA)
                {
                    //Chọn ra đối tượng tỉnh
                    DiaBanDTO dtoTinh = _diaBanService.Filter<DiaBanDTO>(x => x.MaDiaBan == diaban.MA_TINH).FirstOrDefault();
                    dtos.Add(dtoTinh);
                    //Chọn ra đối tượng huyện
                    DiaBanDTO dtoHuyen = _diaBanService.Filter<DiaBanDTO>(x => x.MaDiaBan == diaban.MA_HUYEN).FirstOrDefault();
                    dtos.Add(dtoHuyen);
                    //Chọn ra đối tượng xã
                    DiaBanDTO dtoXa = _diaBanService.Filter<DiaBanDTO>(x => x.MaDiaBan == diaban.MA_XA).FirstOrDefault();
                    dtos.Add(dtoXa);
                    //Chọn ra đối tượng ap
                    DiaBanDTO dtoAp = _diaBanService.Filter<DiaBanDTO>(x => x.MaDiaBan == keySearchDiaBan && x.Cap == Cap).FirstOrDefault();
                    dtos.Add(dtoAp);
                }
                // Every exception in this block is caught and ignored, so the caller gets whatever
                // dtos holds at that point, possibly with SoCon unset on later entries.
                foreach (var item in dtos)
                {
                    item.SoCon = CountDirectChildren(item.MaDiaBan);
                }
            }
            catch (Exception ex)
            {
            }
            return dtos;
        }
        [HttpPost]
        public int GetTotalDiaBan(string keySearchDiaBan, int Cap)
        {
            // Existence check only: returns 1 when a row with this exact code exists, otherwise 0.
            var diaban = Repository.Find<C_DIA_BAN>(x => x.MA_DIA_BAN == keySearchDiaBan);
            if (diaban != null)
            {
                return 1;
            }
            else
            {
                return 0;
            }

        }

        [HttpPost]
        public async Task<int> GetTotalDiaBan(Predicate predicate, string keySearchTenDiaBan, string keySearchTenVietTat, string keySearchMaDiaBan)
        {
            // The predicate's expressions and the keyword clause are passed together to
            // CountAsync. The keyword clause follows the same rule as the keyword-search
            // GetAllDiaBan.
            var expressions = predicate.GetLambdaExpressions<DiaBanDTO>().ToList();
            expressions.Add(x =>
                x.TenDiaBan.ToString().ToLower().Contains(keySearchTenDiaBan.ToLower()) ||
                x.TenDiaBan.ToString().ToLower().Contains(keySearchTenVietTat.ToLower()) ||
                x.MaDiaBan.ToString().ToLower().Contains(keySearchMaDiaBan.ToLower()));
            return await _diaBanService.CountAsync(expressions.ToArray());
        }

        [HttpGet]
        public DiaBanDTO GetDiaBanById(string id)
        {
            // Lookup by primary key through the service.
            return _diaBanService.Find<DiaBanDTO>(id);
        }

        [HttpGet]
        public async Task<string> GetTenDiaBanByMa(string ma)
        {
            // Reads the entity directly through Repository and returns only its TEN_DIA_BAN.
            var item = await Repository.FindAsync<C_DIA_BAN>(x => x.MA_DIA_BAN == ma);
            return item.TEN_DIA_BAN;
        }

        [HttpGet]
        public DiaBanDTO GetDiaBanByMaDiaBan(string MaDiaBan)
        {
            var diaBan = _diaBanService.Find<DiaBanDTO>(x => x.MaDiaBan == MaDiaBan);
            // Root rows, with a null parent code, come back without TenDiaBanCha; other rows get
            // it from a second lookup of the parent.
            if (diaBan != null && diaBan.MaDiaBanCha != null)
            {
                var diaBanCha = _diaBanService.Find<DiaBanDTO>(x => x.MaDiaBan == diaBan.MaDiaBanCha);
                diaBan.TenDiaBanCha = diaBanCha.TenDiaBan;
            }
            return diaBan;
        }

        [HttpGet]
        [AllowAnonymous]
        public async Task<IList<DiaBanSelect>> GetDiaBanByChaId(string id = null)
        {
            // Returns select options sorted by text. Roots are returned when id is null or the
            // literal "undefined"; otherwise the direct children of id.
            if (id == "undefined" || id == null)
            {
                // trả về tỉnh

                return await _diaBanService.Filter<C_DIA_BAN, DiaBanSelect>(x => x.MaDiaBanCha == null).OrderBy(x => x.text).ToListAsync();
            }
            else
            {
                return await _diaBanService.Filter<C_DIA_BAN, DiaBanSelect>(x => x.MaDiaBanCha == id).OrderBy(x => x.text).ToListAsync();
            }
        }

        [HttpGet]
        public int CountXaTrucThuocHuyen(string id = null)
        {
            // Counts the direct children of id, whatever their Cap.
            return Repository.Count<C_DIA_BAN>(x => x.MA_DIA_BAN_CHA == id); ;
        }
        
        [HttpGet]
        public async Task<IList<Select2Item<string>>> GetDuongPhoByChaId(string id = null)
        {
            // Only children at Cap 3 are returned, reshaped into Select2Item pairs and sorted by
            // text.
            return await _diaBanService.Filter<C_DIA_BAN, DiaBanSelect>(x => x.MaDiaBanCha == id && x.Cap == 3).OrderBy(x => x.text).Select(x => new Select2Item<string>()
            {
                id = x.id,
                text = x.text
            }).ToListAsync();
        }

        [HttpGet] 
        public object GetMaTinhHuyenByMaXa(string xaId)
        {
            // Follows two parent links: the row's parent becomes huyenId and that parent's parent
            // becomes tinhId. Any missing link returns only the input xaId.
            if (!string.IsNullOrEmpty(xaId))
            {
                var xa = _diaBanService.Filter<C_DIA_BAN, DiaBanDTO>(x => x.MaDiaBan == xaId).FirstOrDefault();
                if (xa != null)
                {
                    var huyen = _diaBanService.Filter<C_DIA_BAN, DiaBanDTO>(x => x.MaDiaBan == xa.MaDiaBanCha).FirstOrDefault();
                    if (huyen != null)
                    {
                        return new
                        {
                            xaId,
                            huyenId = huyen.MaDiaBan,
                            tinhId = huyen.MaDiaBanCha
                        };
                    }
                }
            }

            return new { xaId };
        }

        [HttpGet]
        public object GetMaTinhHuyenXaDuongPhoByMaDiaBan(string diaBan)
        {
            if (!string.IsNullOrEmpty(diaBan))
            {
                // Reads the stored ancestor codes and Cap instead of following parent links; an
                // unknown code comes back alone as xaId.
                var d = _diaBanService.Filter<C_DIA_BAN, DiaBanDTO>(x => x.MaDiaBan == diaBan).FirstOrDefault();
                if (d != null)
                {
                    return new
                    {
                        xaId = d.MaXa,
                        huyenId = d.MaHuyen,
                        tinhId = d.MaTinh,
                        cap = d.Cap
                    };
                }
            }

            return new { xaId = diaBan };
        }

        [HttpGet]
        public object GetMaTinhHuyenByMaDuongPho(string maDuongPho)
        {
            const int DUONG_PHO = 3;
            if (!string.IsNullOrEmpty(maDuongPho))
            {
                // Tìm Đường/Phố
                var duongPho = _diaBanService.Filter<C_DIA_BAN, DiaBanDTO>(x => x.MaDiaBan == maDuongPho).FirstOrDefault();
                if (duongPho != null)
                {
                    // A Cap 3 row is followed three levels up. Any other row is treated as the
                    // commune itself, and duongPho is returned empty.
                    if (duongPho.Cap == DUONG_PHO && duongPho != null)
                    {
                        var xa = _diaBanService.Filter<C_DIA_BAN, DiaBanDTO>(x => x.MaDiaBan == duongPho.MaDiaBanCha).FirstOrDefault();
                        if (xa != null)
                        {
                            var huyen = _diaBanService.Filter<C_DIA_BAN, DiaBanDTO>(x => x.MaDiaBan == xa.MaDiaBanCha).FirstOrDefault();
                            if (huyen != null)
                            {
                                // As in GetMaTinhHuyenByMaXa, huyenId is the commune's parent and
                                // tinhId the district's parent.
                                return new
                                {
                                    duongPho = duongPho.MaDiaBan,
                                    xaId = xa.MaDiaBan,
                                    tinhId = huyen.MaDiaBanCha,
                                    huyenId = huyen.MaDiaBan,
                                };
                            }
                        }
                    }
                    else
                    {
                        var huyen = _diaBanService.Filter<C_DIA_BAN, DiaBanDTO>(x => x.MaDiaBan == duongPho.MaDiaBanCha).FirstOrDefault();
                        if (huyen != null)
                        {
                            return new
                            {
                                duongPho = "",
                                xaId = duongPho.MaDiaBan,
                                tinhId = huyen.MaDiaBanCha,
                                huyenId = huyen.MaDiaBan,
                            };
                        }
                    }
                }
            }

            // Returned when the code is empty or any lookup in the chain finds nothing.
            return new { maDuongPho };
        }

        [HttpGet]
        public List<DiaBanTreeNode> GetActiveDonViTreeByFilter(string filter = null, int? capDonVi = null, bool? fullLoad = false, int? expandLevel = null, bool? includeRoot = false)
        {
            // Overload without an id; delegates with id null to the service's tree filter.
            return GetActiveDonViTreeByFilter(null, filter, capDonVi, fullLoad, expandLevel, includeRoot);
        }

        [HttpGet]
        public List<DiaBanTreeNode> GetActiveDonViTreeByFilter(string id, string filter = null, int? capDonVi = null, bool? fullLoad = false, int? expandLevel = null, bool? includeRoot = false)
        {
            return _diaBanService.GetActiveDonViTreeByFilter(id, filter, capDonVi, fullLoad, expandLevel, includeRoot);
        }

        [HttpGet]
        public List<DiaBanTreeNode> GetActiveDonViTreeByParent(string parentId, int? capDonVi = null)
        {
            // Delegates to the service to get one parent's children as tree nodes, optionally
            // limited by capDonVi.
            return _diaBanService.GetActiveDonViTreeByParent(parentId, capDonVi);
        }

        private int CountDirectChildren(string Ma_Dia_Ban_Cha)
        {
            // Shared by every listing that fills SoCon; counts rows whose parent code equals the
            // argument, one query per call.
            return Repository.Count<C_DIA_BAN>(x => x.MA_DIA_BAN_CHA == Ma_Dia_Ban_Cha);
        }

        // Returns Cap 1 rows that no Cap 2 row names as its parent. Example: if the Cap 2 rows
        // have parents A and B, a Cap 1 row C is returned while A and B are not.
        [HttpGet]
        public List<DiaBanDTO> GetDiaBanKoCoXa()
        {
            //id huyện có xã
            var lstHuyenIdCoXa = _diaBanService.Filter<DiaBanDTO>(x => x.Cap == 2 && x.MaDiaBanCha != null).Select(y => y.MaDiaBanCha).ToList();

            // The parent-code list is loaded into memory first and then checked with Contains in
            // this second query.
            return _diaBanService.Filter<DiaBanDTO>(x => x.Cap == 1 && !lstHuyenIdCoXa.Contains(x.MaDiaBan)).ToList();
        }
    }
}
