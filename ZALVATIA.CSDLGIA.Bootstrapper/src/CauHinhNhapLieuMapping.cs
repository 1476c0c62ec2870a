/*
 * Registers AutoMapper maps, through the static Mapper API, between input-form and price-table
 * entities and their DTOs, column tree nodes and row data. Each map to a DTO copies names from
 * related records into flat fields, and the select maps build the id and text pairs a picker
 * needs. The maps exist only after CauHinhNhapLieuConfig has run, so it must be called before any
 * Mapper.Map call on these types. The tree-node and row maps turn numeric ids into strings for key
 * and parent.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class CauHinhNhapLieuMapping
    {
        /// <summary>
        /// Creates every map in one pass; the order of the CreateMap calls does not matter, because
        /// no map here refers to another.
        /// </summary>
        public static void CauHinhNhapLieuConfig()
        {
            Mapper.CreateMap<CH_FORM_NHAP, FormNhapDTO>()
           .ForMember(des => des.Id, mo =>
           {
               mo.MapFrom(src => src.FORM_NHAP_ID);
           }).ForMember(des => des.TEN_LOAI_DICH_VU, mo =>
            {
                // The service-type name is read through the C_LOAI_DICHVU navigation, so that
                // related record must be loaded for the name to be filled.
                mo.MapFrom(src => src.C_LOAI_DICHVU.TEN_LOAI_DICHVU);
            }).ForMember(des => des.TEN_TINH, mo =>
            {
                // Province, district and commune names come from the three address navigations
                // C_DIA_BAN, C_DIA_BAN1 and C_DIA_BAN2, in that order.
                mo.MapFrom(src => src.C_DIA_BAN.TEN_DIA_BAN);
            })
            .ForMember(des => des.TEN_HUYEN, mo =>
            {
                mo.MapFrom(src => src.C_DIA_BAN1.TEN_DIA_BAN);
            })
            .ForMember(des => des.TEN_XA, mo =>
            {
                mo.MapFrom(src => src.C_DIA_BAN2.TEN_DIA_BAN);
            })
            ;
            Mapper.CreateMap<CH_FORM_NHAP, FormNhapDTOSelect>()
           .ForMember(des => des.id, mo =>
           {
               mo.MapFrom(src => src.FORM_NHAP_ID);
           }).ForMember(des => des.text, mo =>
           {
               // The picker label joins code and name, so code "F01" and name "Gia dat" give "F01
               // - Gia dat".
               mo.MapFrom(src => src.MA_FORM_NHAP + " - " + src.TEN_FORM_NHAP);
           }).ForMember(des => des.TRANG_THAI, mo =>
            {
                mo.MapFrom(src => src.TRANG_THAI);
            }).ForMember(des => des.NHOM_BANG_GIA_ID, mo =>
            {
                mo.MapFrom(src => src.NHOM_BANG_GIA_ID);

            }).ForMember(des => des.LOAI_DICH_VU, mo =>
            {
                mo.MapFrom(src => src.LOAI_DICH_VU);
            })
            ;
            // This reverse map uses name matching only, because none of the member pairs above are
            // reversed, so Id is not paired with FORM_NHAP_ID here.
            Mapper.CreateMap<FormNhapDTO, CH_FORM_NHAP>();
            // Each form column becomes a tree node whose fields, apart from FORM_NHAP_ID and key,
            // are read through the CH_COT navigation.
            Mapper.CreateMap<CH_FORM_NHAP_COT, CotTreeNodeDataDTO>()
                .IgnoreAll()
                .ForMember(des => des.FORM_NHAP_ID, mo =>
                {
                    mo.MapFrom(src => src.FORM_NHAP_ID);
                }).ForMember(des => des.VI_TRI_DAT_ID, mo =>
                {
                    mo.MapFrom(src => src.CH_COT.VI_TRI_DAT_ID);
                }).ForMember(des => des.LOAI_DAT_ID, mo =>
                {
                    mo.MapFrom(src => src.CH_COT.LOAI_DAT_ID);
                }).ForMember(des => des.key, mo =>
                {
                    // Key and parent are strings so a node links to its parent when parent equals
                    // that node's key, as COT_ID 12 gives key "12".
                    mo.MapFrom(src => src.COT_ID.ToString());
                }).ForMember(des => des.title, mo =>
                {
                    mo.MapFrom(src => src.CH_COT.TEN_COT);
                }).ForMember(des => des.parent, mo =>
                {
                    mo.MapFrom(src => src.CH_COT.COT_CHA_ID.ToString());
                }).ForMember(des => des.datatype, mo =>
                {
                    mo.MapFrom(src => src.CH_COT.KIEU_GIA_TRI);
                }).ForMember(des => des.istracuu, mo =>
                {
                    mo.MapFrom(src => src.CH_COT.CO_TRA_CUU);
                }).ForMember(des => des.component, mo =>
                {
                    mo.MapFrom(src => src.CH_COT.COMPONENT_NAME);
                });


            // Price-table columns map to the same node type as form columns, but carry
            // CH_BANG_GIA_ID and no land position or land type.
            Mapper.CreateMap<CH_BANG_GIA_COT, CotTreeNodeDataDTO>()
                 .IgnoreAll()
                 .ForMember(des => des.CH_BANG_GIA_ID, mo =>
                 {
                     mo.MapFrom(src => src.CH_BANG_GIA_ID);
                 }).ForMember(des => des.key, mo =>
                 {
                     mo.MapFrom(src => src.COT_ID.ToString());
                 }).ForMember(des => des.title, mo =>
                 {
                     mo.MapFrom(src => src.CH_COT.TEN_COT);
                 }).ForMember(des => des.parent, mo =>
                 {
                     mo.MapFrom(src => src.CH_COT.COT_CHA_ID.ToString());
                 }).ForMember(des => des.datatype, mo =>
                 {
                     mo.MapFrom(src => src.CH_COT.KIEU_GIA_TRI);
                 }).ForMember(des => des.istracuu, mo =>
                 {
                     mo.MapFrom(src => src.CH_COT.CO_TRA_CUU);
                 }).ForMember(des => des.component, mo =>
                 {
                     mo.MapFrom(src => src.CH_COT.COMPONENT_NAME);
                 });


            Mapper.CreateMap<CH_BANG_GIA, CHBangGiaDTO>()
           .ForMember(des => des.Id, mo =>
           {
               mo.MapFrom(src => src.CH_BANG_GIA_ID);
           }).ForMember(des => des.TEN_FORM_NHAP, mo =>
           {
               mo.MapFrom(src => src.CH_FORM_NHAP.TEN_FORM_NHAP);
           }).ForMember(des => des.TEN_TINH, mo =>
           {
               // Here province comes from C_DIA_BAN1 and district from C_DIA_BAN, the reverse of
               // the form map, so the two sets of address navigations pair differently.
               mo.MapFrom(src => src.C_DIA_BAN1.TEN_DIA_BAN);
           })
            .ForMember(des => des.TEN_HUYEN, mo =>
            {
                mo.MapFrom(src => src.C_DIA_BAN.TEN_DIA_BAN);
            })
            .ForMember(des => des.TEN_XA, mo =>
            {
                mo.MapFrom(src => src.C_DIA_BAN2.TEN_DIA_BAN);
            })
            ;
            Mapper.CreateMap<CH_BANG_GIA, CHBangGiaDTOSelect>()
                .ForMember(des => des.id, mo =>
            {
                mo.MapFrom(src => src.CH_BANG_GIA_ID);
            }).ForMember(des => des.text, mo =>
            {
                // Unlike the form picker, the label is only the table name, with no code in front.
                mo.MapFrom(src => src.TEN_BANG_GIA);
            }).ForMember(des => des.TRANG_THAI, mo =>
            {
                mo.MapFrom(src => src.TRANG_THAI);
            }).ForMember(des => des.MA_TINH, mo =>
            {
                mo.MapFrom(src => src.MA_TINH);
            })
            ;
            // As with the form DTO, this map matches by name only, so Id is not paired with
            // CH_BANG_GIA_ID.
            Mapper.CreateMap<CHBangGiaDTO, CH_BANG_GIA>();

            Mapper.CreateMap<CH_BANG_GIA_HANG, DongDataDTO>()
                .IgnoreAll()
                .ForMember(des => des.CH_BANG_GIA_ID, mo =>
                {
                    mo.MapFrom(src => src.CH_BANG_GIA_ID);
                }).ForMember(des => des.BANG_GIA_HANG_ID, mo =>
                {
                    mo.MapFrom(src => src.BANG_GIA_HANG_ID);
                }).ForMember(des => des.STT, mo =>
                {
                    mo.MapFrom(src => src.STT);
                }).ForMember(des => des.LA_CHA, mo =>
                {
                    mo.MapFrom(src => src.LA_CHA);
                }).ForMember(des => des.key, mo =>
                {
                    // The row key is the row id as a string, so row 7 gets key "7", matching how
                    // column nodes build their keys.
                    mo.MapFrom(src => src.BANG_GIA_HANG_ID.ToString());
                });
        }

    }
}
