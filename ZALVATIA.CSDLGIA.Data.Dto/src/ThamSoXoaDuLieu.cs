/*
 * Data-contract parameter set that pairs two non-nullable Guid ids with their string codes and
 * adds three delete switches.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    #region DTO
    [Serializable, DataContract]
    public class ThamSoXoaDuLieu
    {
        [DataMember]
        public Guid MaNhomTaiSanId { get; set; }
        [DataMember]
        public string MaNhomTaiSan { get; set; }

        [DataMember]
        public Guid MaDonViId { get; set; }
        [DataMember]
        public string MaDonVi { get; set; }

        [DataMember]
        public bool IsDeleteTS { get; set; }
        [DataMember]
        public bool IsDeleteLOCC { get; set; }
        /// <summary>
        /// Unlike IsDeleteTS and IsDeleteLOCC, this switch is an int rather than a bool, and this
        /// class sets no range for it.
        /// </summary>
        [DataMember]
        public int IsDeleteDVDVCon { get; set; }
    }
    #endregion
}
