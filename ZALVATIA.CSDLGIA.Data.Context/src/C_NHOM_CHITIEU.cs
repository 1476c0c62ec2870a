/*
 * Plain entity row keyed by ID. If CodeFirstModel maps this type, it takes NHOM_CHITIEU_ID_CHA as
 * the optional self-link because it is the candidate containing CHA. It takes NGUOITAO_ID for
 * S_NGUOIDUNG because that name starts with NGUOI.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_NHOM_CHITIEU
    {
        public int ID { get; set; }
        public string LOAI_DICHVU_ID { get; set; }
        public Nullable<int> NHOM_CHITIEU_ID_CHA { get; set; }
        public string MA_NHOM_CHITIEU { get; set; }
        public string TEN_NHOM_CHITIEU { get; set; }
        public string GHICHU { get; set; }
        public Nullable<int> STT { get; set; }
        public Nullable<bool> TRANGTHAI { get; set; }
        public Nullable<int> DONVITINH_ID { get; set; }
        public string TEN_COT_KVHC { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }

        public virtual C_LOAI_DICHVU C_LOAI_DICHVU { get; set; }
        /// <summary>
        /// With no ICollection&lt;C_NHOM_CHITIEU&gt; on this class, the self-link gets no inverse
        /// collection.
        /// </summary>
        public virtual C_NHOM_CHITIEU C_NHOM_CHITIEU2 { get; set; }
        public virtual C_DON_VI_TINH C_DON_VI_TINH { get; set; }
        public virtual S_NGUOIDUNG S_NGUOIDUNG { get; set; }
    }
}
