/*
 * Registers AutoMapper maps around ASPNETROLE: a read map to RoleInfo, maps from RoleUpdate and
 * RoleCreate onto the entity, a map back to RoleCreate, and a map to RoleInDV. RoleConfig only
 * registers these maps on the static Mapper, so it must run before any of these types are mapped.
 * Each map starts with IgnoreAll and then names its members with ForMember.
 */
using System.Linq;
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using ZALVATIA.Utils.Repository;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    /// <summary>
    /// Holds only the static registration method and keeps no state of its own.
    /// </summary>
    public static class RoleMapping
    {
        /// <summary>
        /// In the read map, TRANG_THAI of 0 gives a TenTrangThai of "Khóa" and any other value,
        /// such as 1, gives "Đang sử dụng", while Permissions holds the NAME of each PERMISSIONS
        /// entry. The update map fills LastUpdatedDate and LastUpdatedUserId, and the create map
        /// fills the Created fields instead. On create, a null Description is stored as an empty
        /// string.
        /// </summary>
        public static void RoleConfig()
        {
            // Read
            Mapper.CreateMap<ASPNETROLE, RoleInfo>()
                .IgnoreAll()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.Id))
                .ForMember(des => des.RoleName, mo => mo.MapFrom(src => src.Name))
                .ForMember(des => des.Description, mo => mo.MapFrom(src => src.Description))
                .ForMember(des => des.TenTrangThai, mo => mo.MapFrom(src => src.TRANG_THAI == 0 ? "Khóa" : "Đang sử dụng"))
                .ForMember(des => des.RoleCode, mo => mo.MapFrom(src => src.RoleCode))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.Permissions, mo => mo.MapFrom(src => src.PERMISSIONS.Select(x => x.NAME)));
            // Update
            Mapper.CreateMap<RoleUpdate, ASPNETROLE>()
                .IgnoreAll()
                .ForMember(des => des.Name, mo => mo.MapFrom(src => src.RoleName))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.RoleCode, mo => mo.MapFrom(src => src.RoleCode))
                .ForMember(des => des.LastUpdatedDate, mo => mo.MapFrom(src => src.UpdateTime))
                .ForMember(des => des.LastUpdatedUserId, mo => mo.MapFrom(src => src.UpdateUserId))
                .ForMember(des => des.Description, mo => mo.MapFrom(src => src.Description));
            // Create
            Mapper.CreateMap<RoleCreate, ASPNETROLE>()
                .IgnoreAll()
                .ForMember(des => des.Name, mo => mo.MapFrom(src => src.RoleName))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.RoleCode, mo => mo.MapFrom(src => src.RoleCode))
                .ForMember(des => des.CreatedDate, mo => mo.MapFrom(src => src.CreateTime))
                .ForMember(des => des.CreatedUserId, mo => mo.MapFrom(src => src.CreateUserId))
                .ForMember(des => des.CreatedByUsername, mo => mo.MapFrom(src => src.CreatedByUsername))
                .ForMember(des => des.Description, mo => mo.MapFrom(src => src.Description ?? string.Empty));
            // Maps only Id from the entity back onto a RoleCreate.
            Mapper.CreateMap<ASPNETROLE, RoleCreate>()
                .IgnoreAll()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.Id));

            // RoleInDV takes RoleId from the entity's Id and carries DeletedUserId and DeletedDate
            // along with the name and status.
            Mapper.CreateMap<ASPNETROLE, RoleInDV>()
                .IgnoreAll()
                .ForMember(des => des.RoleId, mo => mo.MapFrom(src => src.Id))
                .ForMember(des => des.RoleName, mo => mo.MapFrom(src => src.Name))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                .ForMember(des => des.DeletedUserId, mo => mo.MapFrom(src => src.DeletedUserId))
                .ForMember(des => des.DeletedDate, mo => mo.MapFrom(src => src.DeletedDate));
        }
    }
}
