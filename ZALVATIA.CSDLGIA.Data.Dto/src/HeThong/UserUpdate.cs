using ZALVATIA.Utils.Repository.Audit;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong
{
    /// <summary>
    /// Thông tin nguời dùng - Model binding khi chỉnh sửa người dùng
    /// </summary> 
    [DataContract, Serializable]
    public class UserUpdate : IIdentifier, IIdentifier<int>
    {
        /// <summary>
        /// ID người dùng
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Tên đăng nhập
        /// </summary> 
        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// Họ và tên
        /// </summary> 
        [DataMember]
        public string FullName { get; set; }

        /// <summary>
        /// Email
        /// </summary> 
        [DataMember]
        public string Email { get; set; }

        /// <summary>
        /// Email DN
        /// </summary> 
        [DataMember]
        public string EmailDN { get; set; }

        /// <summary>
        /// Ngày sinh
        /// </summary> 
        [DataMember]
        public DateTime? DateOfBirth { get; set; }

        /// <summary>
        /// Điện thoại
        /// </summary> 
        [DataMember]
        public string DienThoai { get; set; }

        /// <summary>
        /// Người tạo
        /// </summary> 
        [DataMember]
        public string NguoiTao { get; set; }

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
        /// Đơn vị trực thuộc
        /// </summary> 
        [DataMember]
        public int? DonViTrucThuoc { get; set; }

        /// <summary>
        /// Đơn vị làm việc
        /// </summary> 
        [DataMember]
        public List<int> DonViLamViec { get; set; }

        /// <summary>
        /// Danh sách vai trò
        /// </summary> 
        [DataMember]
        public List<int> ListRoleId { get; set; }

        /// <summary>
        /// Mật khẩu
        /// </summary> 
        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// Mật khẩu mới
        /// </summary> 
        [DataMember]
        public string NewPassword { get; set; }

        /// <summary>
        /// Mật khẩu cũ
        /// </summary> 
        [DataMember]
        public string OldPassword { get; set; }

        /// <summary>
        /// Account type code. It is nullable, so an unset type is distinct from any numeric code.
        /// </summary>
        [DataMember]
        public int? LoaiTaiKhoan { get; set; }

        /// <summary>
        /// Mật khẩu mới
        /// </summary>
        [DataMember]
        public string PasswordNew { get; set; }

        /// <summary>
        /// Xác nhận mật khẩu mới
        /// </summary>
        [DataMember]
        public string PasswordNewConfirm { get; set; }
    }
}
