/*
 * Defines DoanhNghiepDTO, a data-contract record that nests a list of LoaiHangHoaDNDTO rows, and
 * LoaiHangHoaDNDTO itself, which has no contract attributes. Every property is a plain
 * auto-property, so no value is computed from another.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    [Serializable]
    [DataContract]
    public partial class DoanhNghiepDTO
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string MA_SO_THUE { get; set; }
        [DataMember]
        public string TEN_DOANH_NGHIEP { get; set; }
        [DataMember]
        public string DIA_CHI { get; set; }
        [DataMember]
        public bool? TRANG_THAI_HOAT_DONG { get; set; }
        [DataMember]
        public bool? TRANG_THAI_DK_KK { get; set; }
        [DataMember]
        public int? NGUOI_TAO { get; set; }
        [DataMember]
        public DateTime? NGAY_TAO { get; set; }

        [DataMember]
        public byte? LOAI_DOANH_NGHIEP { get; set; }
        [DataMember]
        public string TEN_LOAI_DOANH_NGHIEP { get; set; }

        [DataMember]
        public string DIEN_THOAI { get; set; }
        [DataMember]
        public string EMAIL { get; set; }
        [DataMember]
        public bool? TRANG_THAI_DANG_KY_TK { get; set; }
        /// <summary>
        /// The *_TEXT strings sit beside the nullable bool flags but are set independently; nothing
        /// here updates a text when its flag changes.
        /// </summary>
        [DataMember]
        public string TRANG_THAI_HD_TEXT { get; set; }
        [DataMember]
        public string TRANG_THAI_DKKK_TEXT { get; set; }
        [DataMember]
        public string TRANG_THAI_DKTK_TEXT { get; set; }

        /// <summary>
        /// Null unless a caller assigns a list, so readers should allow for null as well as empty.
        /// </summary>
        [DataMember]
        public List<LoaiHangHoaDNDTO> ListLoaiHangHoa { get; set; }
    }

    public class LoaiHangHoaDNDTO
    {
        public string MA_LOAI_HANG_HOA { get; set; }
        public int? TRANG_THAI { get; set; }
        public bool? IS_CHECK { get; set; }
        public string TEN_LOAI_HANG_HOA { get; set; }
    }
}
