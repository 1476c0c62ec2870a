/*
 * Entity Framework entity holding a file's bytes and names, with three nullable parent ids and
 * three references to different record types; nothing in the class requires exactly one of them to
 * be set.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class D_BANGGIA_FILE
    {
        public int BANGGIA_FILE_ID { get; set; }
        public string TEN_FILE { get; set; }
        /// <summary>
        /// The whole content lives in this array; FILE_SIZE is set separately, and the class
        /// doesn't keep it equal to DATA_FILE.Length.
        /// </summary>
        public byte[] DATA_FILE { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_TDG_ID { get; set; }
        public Nullable<int> BANGGIA_QUYETDINH_TTMS_ID { get; set; }
        public string FILE_NAME { get; set; }
        public Nullable<long> FILE_SIZE { get; set; }
    
        public virtual D_BANGGIA_QUYETDINH_TTMS D_BANGGIA_QUYETDINH_TTMS { get; set; }
        public virtual D_BANGGIA_QUYETDINH D_BANGGIA_QUYETDINH { get; set; }
        public virtual D_BANGGIA_QUYETDINH_TDG D_BANGGIA_QUYETDINH_TDG { get; set; }

    }
}
