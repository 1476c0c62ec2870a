/*
 * Holds one NuocSachSinhHoat price row, with NuocSachSinhHoatSelect as an empty list item keyed by
 * string rather than int. A row names its DOITUONG_SUDUNG, MUCDICH_SUDUNG and DINHMUC_SUDUNG by id
 * and display name. It also carries unit price, unit text, validity window, decision id, status,
 * owning unit, area codes, KHU_VUC_CAP_NUOC and DON_VI_CAP_NUOC text, a nullable TrangThaiCongKhai
 * flag and a service type.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class NuocSachSinhHoatSelect : Select2Item<string>
    {
    }
    [Serializable]
    [DataContract(IsReference = true)]
    public class NuocSachSinhHoatDTO
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int DULIEU_BANGGIA_ID { get; set; }
        /// <summary>
        /// Each of the three ids is paired with a TEN_ name below; this type does not keep an id
        /// and its name consistent.
        /// </summary>
        [DataMember]
        public int? DOITUONG_SUDUNG_ID { get; set; }
        [DataMember]
        public int? MUCDICH_SUDUNG_ID { get; set; }
        [DataMember]
        public int? DINHMUC_SUDUNG_ID { get; set; }
        [DataMember]
        public int? TRANG_THAI { get; set; }
        [DataMember]
        public int? DON_VI_ID { get; set; }
        [DataMember]
        public string TEN_DOITUONG_SUDUNG { get; set; }
        [DataMember]
        public string TEN_MUCDICH_SUDUNG { get; set; }
        [DataMember]
        public string TEN_DINHMUC_SUDUNG { get; set; }
        [DataMember]
        public DateTime? HIEU_LUC_TU { get; set; }
        [DataMember]
        public DateTime? HIEU_LUC_DEN { get; set; }
        [DataMember]
        public decimal? DON_GIA { get; set; }
        [DataMember]
        public int? NGUOI_TAO { get; set; }
        [DataMember]
        public DateTime? NGAY_TAO { get; set; }
        [DataMember]
        public int? BANGGIA_QUYETDINH_ID { get; set; }
        [DataMember]
        public string DON_VI_TINH { get; set; }
        [DataMember]
        public string MA_DIA_BAN { get; set; }
        [DataMember]
        public string MA_TINH { get; set; }
        [DataMember]
        public string MA_HUYEN { get; set; }
        [DataMember]
        public string MA_XA { get; set; }
        // lỗi import
        [DataMember]
        public bool isError { get; set; }
        [DataMember]
        public string message { get; set; }
        [DataMember]
        public string KHU_VUC_CAP_NUOC { get; set; }
        [DataMember]
        public string DON_VI_CAP_NUOC { get; set; }
        /// <summary>
        /// Nullable bool, so it has three states: true, false and unset.
        /// </summary>
        [DataMember]
        public bool? TrangThaiCongKhai { get; set; }
        [DataMember]
        public string LOAI_DICH_VU { set; get; }
    }
}
