/*
 * Adds a ParentId string that is not serialized, having no DataMember.
 */
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong
{
    [System.Serializable]
    [DataContract]
    public class TreeNodeDataDiaBan : TreeNodeDataDiaBanBase
    {
        public string ParentId { get; set; }
    }
}
