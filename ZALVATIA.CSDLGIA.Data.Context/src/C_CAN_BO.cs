/*
 * Holds one person record keyed by an int Id, with a required int DonViId, nullable numeric and
 * date fields, and references to C_DON_VI and ASPNETUSER. It also has an S_NGUOIDUNG collection
 * that the constructor starts empty.
 */
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_CAN_BO
    {
        public C_CAN_BO()
        {
            this.S_NGUOIDUNG = new HashSet<S_NGUOIDUNG>();
        }

        public int Id { get; set; }
        public string MaCanBo { get; set; }
        /// <summary>
        /// Being a plain int, DonViId is 0 on a new instance until set, unlike the nullable UserId,
        /// which starts null.
        /// </summary>
        public int DonViId { get; set; }
        public string HoTen { get; set; }
        public Nullable<System.DateTime> NgaySinh { get; set; }
        public string GioiTinh { get; set; }
        public string DanToc { get; set; }
        public string TrinhDoVanHoa { get; set; }
        public string TrinhDoChuyenMon { get; set; }
        public Nullable<int> ChucDanhId { get; set; }
        public Nullable<decimal> HeSoLuong { get; set; }
        public Nullable<int> UserId { get; set; }
        public Nullable<bool> LaThuTruongDonVi { get; set; }
        public string TenChucDanh { get; set; }
        public Nullable<int> CapBac { get; set; }
        public string Email { get; set; }
    
        public virtual C_DON_VI C_DON_VI { get; set; }
        public virtual ICollection<S_NGUOIDUNG> S_NGUOIDUNG { get; set; }
        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
}
