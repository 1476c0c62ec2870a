/*
 * Serializable row of a price report. Every property is a [DataMember], so DataContractSerializer
 * writes and reads all of them, and [Serializable] also allows runtime binary serialisation. It
 * holds ids, four decimal price figures, display names and a validity range, and has no logic of
 * its own.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    [Serializable]
    [DataContract]
    public class BCBangGiaDTO
    {
        /// <summary>
        /// Id and BC_BANG_GIA_ID are the only non-nullable members, so when either is missing from
        /// incoming data it stays 0 instead of null.
        /// </summary>
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int BC_BANG_GIA_ID { get; set; }
        [DataMember]
        public int? BC_TINHHINH_GCTT_ID { get; set; }
        [DataMember]
        public decimal? GIA_KY_TRUOC { get; set; }
        [DataMember]
        public decimal? GIA_KY_SAU { get; set; }
        [DataMember]
        public decimal? MUC_TANG { get; set; }
        [DataMember]
        public decimal? TY_LE_TANG { get; set; }
        [DataMember]
        public int? NGUON_THONG_TIN { get; set; }
        [DataMember]
        public int? BC_HANG_HOA_ID { get; set; }
        [DataMember]
        public int? BC_LOAI_HANG_HOA_ID { get; set; }
        [DataMember]
        public string DD_KINHTE_QUYCACH { get; set; }
        [DataMember]
        public int? DON_VI_TINH_ID { get; set; }
        [DataMember]
        public int? LOAI_GIA_ID { get; set; }
        [DataMember]
        public string TEN_LOAI_HANG_HOA { get; set; }
        [DataMember]
        public string TEN_HANG_HOA { get; set; }
        [DataMember]
        public string BC_MA_HANG_HOA { get; set; }
        [DataMember]
        public string TEN_DON_VI_TINH { get; set; }
        [DataMember]
        public string TEN_LOAI_GIA { get; set; }
        [DataMember]
        public string TEN_NGUON_THONG_TIN { get; set; }
        [DataMember]
        public int? TRANG_THAI_QD { get; set; }
        /// <summary>
        /// HIEU_LUC_TU and HIEU_LUC_DEN are not checked against each other, and either or both may
        /// be null.
        /// </summary>
        [DataMember]
        public DateTime? HIEU_LUC_TU { get; set; }
        [DataMember]
        public DateTime? HIEU_LUC_DEN { get; set; }
        [DataMember]
        public string GHI_CHU { get; set; }
        [DataMember]
        public int? NAM { get; set; }
        [DataMember]
        public int? BANG_GIA_THANG { get; set; }
       
    }
}
