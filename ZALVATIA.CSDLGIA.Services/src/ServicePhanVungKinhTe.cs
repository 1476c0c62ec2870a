/*
 * Extends the generic service for C_PHANVUNG_KINHTE with a code-uniqueness check and read-only
 * lookups. The duplicate check goes through the injected repository. The lookups bypass it: each
 * opens its own CSDLGIA2Entities context in a using block, filters one table, and materialises the
 * result with ToArray before the context is disposed. It then maps the array to DTOs with
 * AutoMapper's static Mapper.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;
using System.Collections.Generic;
using System.Linq;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServicePhanVungKinhTe : GenericService<C_PHANVUNG_KINHTE, int>, IServicePhanVungKinhTe
    {
        public ServicePhanVungKinhTe(IRepository<int> repository) : base(repository)
        {
        }

        /// <summary>
        /// Returns the C_LOAI_DOTHI rows with LOAI 0, CAP 1 and TRANG_THAI 1 as LoaiDoThiDTO.
        /// GetAllLoaiXaByPhanVungId differs only in matching LOAI 1.
        /// </summary>
        public IList<LoaiDoThiDTO> GetAllLoaiDoThiByPhanVungId(int? id)
        {
            using (var dbContext = new CSDLGIA2Entities())
            {
                return Mapper.Map<C_LOAI_DOTHI[], LoaiDoThiDTO[]>(dbContext.C_LOAI_DOTHI.Where(x => x.LOAI == 0 && x.CAP == 1 && x.TRANG_THAI == 1).ToArray());
            }
        }

        /// <summary>
        /// Maps the D_DULIEU_BANGGIA_DAT rows that match all three of idBangGia, idPVKT and
        /// idLoaiDat onto LoaiDoThiDTO, the same DTO the C_LOAI_DOTHI lookups return.
        /// </summary>
        public IList<LoaiDoThiDTO> GetAllValueLoaiDoThiByPhanVungId(int? idPVKT, int idLoaiDat, int idBangGia)
        {
            using (var dbContext = new CSDLGIA2Entities())
            {
                return Mapper.Map<D_DULIEU_BANGGIA_DAT[], LoaiDoThiDTO[]>(dbContext.D_DULIEU_BANGGIA_DAT.Where(x => x.BANGGIA_QUYETDINH_ID == idBangGia && x.PHANVUNG_KINHTE_ID == idPVKT && x.LOAI_DAT_ID == idLoaiDat).ToArray());
            }
        }

        public IList<LoaiDoThiDTO> GetAllLoaiXaByPhanVungId(int? id)
        {
            using (var dbContext = new CSDLGIA2Entities())
            {
                return Mapper.Map<C_LOAI_DOTHI[], LoaiDoThiDTO[]>(dbContext.C_LOAI_DOTHI.Where(x => x.LOAI == 1 && x.CAP == 1 && x.TRANG_THAI == 1).ToArray());
            }
        }

        public bool CheckDublicate(string ma)
        {
            if (_repository.Find<C_PHANVUNG_KINHTE>(x => x.MA_PHAN_VUNG == ma) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only rows with TRANG_THAI 1 are mapped to PhanVungKinhTeDTOSelect. ToList copies the
        /// mapped array into a List.
        /// </summary>
        public List<PhanVungKinhTeDTOSelect> getCombobox()
        {
            using (var dbContext = new CSDLGIA2Entities())
            {
                var rest = Mapper.Map<C_PHANVUNG_KINHTE[], PhanVungKinhTeDTOSelect[]>(dbContext.C_PHANVUNG_KINHTE.Where(x => x.TRANG_THAI == 1).ToArray()).ToList();
                return rest;
            }
        }
    }
}
