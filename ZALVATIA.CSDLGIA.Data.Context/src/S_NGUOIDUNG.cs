/*
 * Entity for a user record that may be tied to one C_CAN_BO through the nullable CANBO_ID and
 * holds fourteen collections of catalog entities. Several of those entities, such as
 * THAU_C_HINHTHUC_LUACHON and THAU_C_LOAI_HANGHOA, point back with their own S_NGUOIDUNG
 * navigation, so each link appears on both sides. Every navigation property is virtual, so a
 * framework proxy can override it to load related rows on demand.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;
    using System.Collections.Generic;
    
    public class S_NGUOIDUNG
    {
        /// <summary>
        /// Sets all fourteen collections to empty HashSets, so code can add to or enumerate them on
        /// a new instance without null checks. Each setter stays public, so a caller can still
        /// replace a set with null afterwards.
        /// </summary>
        public S_NGUOIDUNG()
        {
            this.C_LOAI_CHITIEU = new HashSet<C_LOAI_CHITIEU>();
            this.C_LOAI_GIA = new HashSet<C_LOAI_GIA>();
            this.C_LOAI_GIA_TINH = new HashSet<C_LOAI_GIA_TINH>();
            this.C_NHOM_CHITIEU = new HashSet<C_NHOM_CHITIEU>();
            this.HOSO_C_COQUAN_BANHANH = new HashSet<HOSO_C_COQUAN_BANHANH>();
            this.HOSO_C_LOAI = new HashSet<HOSO_C_LOAI>();
            this.HOSO_C_TRANGTHAI = new HashSet<HOSO_C_TRANGTHAI>();
            this.HOSO_FILE_DINHKEM = new HashSet<HOSO_FILE_DINHKEM>();
            this.KHUVUC_DD_HC = new HashSet<KHUVUC_DD_HC>();
            this.THAU_C_HINHTHUC_LUACHON = new HashSet<THAU_C_HINHTHUC_LUACHON>();
            this.THAU_C_LOAI_HANGHOA = new HashSet<THAU_C_LOAI_HANGHOA>();
            this.C_KIEULOAIXE_PHI = new HashSet<C_KIEULOAIXE_PHI>();
            this.DAT_C_VUNG = new HashSet<DAT_C_VUNG>();
            this.C_CAUHINH_DANHMUC = new HashSet<C_CAUHINH_DANHMUC>();
        }
    
        public int ID { get; set; }
        public string TEN_NGUOI { get; set; }
        /// <summary>
        /// A null value means the user has no linked C_CAN_BO.
        /// </summary>
        public Nullable<int> CANBO_ID { get; set; }
    
        public virtual C_CAN_BO C_CAN_BO { get; set; }
        /// <summary>
        /// Each collection starts empty from the constructor; being a HashSet, it ignores an Add of
        /// an item that is already present by reference or by the entity's own equality.
        /// </summary>
        public virtual ICollection<C_LOAI_CHITIEU> C_LOAI_CHITIEU { get; set; }
        public virtual ICollection<C_LOAI_GIA> C_LOAI_GIA { get; set; }
        public virtual ICollection<C_LOAI_GIA_TINH> C_LOAI_GIA_TINH { get; set; }
        public virtual ICollection<C_NHOM_CHITIEU> C_NHOM_CHITIEU { get; set; }
        public virtual ICollection<HOSO_C_COQUAN_BANHANH> HOSO_C_COQUAN_BANHANH { get; set; }
        public virtual ICollection<HOSO_C_LOAI> HOSO_C_LOAI { get; set; }
        public virtual ICollection<HOSO_C_TRANGTHAI> HOSO_C_TRANGTHAI { get; set; }
        public virtual ICollection<HOSO_FILE_DINHKEM> HOSO_FILE_DINHKEM { get; set; }
        public virtual ICollection<KHUVUC_DD_HC> KHUVUC_DD_HC { get; set; }
        public virtual ICollection<THAU_C_HINHTHUC_LUACHON> THAU_C_HINHTHUC_LUACHON { get; set; }
        public virtual ICollection<THAU_C_LOAI_HANGHOA> THAU_C_LOAI_HANGHOA { get; set; }
        public virtual ICollection<C_KIEULOAIXE_PHI> C_KIEULOAIXE_PHI { get; set; }
        public virtual ICollection<DAT_C_VUNG> DAT_C_VUNG { get; set; }
        public virtual ICollection<C_CAUHINH_DANHMUC> C_CAUHINH_DANHMUC { get; set; }
    }
}
