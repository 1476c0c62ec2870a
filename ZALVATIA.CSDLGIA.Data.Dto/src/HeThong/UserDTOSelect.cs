using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.Utils.Repository.Audit;

namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong
{
    /// <summary>
    /// Thông tin người dùng
    /// </summary> 
    public class UserDTOSelect : Select2Item<int>
    {
        /// <summary>
        /// Tên đăng nhập
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Họ và tên
        /// </summary>
        public string Fullname { get; set; }
    }
}
