/*
 * Stores one value cell: a record with a Guid id that ties a CH_BANG_GIA_HANG row, a CH_COT column
 * and a CH_BANG_GIA together. The value is held as text, alongside many optional descriptive
 * fields.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;

    public class CH_BANG_GIA_HANG_DULIEU
    {
        public System.Guid HANG_DULIEU_ID { get; set; }
        /// <summary>
        /// BANG_GIA_HANG_ID and COT_ID are Guids, matching the id types of CH_BANG_GIA_HANG and
        /// CH_COT. CH_BANG_GIA_ID is an int, like CH_BANG_GIA's id.
        /// </summary>
        public Nullable<System.Guid> BANG_GIA_HANG_ID { get; set; }
        public Nullable<System.Guid> COT_ID { get; set; }
        /// <summary>
        /// GIA_TRI is a string whatever the cell holds, and KIEU_GIA_TRI is a separate string. The
        /// class does no parsing or checking between them.
        /// </summary>
        public string GIA_TRI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }
        public Nullable<int> CH_BANG_GIA_HANG_DULIEU_ID { get; set; }
        public Nullable<int> CH_BANG_GIA_COT_ID { get; set; }
        public Nullable<int> CH_BANG_GIA_HANG_MUC_ID { get; set; }
        public string MA_TAI_SAN { get; set; }
        public string TEN_TAI_SAN { get; set; }
        public string QUYET_DINH_PD { get; set; }
        /// <summary>
        /// GIA_QD_PD is the only decimal field, so amounts here keep exact decimal digits rather
        /// than binary floating point.
        /// </summary>
        public Nullable<decimal> GIA_QD_PD { get; set; }
        public Nullable<System.Guid> ID { get; set; }
        public string KIEU_GIA_TRI { get; set; }
        public Nullable<System.Guid> NHOM_BANG_GIA_ID { get; set; }
        public Nullable<System.Guid> CH_CAU_HINH_GIA_DAT_HANG_NHOM_BANG_GIA_ID { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public string MA_DIA_BAN { get; set; }
        public Nullable<int> LA_COT_GIA_TRI { get; set; }
        public Nullable<int> STT { get; set; }
        public Nullable<int> BIEU_MAU_ID { get; set; }
        public Nullable<bool> LA_CHA { get; set; }
        public Nullable<int> VI_TRI { get; set; }
        public string GEOJSON { get; set; }
        public Nullable<int> CH_BANG_GIA_ID { get; set; }
        public Nullable<System.Guid> COT_CHA_ID { get; set; }
        public Nullable<bool> RECORD_STATUS { get; set; }
        public Nullable<int> DONVI_XAC_NHAN_ID { get; set; }

        public virtual CH_BANG_GIA_HANG CH_BANG_GIA_HANG { get; set; }
        public virtual CH_COT CH_COT { get; set; }
        public virtual CH_BANG_GIA CH_BANG_GIA { get; set; }
    }
}
