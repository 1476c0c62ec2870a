/*
 * Serializable per-unit record keyed by DonViId and MaDonVi. DuyetTaiSan, NguyenGiaToiThieuTaiSan
 * and Template are all stored as strings, so the caller must convert them to other types.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.Runtime.Serialization;
namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong
{
    [DataContract, Serializable]
    public class DSThamSoDonVi
    {        
        [DataMember]
        public Guid DonViId { get; set; }

        [DataMember]
        public string MaDonVi { get; set; }

        [DataMember]
        public string DuyetTaiSan { get; set; }

        [DataMember]
        public string NguyenGiaToiThieuTaiSan { get; set; }

        [DataMember]
        public string Template { get; set; }         

    }
}
