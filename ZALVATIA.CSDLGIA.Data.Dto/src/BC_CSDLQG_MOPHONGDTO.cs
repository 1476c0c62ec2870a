/*
 * Holds one month/year row for a province code and name together with a raw byte payload, marked
 * for both binary and data-contract serialization.
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    [Serializable]
    [DataContract]
    public class BC_CSDLQG_MOPHONGDTO
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int? Thang { get; set; }
        [DataMember]
        public int? Nam { get; set; }
        [DataMember]
        public string Ma_Tinh { get; set; }
        [DataMember]
        public string TENTINH { get; set; }
        /// <summary>
        /// Raw file content, serialized inline with the other members.
        /// </summary>
        [DataMember]
        public byte[] DATA_FILE { get; set; }

    }
}
