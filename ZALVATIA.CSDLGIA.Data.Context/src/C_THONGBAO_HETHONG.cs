/*
 * Entity row keyed by ID, holding NOI_DUNG text and a D_BANGGIA_QUYETDINH link. NGUOI_TAO is a
 * plain int here, with no user navigation.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_THONGBAO_HETHONG
    {
        public int ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        public string NOI_DUNG { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
    }
}
