using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Select item carrying the status, replacement flag and decision type that the picker needs
    /// alongside id and text.
    /// </summary>
    public class HoSoVanBanDTOSelect : Select2Item<int>
    {
        public int? TRANGTHAI { set; get; }

        public int? HSVB_TTBS { get; set; }

        public int? LOAI_QUYET_DINH { get; set; }
    }
    [Serializable]
    [DataContract]
    public class HoSoVanBanDTO
    {
        [DataMember]
        public int Id { get; set; }
        // Loại dịch vụ 
        [DataMember]
        public string LOAI_DICHVU_ID { get; set; }
        
        [DataMember]
        public string RefTitleOfLOAI_DICHVU_ID { get; set; }

        // Địa bàn
        [DataMember]
        public string MA_DIA_BAN { get; set; }

        [DataMember]
        public string TEN_DIA_BAN { get; set; }

        // Số hồ sơ văn bản
        [DataMember]
        public string SO_HSVB { get; set; }

        // Tên hồ sơ văn bản
        [DataMember]
        public string TEN_HSVB { get; set; }

        // Ngày nhận
        [Required]
        [DataMember]
        public DateTime? NGAY_NHAN { get; set; }

        // Mã chỉ dẫn quyết định
        [DataMember]
        public string MA_CVQD { get; set; }

        // Cơ quan ban hành
        [Required]
        [DataMember]
        public string COQUAN_BANHANH { get; set; }

        // Ngày ban hành
        [DataMember]
        public DateTime? NGAY_BANHANH { get; set; }

        // Nội dung
        [DataMember]
        public string NOIDUNG { get; set; }

        // Mô tả
        [DataMember]
        public string MOTA { get; set; }

        // Hiệu lực từ ngày
        [DataMember]
        public DateTime? HIEULUC_TUNGAY { get; set; }

        // Hiệu lực đến ngày
        [DataMember]
        public DateTime? HIEULUC_DENNGAY { get; set; }

        // Thứ tự xắp xếp 
        [DataMember]
        public int? STT { get; set; }

        // Trạng thái tạm ngừng dịch vụ
        [DataMember]
        public int? TRANGTHAI { get; set; }

        // Tên trạng thái tạm ngừng dịch vụ
        [DataMember]
        public string RefTitleOfTRANGTHAI { get; set; }

        // Id người tạo
        [DataMember]
        public int? NGUOITAO_ID { get; set; }

        // Username
        [DataMember]
        public string TEN_NGUOI_TAO { get; set; }

        // Ngày tạo
        [DataMember]
        public DateTime? NGAYTAO { get; set; }

        // TTBS = 1: Hồ sơ văn bản thay thế
        [DataMember]
        public int? HSVB_TTBS { get; set; }

        // Loại quyết định (Khi loại văn bản = HSVB_QPPL)
        [DataMember]
        public int? LOAI_QUYET_DINH { get; set; }

        [DataMember]
        public string TEN_HSVB_THAYTHE { get; set; }

        /// <summary>
        /// Zero when omitted; the value is an int flag, not a bool.
        /// </summary>
        [DataMember]
        public int isCapNhat { get; set; }

        [DataMember]
        public string FILE_NAME { get; set; }

        [DataMember]
        public string FILE_DATA { get; set; }

        [DataMember]
        public bool? FILE_CHANGED { get; set; }

        /// <summary>
        /// A plain bool, so omitted input deserializes to false, meaning not in effect.
        /// </summary>
        [DataMember]
        public bool CON_HIEU_LUC { get; set; }
    }
}
