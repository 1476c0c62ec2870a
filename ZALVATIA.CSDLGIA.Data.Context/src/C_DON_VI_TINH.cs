/*
 * Describes one unit of measure with code, name, note, status and creation fields, referencing an
 * ASPNETUSER and a service type.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_DON_VI_TINH
    {
        public int ID { get; set; }
        /// <summary>
        /// This is a string, matching the string ID of C_LOAI_DICHVU.
        /// </summary>
        public string LOAI_DICHVU_ID { get; set; }
        public string MA_DONVI_TINH { get; set; }
        public string TEN_DON_VI_TINH { get; set; }
        public string GHICHU { get; set; }
        public Nullable<int> TRANGTHAI { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }

        public virtual ASPNETUSER ASPNETUSER { get; set; }
        public virtual C_LOAI_DICHVU C_LOAI_DICHVU { get; set; }
    }
}
