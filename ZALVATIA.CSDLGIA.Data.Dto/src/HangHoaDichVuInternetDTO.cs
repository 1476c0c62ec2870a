using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Carries one goods or service price collected from the internet, together with its source and
    /// approval state.
    /// </summary>
    [Serializable]
    [DataContract]
    public class HangHoaDichVuInternetDTO
    {
        /// <summary>
        /// id
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Tên
        /// </summary>
        [DataMember]
        public string TEN { get; set; }

        /// <summary>
        /// Phân loại
        /// </summary>
        [DataMember]
        public string PHAN_LOAI { get; set; }

        /// <summary>
        /// Tên phân loại
        /// </summary>
        [DataMember]
        public string TEN_PHAN_LOAI { get; set; }

        /// <summary>
        /// Đơn giá
        /// </summary>
        [DataMember]
        public Nullable<decimal> DON_GIA { get; set; }

        /// <summary>
        /// Nguồn dữ liệu
        /// </summary>
        [DataMember]
        public string NGUON_DU_LIEU { get; set; }

        /// <summary>
        /// Phê duyệt chưa
        /// </summary>
        [DataMember]
        public Nullable<bool> PHE_DUYET { get; set; }

        /// <summary>
        /// Thông số kỹ thuật
        /// </summary>
        [DataMember]
        public string THONG_SO_KY_THUAT { get; set; }

        /// <summary>
        /// Ngày thu thập 
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> NGAY_THU_THAP { get; set; }
    }
}
