/*
 * Serializable data contract carrying a file name, the file content as a string and an optional
 * IS_IMPORT flag.
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    [Serializable]
    [DataContract]
    public class CSGT_File_DTO
    {
        [DataMember]
        public string TEN_FILE { get; set; }
        [DataMember]
        public string DATA_FILE { get; set; }
        [DataMember]
        public bool? IS_IMPORT { get; set; }
    }
}
