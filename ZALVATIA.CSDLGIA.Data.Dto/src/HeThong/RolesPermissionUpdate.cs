using ZALVATIA.Utils.Repository.Audit;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong
{
    /// <summary>
    /// Quyền vai trò 
    /// </summary> 
    [DataContract, Serializable]
    public class RolesPermissionUpdate : IIdentifier, IIdentifier<int>
    {
        /// <summary>
        /// Id vai trò
        /// </summary>
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// Danh sách quyền
        /// </summary>
        [DataMember(Name = "Privileges")]
        public List<string> Permissions { get; set; }
        /// <summary>
        /// Permissions is serialized as "Privileges". It starts empty so callers can add to it
        /// directly, but the list stays null after deserialization if that member is absent.
        /// </summary>
        public RolesPermissionUpdate()
        {
            this.Permissions = new List<string>();
        }
    }
}
