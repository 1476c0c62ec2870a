/*
 * Data contract for one named setting of a unit: its own Guid id, the unit's Guid and code,
 * TenThamSo, the value GiaTri as a string, and DienGiai.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.Runtime.Serialization;
namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong
{
    [DataContract, Serializable]
    public class ThamSoDonVi
    {        
        [DataMember]
        public Guid DonViThamSoId { get; set; }

        [DataMember]
        public Guid DonViId { get; set; }

        [DataMember]
        public string MaDonVi { get; set; }

        [DataMember]
        public string TenThamSo { get; set; }

        [DataMember]
        public string GiaTri { get; set; }

        [DataMember]
        public string DienGiai { get; set; }

    }
}
