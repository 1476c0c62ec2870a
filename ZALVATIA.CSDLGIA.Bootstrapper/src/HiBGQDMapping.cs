/*
 * Registers one AutoMapper map that turns a HI_BANGGIA_QUYETDINH record into an AuditLogInfo,
 * taking the user name from its ASPNETUSER, the date from NGAY_CAP_NHAT and the text from
 * NOI_DUNG, and HiBGQDConfig must run before it is used.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using ZALVATIA.Utils.Repository;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public static class HiBGQDMapping
    {
        public static void HiBGQDConfig()
        {

            // GroupName and EntityName are always null and LogType is always 0, because no source
            // member feeds them.
            Mapper.CreateMap<HI_BANGGIA_QUYETDINH, AuditLogInfo>()
                .ForMember(des => des.Username, mo => mo.MapFrom(src => src.ASPNETUSER.UserName))
                .ForMember(des => des.LogDate, mo => mo.MapFrom(src => src.NGAY_CAP_NHAT))
                .ForMember(des=>des.Description,mo=>mo.MapFrom(src=>src.NOI_DUNG))
                .ForMember(des => des.GroupName, mo => mo.MapFrom(src => (string)null))
                .ForMember(des => des.EntityName, mo => mo.MapFrom(src => (string)null))
                .ForMember(des => des.LogType, mo => mo.MapFrom(src => 0))
                ;
        }
    }
}
