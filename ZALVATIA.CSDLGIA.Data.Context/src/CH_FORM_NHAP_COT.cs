/*
 * Join record pairing one CH_FORM_NHAP with one CH_COT. The class itself does not stop the same
 * pair from being stored twice.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;

    public class CH_FORM_NHAP_COT
    {
        public int FORM_NHAP_COT_ID { get; set; }
        public Nullable<int> FORM_NHAP_ID { get; set; }
        public Nullable<System.Guid> COT_ID { get; set; }

        public virtual CH_FORM_NHAP CH_FORM_NHAP { get; set; }
        public virtual CH_COT CH_COT { get; set; }
    }
}
