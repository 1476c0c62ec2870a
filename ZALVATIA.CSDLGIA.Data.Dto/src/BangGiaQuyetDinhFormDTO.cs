/*
 * Wraps the inherited decision fields in payload shapes that carry lists of rows of a
 * caller-chosen type. One adds two same-typed lists plus BangGiaCotDTO column and BangGiaHangDTO
 * row definitions. One adds date, money and text fields, one adds a PhanLoaiDatDTO list, and one
 * holds two lists of different types. Each serializes every BangGiaQuyetDinhDTO member first. The
 * counters TongSoBanGhi, SoBanGhiLoi and SoBanGhiThanhCong are plain ints set by callers, not
 * computed from the lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    [Serializable]
    [DataContractAttribute]
    public class BangGiaQuyetDinhFormDTO<T> : BangGiaQuyetDinhDTO
    {
        /// <summary>
        /// The lists stay null until assigned, and a payload that omits them leaves them null, so
        /// readers must check before iterating.
        /// </summary>
        [DataMemberAttribute()]
        public List<T> ListBangGia { get; set; }
        [DataMemberAttribute()]
        public List<T> ListBangGia1 { get; set; }
        [DataMemberAttribute()]
        public int TongSoBanGhi { get; set; }
        [DataMemberAttribute()]
        public int SoBanGhiLoi { get; set; }
        [DataMemberAttribute()]
        public int SoBanGhiThanhCong { get; set; }
        [DataMemberAttribute()]
        public List<BangGiaCotDTO> ColumDefinition { get; set; }
        [DataMemberAttribute()]
        public List<BangGiaCotDTO> ColumDefinition2 { get; set; }
        [DataMemberAttribute()]
        public List<BangGiaHangDTO> RowDefinition { get; set; }
    }

    [Serializable]
    [DataContractAttribute]
    public class BangGiaQuyetDinhTDGFormDTO<T> : BangGiaQuyetDinhDTO
    {
        [DataMemberAttribute()]
        public List<T> ListBangGia { get; set; }

        /// <summary>
        /// THOIDIEM_THAMDINH is a third member alongside the inherited THOI_DIEM_THAM_DINH and
        /// ThoiDiemThamDinh, and all three serialize separately.
        /// </summary>
        [DataMemberAttribute()]
        public DateTime? THOIDIEM_THAMDINH { get; set; }

        [DataMemberAttribute()]
        public string DOANHNGHIEP_THAMDINH { get; set; }

        /// <summary>
        /// TONGCONG and the later TongCong differ only in case. Data contract names are
        /// case-sensitive, so both are written as separate decimals.
        /// </summary>
        [DataMemberAttribute()]
        public decimal? TONGCONG { get; set; }

        [DataMemberAttribute()]
        public string TEN_NHA_THAU { get; set; }

        [DataMemberAttribute()]
        public string TEN_DU_AN { get; set; }

        [DataMemberAttribute()]
        public decimal? GIA_GOI_THAU { get; set; }

        [DataMemberAttribute()]
        public DateTime? NGAY_DAU_THAU { get; set; }

        [DataMemberAttribute()]
        public DateTime? NGAY_DUYET_KQ { get; set; }

        [DataMemberAttribute()]
        public int? DON_VI_TTMS_ID { get; set; }

        [DataMemberAttribute()]
        public string TEN_GOI_THAU { get; set; }

        [DataMemberAttribute()]
        public decimal? GIA_TRUNG_THAU { get; set; }

        [DataMemberAttribute()]
        public int? HINH_THUC_LCNT { get; set; }

        [DataMemberAttribute()]
        public decimal? TongCong { get; set; }

        [DataMemberAttribute()]
        public string MUC_DICH_TD { get; set; }

        [DataMemberAttribute()]
        public string SO_VB_TD { get; set; }

        [DataMemberAttribute()]
        public decimal? THOI_HAN { get; set; } 
    }

    [Serializable]
    [DataContractAttribute]
    public class BangGiaQuyetDinhKGDFromDTO<T> : BangGiaQuyetDinhDTO
    {

        [DataMemberAttribute()]
        public List<PhanLoaiDatDTO> listKhungGiaDat { get; set; }

        [DataMemberAttribute()]
        public int TongSoBanGhi { get; set; }
        [DataMemberAttribute()]
        public int SoBanGhiLoi { get; set; }
        [DataMemberAttribute()]
        public int SoBanGhiThanhCong { get; set; }
    }

    /// <summary>
    /// Shares the name of the one-argument form but has two type parameters, so C# treats it as a
    /// separate type. ListBangGia holds T rows and ListBangGia1 holds T1 rows.
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class BangGiaQuyetDinhFormDTO<T, T1> : BangGiaQuyetDinhDTO
    {
        [DataMemberAttribute()]
        public List<T> ListBangGia { get; set; }
        [DataMemberAttribute()]
        public List<T1> ListBangGia1 { get; set; }
        [DataMemberAttribute()]
        public int TongSoBanGhi { get; set; }
        [DataMemberAttribute()]
        public int SoBanGhiLoi { get; set; }
        [DataMemberAttribute()]
        public int SoBanGhiThanhCong { get; set; }
    }
}
