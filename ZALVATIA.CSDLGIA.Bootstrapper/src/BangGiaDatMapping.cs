/*
 * Registers the AutoMapper maps between the price-decision entities (D_BANGGIA_QUYETDINH,
 * D_BANGGIA_FILE, D_DULIEU_BANGGIA_DAT) and the DTOs and select-list items built from them.
 * Everything goes through the static Mapper API inside one static method, so any Mapper.Map call
 * for these type pairs needs BangGiaConfig to have run first. Most maps copy same-named properties
 * by convention. ForMember rules cover renamed columns and values taken from related entities,
 * such as the creating user, service type, area or decision.
 */
#region using

using System.Data.Entity;
using System.Linq;
using System.Text;
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using System.Linq.Expressions;
using ZALVATIA.CSDLGIA.Data.Dto.BangGiaQuyetDinh;
#endregion
namespace ZALVATIA.CSDLGIA.Bootstrapper.MapperConfig
{
    /// <summary>
    /// Holds no state; it only groups the registration method.
    /// </summary>
    public class BangGiaDatMapping
    {
        /// <summary>
        /// Each CreateMap call adds a map to the shared static configuration, so this is meant to
        /// run once during startup.
        /// </summary>
        public static void BangGiaConfig()
        {
            #region  BangGia Quyet Dinh
            // Flattens related rows into flat fields: the creator's full name and user name from
            // ASPNETUSER, and the service name from C_LOAI_DICHVU. IS_CAPNHAT_HESO feeds both
            // isCapNhat and IS_CAPNHAT_HESO, so the two DTO properties always carry the same
            // value.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhDTO>()
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
                .ForMember(des => des.TEN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.FullName))
                .ForMember(des => des.TAIKHOAN_NGUOI_TAO, mo => mo.MapFrom(src => src.ASPNETUSER.UserName))
                .ForMember(des => des.isCapNhat, mo => mo.MapFrom(src => src.IS_CAPNHAT_HESO))
                .ForMember(des => des.TEN_DICH_VU, mo => mo.MapFrom(src => src.C_LOAI_DICHVU.TEN_LOAI_DICHVU))
                .ForMember(des => des.IS_CAPNHAT_HESO, mo => mo.MapFrom(src => src.IS_CAPNHAT_HESO))
                .ForMember(des => des.TrangThaiCongKhai, mo => mo.MapFrom(src => src.TRANG_THAI_CONG_KHAI));
            // select2 // mapping
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhSelect>()
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.SO_QUYET_DINH))
                .ForMember(des => des.MA_DIA_BAN, mo => mo.MapFrom(src => src.MA_DIA_BAN))
                .ForMember(des => des.LOAI_DICH_VU, mo => mo.MapFrom(src => src.LOAI_DICH_VU))
                .ForMember(des => des.TRANG_THAI, mo => mo.MapFrom(src => src.TRANG_THAI));
            //Add
            Mapper.CreateMap<BangGiaQuyetDinhDTO, D_BANGGIA_QUYETDINH>()
                .ForMember(des => des.IS_CAPNHAT_HESO, mo => mo.MapFrom(src => src.isCapNhat))
                .ForMember(des => des.IS_CAPNHAT_HESO, mo => mo.MapFrom(src => src.IS_CAPNHAT_HESO))
                .ForMember(des => des.TRANG_THAI_CONG_KHAI, mo => mo.MapFrom(src => src.TrangThaiCongKhai));
            // Has no ForMember rules, so only properties whose names match the entity are filled.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<DichVuCongIchDTO>>();
            // A generic DTO needs one map for each closed type argument, because
            // BangGiaQuyetDinhFormDTO<NuocSachSinhHoatDTO> is a separate type from the
            // DichVuCongIchDTO form.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<NuocSachSinhHoatDTO>>();
            // Supply unit and supply area are read from the first row returned by FirstOrDefault
            // on D_BANGGIA_QUYETDINH_NSSH, and any further rows are not used by this map.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhNSSHDTO<NuocSachSinhHoatDTO>>()
                .ForMember(des => des.DON_VI_CAP_NUOC, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH_NSSH.FirstOrDefault().DON_VI_CAP_NUOC))
                .ForMember(des => des.KHU_VUC_CAP_NUOC, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH_NSSH.FirstOrDefault().KHU_VUC_CAP_NUOC))
                .ForMember(des => des.TrangThaiCongKhai, mo => mo.MapFrom(src => src.TRANG_THAI_CONG_KHAI));
            // Matches properties by name only, like the other form maps above.
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, BangGiaQuyetDinhFormDTO<DichVuDaoTaoDTO>>();
            #endregion

            // The new map goes through Helpers.IgnoreAll before the member rules are added.
            // BANGGIA_QUYETDINH_ID is cast to int, and a null TEN_FILE becomes an empty string.
            Helpers.IgnoreAll<D_BANGGIA_FILE, FileDTO>(Mapper.CreateMap<D_BANGGIA_FILE, FileDTO>())
                .ForMember(des => des.BANGGIA_QUYETDINH_ID, mo => mo.MapFrom(src => (int)src.BANGGIA_QUYETDINH_ID))
                .ForMember(des => des.TEN_FILE, mo => mo.MapFrom(src => src.TEN_FILE != null ? src.TEN_FILE : ""))
                .AfterMap((src, des) =>
                {
                    // Runs after member mapping, so this value overwrites anything set for
                    // DATA_FILE earlier. The bytes are decoded as ASCII text, and an empty array
                    // gives "".
                    des.DATA_FILE = src.DATA_FILE.Length > 0 ? System.Text.UTF8Encoding.ASCII.GetString(src.DATA_FILE) : "";
                });
            // select2 // mapping
            Mapper.CreateMap<D_BANGGIA_QUYETDINH, Select2ItemData>()
                .ForMember(des => des.id, mo => mo.MapFrom(src => src.BANGGIA_QUYETDINH_ID))
                .ForMember(des => des.text, mo => mo.MapFrom(src => src.SO_QUYET_DINH));

            // The reverse direction has no rules, so only same-named DTO properties reach the
            // entity.
            Mapper.CreateMap<KhungGiaDatDTO, D_DULIEU_BANGGIA_DAT>();
            // Takes province, district and commune codes from the decision's C_DIA_BAN. Validity
            // dates, decision number (as VAN_BAN_QUY_DINH), decision status and unit id come from
            // the parent decision. CAP and LOAI come from the urban-type row C_LOAI_DOTHI.
            Mapper.CreateMap<D_DULIEU_BANGGIA_DAT, KhungGiaDatDTO>()
                .ForMember(des => des.MA_TINH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_TINH))
                .ForMember(des => des.MA_HUYEN, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_HUYEN))
                .ForMember(des => des.MA_XA, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.C_DIA_BAN.MA_XA))
                .ForMember(des => des.Id, mo => mo.MapFrom(src => src.DULIEU_BANGGIA_ID))
                .ForMember(des => des.PHANVUNG_KINHTE_ID, mo => mo.MapFrom(src => src.PHANVUNG_KINHTE_ID))
                .ForMember(des => des.LOAI_DAT_ID, mo => mo.MapFrom(src => src.LOAI_DAT_ID))
                .ForMember(des => des.LOAI_DOTHI_ID, mo => mo.MapFrom(src => src.LOAI_DOTHI_ID))
                .ForMember(des => des.TEN_PHAN_VUNG, mo => mo.MapFrom(src => src.C_PHANVUNG_KINHTE.TEN_PHAN_VUNG))
                .ForMember(des => des.TEN_LOAI_DOTHI, mo => mo.MapFrom(src => src.C_LOAI_DOTHI.TEN_LOAI_DOTHI))
                .ForMember(des => des.TEN_LOAI_DAT, mo => mo.MapFrom(src => src.C_PHAN_LOAI_DAT_KG.TEN_LOAI_DAT))
                .ForMember(des => des.NGAY_TAO, mo => mo.MapFrom(src => src.NGAY_TAO))
                .ForMember(des => des.NGUOI_TAO, mo => mo.MapFrom(src => src.NGUOI_TAO))
                .ForMember(des => des.HIEU_LUC_TU, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.HIEU_LUC_TU))
                .ForMember(des => des.HIEU_LUC_DEN, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.HIEU_LUC_DEN))
                .ForMember(des => des.GIA_TOI_DA, mo => mo.MapFrom(src => src.GIA_TOI_DA))
                .ForMember(des => des.GIA_TOI_THIEU, mo => mo.MapFrom(src => src.GIA_TOI_THIEU))
                .ForMember(des => des.VAN_BAN_QUY_DINH, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.SO_QUYET_DINH))
                .ForMember(des => des.TRANG_THAI_QD, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.TRANG_THAI))
                .ForMember(des => des.DON_VI_ID, mo => mo.MapFrom(src => src.D_BANGGIA_QUYETDINH.DON_VI_ID))
                .ForMember(des => des.CAP, mo => mo.MapFrom(src => src.C_LOAI_DOTHI.CAP))
                .ForMember(des => des.LOAI, mo => mo.MapFrom(src => src.C_LOAI_DOTHI.LOAI));
        }
    }

}
