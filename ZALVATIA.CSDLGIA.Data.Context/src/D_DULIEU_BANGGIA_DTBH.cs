/*
 * Price row keyed by the non-null int DULIEU_BANGGIA_ID. MA_DIA_BAN is one of CodeFirstModel's
 * area columns, but with no C_DIA_BAN navigation here it stays plain text.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;

    public class D_DULIEU_BANGGIA_DTBH
    {
        public int DULIEU_BANGGIA_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        public Nullable<int> HANG_CHO_ID { get; set; }
        public Nullable<decimal> DON_GIA_THEO_LOAI_CHO { get; set; }
        public Nullable<int> DON_VI_TINH_ID { get; set; }
        public string MA_DIA_BAN { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
    }
}
