/*
 * Holds one priced line for BC_HANG_HOA and BC_LOAI_HANG_HOA items, with nullable decimal values,
 * foreign-key ids and references to those types, to BC_TINHHINH_GIACA_TT and to C_NGUON_THONG_TIN.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;
    
    public partial class BC_BANG_GIA_HANG_HOA
    {
        public int BC_BANG_GIA_ID { get; set; }
        public Nullable<int> BC_TINHHINH_GCTT_ID { get; set; }
        public Nullable<decimal> GIA_KY_TRUOC { get; set; }
        public Nullable<decimal> GIA_KY_SAU { get; set; }
        /// <summary>
        /// The only non-nullable decimal here, so it reads 0 when unset; nothing in this class
        /// computes it from GIA_KY_TRUOC and GIA_KY_SAU.
        /// </summary>
        public decimal MUC_TANG { get; set; }
        public Nullable<decimal> TY_LE_TANG { get; set; }
        public Nullable<int> NGUON_THONG_TIN { get; set; }
        public Nullable<int> BC_HANG_HOA_ID { get; set; }
        public Nullable<int> BC_LOAI_HANG_HOA_ID { get; set; }
        public string DD_KINHTE_QUYCACH { get; set; }
        /// <summary>
        /// The unit is kept both as DON_VI_TINH_ID and as DON_VI_TINH text, and this class does not
        /// keep the two in step.
        /// </summary>
        public Nullable<int> DON_VI_TINH_ID { get; set; }
        public Nullable<int> LOAI_GIA_ID { get; set; }
        public string GHI_CHU { get; set; }
        public string DON_VI_TINH { get; set; }
    
        public virtual BC_HANG_HOA BC_HANG_HOA { get; set; }
        public virtual BC_LOAI_HANG_HOA BC_LOAI_HANG_HOA { get; set; }
        public virtual BC_TINHHINH_GIACA_TT BC_TINHHINH_GIACA_TT { get; set; }
        public virtual C_NGUON_THONG_TIN C_NGUON_THONG_TIN { get; set; }
    }
}
