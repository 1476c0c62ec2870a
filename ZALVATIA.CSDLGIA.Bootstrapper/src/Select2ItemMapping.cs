/*
 * Registers AutoMapper maps that turn lookup entities, such as units, land types, goods, asset
 * kinds, fields and businesses, into small id/text DTOs. Each entity–DTO pair is created with
 * Mapper.CreateMap and passed to Helpers.IgnoreAll. The ForMember calls are chained onto what
 * IgnoreAll returns, which sets which source member feeds id, text and any extra fields. The maps
 * live in AutoMapper's static configuration, so Select2ItemConfig has to run before Mapper.Map is
 * used on any of these pairs.
 */
using System.Linq;
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class Select2ItemMapping
    {
        /// <summary>
        /// Each block handles one source type, and the blocks do not depend on each other, so their
        /// order is free. The ForMember settings must stay after the IgnoreAll call in their chain,
        /// because they act on the expression it returns.
        /// </summary>
        public static void Select2ItemConfig()
        {
            Helpers.IgnoreAll<C_DON_VI_TINH, Select2ItemDataDTO>(Mapper.CreateMap<C_DON_VI_TINH, Select2ItemDataDTO>()).ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_DON_VI_TINH))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANGTHAI));

            // The source key here is LOAI_DAT_ID rather than ID, and CAP is copied so the DTO
            // carries the entity's CAP value next to id and text.
            Helpers.IgnoreAll<C_PHAN_LOAI_DAT, Select2ItemDataDTO>(Mapper.CreateMap<C_PHAN_LOAI_DAT, Select2ItemDataDTO>()).ForMember(des => des.id, mo => mo.MapFrom(src => src.LOAI_DAT_ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_LOAI_DAT))
                .ForMember(des => des.CAP, mo => mo.MapFrom(src => src.CAP));

            // Same member mapping as the C_PHAN_LOAI_DAT block into the same DTO, so the two types
            // give items of one shape; a change to one block usually belongs in both.
            Helpers.IgnoreAll<C_PHAN_LOAI_DAT_KG, Select2ItemDataDTO>(Mapper.CreateMap<C_PHAN_LOAI_DAT_KG, Select2ItemDataDTO>()).ForMember(des => des.id, mo => mo.MapFrom(src => src.LOAI_DAT_ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_LOAI_DAT))
                .ForMember(des => des.CAP, mo => mo.MapFrom(src => src.CAP));

            // Maps into SanPhamDichVuDTOSelect, not Select2ItemDataDTO, so fields added here do
            // not affect the other lookups.
            Helpers.IgnoreAll<C_HANG_HOA_DK_KK, SanPhamDichVuDTOSelect>(Mapper.CreateMap<C_HANG_HOA_DK_KK, SanPhamDichVuDTOSelect>()).ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_HANG_HOA))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));

            Helpers.IgnoreAll<C_PHUONGTHUC_THUCHIEN, Select2ItemData>(Mapper.CreateMap<C_PHUONGTHUC_THUCHIEN, Select2ItemData>())
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.PHUONG_THUC_ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_PHUONG_THUC))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));

            Helpers.IgnoreAll<C_LOAI_TAI_SAN, Select2ItemData>(Mapper.CreateMap<C_LOAI_TAI_SAN, Select2ItemData>())
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.LOAI_TAI_SAN_ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_LOAI_TAI_SAN))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));

            Helpers.IgnoreAll<C_NHOM_TAI_SAN, Select2ItemData>(Mapper.CreateMap<C_NHOM_TAI_SAN, Select2ItemData>())
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.NHOM_TAI_SAN_ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_NHOM_TAI_SAN))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));

            // text joins code and name with " - ", so MA_CONG_TRINH "01" and TEN_CONG_TRINH "Nha"
            // give "01 - Nha".
            Helpers.IgnoreAll<C_LOAI_CONG_TRINH, Select2ItemData>(Mapper.CreateMap<C_LOAI_CONG_TRINH, Select2ItemData>())
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.MA_CONG_TRINH + " - " + src.TEN_CONG_TRINH))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));

            Helpers.IgnoreAll<C_LINH_VUC, Select2ItemData>(Mapper.CreateMap<C_LINH_VUC, Select2ItemData>())
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.MA_LINH_VUC + " - " + src.TEN_LINH_VUC))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));

            // Copies MA_TINH in place of a status field.
            Helpers.IgnoreAll<BC_LOAI_HANG_HOA, Select2ItemData>(Mapper.CreateMap<BC_LOAI_HANG_HOA, Select2ItemData>())
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.BC_LOAI_HANG_HOA_ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.BC_TEN_HANG_HOA))
                .ForMember(des => des.MA_TINH, mo => mo.MapFrom(src => src.MA_TINH));

            // BC_LOAI_HANG_HOA_ID is the same value the map above writes into id for a
            // BC_LOAI_HANG_HOA, which links each item to its type item; MA_HANG_HOA comes from
            // BC_MA_HANG_HOA.
            Helpers.IgnoreAll<BC_HANG_HOA, Select2ItemData>(Mapper.CreateMap<BC_HANG_HOA, Select2ItemData>())
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.BC_HANG_HOA_ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.BC_TEN_HANG_HOA))
                .ForMember(des => des.MA_TINH, mo => mo.MapFrom(src => src.MA_TINH))
                .ForMember(des => des.BC_LOAI_HANG_HOA_ID, mo => mo.MapFrom(src => src.BC_LOAI_HANG_HOA_ID))
                .ForMember(des => des.MA_HANG_HOA, mo => mo.MapFrom(src => src.BC_MA_HANG_HOA));

            // Only id and text are set here.
            Helpers.IgnoreAll<C_NGUON_THONG_TIN, Select2ItemData>(Mapper.CreateMap<C_NGUON_THONG_TIN, Select2ItemData>())
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_NGUON_THONG_TIN));

            // TRANG_THAI becomes 1 only when TRANG_THAI_HOAT_DONG equals true, and any other value
            // gives 0. LOAI_DOANH_NGHIEP takes the ID of the first record in C_LOAI_DOANH_NGHIEP.
            Helpers.IgnoreAll<C_DOANH_NGHIEP, Select2ItemData>(Mapper.CreateMap<C_DOANH_NGHIEP, Select2ItemData>())
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_DOANH_NGHIEP))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => (src.TRANG_THAI_HOAT_DONG == true ? 1 : 0)))
                .ForMember(des => des.LOAI_DOANH_NGHIEP, mo => mo.MapFrom(src => src.C_LOAI_DOANH_NGHIEP.FirstOrDefault().ID));

            // id comes from the MA_LINH_VUC code, not from an ID column, and the destination is
            // Select2ItemString.
            Helpers.IgnoreAll<C_LINHVUC_CHUYENNGANH, Select2ItemString>(Mapper.CreateMap<C_LINHVUC_CHUYENNGANH, Select2ItemString>())
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.MA_LINH_VUC))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_LINH_VUC))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));
        }
    }
}
