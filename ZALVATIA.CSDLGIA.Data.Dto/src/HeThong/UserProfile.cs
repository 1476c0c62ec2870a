/*
 * Plain model, with no data-contract attributes, holding a user's name, phone, email and avatar
 * fields. It also holds upper-case enterprise fields, an attached file and a list of
 * LoaiHangHoaDNDTO.
 */
using ZALVATIA.Utils.Repository.Audit;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong
{

    public class UserProfile : IIdentifier, IIdentifier<int>
    {
        public int Id { get; set; }

        public string FullName { get; set; }

        public string PhoneNumber { get; set; }

        public string Email { get; set; }

        public string Avatar { get; set; }

        public string AvatarData { get; set; }

        public string AvatarName { get; set; }

        public bool AvatarChanged { get; set; }

        public string MA_SO_THUE { get; set; }

        public string TEN_DOANH_NGHIEP { get; set; }

        public string TEN_LOAI_DOANH_NGHIEP { get; set; }

        public string DIEN_THOAI { get; set; }

        /// <summary>
        /// EMAIL is a separate property from Email, and DIEN_THOAI from PhoneNumber, so each pair
        /// must be filled on its own.
        /// </summary>
        public string EMAIL { get; set; }
 

        public string DIA_CHI { get; set; }

        public string DATA_FILE { get; set; }

        public string TEN_FILE { get; set; }

        public List<LoaiHangHoaDNDTO> ListLoaiHangHoa { get; set; }

        public string TEN_TAI_KHOAN { get; set; }

        /// <summary>
        /// This is a non-nullable int that defaults to 0 when unset, unlike the int? DoanhNghiepId
        /// in UserCreate.
        /// </summary>
        public int DoanhNghiepId { get; set; }
    }
}
