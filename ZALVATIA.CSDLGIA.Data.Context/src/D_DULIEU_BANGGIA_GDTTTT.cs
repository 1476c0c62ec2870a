/*
 * Data row with three C_DIA_BAN navigations, lookups to C_LOAI_BAT_DONG_SAN and C_DON_VI_TINH, and
 * an ASPNETUSER; only DULIEU_BANGGIA_ID is non-nullable.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;

    public class D_DULIEU_BANGGIA_GDTTTT
    {
        public int DULIEU_BANGGIA_ID { get; set; }
        public string MA_TINH { get; set; }
        public string MA_HUYEN { get; set; }
        public string MA_XA { get; set; }
        public string TEN_TAI_SAN { get; set; }
        /// <summary>
        /// LOAI_GIA and LOAI_BDS are plain nullable ints, and the class does not limit which
        /// numbers they take; BEN_BAN_CHOTHUE and BEN_MUA_THUE below are free text with no
        /// navigation.
        /// </summary>
        public Nullable<int> LOAI_GIA { get; set; }
        public Nullable<int> LOAI_BDS { get; set; }
        public string BEN_BAN_CHOTHUE { get; set; }
        public string BEN_MUA_THUE { get; set; }
        /// <summary>
        /// GIA_GIAO_DICH is decimal, so a value such as 0.1 is stored exactly, where a double would
        /// not be.
        /// </summary>
        public Nullable<decimal> GIA_GIAO_DICH { get; set; }
        public Nullable<int> DON_VI_TINH_ID { get; set; }
        public Nullable<System.DateTime> NGAY_GIAO_DICH { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual C_DIA_BAN C_DIA_BAN { get; set; }
        public virtual C_DIA_BAN C_DIA_BAN1 { get; set; }
        public virtual C_DIA_BAN C_DIA_BAN2 { get; set; }
        public virtual C_LOAI_BAT_DONG_SAN C_LOAI_BAT_DONG_SAN { get; set; }
        public virtual C_DON_VI_TINH C_DON_VI_TINH { get; set; }
        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
}
