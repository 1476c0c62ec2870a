/*
 * Registers AutoMapper maps for the TTMS price-data entity in the same shape. The entity is
 * flattened into TrungThauHHDVDTO, the DTO maps back by name, and the decision maps to its form
 * DTO. TrungThauHHDVConfig must run before Mapper.Map is used for these pairs.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class TrungThauHHDVMapping
    {
        public static void TrungThauHHDVConfig()
        {
            Mapper.CreateMap<D_DULIEU_BANGGIA_TTMS, TrungThauHHDVDTO>()
                .ForMember(des => des.MA_TINH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_TINH))
                .ForMember(des => des.MA_HUYEN, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_HUYEN))
                .ForMember(des => des.MA_XA, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_XA))
                .ForMember(des => des.MA_LINHVUC_CHUYENNGANH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.MA_LINHVUC_CHUYENNGANH))
                .ForMember(des => des.ID, mo => mo.MapFrom(src => (int)src.BANGGIA_QUYETDINH_ID))
                .ForMember(des => des.TEN_HINH_THUC_THAU, mo => mo.MapFrom(src => src.C_HINHTHUC_DAUTHAU.TEN_HINH_THUC))
                .ForMember(des => des.DON_VI_ID, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID))
                .ForMember(des => des.TRANG_THAI_QD, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI))
                ;
            Mapper.CreateMap<TrungThauHHDVDTO, D_DULIEU_BANGGIA_TTMS>();


            // Unlike the decision form map for ThueCongTrinhKCHTDTO, this map gives
            // TrangThaiCongKhai no explicit source, so it is filled only by name matching.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<TrungThauHHDVDTO>>();
        }
    }
}
