using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Carries one parking price row, priced by vehicle type and space class, together with error
    /// feedback for the client.
    /// </summary>
    [Serializable]
    [DataContract]
    public class DienTichBHTrongGiuXeDTO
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
        /// Id bảng giá- quyết định
        /// </summary>
        [DataMember]
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        /// <summary>
        /// Đơn vị tính
        /// </summary>
        [DataMember]
        public Nullable<int> DON_VI_TINH_ID { get; set; }


        /// <summary>
        /// Display text for DON_VI_TINH_ID, sent so the client needs no lookup.
        /// </summary>
        [DataMember]
        public string DON_VI_TINH_TEXT { get; set; }

        /// <summary>
        /// Defaults to false. Set it together with message when the row fails.
        /// </summary>
        [DataMember]
        public bool isError { get; set; }
        /// <summary>
        /// Text that explains the error. It is only meaningful when isError is true.
        /// </summary>
        [DataMember]
        public string message { get; set; }

        /// <summary>
        /// Id đơn vị cấp
        /// </summary>
        [DataMember]
        public string MA_DIA_BAN { get; set; }

        /// <summary>
        /// Loại bảng giá
        /// </summary>
        [DataMember]
        public Nullable<int> LOAI_BANG_GIA { get; set; }

        /// <summary>
        /// trạng thái
        /// </summary>
        [DataMember]
        public Nullable<int> TRANG_THAI { get; set; }


        /// <summary>
        /// Unit id as an int, while MA_DIA_BAN holds the area code as a string.
        /// </summary>
        [DataMember]
        public Nullable<int> DON_VI_ID { get; set; }

        /// <summary>
        /// Giá
        /// </summary>
        [DataMember]
        public Nullable<decimal> GIA { get; set; }


        /// <summary>
        /// Khu vực trong giữ xe bán chuyên nghiệp
        /// </summary>
        [DataMember]
        public string KHU_VUC_TGX { get; set; }

        /// <summary>
        /// Mã loại xe
        /// </summary>
        [DataMember]
        public string MA_LOAI_XE { get; set; }

        /// <summary>
        /// Tên loại xe
        /// </summary>
        [DataMember]
        public string TEN_LOAI_XE { get; set; }

        /// <summary>
        /// Loại hạng chỗ
        /// </summary>
        [DataMember]
        public Nullable<int> HANG_CHO_ID { get; set; }
        /// <summary>
        /// Loại hạng chỗ
        /// </summary>
        [DataMember]
        public string HANG_CHO_TEXT { get; set; }




        /// <summary>
        /// Đơn giá tính theo loại xe và hạng chỗ
        /// </summary>
        [DataMember]
        public Nullable<decimal> DON_GIA_THEO_LOAI_CHO { get; set; }
        /// <summary>
        /// Nullable, so an unset disclosure flag is kept apart from false.
        /// </summary>
        [DataMember]
        public Nullable<bool> TrangThaiCongKhai { get; set; }
    }
}
