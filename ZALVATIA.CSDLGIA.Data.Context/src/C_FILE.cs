/*
 * Stores a whole file in memory as DATA_FILE bytes, with optional ids tying it to documents or
 * guides.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_FILE
    {
        public int FILE_ID { get; set; }
        public string TEN_FILE { get; set; }
        public byte[] DATA_FILE { get; set; }
        public Nullable<int> HSVB_ID { get; set; }
        public Nullable<int> HSVB_QLNN_ID { get; set; }
        public Nullable<int> TL_HDSD_ID { get; set; }
        /// <summary>
        /// These two ids have no matching navigation property in this class, unlike the three ids
        /// above them.
        /// </summary>
        public Nullable<int> BANGGIA_GDTT_ID { get; set; }
        public Nullable<int> BANGGIA_GDBDS_ID { get; set; }

        public virtual HOSO_VANBAN HOSO_VANBAN { get; set; }
        public virtual HOSO_VANBAN_QLNN HOSO_VANBAN_QLNN { get; set; }
        public virtual TAILIEU_HDSD TAILIEU_HDSD { get; set; }
    }
}
