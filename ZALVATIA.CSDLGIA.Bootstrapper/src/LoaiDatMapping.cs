/*
 * Registers AutoMapper mappings on the static Mapper between the land-type entity C_PHAN_LOAI_DAT
 * and two DTO families: LoaiDat and LoaiDatKG. Each family has a select projection, an
 * entity-to-DTO map and a DTO-to-entity map. The paired maps rename columns between the entity's
 * underscored names and the DTO names, for example LOAI_DAT_ID to Id, NHOM_BANG_GIA_ID to NHOM_ID
 * and TRANG_THAI to TRANGTHAI. Display-only fields are built from related rows on the way out and
 * are not written back. LoaiDatConfig must run before any Mapper.Map call between these types,
 * since the maps exist only once CreateMap has registered them.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Dto;
namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class LoaiDatMapping
    {
        /// <summary>
        /// Makes six CreateMap calls in sequence. Every map after the first is passed to
        /// Helpers.IgnoreAll before its members are configured, and the members are then set
        /// explicitly with ForMember.
        /// </summary>
        public static void LoaiDatConfig()
        {
            //select 
            Mapper.CreateMap<Data.Context.C_PHAN_LOAI_DAT, LoaiDatDTOSelect>()
                .ForMember(des => des.id, mo =>
                {
                    // The select DTO exposes the key as id and the name as text. The KG select map
                    // further down repeats these same four members.
                    mo.MapFrom(src => src.LOAI_DAT_ID);
                })
                .ForMember(des => des.TRANGTHAI, mo =>
                {
                    mo.MapFrom(src => src.TRANG_THAI);
                })
                .ForMember(des => des.NHOM_DAT_ID, mo =>
                {
                    mo.MapFrom(src => src.NHOM_BANG_GIA_ID);
                })
                .ForMember(des => des.text, mo =>
                {
                    // Concatenating with a string literal turns a null TEN_LOAI_DAT into a string
                    // instead of leaving text null.
                    mo.MapFrom(src => src.TEN_LOAI_DAT + "");
                });
            //Data
           
            Helpers.IgnoreAll<Data.Context.C_PHAN_LOAI_DAT, LoaiDatDTO>(Mapper.CreateMap<Data.Context.C_PHAN_LOAI_DAT, LoaiDatDTO>())
                .ForMember(des => des.Id, mo =>
                {
                    // The key flows only outward. The reverse map below sets no value for
                    // LOAI_DAT_ID, so mapping a DTO back does not assign the entity key.
                    mo.MapFrom(src => src.LOAI_DAT_ID);
                })
                .ForMember(des => des.NHOM_ID, mo =>
                {
                    mo.MapFrom(src => src.NHOM_BANG_GIA_ID);
                })
                .ForMember(des => des.RefTitleOfNHOM_ID, mo =>
                {
                    // Reads the group name through the C_NHOM_BANG_GIA navigation rather than the
                    // NHOM_BANG_GIA_ID key. TEN_NHOMDAT below takes the same value.
                    mo.MapFrom(src => src.C_NHOM_BANG_GIA.TEN_NHOM);
                }) 
                .ForMember(des => des.MA_LOAI, mo =>
                {
                    mo.MapFrom(src => src.MA_LOAI_DAT);
                })
                .ForMember(des => des.TEN_LOAI, mo =>
                {
                    mo.MapFrom(src => src.TEN_LOAI_DAT);
                })
                .ForMember(des => des.GHICHU, mo =>
                {
                    mo.MapFrom(src => src.GHI_CHU);
                })
                 .ForMember(des => des.STT, mo =>
                {
                    mo.MapFrom(src => src.STT);
                }) 
                 .ForMember(des => des.TRANGTHAI, mo =>
                 {
                     mo.MapFrom(src => src.TRANG_THAI);
                 })
                .ForMember(des => des.NGUOITAO_ID, mo =>
                {
                    mo.MapFrom(src => src.NGUOI_TAO);
                })
                 .ForMember(des => des.TEN_NGUOITAO, mo =>
                 {
                     // Joins the creator's account fields with a dash. For example, UserName "abc"
                     // and FullName "Nguyen A" give "abc - Nguyen A".
                     mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName);
                 })
                  .ForMember(des => des.NGAYTAO, mo =>
                  {
                      mo.MapFrom(src => src.NGAY_TAO);
                  })
                 .ForMember(des => des.TEN_NHOMDAT, mo =>
                 {
                     mo.MapFrom(src => src.C_NHOM_BANG_GIA.TEN_NHOM);
                 })
                 .ForMember(des => des.VI_TRI, mo =>
                 {
                     mo.MapFrom(src => src.VI_TRI);
                 })
               ;
            // Mirrors the entity-to-DTO map above for editable columns only. Id is not mapped
            // back, and neither are RefTitleOfNHOM_ID, TEN_NGUOITAO or TEN_NHOMDAT, because they
            // are built from related rows and have no single entity column.
            Helpers.IgnoreAll<LoaiDatDTO, Data.Context.C_PHAN_LOAI_DAT >(Mapper.CreateMap<LoaiDatDTO, Data.Context.C_PHAN_LOAI_DAT>())
              
                .ForMember(des => des.NHOM_BANG_GIA_ID, mo =>
                {
                    // NHOM_ID returns to the foreign-key column; the C_NHOM_BANG_GIA navigation
                    // itself is not assigned.
                    mo.MapFrom(src => src.NHOM_ID);
                })
                 .ForMember(des => des.MA_LOAI_DAT, mo =>
                 {
                     mo.MapFrom(src => src.MA_LOAI);
                 })
                .ForMember(des => des.TEN_LOAI_DAT, mo =>
                {
                    mo.MapFrom(src => src.TEN_LOAI);
                })
                .ForMember(des => des.GHI_CHU, mo =>
                {
                    mo.MapFrom(src => src.GHICHU);
                })
                .ForMember(des => des.STT, mo =>
                {
                    mo.MapFrom(src => src.STT);
                }) 
                .ForMember(des => des.TRANG_THAI, mo =>
                {
                    mo.MapFrom(src => src.TRANGTHAI);
                })
                .ForMember(des => des.NGUOI_TAO, mo =>
                {
                    // NGUOITAO_ID and NGAYTAO are copied straight from the DTO, so whatever
                    // creator and date it carries become the entity's values.
                    mo.MapFrom(src => src.NGUOITAO_ID);
                })
                 .ForMember(des => des.NGAY_TAO, mo =>
                 {
                     mo.MapFrom(src => src.NGAYTAO);
                 })
                .ForMember(des => des.VI_TRI, mo =>
                {
                    // VI_TRI is the one column this pair maps in both directions that the KG maps
                    // below leave out.
                    mo.MapFrom(src => src.VI_TRI);
                });
            // LoaiDatKGController and ServiceLoaiDatKG keep the same land types under LoaiDatKG DTOs.
            Helpers.IgnoreAll<Data.Context.C_PHAN_LOAI_DAT, LoaiDatKGDTOSelect>(Mapper.CreateMap<Data.Context.C_PHAN_LOAI_DAT, LoaiDatKGDTOSelect>())
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.LOAI_DAT_ID)).ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.NHOM_DAT_ID, mo => mo.MapFrom(src => src.NHOM_BANG_GIA_ID)).ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_LOAI_DAT + ""));
            // Same member set as the LoaiDatDTO map except VI_TRI, which is not mapped here.
            Helpers.IgnoreAll<Data.Context.C_PHAN_LOAI_DAT, LoaiDatKGDTO>(Mapper.CreateMap<Data.Context.C_PHAN_LOAI_DAT, LoaiDatKGDTO>())
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.LOAI_DAT_ID)).ForMember(des => des.NHOM_ID, mo => mo.MapFrom(src => src.NHOM_BANG_GIA_ID))
                .ForMember(des => des.RefTitleOfNHOM_ID, mo => mo.MapFrom(src => src.C_NHOM_BANG_GIA.TEN_NHOM)).ForMember(des => des.TEN_NHOMDAT, mo => mo.MapFrom(src => src.C_NHOM_BANG_GIA.TEN_NHOM))
                .ForMember(des => des.MA_LOAI, mo => mo.MapFrom(src => src.MA_LOAI_DAT)).ForMember(des => des.TEN_LOAI, mo => mo.MapFrom(src => src.TEN_LOAI_DAT))
                .ForMember(des => des.GHICHU, mo => mo.MapFrom(src => src.GHI_CHU)).ForMember(des => des.STT, mo => mo.MapFrom(src => src.STT))
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANG_THAI)).ForMember(des => des.NGUOITAO_ID, mo => mo.MapFrom(src => src.NGUOI_TAO))
                .ForMember(des => des.TEN_NGUOITAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName)).ForMember(des => des.NGAYTAO, mo => mo.MapFrom(src => src.NGAY_TAO));
            // Reverse KG map with the same omissions as the LoaiDatDTO reverse map: no key, no
            // display fields. Unlike that map, it also leaves out VI_TRI.
            Helpers.IgnoreAll<LoaiDatKGDTO, Data.Context.C_PHAN_LOAI_DAT>(Mapper.CreateMap<LoaiDatKGDTO, Data.Context.C_PHAN_LOAI_DAT>())
                .ForMember(des => des.NHOM_BANG_GIA_ID, mo => mo.MapFrom(src => src.NHOM_ID)).ForMember(des => des.MA_LOAI_DAT, mo => mo.MapFrom(src => src.MA_LOAI))
                .ForMember(des => des.TEN_LOAI_DAT, mo => mo.MapFrom(src => src.TEN_LOAI)).ForMember(des => des.GHI_CHU, mo => mo.MapFrom(src => src.GHICHU))
                .ForMember(des => des.STT, mo => mo.MapFrom(src => src.STT)).ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANGTHAI))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOITAO_ID)).ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAYTAO));
        }
    }
}
