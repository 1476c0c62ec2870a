/*
 * Goods type with a string MA_LOAI_HANG_HOA, name, description, permission id and status, holding
 * its C_DOANH_NGHIEP records.
 */
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_LOAI_HANG_HOA_DK_KK
    {
        /// <summary>
        /// C_DOANH_NGHIEP starts as an empty HashSet, so businesses can be added to a new type
        /// directly.
        /// </summary>
        public C_LOAI_HANG_HOA_DK_KK()
        {
            this.C_DOANH_NGHIEP = new HashSet<C_DOANH_NGHIEP>();
        }

        public string MA_LOAI_HANG_HOA { get; set; }
        public string TEN_LOAI_HANG_HOA { get; set; }
        public string MO_TA { get; set; }
        public string PERMISSION_ID { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual ASPNETUSER ASPNETUSER { get; set; }
        public virtual ICollection<C_DOANH_NGHIEP> C_DOANH_NGHIEP { get; set; }
    }
}
