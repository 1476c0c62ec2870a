/*
 * Serializable list of index columns with a display name and code. The period members here are
 * int?, while BCDuLieuCSGTD holds members of the same names as decimal?, so copying between the
 * two needs a conversion.
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    [Serializable]
    [DataContract]
    public class DMChiSoDTO
    {
        [DataMember]
        public string TEN_HIEN_THI { get; set; }
        [DataMember]
        public string MA_CHI_SO { get; set; }
        [DataMember]
        public int? KY_GOC_NAM { get; set; }
        [DataMember]
        public int? CUNG_THANG_NAM_TRUOC { get; set; }
        [DataMember]
        public int? THANG_12_NAM_TRUOC { get; set; }
        [DataMember]
        public int? THANG_TRUOC { get; set; }
        [DataMember]
        public int? BINH_QUAN_CUNG_KY { get; set; }
    }
}
