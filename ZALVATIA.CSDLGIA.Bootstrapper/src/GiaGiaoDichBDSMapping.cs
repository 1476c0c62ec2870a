/*
 * Registers AutoMapper maps for D_DULIEU_BANGGIA_GDBDS records and their C_FILE rows. An entity
 * maps to a selection DTO and to a full DTO with names flattened from related records, and the
 * full DTO maps back to the entity. File rows map to FileBDSDTO, whose FILE_NAME can then be
 * mapped onto GiaGiaoDichBDSDTO. GiaGiaoDichBDSConfig must run before Mapper.Map is used on these
 * pairs.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using System.Text;
using AutoMapper;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class GiaGiaoDichBDSMapping
    {
        public static void GiaGiaoDichBDSConfig()
        {
            Mapper.CreateMap<D_DULIEU_BANGGIA_GDBDS, GiaGiaoDichBDSDTOSelect>()
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_ID))
                .ForMember(des => des.TRANGTHAI, mo => mo.MapFrom(src => src.TRANG_THAI));

            Mapper.CreateMap<D_DULIEU_BANGGIA_GDBDS, GiaGiaoDichBDSDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_ID))
                .ForMember(des => des.TEN_TINH, mo => mo.MapFrom(src => src.C_DIA_BAN.TEN_DIA_BAN))
                .ForMember(des => des.TEN_HUYEN, mo => mo.MapFrom(src => src.C_DIA_BAN1.TEN_DIA_BAN))
                .ForMember(des => des.TEN_DOANH_NGHIEP, mo => mo.MapFrom(src => src.C_DOANH_NGHIEP.TEN_DOANH_NGHIEP))
                .ForMember(des => des.TEN_XA, mo => mo.MapFrom(src => src.C_DIA_BAN2.TEN_DIA_BAN))
                .ForMember(des => des.TEN_NGUOITAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName));

            Mapper.CreateMap<FileBDSDTO, GiaGiaoDichBDSDTO>().IgnoreAll()
                .ForMember(des => des.FILE_NAME, mo => mo.MapFrom(src => src.FILE_NAME));
            // With no member options, only properties whose names match are copied, so this map
            // does not carry Id to DULIEU_BANGGIA_ID.
            Mapper.CreateMap<GiaGiaoDichBDSDTO, D_DULIEU_BANGGIA_GDBDS>();

            Mapper.CreateMap<C_FILE, FileBDSDTO>().IgnoreAll()
                .ForMember(des => des.BANGGIA_GDBDS_ID, mo => mo.MapFrom(src => (int)src.BANGGIA_GDBDS_ID))
                .ForMember(des => des.FILE_NAME, mo => mo.MapFrom(src => src.TEN_FILE == null ? "" : src.TEN_FILE))
                .AfterMap((src, des) =>
                {
                    // AfterMap runs after the member maps and reads the file bytes as ASCII text,
                    // so the bytes of "abc" give "abc", and an empty array gives "".
                    des.FILE_DATA = src.DATA_FILE.Length > 0 ? System.Text.Encoding.ASCII.GetString(src.DATA_FILE) : "";
                });
        }
    }
}
