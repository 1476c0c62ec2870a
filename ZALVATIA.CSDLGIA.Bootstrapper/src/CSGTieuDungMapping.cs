/*
 * Registers AutoMapper maps through the static Mapper API: CSTD_BANG_GIA to CSGTieuDungDTO and
 * back, CSTD_DM_CHI_SO to Select2ItemData, and CSTD_DU_LIEU_BANG_GIA to BCDuLieuCSGTD. One static
 * method builds all four maps, so it has to run before any Mapper.Map call on these types. Each
 * map except the Select2ItemData one is first passed through Helpers.IgnoreAll and then given
 * explicit member mappings.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class CSGTieuDungMapping
    {
        public static void CSGTieuDungConfig()
        {
            // ID becomes Id and THANG becomes BANG_GIA_THANG; the other five listed members copy
            // across under the same names.
            Helpers.IgnoreAll<CSTD_BANG_GIA, CSGTieuDungDTO>(Mapper.CreateMap<CSTD_BANG_GIA, CSGTieuDungDTO>())            
            .ForMember(des => des.Id, mo => mo.MapFrom(src => src.ID))
            .ForMember(des => des.DON_VI_ID, mo => mo.MapFrom(src => src.DON_VI_ID))
            .ForMember(des => des.NAM, mo => mo.MapFrom(src => src.NAM))
            .ForMember(des => des.BANG_GIA_THANG, mo => mo.MapFrom(src => src.THANG))
            .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
            .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
            .ForMember(des => des.USER_ID, mo => mo.MapFrom(src => src.USER_ID));
            // This is the reverse of the previous map, so a DTO mapped back sets ID and THANG
            // again from Id and BANG_GIA_THANG.
            Helpers.IgnoreAll<CSGTieuDungDTO, CSTD_BANG_GIA>(Mapper.CreateMap<CSGTieuDungDTO, CSTD_BANG_GIA>())            
            .ForMember(des => des.ID, mo => mo.MapFrom(src => src.Id))
            .ForMember(des => des.DON_VI_ID, mo => mo.MapFrom(src => src.DON_VI_ID))
            .ForMember(des => des.NAM, mo => mo.MapFrom(src => src.NAM))
            .ForMember(des => des.THANG, mo => mo.MapFrom(src => src.BANG_GIA_THANG))
            .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
            .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
            .ForMember(des => des.USER_ID, mo => mo.MapFrom(src => src.USER_ID));

            // This map is not wrapped by Helpers.IgnoreAll; only id and text are set explicitly,
            // from ID and TEN_CHI_SO.
            Mapper.CreateMap<CSTD_DM_CHI_SO, Select2ItemData>()
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_CHI_SO));
            // BANG_GIA_THANG, TRANG_THAI, NGAY_TAO and NAM are read through the CSTD_BANG_GIA
            // navigation property. TEN_HIEN_THI and MA_CHI_SO are read through CSTD_DM_CHI_SO, so
            // both related objects need to be loaded when mapping. The remaining members come from
            // the row itself.
            Helpers.IgnoreAll<CSTD_DU_LIEU_BANG_GIA, BCDuLieuCSGTD>(Mapper.CreateMap<CSTD_DU_LIEU_BANG_GIA, BCDuLieuCSGTD>())
               .ForMember(des => des.Id, mo => mo.MapFrom(src => src.ID))
               .ForMember(des => des.BANG_GIA_THANG, mo => mo.MapFrom(src => src.CSTD_BANG_GIA.THANG))
               .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.CSTD_BANG_GIA.TRANG_THAI))
               .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.CSTD_BANG_GIA.NGAY_TAO))
               .ForMember(des => des.NAM, mo => mo.MapFrom(src => src.CSTD_BANG_GIA.NAM))
               .ForMember(des => des.TEN_HIEN_THI, mo => mo.MapFrom(src => src.CSTD_DM_CHI_SO.TEN_HIEN_THI))
               .ForMember(des => des.THANG_12_NAM_TRUOC, mo => mo.MapFrom(src => src.THANG_12_NAM_TRUOC))
               .ForMember(des => des.THANG_TRUOC, mo => mo.MapFrom(src => src.THANG_TRUOC))
               .ForMember(des => des.CUNG_THANG_NAM_TRUOC, mo => mo.MapFrom(src => src.CUNG_THANG_NAM_TRUOC))
               .ForMember(des => des.KY_GOC_NAM, mo => mo.MapFrom(src => src.KY_GOC_NAM))
               .ForMember(des => des.DM_CHI_SO_ID, mo => mo.MapFrom(src => src.DM_CHI_SO_ID))
               .ForMember(des => des.BINH_QUAN_CUNG_KY, mo => mo.MapFrom(src => src.BINH_QUAN_CUNG_KY))
               .ForMember(des => des.MA_CHI_SO, mo => mo.MapFrom(src => src.CSTD_DM_CHI_SO.MA_CHI_SO));
        }
    }
}
