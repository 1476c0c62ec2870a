/*
 * Catalog entry with a name, a nullable bool TRANGTHAI, and creator id and date. It points back to
 * the S_NGUOIDUNG whose collection lists it.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;
    
    public class THAU_C_HINHTHUC_LUACHON
    {
        public int ID { get; set; }
        public string TEN_HINHTHUC { get; set; }
        public Nullable<bool> TRANGTHAI { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }
    
        public virtual S_NGUOIDUNG S_NGUOIDUNG { get; set; }
    }
}
