/*
 * Record tying an area code, a C_CAUHINH_DANHMUC and a C_DANHMUC together, with an S_NGUOIDUNG
 * reference. Every id here can be left empty.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_LOAI_GIA_TINH
    {
        public int ID { get; set; }
        /// <summary>
        /// MA_DIA_BAN is a string code, not an int id.
        /// </summary>
        public string MA_DIA_BAN { get; set; }
        public Nullable<int> CAUHINH_ID { get; set; }
        public Nullable<int> DANHMUC_ID { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }

        public virtual C_DIA_BAN C_DIA_BAN { get; set; }
        public virtual C_CAUHINH_DANHMUC C_CAUHINH_DANHMUC { get; set; }
        public virtual C_DANHMUC C_DANHMUC { get; set; }
        public virtual S_NGUOIDUNG S_NGUOIDUNG { get; set; }
    }
}
