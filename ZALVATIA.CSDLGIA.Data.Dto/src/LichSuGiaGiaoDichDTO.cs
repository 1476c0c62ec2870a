using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Dropdown item for transaction-price history with int keys. No members are added beyond the
    /// base item.
    /// </summary>
    public class LichSuGiaGiaoDichSelect : Common.Select2Item<int>
    {

    }

    /// <summary>
    /// Carries one change-history entry. Either BANGGIA_GDTT_ID or BANGGIA_GDBDS_ID links it to the
    /// price table it belongs to.
    /// </summary>
    [Serializable]
    [DataContract]
    public class LichSuGiaGiaoDichDTO
    {
        /// <summary>
        /// id
        /// </summary>
        [DataMember]
        public int Id { get; set; }


        /// <summary>
        /// Id lịch sử
        /// </summary>
        [DataMember]
        public int HI_ID { get; set; }

        /// <summary>
        /// Time of the change. It is null when not recorded.
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> NGAY_CAP_NHAT { get; set; }

        /// <summary>
        /// Id of the user who made the change. TEN_NGUOI_CAP_NHAT carries that user's display name.
        /// </summary>
        [DataMember]
        public Nullable<int> NGUOI_CAP_NHAT { get; set; }

        /// <summary>
        /// Tên người cập nhật
        /// </summary>
        [DataMember]
        public string TEN_NGUOI_CAP_NHAT { get; set; }

        /// <summary>
        /// Banggiagiaodichthuong
        /// </summary>
        [DataMember]
        public Nullable<int> BANGGIA_GDTT_ID { get; set; }

        /// <summary>
        /// banggiagiaodichbatdongsan
        /// </summary>
        [DataMember]
        public Nullable<int> BANGGIA_GDBDS_ID { get; set; }

        /// <summary>
        /// ghi chu
        /// </summary>
        [DataMember]
        public string NOI_DUNG { get; set; }
    }
}
