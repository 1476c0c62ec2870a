/*
 * Data contract for a new user account. It holds login and password fields, personal and contact
 * details, status, unit and role ids, enterprise links, an attached file name and data, a
 * KeyActiveCode Guid, an account type and a creation date.
 */
using ZALVATIA.Utils.Repository.Audit;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong
{
    [DataContract, Serializable]
    public class UserCreate : IIdentifier, IIdentifier<int>
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Username { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public string NewPassword { get; set; }

        [DataMember]
        public string FullName { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public DateTime? DateOfBirth { get; set; }

        [DataMember]
        public string DienThoai { get; set; }

        [DataMember]
        public string NguoiTao { get; set; }

        [DataMember]
        public string ChucDanh { get; set; }

        [DataMember]
        public int? TrangThai { get; set; }

        [DataMember]
        public int? DonViTrucThuoc { get; set; }

        /// <summary>
        /// DonViLamViec is List&lt;Guid&gt; here but List&lt;int&gt; in UserUpdate, so the two
        /// cannot be copied directly.
        /// </summary>
        [DataMember]
        public List<Guid> DonViLamViec { get; set; }

        /// <summary>
        /// There is no constructor, so both lists stay null until they are set.
        /// DataContractSerializer does not run constructors, so a payload that omits them also
        /// leaves them null.
        /// </summary>
        [DataMember]
        public List<int> ListRoleId { get; set; }

        [DataMember]
        public int? DoanhNghiepId { get; set; }

        [DataMember]
        public int? ID_DN { get; set; }

        [DataMember]
        public string TEN_FILE { get; set; }

        [DataMember]
        public string DATA_FILE { get; set; }

        [DataMember]
        public Guid? KeyActiveCode { get; set; }

        [DataMember]
        public int? LoaiTaiKhoan { get; set; }

        [DataMember]
        public DateTime? NgayTao { get; set; }
    }
}
