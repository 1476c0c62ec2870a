/*
 * Int-keyed tree node that adds MaDonVi and TenDonVi strings, both data members, to the inherited
 * TreeNodeData<int> fields.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong
{
    [Serializable]
    [DataContract]
    public class DonViTreeNode : TreeNodeData<int>
    {
        [DataMember]
        public string MaDonVi { get; set; }

        [DataMember]
        public string TenDonVi { get; set; }
    }
}
