using ZALVATIA.Utils.Repository.Audit;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong.User
{
    /// <summary>
    /// Thông tin nguời dùng - Model binding khi duyệt người dùng
    /// </summary> 
    [DataContract, Serializable]
    public class UserApprove : IIdentifier, IIdentifier<int>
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
        public string Username { get; set; }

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
        public List<Guid> DonViLamViec { get; set; }

        /// <summary>
        /// Danh sách vai trò
        /// </summary> 
        [DataMember]
        public List<int> ListRoleId { get; set; }

        /// <summary>
        /// Tên doanh nghiệp
        /// </summary>
        [DataMember]
        public string TenDoanhNghiep { get; set; }

        /// <summary>
        /// Tên viết tắt doanh nghiệp 
        /// </summary>
        [DataMember]
        public string TenVietTat { get; set; }

        /// <summary>
        /// Tên doanh nghiệp tiếng anh
        /// </summary>
        [DataMember]
        public string TenTiengAnh { get; set; }

       
        /// <summary>
        /// Địa chỉ
        /// </summary>
        [DataMember]
        public string DiaChi { get; set; }

        /// <summary>
        /// Địa chỉ giao dịch
        /// </summary>
        [DataMember]
        public string DiaChiGiaoDich { get; set; }

        /// <summary>
        /// Fax
        /// </summary>
        [DataMember]
        public string Fax { get; set; }

        /// <summary>
        /// Số giấy chứng nhận doanh nghiệp
        /// </summary>
        [DataMember]
        public string GiayCNDKKD { get; set; }

        /// <summary>
        /// Ngày cấp
        /// </summary>
        [DataMember]
        public DateTime? NgayCap { get; set; }

        /// <summary>
        /// Nơi cấp
        /// </summary>
        [DataMember]
        public string NoiCap { get; set; }

        /// <summary>
        /// Loại doanh nghiệp
        /// </summary> 
        [DataMember]
        public int? LoaiDoanhNghiep { get; set; }

        /// <summary>
        /// DoanhNghiepId, LoaiHinhKinhDoanh and ApprovedDate stay null until the approval fills
        /// them.
        /// </summary>
        [DataMember]
        public int? DoanhNghiepId { get; set; }

        [DataMember]
        public int? LoaiHinhKinhDoanh { get; set; }

        [DataMember]
        public DateTime? ApprovedDate { get; set; }

        /// <summary>
        /// Optional activation key issued on approval.
        /// </summary>
        [DataMember]
        public Guid? KeyActiveCode { get; set; }
    }
}
