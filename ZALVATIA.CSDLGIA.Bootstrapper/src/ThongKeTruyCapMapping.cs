/*
 * Registers AutoMapper maps between TK_LUOT_TRUY_CAP and ThongKeTruyCapDTO in both directions,
 * plus a one-way map from AUDITLOG to AuditLogInfo. The audit map is passed through
 * Helpers.IgnoreAll first, and its explicit member rules are then added to the expression that
 * helper returns.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class ThongKeTruyCapMapping
    {
        public static void ThongKeTruyCapConfig()
        {
            // TEN_LOAI_DICHVU is taken from the linked C_LOAI_DICHVU record.
            Mapper.CreateMap<TK_LUOT_TRUY_CAP, ThongKeTruyCapDTO>()
                .ForMember(des => des.TEN_LOAI_DICHVU, mo => mo.MapFrom(src => src.C_LOAI_DICHVU.TEN_LOAI_DICHVU));
            Mapper.CreateMap<ThongKeTruyCapDTO, TK_LUOT_TRUY_CAP>();

            // The member rules are configured after the helper's setup. Each rule pairs an
            // upper-case AUDITLOG column with its PascalCase property.
            Helpers.IgnoreAll<AUDITLOG, AuditLogInfo>(Mapper.CreateMap<AUDITLOG, AuditLogInfo>())
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.Origin, mo => mo.MapFrom(src => src.ORIGIN))
                .ForMember(des => des.GroupName, mo => mo.MapFrom(src => src.GROUPNAME))
                .ForMember(des => des.EntityValue, mo => mo.MapFrom(src => src.ENTITYVALUE))
                .ForMember(des => des.EntityText, mo => mo.MapFrom(src => src.ENTITYTEXT))
                .ForMember(des => des.EntityName, mo => mo.MapFrom(src => src.ENTITYNAME))
                .ForMember(des => des.FieldName, mo => mo.MapFrom(src => src.FIELDNAME))
                .ForMember(des => des.FromValue, mo => mo.MapFrom(src => src.FROMVALUE))
                .ForMember(des => des.ToValue, mo => mo.MapFrom(src => src.TOVALUE))
                .ForMember(des => des.Username, mo => mo.MapFrom(src => src.ASPNETUSER.UserName))
                .ForMember(des => des.LogType, mo => mo.MapFrom(src => src.LOGTYPE))
                .ForMember(des => des.LogDate, mo => mo.MapFrom(src => src.LOGDATE));
        }
    }
}
