using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Dropdown item with int keys, filtered by status, group and service type.
    /// </summary>
    public class FormNhapDTOSelect : Common.Select2Item<int>
    {
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<Guid> NHOM_BANG_GIA_ID { get; set; }
        public string LOAI_DICH_VU { get; set; }
    }

    /// <summary>
    /// Defines an input form and carries the column trees used for display and for entry.
    /// </summary>
    [Serializable]
    [DataContract]
    public class FormNhapDTO
    {
        /// <summary>
        /// Own key, separate from FORM_NHAP_ID.
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// key cha
        /// </summary>
        [DataMember]
        public int FORM_NHAP_ID { get; set; }

        /// <summary>
        /// key chính
        /// </summary>
        [DataMember]
        public Nullable<Guid> NHOM_BANG_GIA_ID { get; set; }

        /// <summary>
        /// mã form nhập
        /// </summary>
        [DataMember]
        public string MA_FORM_NHAP { get; set; }

        /// <summary>
        /// Tên form nhập
        /// </summary>
        [DataMember]
        public string TEN_FORM_NHAP { get; set; }

        /// <summary>
        /// Loại dịch vụ
        /// </summary>
        [DataMember]
        public string LOAI_DICH_VU { get; set; }

        /// <summary>
        /// Trạng thái
        ///  1. Hoạt động | 0 Ngừng Hoạt động
        /// </summary>
        [DataMember]
        public Nullable<int> TRANG_THAI { get; set; }

        /// <summary>
        /// Mã Tỉnh
        /// </summary>
        [DataMember]
        public string MA_TINH { get; set; }


        /// <summary>
        /// Mã Huyện
        /// </summary>
        [DataMember]
        public string MA_HUYEN { get; set; }


        /// <summary>
        /// Mã xã
        /// </summary>
        [DataMember]
        public string MA_XA { get; set; }

        /// <summary>
        /// Đánh dấu1: khung giá | 0: Tiêu đề form nhập
        /// </summary>
        [DataMember]
        public Nullable<bool> LA_KHUNG_GIA { get; set; }

        /// <summary>
        /// Người tạo
        /// </summary>
        [DataMember]
        public Nullable<int> NGUOI_TAO { get; set; }

        /// <summary>
        /// Ngày tạo
        /// </summary>
        [DataMember]
        public Nullable<DateTime> NGAY_TAO { get; set; }

        /// <summary>
        /// Mô tả
        /// </summary>
        [DataMember]
        public string MO_TA { get; set; }

        /// <summary>
        /// Display names sent alongside the codes so the client needs no lookups.
        /// </summary>
        [DataMember]
        public string TEN_LOAI_DICH_VU { get; set; }
        [DataMember]
        public string TEN_TINH { get; set; }
        [DataMember]
        public string TEN_HUYEN { get; set; }
        [DataMember]
        public string TEN_XA { get; set; }

        /// <summary>
        /// Nullable int with no value range set here.
        /// </summary>
        [DataMember]
        public Nullable<int> THEO_LOAI_GIA { get; set; }

        /// <summary>
        /// Cột cho bộ hiển thị
        /// </summary>
        [DataMember]
        public List<CotTreeNodeDataDTO> ListCotHienThi { get; set; }
        /// <summary>
        /// Cột giá trị đi xuống client 
        /// đồng thời danh sách nhập liệu của chính form nhập
        /// </summary>
        [DataMember]
        public List<CotTreeNodeDataDTO> ListCotNhapDuLieu { get; set; }
        
    }
}
