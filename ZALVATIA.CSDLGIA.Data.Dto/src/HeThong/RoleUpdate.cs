/*
 * Carries the edited fields of a role with the updating user and time. listPrivilegeId has no
 * DataMember, so data-contract serialization skips it. The constructor starts it as an empty list,
 * so callers can add ids without a null check.
 */
using ZALVATIA.Utils.Repository.Audit;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong
{
    /// <summary>
    /// Thông tin vai trò -  model binding khi chỉnh sửa 
    /// </summary> 
    [DataContract, Serializable]
    public class RoleUpdate : IIdentifier, IIdentifier<int>
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string RoleName { get; set; }

        [DataMember]
        public string RoleCode { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// DonViId is a string here, while DSThamSoDonVi and ThamSoDonVi use Guid, so moving values
        /// between them needs parsing.
        /// </summary>
        [DataMember]
        public string DonViId { get; set; }

        [DataMember]
        public string TenDonVi { get; set; }

        [DataMember]
        public Nullable<int> UpdateUserId { get; set; }

        [DataMember]
        public DateTime? UpdateTime { get; set; }

        public List<string> listPrivilegeId { get; set; }

        [DataMember]
        public Nullable<int> TRANG_THAI { get; set; }
        public RoleUpdate()
        {
            listPrivilegeId = new List<string>();
        }
    }
}
