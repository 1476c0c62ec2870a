/*
 * Entity row keyed by LOAI_DAT_ID. NHOM_BANG_GIA_ID is a nullable Guid, so the C_NHOM_BANG_GIA
 * link is optional. DON_VI_TINH stays plain text with no navigation.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_PHAN_LOAI_DAT
    {
        public int LOAI_DAT_ID { get; set; }
        public string MA_LOAI_DAT { get; set; }
        public string TEN_LOAI_DAT { get; set; }
        public string DON_VI_TINH { get; set; }
        public Nullable<int> CAP { get; set; }
        /// <summary>
        /// Matches C_NHOM_BANG_GIA by name: the type name minus C_, flattened and followed by ID,
        /// gives NHOMBANGGIAID.
        /// </summary>
        public Nullable<System.Guid> NHOM_BANG_GIA_ID { get; set; }
        public Nullable<int> VI_TRI { get; set; }
        public string GHI_CHU { get; set; }
        public Nullable<int> STT { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual ASPNETUSER ASPNETUSER { get; set; }
        public virtual C_NHOM_BANG_GIA C_NHOM_BANG_GIA { get; set; }
    }
}
