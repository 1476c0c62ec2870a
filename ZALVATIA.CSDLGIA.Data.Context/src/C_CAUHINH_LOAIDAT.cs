/*
 * Links a nullable LOAI_DAT_ID to one C_PHAN_LOAI_DAT_KG reference, alongside two string fields.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_CAUHINH_LOAIDAT
    {
        public int CAUHINH_LOAIDAT_ID { get; set; }
        public Nullable<int> LOAI_DAT_ID { get; set; }
        public string LOAI_KHUNG_GIA { get; set; }
        public string LOAI_DICH_VU { get; set; }
    
        public virtual C_PHAN_LOAI_DAT_KG C_PHAN_LOAI_DAT_KG { get; set; }
    }
}
