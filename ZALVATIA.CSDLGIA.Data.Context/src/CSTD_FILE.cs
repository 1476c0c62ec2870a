/*
 * Stores a file name and raw bytes with a nullable BANG_GIA_ID and a CSTD_BANG_GIA reference.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class CSTD_FILE
    {
        public int ID { get; set; }
        public Nullable<int> BANG_GIA_ID { get; set; }
        public string TEN_FILE { get; set; }
        public byte[] DATA_FILE { get; set; }
        public Nullable<bool> IS_IMPORT { get; set; }

        public virtual CSTD_BANG_GIA CSTD_BANG_GIA { get; set; }
    }
}
