/*
 * Serializable data contract holding one int ID, left at 0 if a payload omits it.
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    [Serializable]
    [DataContractAttribute]
    public class TroGiaTroCuocDTO
    {
        /// <summary>Id</summary>;
        [DataMemberAttribute()]
        public int ID { get; set; }

    }
}
