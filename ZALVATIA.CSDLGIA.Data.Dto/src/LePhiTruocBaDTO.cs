/*
 * Serializable data contract with a single int ID that reads 0 when omitted.
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    [Serializable]
    [DataContractAttribute]
    public class LePhiTruocBaDTO
    {
        /// <summary>Id</summary>;

        [DataMemberAttribute()]
        public int ID { get; set; }

    }
}
