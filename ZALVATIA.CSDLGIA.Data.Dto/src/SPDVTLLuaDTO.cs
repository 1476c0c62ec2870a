using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Carries one price row tied to a price-table data record. It is marked for both binary and
    /// data-contract serialization, so renaming a [DataMember] property changes the name on the
    /// wire.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SPDVTLLuaDTO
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
        /// Đơn vị tính
        /// </summary>
        [DataMember]
        public Nullable<int> DON_VI_TINH_ID { get; set; }

        /// <summary>
        /// Giá đầu nguồn ( Giá gốc )
        /// </summary>
        [DataMember]
        public Nullable<decimal> GIA { get; set; }

        /// <summary>
        /// Vùng miền
        /// </summary>
        [DataMember]
        public Nullable<int> VUNG_MIEN { get; set; }

        /// <summary>
        /// Display text sent with the numeric region code so the client does not need a second
        /// lookup. Keep it in step with VUNG_MIEN.
        /// </summary>
        [DataMember]
        public string TEN_VUNG_MIEN { get; set; }

        /// <summary>
        /// Biện pháp công trình
        /// </summary>
        [DataMember]
        public string BIENPHAP_CONGTRINH { get; set; }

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
        /// Đơn vị tính
        /// </summary>
        [DataMember]
        public string DON_VI_TINH_TEXT { get; set; }

        /// <summary>
        /// Vùng miền
        /// </summary>
        [DataMember]
        public string VUNG_MIEN_TEXT { get; set; }

        ///<summary>
        /// Trạng thái Bản ghi
        /// </summary>
        [DataMember]
        public Nullable<int> TRANG_THAI { get; set; }


        /// <summary>
        /// Mã đơn vị khảo sát
        /// </summary>
        [DataMember]
        public Nullable<int> DON_VI_ID { get; set; }

        /// <summary>
        /// A plain bool defaults to false, so a row counts as valid unless a caller sets this flag.
        /// </summary>
        [DataMember]
        public bool isError { get; set; }

        /// <summary>
        /// Nullable, so a missing value stays distinct from an explicit false for public
        /// disclosure.
        /// </summary>
        [DataMember]
        public Nullable<bool> TrangThaiCongKhai { get; set; }
    }
}
