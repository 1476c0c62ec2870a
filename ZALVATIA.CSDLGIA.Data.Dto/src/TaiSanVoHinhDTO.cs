/*
 * Declares TaiSanVoHinhDTO, a [Serializable] [DataContract] record of ids, years, counts, decimal
 * measures and amounts, group names and area codes. Because the class is a data contract,
 * DataContractSerializer writes exactly the properties tagged [DataMember], and here that is all
 * of them. It has no methods, so no amount is derived from another inside it.
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    [Serializable]
    [DataContract]
    public class TaiSanVoHinhDTO
    {
        /// <summary>
        /// ID is written in capitals here, while the other DTOs use Id. Serializers that match
        /// member names case-sensitively, such as DataContractSerializer, treat these as different
        /// names.
        /// </summary>
        [DataMember]
        public int ID { get; set; }
        [DataMember]
        public int DULIEU_BANGGIA_ID { get; set; }
        [DataMember]
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        [DataMember]
        public string MA_DIA_BAN { get; set; }
        [DataMember]
        public string MA_LINHVUC_CHUYENNGANH { get; set; }
        [DataMember]
        public Nullable<DateTime> NGAY_TAO { get; set; }
        [DataMember]
        public Nullable<int> NGUOI_TAO { get; set; }       
        [DataMember]
        public string TEN_TAI_SAN { get; set; }
        [DataMember]
        public Nullable<int> LOAI_TAI_SAN_ID { get; set; }
        [DataMember]
        public Nullable<int> NHOM_TAI_SAN_ID { get; set; }
        /// <summary>
        /// NAM_TRICH_LAP, NAM_SU_DUNG and SO_TANG are nullable ints, so each reads null, not 0,
        /// when nothing is supplied.
        /// </summary>
        [DataMember]
        public Nullable<int> NAM_TRICH_LAP { get; set; }
        [DataMember]
        public Nullable<int> NAM_SU_DUNG { get; set; }
        [DataMember]
        public Nullable<int> SO_TANG { get; set; }
        [DataMember]
        public Nullable<decimal> DIEN_TICH { get; set; }
        [DataMember]
        public string THONGSO_KYTHUAT { get; set; }
        /// <summary>
        /// CHATLUONG_CONLAI, NGUYEN_GIA and GIATRI_CONLAI are independent nullable decimals.
        /// Nothing here computes GIATRI_CONLAI from the other two, so any relation between them
        /// holds only if the filling code keeps it.
        /// </summary>
        [DataMember]
        public Nullable<decimal> CHATLUONG_CONLAI { get; set; }
        [DataMember]
        public Nullable<decimal> NGUYEN_GIA { get; set; }
        [DataMember]
        public Nullable<decimal> GIATRI_CONLAI { get; set; }
        [DataMember]
        public string TEN_LOAI_TAI_SAN { get; set; }
        [DataMember]
        public string TEN_NHOM_TAI_SAN { get; set; }
        [DataMember]
        public Nullable<int> TRANG_THAI_QD { get; set; }
        [DataMember]
        public Nullable<int> DON_VI_ID { get; set; }

        [DataMember]
        public string MA_TINH { set; get; }
        [DataMember]
        public string MA_HUYEN { set; get; }
        [DataMember]
        public string MA_XA { set; get; }
        [DataMember]
        public bool isError { set; get; }
        [DataMember]
        public string message { set; get; }
    }
}
