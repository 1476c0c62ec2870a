/*
 * Declares an empty int-keyed Select2 option type and a serializable user record whose members are
 * all data members: an int Id, six strings, three nullable DateTime values and two nullable ints.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong
{
    /// <summary>
    /// Adds nothing to Select2Item&lt;int&gt;; it only gives these options their own type name.
    /// </summary>
    public class DoanhNghiepUserTOSelect : Select2Item<int>
    {
    }

    [Serializable]
    [DataContract]
    public class DoanhNghiepUserDTO
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Username { get; set; }

        [DataMember]
        public string NguoiTao { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string FullName { get; set; }

        [DataMember]
        public string TenDoanhNghiep { get; set; }

        [DataMember]
        public string DienThoai { get; set; }

        [DataMember]
        public DateTime? NgayTao { get; set; }

        [DataMember]
        public DateTime? NgayDuyet { get; set; }


        [DataMember]
        public DateTime? NgayGui { get; set; }

        /// <summary>
        /// Nullable, so an unset status stays distinct from 0.
        /// </summary>
        [DataMember]
        public int? TrangThai { get; set; }

        /// <summary>
        /// Nullable link, so the record can exist without it.
        /// </summary>
        [DataMember]
        public int? DoanhNghiepId { get; set; }
    }
}
