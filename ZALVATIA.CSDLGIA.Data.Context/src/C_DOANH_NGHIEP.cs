/*
 * Holds one record with an int ID, a MA_SO_THUE string, text fields such as EMAIL, and an attached
 * file stored as TEN_FILE plus DATA_FILE bytes. The constructor starts all five collections empty,
 * including the ASPNETUSERS set, so a new instance can take related rows at once.
 */
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_DOANH_NGHIEP
    {
        public C_DOANH_NGHIEP()
        {
            ASPNETUSERS = new HashSet<ASPNETUSER>();
            this.D_DULIEU_BANGGIA_GDBDS = new HashSet<D_DULIEU_BANGGIA_GDBDS>();
            this.C_LOAI_HANG_HOA_DK_KK = new HashSet<C_LOAI_HANG_HOA_DK_KK>();
            this.C_LOAI_DOANH_NGHIEP = new HashSet<C_LOAI_DOANH_NGHIEP>();
            this.D_BANGGIA_QUYETDINH = new HashSet<D_BANGGIA_QUYETDINH>();
        }

        public int ID { get; set; }
        public string MA_SO_THUE { get; set; }
        public string TEN_DOANH_NGHIEP { get; set; }
        public Nullable<bool> TRANG_THAI_HOAT_DONG { get; set; }
        public Nullable<System.DateTime> NGAY_TAO { get; set; }
        public Nullable<int> NGUOI_TAO { get; set; }
        public string DIA_CHI { get; set; }
        public string DIEN_THOAI { get; set; }
        public string EMAIL { get; set; }
        /// <summary>
        /// TEN_FILE and DATA_FILE are separate properties, and either may be null while the other
        /// is set, so readers should check both.
        /// </summary>
        public string TEN_FILE { get; set; }
        public byte[] DATA_FILE { get; set; }
    
        public virtual ICollection<ASPNETUSER> ASPNETUSERS { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_GDBDS> D_DULIEU_BANGGIA_GDBDS { get; set; }
        public virtual ICollection<C_LOAI_HANG_HOA_DK_KK> C_LOAI_HANG_HOA_DK_KK { get; set; }
        public virtual ICollection<C_LOAI_DOANH_NGHIEP> C_LOAI_DOANH_NGHIEP { get; set; }
        public virtual ICollection<D_BANGGIA_QUYETDINH> D_BANGGIA_QUYETDINH { get; set; }
    }
}
