/*
 * Holds ids alongside display names, such as DON_VI_TINH_ID with DON_VI_TINH and MA_LOAI_HANG_HOA
 * with TEN_LOAI_HANG_HOA, as independent auto-properties filled by the caller.
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class HangHoaDichVuDTO
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string TEN_HANG_HOA { get; set; }
        [DataMember]
        public string MA_HANG_HOA { get; set; }
        [DataMember]
        public int? TRANG_THAI { get; set; }
        [DataMember]
        public int? NGUOI_TAO { get; set; }
        [DataMember]
        public DateTime? NGAY_TAO { get; set; }
        /// <summary>
        /// MA_LOAI_HANG_HOA is a string code rather than a numeric id, unlike DON_VI_TINH_ID.
        /// </summary>
        [DataMember]
        public string MA_LOAI_HANG_HOA { get; set; }
        [DataMember]
        public int? DON_VI_TINH_ID { get; set; }
        [DataMember]
        public string TEN_LOAI_HANG_HOA { get; set; }
        [DataMember]
        public string DON_VI_TINH { get; set; }
        [DataMember]
        public string TEN_NGUOITAO { get; set; }
    }
}
