/*
 * Entity Framework link entity with a Guid key that joins one D_BANGGIA_QUYETDINH record to one
 * CH_BANG_GIA row through two nullable int columns.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class D_BANGGIA_QUYETDINH_CHBANGGIA
    {
        public System.Guid ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        public Nullable<int> CH_BANG_GIA_ID { get; set; }
    
        public virtual CH_BANG_GIA CH_BANG_GIA { get; set; }
        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
    }
}
