using System;
using System.ComponentModel.DataAnnotations;

namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong
{
    /// <summary>
    /// Thông tin mật khẩu - Dùng để validation khi thay đổi mật khẩu
    /// </summary> 
    public class ChangePassword
    {

        /// <summary>
        /// Mật khẩu
        /// </summary>
        public string OldPassword { get; set; }

        /// <summary>
        /// Mật khẩu mới
        /// </summary>
        public string NewPassword { get; set; }

        /// <summary>
        /// Xác nhận mật khẩu mới
        /// </summary>
        public string NewPasswordConfirm { get; set; }

        /// <summary>
        /// Optional key for a password change. It is null when no key is supplied.
        /// </summary>
        public Guid? keyChangeCode { get; set; }
    }
}
