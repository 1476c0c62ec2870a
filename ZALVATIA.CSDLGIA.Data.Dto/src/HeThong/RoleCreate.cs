/*
 * Carries the fields of a new role: name, code, description, creator id, time and username, and a
 * nullable TRANG_THAI. Every property is a DataMember, so all of them are serialized, including
 * Id.
 */
using ZALVATIA.Utils.Repository.Audit;
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong
{
    /// <summary>
    /// Thông tin vai trò -  model binding khi thêm mới 
    /// </summary> 
    [DataContract, Serializable]
    public class RoleCreate : IIdentifier, IIdentifier<int>
    {       
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string RoleName { get; set; }

        [DataMember]
        public string RoleCode { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public int? CreateUserId { get; set; }

        [DataMember]
        public DateTime? CreateTime { get; set; }

        [DataMember]
        public string CreatedByUsername { get; set; }

        [DataMember]
        public Nullable<int> TRANG_THAI { get; set; }
    }
}
