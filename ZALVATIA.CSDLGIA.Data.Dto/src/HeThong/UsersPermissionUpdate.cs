using ZALVATIA.Utils.Repository.Audit;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong
{
    /// <summary>
    /// Quyền của người dùng
    /// </summary> 
    [DataContract, Serializable]
    public class UsersPermissionUpdate : IIdentifier, IIdentifier<int>
    {
        /// <summary>
        /// Id người dùng
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Danh sách quyền
        /// </summary>
        [DataMember(Name = "Privileges")]
        public List<string> Permissions { get; set; }

        /// <summary>
        /// Permissions starts empty and is serialized as "Privileges". After DataContract
        /// deserialization it may be null if that member is absent.
        /// </summary>
        public UsersPermissionUpdate()
        {
            this.Permissions = new List<string>();
        }
    }
}
