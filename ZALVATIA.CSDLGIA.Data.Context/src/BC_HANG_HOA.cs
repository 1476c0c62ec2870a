/*
 * Holds one item with its code, name, unit, level and notes, a reference to its BC_LOAI_HANG_HOA
 * group and to C_DON_VI_TINH, and the set of BC_BANG_GIA_HANG_HOA lines that point at it.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;
    using System.Collections.Generic;
    
    public partial class BC_HANG_HOA
    {
        /// <summary>
        /// The set starts empty, so lines can be added to a new item without a null check.
        /// </summary>
        public BC_HANG_HOA()
        {
            this.BC_BANG_GIA_HANG_HOA = new HashSet<BC_BANG_GIA_HANG_HOA>();
        }
    
        public int BC_HANG_HOA_ID { get; set; }
        public string BC_MA_HANG_HOA { get; set; }
        public string BC_TEN_HANG_HOA { get; set; }
        public Nullable<int> BC_LOAI_HANG_HOA_ID { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        /// <summary>
        /// Held as text, so ordering by it compares characters: "10" sorts before "2".
        /// </summary>
        public string STT { get; set; }
        public Nullable<int> DON_VI_TINH_ID { get; set; }
        public string DD_KINHTE_QUYCACH { get; set; }
        public Nullable<int> CAP { get; set; }
        public string GHI_CHU { get; set; }
        public string DON_VI_TINH { get; set; }
        public string MA_TINH { get; set; }
    
        public virtual BC_LOAI_HANG_HOA BC_LOAI_HANG_HOA { get; set; }
        public virtual ICollection<BC_BANG_GIA_HANG_HOA> BC_BANG_GIA_HANG_HOA { get; set; }
        public virtual C_DON_VI_TINH C_DON_VI_TINH { get; set; }
    }
}
