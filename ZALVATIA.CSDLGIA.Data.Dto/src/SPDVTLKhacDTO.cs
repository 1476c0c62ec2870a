/*
 * Carries one price row between layers: two required int keys, optional links and codes, a decimal
 * price, two display texts and status flags. All are DataMember properties, so a data contract
 * serializer writes and reads every one, and no logic lives here.
 */
using System;
using System.ComponentModel.DataAnnotations;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    [Serializable]
    [DataContract]
    public class SPDVTLKhacDTO
    {
        /// <summary>
        /// Id and DULIEU_BANGGIA_ID are plain int, so a row sent without them reads back as 0, not
        /// null.
        /// </summary>
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int DULIEU_BANGGIA_ID { get; set; }
        [DataMember]
        public int? BANGGIA_QUYETDINH_ID { get; set; }
        [DataMember]
        public int? DON_VI_TINH_ID { get; set; }
        [DataMember]
        public decimal? GIA { get; set; }
        [DataMember]
        public int? PP_CAP_NUOC { get; set; }
        [DataMember]
        public string DT_DUNG_NUOC { get; set; }
        [DataMember]
        public DateTime? NGAY_TAO { get; set; }
        [DataMember]
        public int? NGUOI_TAO { get; set; }
        [DataMember]
        public string DON_VI_TINH_TEXT { get; set; }
        [DataMember]
        public string PP_CAPNUOC_TEXT { get; set; }
        [DataMember]
        public int? TRANG_THAI { get; set; }
        [DataMember]
        public int? DON_VI_ID { get; set; }
        [DataMember]
        public bool isError { get; set; }
        [DataMember]
        public bool? TrangThaiCongKhai { get; set; }
    }
}
