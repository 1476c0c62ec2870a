using System;
using System.ComponentModel.DataAnnotations;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Adds nothing to Select2Item&lt;int&gt;. It exists as a distinct type name, and all members
    /// come from the base.
    /// </summary>
    public class ThongBaoHeThongDTOSelect : Select2Item<int> { }
    /// <summary>
    /// Contract serializers include only the [DataMember] members below.
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class ThongBaoHeThongDTO
    {
        /// <summary>
        /// ID
        /// </summary>
        [DataMember]
        public int ID { get; set; }
        /// <summary>
        /// ID bảng bảng giá quyết định
        /// </summary>
        [DataMember]
        public int? BANGGIA_QUYETDINH_ID { get; set; }
        /// <summary>
        /// Nội dung
        /// </summary>
        [DataMember]
        public string NOI_DUNG { get; set; }
        /// <summary>
        /// Số quyết định
        /// </summary>
        [DataMember]
        public string SO_QUYET_DINH { get; set; }
        /// <summary>
        /// tên dịch vu
        /// </summary>
        [DataMember]
        public string TEN_DICH_VU { get; set; }
        /// <summary>
        /// Ngày tạo
        /// </summary>
        [DataMember]
        public DateTime? NGAY_TAO { get; set; }
        /// <summary>
        /// Hiệu lực từ
        /// </summary>
        [DataMember]
        public DateTime? HIEU_LUC_TU { get; set; }
        /// <summary>
        /// Hiệu lực đến
        /// </summary>
        [DataMember]
        public DateTime? HIEU_LUC_DEN { get; set; }
        /// <summary>
        /// Người tạo
        /// </summary>
        [DataMember]
        public int? NGUOI_TAO { get; set; }
    }
}
