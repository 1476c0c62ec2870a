/*
 * Data row under a D_BANGGIA_QUYETDINH that references C_DOITUONG_SUDUNG, C_MUCDICH_SUDUNG and
 * C_DINHMUC_SUDUNG through nullable ids, with a decimal DON_GIA.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;

    public class D_DULIEU_BANGGIA_NSSH
    {
        public int DULIEU_BANGGIA_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        public Nullable<int> DOITUONG_SUDUNG_ID { get; set; }
        public Nullable<int> MUCDICH_SUDUNG_ID { get; set; }
        public Nullable<int> DINHMUC_SUDUNG_ID { get; set; }
        public Nullable<decimal> DON_GIA { get; set; }
        /// <summary>
        /// DON_VI_TINH is text with no C_DON_VI_TINH navigation, unlike the int DON_VI_TINH_ID used
        /// in D_DULIEU_BANGGIA_HHDV and others.
        /// </summary>
        public string DON_VI_TINH { get; set; }
        public string MA_DIA_BAN { get; set; }
        public string LOAI_DICH_VU { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
        public virtual C_DOITUONG_SUDUNG C_DOITUONG_SUDUNG { get; set; }
        public virtual C_MUCDICH_SUDUNG C_MUCDICH_SUDUNG { get; set; }
        public virtual C_DINHMUC_SUDUNG C_DINHMUC_SUDUNG { get; set; }
    }
}
