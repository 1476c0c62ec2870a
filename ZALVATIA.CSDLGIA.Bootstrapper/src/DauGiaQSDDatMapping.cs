/*
 * Registers AutoMapper maps on the static Mapper for the decision entity, its detail rows and
 * their DTOs; DauGiaQSDDatConfig must run before any Mapper.Map call on these type pairs.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    public class DauGiaQSDDatMapping
    {
        public static void DauGiaQSDDatConfig()
        {
            // Only TrangThaiCongKhai needs an explicit rule here, since its name differs from the
            // column; the other members are matched by name.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<DauGiaQSDDatDTO>>().
                ForMember(des => des.TrangThaiCongKhai, mo =>
                {
                    mo.MapFrom(src => src.TRANG_THAI_CONG_KHAI);
                });

            // Flattens fields from the parent decision and its C_DIA_BAN onto each row DTO.
            Mapper.CreateMap<D_DULIEU_BANGGIA_DGQSDD, DauGiaQSDDatDTO>().
                ForMember(des => des.MA_TINH, mo =>
                {
                    mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_TINH);
                }).
                ForMember(des => des.MA_HUYEN, mo =>
                {
                    mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_HUYEN);
                }).
                ForMember(des => des.MA_XA, mo =>
                {
                    mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_XA);
                }).
                ForMember(des => des.Id, mo =>
                {
                    // Id holds the parent decision's key, so all rows of one decision get the same
                    // Id.
                    mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID);
                }).
                ForMember(des => des.DON_VI_ID, mo =>
                {
                    mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID);
                }).
                ForMember(des => des.TRANG_THAI_QD, mo =>
                {
                    mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI);
                }).
                ForMember(des => des.TrangThaiCongKhai, mo =>
                {
                    mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI_CONG_KHAI);
                });
            // Matches members by name only; the parent paths above are not inverted, so fields
            // such as MA_TINH and DON_VI_ID are not written back into D_BANGGIA_QUYETDINH.
            Mapper.CreateMap<DauGiaQSDDatDTO, D_DULIEU_BANGGIA_DGQSDD>();
        }
    }
}
