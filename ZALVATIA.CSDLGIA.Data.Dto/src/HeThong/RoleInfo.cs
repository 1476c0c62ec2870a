using ZALVATIA.CSDLGIA.Data.Dto.Audit;
using ZALVATIA.Utils.Repository.Audit;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong
{
    /// <summary>
    /// Model Vai trò hiển thị
    /// </summary> 
    [DataContract, Serializable]
    public class RoleInfo : MarkDeleted, IIdentifier, IIdentifier<int>
    {
        /// <summary>
        /// ID vai trò
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Tên vai trò
        /// </summary>
        [DataMember]
        public string RoleName { get; set; }  

        /// <summary>
        /// Ghi chú
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// TenDonVi and MaDonVi identify the unit the role is shown under.
        /// </summary>
        [DataMember]
        public string TenDonVi { get; set; }

        [DataMember]
        public string MaDonVi { get; set; }

        [DataMember]
        public string NguoiTao { get; set; }

        [DataMember]
        public DateTime? NgayTao { get; set; }

        /// <summary>
        /// Mã vai trò
        /// </summary>
        [DataMember]
        public string RoleCode { get; set; }

        /// <summary>
        /// Danh sách quyền 
        /// </summary>
        [DataMember(Name = "Privileges")]
        public List<string> Permissions { get; set; }

        /// <summary>
        /// TenTrangThai is the display text for the TRANG_THAI code.
        /// </summary>
        [DataMember]
        public string TenTrangThai { get; set; }

        [DataMember]
        public Nullable<int> TRANG_THAI { get; set; }
        /// <summary>
        /// Permissions starts as an empty list, so it is never null after construction.
        /// DataContractSerializer does not run constructors, so a deserialized instance can still
        /// hold null when "Privileges" is absent.
        /// </summary>
        public RoleInfo()
        {
            this.Permissions = new List<string>();
        }
    }
}
