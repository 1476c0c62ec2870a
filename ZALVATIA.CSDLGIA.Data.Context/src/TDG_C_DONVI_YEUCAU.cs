/*
 * Catalog entry with TEN_DONVI_YEUCAU, MA_DONVI_YEUCAU, GHICHU and nullable TRANGTHAI, NGUOITAO_ID
 * and NGAYTAO, linked to one ASPNETUSER. It is shared by many D_DULIEU_BANGGIA_TDG rows, a set the
 * constructor starts empty so it is never null on a new instance.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;
    using System.Collections.Generic;
    
    public class TDG_C_DONVI_YEUCAU
    {
        public TDG_C_DONVI_YEUCAU()
        {
            this.D_DULIEU_BANGGIA_TDG = new HashSet<D_DULIEU_BANGGIA_TDG>();
        }
    
        public int ID { get; set; }
        public string TEN_DONVI_YEUCAU { get; set; }
        public Nullable<int> TRANGTHAI { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }
        public string MA_DONVI_YEUCAU { get; set; }
        public string GHICHU { get; set; }
    
        public virtual ASPNETUSER ASPNETUSER { get; set; }
        public virtual ICollection<D_DULIEU_BANGGIA_TDG> D_DULIEU_BANGGIA_TDG { get; set; }
    }
}
