/*
 * Keyed by DOITUONG_SUDUNG_ID, this record holds name, code, description, nullable status and
 * creation fields, and an ASPNETUSER reference. Its D_DULIEU_BANGGIA_NSSH collection is started
 * empty by the constructor.
 */
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_DOITUONG_SUDUNG
    {
        public C_DOITUONG_SUDUNG()
        {
            this.D_DULIEU_BANGGIA_NSSH = new HashSet<D_DULIEU_BANGGIA_NSSH>();
        }

        public int DOITUONG_SUDUNG_ID { get; set; }
        public string TEN_DOI_TUONG { get; set; }
        public string MA_DOI_TUONG { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public string MO_TA { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }
        /// <summary>
        /// NGUOI_TAO_ID and the ASPNETUSER reference are separate properties, so setting one does
        /// not change the other.
        /// </summary>
        public Nullable<int> NGUOI_TAO_ID { get; set; }
    
        public virtual ASPNETUSER ASPNETUSER { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_NSSH> D_DULIEU_BANGGIA_NSSH { get; set; }
    }
}
