/*
 * Holds one attached file as a byte array with two name fields and a size, optionally linked to a
 * BC_TINHHINH_GIACA_TT record.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;
    
    public partial class BC_FILE
    {
        public int BC_FILE_ID { get; set; }
        public Nullable<int> BC_TINHHINH_GCTT_ID { get; set; }
        public string TEN_FILE { get; set; }
        public byte[] DATA_FILE { get; set; }
        public Nullable<int> IS_IMPORT { get; set; }
        public Nullable<int> FILE_TMP_ID { get; set; }
        public Nullable<int> BC_QUYETDINH_TMP_ID { get; set; }
        public string FILE_NAME { get; set; }
        /// <summary>
        /// Stored separately; nothing here sets it from DATA_FILE.Length.
        /// </summary>
        public Nullable<long> FILE_SIZE { get; set; }
    
        public virtual BC_TINHHINH_GIACA_TT BC_TINHHINH_GIACA_TT { get; set; }
    }
}
