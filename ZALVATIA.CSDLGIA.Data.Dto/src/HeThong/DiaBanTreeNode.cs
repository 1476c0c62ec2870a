/*
 * Adds a MaDiaBan string, serialized as a data member, to the inherited TreeNodeDataDiaBan node
 * fields.
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong
{
    [Serializable]
    [DataContract]
    public class DiaBanTreeNode : TreeNodeDataDiaBan
    {
        [DataMember]
        public string MaDiaBan { get; set; }
    }
}
