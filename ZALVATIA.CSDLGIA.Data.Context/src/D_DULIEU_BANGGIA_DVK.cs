/*
 * Minimal row: the int key DULIEU_BANGGIA_ID and a nullable BANGGIA_QUYETDINH_ID beside its
 * D_BANGGIA_QUYETDINH link.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;

    public class D_DULIEU_BANGGIA_DVK
    {
        public int DULIEU_BANGGIA_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }

        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
    }
}
