using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Carries one waste-collection price row. Only members marked [DataMember] take part in
    /// data-contract serialization.
    /// </summary>
    [Serializable]
    [DataContract]
    public class XulyChatThaiDTO
    {
        /// <summary>
        /// id
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Id dữ liệu bảng giá
        /// </summary>
        [DataMember]
        public int DULIEU_BANGGIA_ID { get; set; }
        /// <summary>
        /// Id bảng giá- quyết định
        /// </summary>
        [DataMember]
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }

        /// <summary>
        /// Loại 
        /// </summary>
        [DataMember]
        public Nullable<int> LOAI_DV_RAC_ID { get; set; }

        /// <summary>
        /// Free-text description of what is collected, kept next to the LOAI_DV_RAC_ID category.
        /// </summary>
        [DataMember]
        public string NOI_DUNG_THU { get; set; }

        /// <summary>
        /// Đơn vị tính
        /// </summary>
        [DataMember]
        public Nullable<int> DON_VI_TINH_ID { get; set; }

        /// <summary>
        /// Giá đầu vào cấp tỉnh
        /// </summary>
        [DataMember]
        public Nullable<decimal> GIA_DB_TINH { get; set; }

        /// <summary>
        /// Giá đầu vào cấp huyện
        /// </summary>
        [DataMember]
        public Nullable<decimal> GIA_DB_HUYEN { get; set; }
        /// <summary>
        /// Ngày tạo bản ghi
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        /// <summary>
        /// Id người tạo
        /// </summary>
        [DataMember]
        public Nullable<int> NGUOI_TAO { get; set; }

        /// <summary>
        /// Tên người tạo
        /// </summary>
        [DataMember]
        public string TEN_NGUOI_TAO { get; set; }

        /// <summary>
        /// Loại DV-Rac
        /// </summary>
        [DataMember]
        public string LoaiDV_Text { get; set; }

        /// <summary>
        /// Đơn vị tính
        /// </summary>
        [DataMember]
        public string DVT_Text { get; set; }

        /// <summary>
        /// Defaults to false when not set, so rows are treated as valid unless flagged.
        /// </summary>
        [DataMember]
        public bool isError { get; set; }
        /// <summary>
        /// Preformatted creation date for display, separate from the typed NGAY_TAO.
        /// </summary>
        [DataMember]
        public string NGAY_TAO_Text { get; set; }
        /// <summary>
        /// Left null when no status has been given.
        /// </summary>
        [DataMember]
        public Nullable<int> TRANG_THAI { get; set; }


        /// <summary>
        /// Unit code as an int, kept separate from DULIEU_BANGGIA_ID and BANGGIA_QUYETDINH_ID.
        /// </summary>
        [DataMember]
        public Nullable<int> MA_DON_VI { get; set; }
        /// <summary>
        /// Null means no disclosure setting has been given, which differs from false.
        /// </summary>
        [DataMember]
        public Nullable<bool> TrangThaiCongKhai { get; set; }

    }
}
