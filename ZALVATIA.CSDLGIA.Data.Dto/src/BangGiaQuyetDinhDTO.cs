/*
 * Holds one BANGGIA_QUYETDINH record as a flat data contract. It carries validity dates, status
 * and type codes, region codes, file names and contents as strings, and display names taken from
 * related records. The generic form DTOs in this set derive from it, so every member here also
 * appears on each form payload, and DataContractSerializer writes these base members before the
 * derived ones. The type has no logic: values are only set and read by callers.
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// With DataContractAttribute on the class, DataContractSerializer writes only the properties
    /// marked DataMemberAttribute, each under its exact property name because no Name is given. No
    /// member sets IsRequired, so any member may be missing from a payload without an error.
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class BangGiaQuyetDinhDTO
    {

        /// <summary>
        /// Id and BANGGIA_QUYETDINH_ID are plain ints, so a payload that omits them leaves 0 rather
        /// than null, and a reader cannot tell an absent key from a zero one.
        /// </summary>
        [DataMemberAttribute()]
        public int Id { get; set; }
        [DataMemberAttribute()]
        public int BANGGIA_QUYETDINH_ID { get; set; }
        /// <summary>
        /// Both validity bounds are nullable and independent, and the class keeps no rule that
        /// HIEU_LUC_TU comes before HIEU_LUC_DEN.
        /// </summary>
        [DataMemberAttribute()]
        public DateTime? HIEU_LUC_TU { get; set; }
        [DataMemberAttribute()]
        public DateTime? HIEU_LUC_DEN { get; set; }
        [DataMemberAttribute()]
        public int? LOAI_QUYET_DINH { get; set; }
        [DataMemberAttribute()]
        public string TEN_LOAI_QUYET_DINH { get; set; }
        [DataMemberAttribute()]
        public int? DON_VI_ID { get; set; }
        [DataMemberAttribute()]
        public int? QUYETDINH_TTBS { get; set; }
        [DataMemberAttribute()]
        public string TEN_QUYETDINH_TTBS { get; set; }
        [DataMemberAttribute()]
        public DateTime? NGAY_TAO { get; set; }
        [DataMemberAttribute()]
        public int? NGUOI_TAO { get; set; }
        [DataMemberAttribute()]
        public string TEN_NGUOI_TAO { get; set; }
        [DataMemberAttribute()]
        public string TAIKHOAN_NGUOI_TAO { get; set; }
        [DataMemberAttribute()]
        public string LOAI_DICH_VU { get; set; }
        [DataMemberAttribute()]
        public string SO_QUYET_DINH { get; set; }
        [DataMemberAttribute()]
        public string TEN_DICH_VU { get; set; }
        [DataMemberAttribute()]
        public int? TRANG_THAI { get; set; }
        /// <summary>
        /// CON_HIEU_LUC is a plain bool that reads false when not supplied, and nothing here
        /// computes it from the HIEU_LUC dates.
        /// </summary>
        [DataMemberAttribute()]
        public bool CON_HIEU_LUC { get; set; }
        [DataMemberAttribute()]
        public string MA_DIA_BAN { get; set; }
        [DataMemberAttribute()]
        public string MA_TINH { get; set; }
        [DataMemberAttribute()]
        public string MA_HUYEN { get; set; }
        [DataMemberAttribute()]
        public string MA_XA { get; set; }
        [DataMemberAttribute()]
        public string TEN_FILE { get; set; }
        [DataMemberAttribute()]
        public string DATA_FILE { get; set; }
        [DataMemberAttribute()]
        public string TEN_FILE_IMPORT { get; set; }
        [DataMemberAttribute()]
        public string DATA_FILE_IMPORT { get; set; }
        [DataMemberAttribute()]
        public bool? FILE_CHANGED { get; set; }
        [DataMemberAttribute()]
        public int? isCapNhat { get; set; }
        [DataMemberAttribute()]
        public int? IS_CAPNHAT_HESO { get; set; }
        [DataMemberAttribute()]
        public string SO_QUYETDINH_TTBS { get; set; }
        [DataMemberAttribute()]
        public int? DOANH_NGHIEP_ID { get; set; }
        [DataMemberAttribute()]
        public string TEN_DOANH_NGHIEP { get; set; }
        [DataMemberAttribute()]
        public string MA_LINHVUC_CHUYENNGANH { get; set; }
        [DataMemberAttribute()]
        public string MA_LOAI_GIA { get; set; }
        [DataMemberAttribute()]
        public DateTime? NGAY_DUYET { get; set; }
        [DataMemberAttribute()]
        public DateTime? THOI_DIEM_THAM_DINH { get; set; }

        [DataMemberAttribute()]
        public string SO_VAN_BAN_TDG { get; set; }

        [DataMemberAttribute()]
        public int? NGUON_THONG_TIN_ID { get; set; }

        [DataMemberAttribute()]
        public bool? IsTongHop { get; set; }

        [DataMemberAttribute()]
        public DateTime? NGAY_GUI { get; set; }

        [DataMemberAttribute()]
        public int? QUY { get; set; }

        [DataMemberAttribute()]
        public int? NAM { get; set; }

        [DataMemberAttribute()]
        public int? LOAI_TAI_SAN_ID { get; set; }
        [DataMemberAttribute()]
        public string TEN_DIA_BAN { get; set; }

        /// <summary>
        /// TenLoaiDichVu, LOAI_DICH_VU and LoaiDichVu are three independent string members, as are
        /// TEN_DON_VI and TenDonVi.
        /// </summary>
        [DataMemberAttribute()]
        public string TenLoaiDichVu { get; set; }

        [DataMemberAttribute()]
        public bool? TrangThaiCongKhai { get; set; }

        [DataMemberAttribute()]
        public string TenPhanLoaiGia { get; set; }

        [DataMemberAttribute()]
        public string TEN_DON_VI { get; set; }

        [DataMemberAttribute()]
        public int? TRANG_THAI_TDG { get; set; }

        [DataMemberAttribute()]
        public int? TRANG_THAI_KQDT { get; set; }

        /// <summary>
        /// TRANG_THAI_MEGER is text, while the neighbouring TRANG_THAI_TDG and TRANG_THAI_KQDT are
        /// nullable int codes.
        /// </summary>
        [DataMemberAttribute()]
        public string TRANG_THAI_MEGER { get; set; }

        [DataMemberAttribute()]
        public string Ten_Don_Vi_TD { get; set; }
        [DataMemberAttribute()]
        public int? DON_VI_DE_NGHI { get; set; }

        [DataMemberAttribute()]
        public string TEN_LINHVUC_CHUYENNGANH { get; set; }

        [DataMemberAttribute()]
        public bool? IS_DON_VI_NHAP { get; set; }

        [DataMemberAttribute()]
        public int? isThuHoiBangGia { get; set; }

        [DataMemberAttribute()]
        public int? TRANG_THAI_TRUYEN_NHAN { get; set; }

        [DataMemberAttribute()]
        public string TEN_LOAI_GIA { get; set; }

        [DataMemberAttribute()]
        public bool hasEdit { get; set; }

        [DataMemberAttribute()]
        public string UPDATED_BY { get; set; }
        [DataMemberAttribute()]
        public string USER_NAME { get; set; }
        [DataMemberAttribute()]
        public string LoaiDichVu { get; set; }
        [DataMemberAttribute()]
        public string TenDonVi { get; set; }
        [DataMemberAttribute()]
        public string DonViNhap { get; set; }
        /// <summary>
        /// ThoiDiemThamDinh, SoVanBanThamDinh, TrangThaiTDG and TrangThaiTruyenNhan are separate
        /// members from THOI_DIEM_THAM_DINH, SO_VAN_BAN_TDG, TRANG_THAI_TDG and
        /// TRANG_THAI_TRUYEN_NHAN. Data member names are case-sensitive and nothing copies values
        /// between the pairs, so code must set whichever name its reader uses.
        /// </summary>
        [DataMemberAttribute()]
        public DateTime? ThoiDiemThamDinh { get; set; }
        [DataMemberAttribute()]
        public string SoVanBanThamDinh { get; set; }
        [DataMemberAttribute()]
        public int? TrangThaiTDG { get; set; }
        [DataMemberAttribute()]
        public int? TrangThaiPD { get; set; }
        [DataMemberAttribute()]
        public int? TrangThaiTruyenNhan { get; set; }


    }
}
