/*
 * Price-table group with a Guid id, code, name, notes, service type, order and status, holding
 * collections of C_VI_TRI and C_PHAN_LOAI_DAT records.
 */
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_NHOM_BANG_GIA
    {
        /// <summary>
        /// Both collections start as empty HashSets, so positions and land classes can be added to
        /// a new group directly.
        /// </summary>
        public C_NHOM_BANG_GIA()
        {
            this.C_VI_TRI = new HashSet<C_VI_TRI>();
            this.C_PHAN_LOAI_DAT = new HashSet<C_PHAN_LOAI_DAT>();
        }

        /// <summary>
        /// This is a Guid, the same type as the nullable NHOM_BANG_GIA_ID in CH_BANG_GIA and
        /// CH_FORM_NHAP.
        /// </summary>
        public System.Guid NHOM_BANG_GIA_ID { get; set; }
        public string MA_NHOM { get; set; }
        public string TEN_NHOM { get; set; }
        public string GHI_CHU { get; set; }
        public string MO_TA { get; set; }
        public string LOAI_DICH_VU { get; set; }
        public Nullable<int> STT { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }

        public virtual ASPNETUSER ASPNETUSER { get; set; }
        public virtual ICollection<C_VI_TRI> C_VI_TRI { get; set; }
        public virtual ICollection<C_PHAN_LOAI_DAT> C_PHAN_LOAI_DAT { get; set; }
    }
}
