using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Dropdown item for decision history with int keys.
    /// </summary>
    public class LichSuQuyetDinhSelect : Common.Select2Item<int>
    {

    }

    /// <summary>
    /// Carries one change-history entry for a price table or decision, and holds its own id plus
    /// the id of the history record.
    /// </summary>
    [Serializable]
    [DataContract]
    public class LichSuQuyetDinhDTO
    {
        /// <summary>
        /// id
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Id lịch sử bảng giá - quyết định
        /// </summary>
        [DataMember]
        public int HI_BANGGIA_QUYETDINH_ID { get; set; }

        /// <summary>
        /// Time of the change. It is null when not recorded.
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> NGAY_CAP_NHAT { get; set; }

        /// <summary>
        /// Id of the user who made the change. The name comes in TEN_NGUOI_CAP_NHAT.
        /// </summary>
        [DataMember]
        public Nullable<int> NGUOI_CAP_NHAT { get; set; }

        /// <summary>
        /// Tên người cập nhật
        /// </summary>
        [DataMember]
        public string TEN_NGUOI_CAP_NHAT { get; set; }

        /// <summary>
        /// Links the entry back to the current price-table decision.
        /// </summary>
        [DataMember]
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }

        /// <summary>
        /// ghi chu
        /// </summary>
        [DataMember]
        public string NOI_DUNG { get; set; }
    }
}
