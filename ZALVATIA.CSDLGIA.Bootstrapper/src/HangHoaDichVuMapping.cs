using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    /// <summary>
    /// Lớp cấu hình ánh xạ dữ liệu
    /// </summary>
    public class HangHoaDichVuMapping
    {
        /// <summary>
        /// Cấu hình ánh xạ dữ liệu
        /// </summary>
        public static void HangHoaDichVuConfig()
        {
            // Select2 provider
            Mapper.CreateMap<C_HANG_HOA_DK_KK, HangHoaDichVuDTOSelect>()
                    .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                    .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_HANG_HOA))
                    .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                    .ForMember(des => des.LOAI_HANGHOA_ID, mo => mo.MapFrom(src => src.MA_LOAI_HANG_HOA))
                    ;
            #region Hàng hóa dịch vụ
            // Ánh xạ từ C_HANG_HOA_DK_KK ==> HangHoaDichVuDTO
            Mapper.CreateMap<C_HANG_HOA_DK_KK, HangHoaDichVuDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.TEN_HANG_HOA, mo => mo.MapFrom(src => src.TEN_HANG_HOA))
                .ForMember(des => des.MA_HANG_HOA, mo => mo.MapFrom(src => src.MA_HANG_HOA))
                .ForMember(des => des.DON_VI_TINH, mo => mo.MapFrom(src => src.C_DON_VI_TINH.TEN_DON_VI_TINH))
                .ForMember(des => des.TEN_LOAI_HANG_HOA, mo => mo.MapFrom(src => src.C_LOAI_HANG_HOA_DK_KK.TEN_LOAI_HANG_HOA))
                .ForMember(des => des.TEN_NGUOITAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName))
                ;

            // Ánh xạ từ HangHoaDichVuDTO ==> C_HANG_HOA_DK_KK
            Mapper.CreateMap<HangHoaDichVuDTO, C_HANG_HOA_DK_KK>();
            #endregion

            #region ĐÃ DUYỆT

            #region Hàng hóa dịch vụ
            // Select2 provider
            Mapper.CreateMap<C_HANG_HOA_NN_DG, HangHoaDichVuNNDGDTOSelect>()
                    .ForMember(des => des.id, mo => mo.MapFrom(src => src.ID))
                    .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_HANG_HOA))
                    .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                    .ForMember(des => des.MA_PHAN_LOAI_GIA, mo => mo.MapFrom(src => src.MA_PHAN_LOAI_GIA))
                    ;
            // Ánh xạ từ C_HANG_HOA_NN_DG ==> HangHoaDichVuNNDGDTO
            Mapper.CreateMap<C_HANG_HOA_NN_DG, HangHoaDichVuNNDGDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.ID))
                .ForMember(des => des.TEN_HANG_HOA, mo => mo.MapFrom(src => src.TEN_HANG_HOA))
                .ForMember(des => des.MA_HANG_HOA, mo => mo.MapFrom(src => src.MA_HANG_HOA))
                .ForMember(des => des.TEN_PHAN_LOAI_GIA, mo => mo.MapFrom(src => src.C_PHAN_LOAI_GIA.TEN_PHAN_LOAI_GIA))
                .ForMember(des => des.TEN_NGUOITAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName))
                ;

            // Ánh xạ từ HangHoaDichVuNNDGDTO ==> C_HANG_HOA_NN_DG
            Mapper.CreateMap<HangHoaDichVuNNDGDTO, C_HANG_HOA_NN_DG>();
            #endregion

            #region Phân loại giá
            // Select2 provider
            Mapper.CreateMap<C_PHAN_LOAI_GIA, PhanLoaiGiaDTOSelect>()
                    .ForMember(des => des.id, mo => mo.MapFrom(src => src.MA_PHAN_LOAI_GIA))
                    .ForMember(des => des.text, mo => mo.MapFrom(src => src.TEN_PHAN_LOAI_GIA))
                    .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI))
                    ;
            // Ánh xạ từ C_PHAN_LOAI_GIA ==> PhanLoaiGiaDTO
            Mapper.CreateMap<C_PHAN_LOAI_GIA, PhanLoaiGiaDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.MA_PHAN_LOAI_GIA))
                .ForMember(des => des.TEN_PHAN_LOAI_GIA, mo => mo.MapFrom(src => src.TEN_PHAN_LOAI_GIA))
                .ForMember(des => des.MA_PHAN_LOAI_GIA, mo => mo.MapFrom(src => src.MA_PHAN_LOAI_GIA))
                .ForMember(des => des.TEN_NGUOITAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName + " - " + src.ASPNETUSER.FullName))
                ;

            // Ánh xạ từ PhanLoaiGiaDTO ==> C_PHAN_LOAI_GIA
            Mapper.CreateMap<PhanLoaiGiaDTO, C_PHAN_LOAI_GIA>();
            #endregion
            #endregion
        }
    }
}
