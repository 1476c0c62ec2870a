using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Dropdown item with int keys, filtered by province and status.
    /// </summary>
    public class ThamSoHeThongDTOSelect : Common.Select2Item<int>
    {
        public Nullable<int> MA_TINH { get; set; }
        public Nullable<int> TRANGTHAI { get; set; }
    }

    /// <summary>
    /// Carries system parameters. Every value is a string, so callers parse numbers themselves.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ThamSoHeThongDTO
    {
        /// <summary>
        /// Kiểu triển khai
        /// </summary>
        [DataMember]
        public string KieuTrienKhai { get; set; }

        /// <summary>
        /// Tỉnh triển khai
        /// </summary>
        [DataMember]
        public string TinhTrienKhai { get; set; }

        /// <summary>
        /// Tên ứng dụng
        /// </summary>
        [DataMember]
        public string TenUngDung { get; set; }

        /// <summary>
        /// Loại đất
        /// </summary>
        [DataMember]
        public string LoaiDat { get; set; }

        /// <summary>
        /// Bảng giá
        /// </summary>
        [DataMember]
        public string BangGia { get; set; }

        /// <summary>
        /// Dữ liệu biểu đồ
        /// </summary>
        [DataMember]
        public string DuLieuBieuDo { get; set; }

        /// <summary>
        /// SoDongExcel
        /// </summary>
        [DataMember]
        public string SoDongExcel { get; set; }
    }
}
