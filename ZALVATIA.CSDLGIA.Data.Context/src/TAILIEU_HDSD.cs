/*
 * Record with text fields TEN_TAILIEU and FILE_NAME, nullable ints TRANGTHAI, NGUOITAO_ID, STT and
 * LOAI_TAILIEU, and a nullable NGAYTAO. It links to one ASPNETUSER and many C_FILE rows, and the
 * constructor starts C_FILE as an empty HashSet so it can be filled at once.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;
    using System.Collections.Generic;
    
    public class TAILIEU_HDSD
    {
        public TAILIEU_HDSD()
        {
            this.C_FILE = new HashSet<C_FILE>();
        }
    
        public int ID { get; set; }
        public string TEN_TAILIEU { get; set; }
        public Nullable<int> TRANGTHAI { get; set; }
        public string FILE_NAME { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }
        public Nullable<int> STT { get; set; }
        public Nullable<int> LOAI_TAILIEU { get; set; }
    
        public virtual ICollection<C_FILE> C_FILE { get; set; }
        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
}
