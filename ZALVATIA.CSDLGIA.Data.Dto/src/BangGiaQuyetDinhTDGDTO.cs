using System;
using System.ComponentModel.DataAnnotations;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Has [DataMember] tags but no [DataContract]. DataContractSerializer therefore treats it as a
    /// plain type and serializes every public read/write property, ignoring the tags.
    /// </summary>
    public class BangGiaQuyetDinhTDGDTO
    {
        /// <summary>
        /// ID
        /// </summary>
        [DataMember]
        public int ID
        {
            get;
            set;
        }
        /// <summary>
        /// ID bảng ngần hàng thẩm định bảng dữ liệu
        /// </summary>
        [DataMember]
        public int BANGGIA_QUYETDINH_TDG_ID
        {
            // Non-nullable, so 0 when unset. BANGGIA_QUYETDINH_ID below is nullable and may be
            // absent.
            get;
            set;
        }
        /// <summary>
        ///  ID bảng quyết định
        /// </summary>
        [DataMember]
        public int? BANGGIA_QUYETDINH_ID
        {
            get;
            set;
        }
        /// <summary>
        /// Loại tài sản
        /// </summary>
        [DataMember]
        public int? LOAI_TAI_SAN_ID
        {
            get;
            set;
        }
        /// <summary>
        /// Ngày thẩm định
        /// </summary>
        [DataMember]
        public DateTime? THOIDIEM_THAMDINH
        {
            get;
            set;
        }
        /// <summary>
        /// Mục đích
        /// </summary>
        [DataMember]
        public string MUC_DICH_TDG
        {
            get;
            set;
        }
        /// <summary>
        /// Thơi hạn
        /// </summary>
        [DataMember]
        public int? THOI_HAN_TDG
        {
            get;
            set;
        }
        /// <summary>
        /// số quyết định
        /// </summary>
        [DataMember]
        public string SO_VAN_BAN_TDG
        {
            get;
            set;
        }
        /// <summary>
        /// ngầy tạo
        /// </summary>
        [DataMember]
        public int? NGAY_TAO
        {
            // Typed int? here, while the other DTOs hold NGAY_TAO as DateTime?. Values cannot be
            // assigned across without conversion.
            get;
            set;
        }
        /// <summary>
        /// NGUOI_TAO
        /// </summary>
        [DataMember]
        public int? NGUOI_TAO
        {
            get;
            set;
        }
        /// <summary>
        /// TRANG_THAI
        /// </summary>
        [DataMember]
        public int? TRANG_THAI
        {
            get;
            set;
        }

        /// <summary>
        /// DON_VI_TD_ID
        /// </summary>
        [DataMember]
        public int? DON_VI_TD_ID
        {
            get;
            set;
        }
    }
}
