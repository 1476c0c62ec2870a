using ZALVATIA.CSDLGIA.Data.Dto.Audit;
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong
{
    /// <summary>
    /// Lấy danh sách Roles trong database
    /// </summary> 
    [DataContract, Serializable]
    public class RoleInDV : MarkDeleted
    {
        /// <summary>
        /// ID vai trò
        /// </summary> 
        [DataMember]
        public int RoleId { get; set; }

        /// <summary>
        /// Tên vai trò
        /// </summary>
        [DataMember]
        public string RoleName { get; set; }

        /// <summary>
        /// Role status. Null means the status is unset, distinct from any numeric code.
        /// </summary>
        [DataMember]
        public Nullable<int> TRANG_THAI { get; set; }

    }
}
