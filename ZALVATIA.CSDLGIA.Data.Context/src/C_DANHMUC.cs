/*
 * Holds one record with code, name, a nullable STT, URL and component fields, and references to
 * ASPNETUSER and C_LOAI_DICHVU. It also has two child collections that the constructor starts
 * empty.
 */
using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_DANHMUC
    {
        public C_DANHMUC()
        {
            this.C_LOAI_GIA = new HashSet<C_LOAI_GIA>();
            this.C_LOAI_GIA_TINH = new HashSet<C_LOAI_GIA_TINH>();
        }

        public int ID { get; set; }
        /// <summary>
        /// LOAI_DICHVU_ID is a string, not an int, and changing it does not update the
        /// C_LOAI_DICHVU reference.
        /// </summary>
        public string LOAI_DICHVU_ID { get; set; }
        public string MA_DANHMUC { get; set; }
        public string TEN_DANHMUC { get; set; }
        public Nullable<int> STT { get; set; }
        public string URL { get; set; }
        public string COMPONENT_NAME { get; set; }
        /// <summary>
        /// COMPONENT_ONLY is a nullable bool, so it has three states: true, false, or null when
        /// unset.
        /// </summary>
        public Nullable<bool> COMPONENT_ONLY { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
    
        public virtual ASPNETUSER ASPNETUSER { get; set; }
        public virtual ICollection<C_LOAI_GIA> C_LOAI_GIA { get; set; }
        public virtual ICollection<C_LOAI_GIA_TINH> C_LOAI_GIA_TINH { get; set; }
        public virtual C_LOAI_DICHVU C_LOAI_DICHVU { get; set; }
    }
}
