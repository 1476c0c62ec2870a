/*
 * Compact serializable record identifying an entry by Id, MaDonVi and MaPhanCap, with its parent
 * given both as a code and as a nullable id, plus TenDonVi, a nullable LaQuanLy flag and a
 * nullable Cap.
 */
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong
{
    [System.Serializable]
    [DataContract]
    public class DonViInfo
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string MaDonVi { get; set; }
        [DataMember]
        public string MaDonViCha { get; set; }
        [DataMember]
        public string MaPhanCap { get; set; }
        [DataMember]
        public int? DonViChaId { get; set; }
        [DataMember]
        public string TenDonVi { get; set; }
        [DataMember]
        public bool? LaQuanLy { get; set; }
        [DataMember]
        public int? Cap { get; set; }
    }
}
