/*
 * Data contract with the counts FirstCount, TotalDone and TotalError, plus unit codes and names, a
 * username, a byte Type and a Content string.
 */
using ZALVATIA.Utils.Repository.Audit;
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong
{
    [DataContract]
    public class ErrorProfile : IIdentifier, IIdentifier<int>
    {
        /// <summary>
        /// Id has no DataMember attribute, so data-contract serialization of this class leaves it
        /// out.
        /// </summary>
        public int Id { get; set; }
        [DataMember]
        public int FirstCount { get; set; }
        [DataMember]
        public int TotalDone { get; set; }
        [DataMember]
        public int TotalError { get; set; }
        [DataMember]
        public string MaDonVi { get; set; }
        [DataMember]
        public string MaDonViCha { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string TenDonVi { get; set; }
        /// <summary>
        /// A Byte limits Type to 0–255.
        /// </summary>
        [DataMember]
        public Byte Type { get; set; }
        [DataMember]
        public string Content { get; set; }
        
    }
}
