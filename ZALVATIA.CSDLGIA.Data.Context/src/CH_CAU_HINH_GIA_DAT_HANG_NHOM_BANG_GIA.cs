/*
 * Flat record with a Guid ID and optional ints and a Guid, with no navigation properties.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;

    public class CH_CAU_HINH_GIA_DAT_HANG_NHOM_BANG_GIA
    {
        public System.Guid ID { get; set; }
        public Nullable<int> CH_BANG_GIA_ID { get; set; }
        public Nullable<int> STT { get; set; }
        public Nullable<System.Guid> HANG_DULIEU_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        /// <summary>
        /// This is not nullable, so a new instance starts with RECORD_STATUS false.
        /// </summary>
        public bool RECORD_STATUS { get; set; }
    }
}
