/*
 * Extends the price-table decision DTO with two lists of the generic row type T, three record
 * counts and two string fields, all marked as data members. A separate Error type pairs a flag
 * with a message.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace ZALVATIA.CSDLGIA.Data.Dto.BangGiaQuyetDinh
{
    [Serializable]
    [DataContract]
    public class BangGiaQuyetDinhNSSHDTO<T> : BangGiaQuyetDinhDTO
    {
        [DataMember]
        public List<T> ListBangGia { get; set; }

        [DataMember]
        public List<T> ListBangGia1 { get; set; }

        [DataMember]
        public int TongSoBanGhi { get; set; }

        [DataMember]
        public int SoBanGhiLoi { get; set; }

        [DataMember]
        public int SoBanGhiThanhCong { get; set; }

        [DataMember]
        public string KHU_VUC_CAP_NUOC { set; get; }

        [DataMember]
        public string DON_VI_CAP_NUOC { set; get; }


    }
    /// <summary>
    /// Without a DataContract attribute, DataContractSerializer treats this as a plain type and
    /// writes all its public properties, whether or not they are marked DataMember.
    /// </summary>
    public class Error
    {
        [DataMember]
        public bool isError { set; get; }
        [DataMember]
        public string message { set; get; }
    }
}
