/*
 * Entity Framework entity with a Guid key holding two text fields for one D_BANGGIA_QUYETDINH
 * record, whose id is stored in D_BANGGIA_QUYETDINH_ID.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class D_BANGGIA_QUYETDINH_NSSH
    {
        public System.Guid ID { get; set; }
        public Nullable<int> D_BANGGIA_QUYETDINH_ID { get; set; }
        public string KHU_VUC_CAP_NUOC { get; set; }
        public string DON_VI_CAP_NUOC { get; set; }
    
        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
    }
}
