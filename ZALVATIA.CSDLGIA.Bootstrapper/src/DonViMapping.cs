/*
 * Registers AutoMapper maps in the static Mapper configuration between the C_DON_VI entity and
 * several unit view and transfer types. DonViConfig must run before any Mapper.Map call for these
 * type pairs. Most maps first pass through Helpers.IgnoreAll and then name each destination member
 * with its source column. The last three use plain CreateMap, so unlisted members fall back to
 * AutoMapper's name matching. Only the DonViDTO pair is mapped in both directions.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using ZALVATIA.CSDLGIA.Data.Dto.Common;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class DonViMapping
    {        
        public static void DonViConfig()
        {
      

            // Flat info view: Id and DonViChaId take the numeric keys, while MaDonVi and
            // MaDonViCha carry the unit's code and its parent's code.
            Helpers
                .IgnoreAll<C_DON_VI, DonViInfo>(Mapper.CreateMap<C_DON_VI, DonViInfo>())
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.DON_VI_ID))
                .ForMember(des => des.MaDonVi, mo => mo.MapFrom(src => src.MA_DON_VI))
                .ForMember(des => des.MaDonViCha, mo => mo.MapFrom(src => src.MA_DON_VI_CHA))
                .ForMember(des => des.DonViChaId, mo => mo.MapFrom(src => src.DON_VI_CHA_ID))
                .ForMember(des => des.TenDonVi, mo => mo.MapFrom(src => src.TEN_DON_VI))
                ;


            // Tree node: Value is the unit's own DON_VI_ID and ParentId is its DON_VI_CHA_ID, so
            // nodes link to their parents by id, not by code.
            Helpers
              .IgnoreAll<C_DON_VI, DonViTreeNode>(Mapper.CreateMap<C_DON_VI, DonViTreeNode>())
              .ForMember(des => des.Value, mo => mo.MapFrom(src => src.DON_VI_ID))
              .ForMember(des => des.ParentId, mo => mo.MapFrom(src => src.DON_VI_CHA_ID))
              .ForMember(des => des.MaDonVi, mo => mo.MapFrom(src => src.MA_DON_VI))              
              ;

            // Full DTO with eleven mapped members. DonViCha receives the parent's id
            // (DON_VI_CHA_ID), while the parent's code goes to MaDonViCha.
            Helpers
              .IgnoreAll<C_DON_VI, DonViDTO>(Mapper.CreateMap<C_DON_VI, DonViDTO>())
              .ForMember(des => des.Id, mo => mo.MapFrom(src => src.DON_VI_ID))
              .ForMember(des => des.MaDonVi, mo => mo.MapFrom(src => src.MA_DON_VI))
              .ForMember(des => des.TenDonVi, mo => mo.MapFrom(src => src.TEN_DON_VI))
              .ForMember(des => des.DonViCha, mo => mo.MapFrom(src => src.DON_VI_CHA_ID))
              .ForMember(des => des.DiaChi, mo => mo.MapFrom(src => src.DIA_CHI))
              .ForMember(des => des.MaPhanCap, mo => mo.MapFrom(src => src.MA_PHAN_CAP))
              .ForMember(des => des.MaDonViCha, mo => mo.MapFrom(src => src.MA_DON_VI_CHA))
              .ForMember(des => des.Cap, mo => mo.MapFrom(src => src.CAP))
              .ForMember(des => des.ApDungTu, mo => mo.MapFrom(src => src.AP_DUNG_TU))
              .ForMember(des => des.ApDungDen, mo => mo.MapFrom(src => src.AP_DUNG_DEN))
              .ForMember(des => des.MaDiaBan, mo => mo.MapFrom(src => src.MA_DIA_BAN))              
              ;

            // Reverse of the DTO map, used to write values back onto the entity. It lists ten
            // members, and MA_PHAN_CAP is not among them, so the DTO's MaPhanCap has no explicit
            // target here.
            Helpers
               .IgnoreAll< DonViDTO, C_DON_VI >(Mapper.CreateMap<DonViDTO, C_DON_VI>())
               .ForMember(des => des.DON_VI_ID, mo => mo.MapFrom(src => src.Id))
               .ForMember(des => des.MA_DON_VI, mo => mo.MapFrom(src => src.MaDonVi))
               .ForMember(des => des.TEN_DON_VI, mo => mo.MapFrom(src => src.TenDonVi))
               .ForMember(des => des.DON_VI_CHA_ID, mo => mo.MapFrom(src => src.DonViCha))
               .ForMember(des => des.MA_DON_VI_CHA, mo => mo.MapFrom(src => src.MaDonViCha))
               .ForMember(des => des.DIA_CHI, mo => mo.MapFrom(src => src.DiaChi))
               .ForMember(des => des.CAP, mo => mo.MapFrom(src => src.Cap))
               .ForMember(des => des.AP_DUNG_TU, mo => mo.MapFrom(src => src.ApDungTu))
               .ForMember(des => des.AP_DUNG_DEN, mo => mo.MapFrom(src => src.ApDungDen))              
               .ForMember(des => des.MA_DIA_BAN, mo => mo.MapFrom(src => src.MaDiaBan))
               ;

            // Select-list item: Value is the numeric id and Text is the display name, with
            // DonViChaId and MaDonVi carried alongside.
            Helpers
             .IgnoreAll<C_DON_VI, DonViSelectItem>(Mapper.CreateMap<C_DON_VI, DonViSelectItem>())
             .ForMember(des => des.Value, mo => mo.MapFrom(src => src.DON_VI_ID))
             .ForMember(des => des.DonViChaId, mo => mo.MapFrom(src => src.DON_VI_CHA_ID))
             .ForMember(des => des.MaDonVi, mo => mo.MapFrom(src => src.MA_DON_VI))
             .ForMember(des => des.MaDonVi, mo => mo.MapFrom(src => src.MA_DON_VI))
             .ForMember(des => des.Text, mo => mo.MapFrom(src => src.TEN_DON_VI))
             ;

            // Plain CreateMap without IgnoreAll, so DonViSelect2Item members not listed here are
            // filled by AutoMapper's default same-name matching. Here id is the numeric DON_VI_ID.
            Mapper.CreateMap<C_DON_VI, DonViSelect2Item>()
           .ForMember(des => des.id, mo => mo.MapFrom(src => src.DON_VI_ID))
           .ForMember(des => des.MaDonVi, mo => mo.MapFrom(src => src.MA_DON_VI))
           .ForMember(des => des.TenDonVi, mo => mo.MapFrom(src => src.TEN_DON_VI))               
            ;

            // Generic select item keyed by code: id is MA_DON_VI rather than the numeric id used
            // in the previous map, and text is the unit name.
            Mapper.CreateMap<C_DON_VI, Select2Item<string>>()
            .ForMember(des => des.id, mo => mo.MapFrom(src => src.MA_DON_VI))
            .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_DON_VI))
             ;
            // id and MaDV both receive MA_DON_VI, text and TenDonVi both receive TEN_DON_VI, and
            // DonViId keeps the numeric key.
            Mapper.CreateMap<C_DON_VI, DonViSelect>()
             .ForMember(des => des.id, mo => mo.MapFrom(src => src.MA_DON_VI))
             .ForMember(des => des.MaDV, mo => mo.MapFrom(src => src.MA_DON_VI))
             .ForMember(des => des.TenDonVi, mo => mo.MapFrom(src => src.TEN_DON_VI))
             .ForMember(des => des.DonViId, mo => mo.MapFrom(src => src.DON_VI_ID))
             .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_DON_VI))
            ;
          
        }
    }
}
