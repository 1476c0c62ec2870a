using ZALVATIA.CSDLGIA.Data.Dto.Audit;
using ZALVATIA.Utils.Repository.Audit;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong
{
    /// <summary>
    /// Thông tin người dùng
    /// </summary> 
    [DataContract, Serializable]
    public class UserInfo : MarkDeleted, IIdentifier, IIdentifier<int>
    {
        /// <summary>
        /// Id người dùng
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Tên đăng nhập
        /// </summary>
        [DataMember]
        public string Username { get; set; }

        /// <summary>
        /// Người tạo
        /// </summary>
        [DataMember]
        public string NguoiTao { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        [DataMember]
        public string Email { get; set; }

        /// <summary>
        /// Họ và tên
        /// </summary>
        [DataMember]
        public string FullName { get; set; }

        /// <summary>
        /// Loại tài khoản
        /// </summary>
        [DataMember]
        public int? LoaiTaiKhoan { get; set; }

        /// <summary>
        /// Đơn vị trực thuộc
        /// </summary>
        [DataMember]
        public int? DonViTrucThuoc { get; set; }

        /// <summary>
        /// Tên đơn vị trực thuộc
        /// </summary>
        [DataMember]
        public string TenDonViTrucThuoc { get; set; }

        /// <summary>
        /// Tên đơn vị
        /// </summary>
        [DataMember]
        public string TenDonVi { get; set; }

        /// <summary>
        /// Số điện thoại
        /// </summary>
        [DataMember]
        public string DienThoai { get; set; }

        /// <summary>
        /// Ngày tạo
        /// </summary>
        [DataMember]
        public DateTime? NgayTao { get; set; }

        /// <summary>
        /// Chức danh
        /// </summary>
        [DataMember]
        public string ChucDanh { get; set; }

        /// <summary>
        /// Trạng thái
        /// </summary>
        [DataMember]
        public int? TrangThai { get; set; }

        /// <summary>
        /// DoanhNghiepId, Tinh and TenDoanhNghiep describe the business the account is linked to,
        /// if any.
        /// </summary>
        [DataMember]
        public int? DoanhNghiepId { get; set; }

        [DataMember]
        public string Tinh { get; set; }

        [DataMember]
        public string TenDoanhNghiep { get; set; }

        /// <summary>
        /// Đơn vị làm việc
        /// </summary>
        [DataMember]
        public List<Guid> DonViLamViec { get; set; }

        /// <summary>
        /// Email tổ chức/ doanh nghiệp
        /// </summary>
        [DataMember]
        public string EmailDN { get; set; }

        /// <summary>
        /// Vai trò
        /// </summary>
        [DataMember]
        public List<int> ListRoleId { get; set; }

        /// <summary>
        /// Danh sách quyền
        /// </summary>
        [DataMember(Name = "Privileges")]
        public List<string> Permissions { get; set; }
        /// <summary>
        /// All three lists start empty, so they are never null after construction.
        /// DataContractSerializer skips constructors, so a deserialized instance has null for any
        /// member missing from the payload. Permissions travels as "Privileges".
        /// </summary>
        public UserInfo()
        {
            DonViLamViec = new List<Guid>();
            ListRoleId = new List<int>();
            Permissions = new List<string>();
        }
    }
}
