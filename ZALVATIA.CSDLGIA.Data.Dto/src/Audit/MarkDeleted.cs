/*
 * Holds the deletion date, user id and username for a record; each property carries JsonIgnore and
 * has no DataMember, so neither serializer writes them.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALVATIA.CSDLGIA.Data.Dto.Audit
{
    [Serializable]
    [DataContract]
    public class MarkDeleted
    {
        /// <summary>
        /// Ngày xóa
        /// </summary>
        [JsonIgnore]
        public DateTime? DeletedDate { set; get; }
        [JsonIgnore]
        public int? DeletedUserId { set; get; }
        [JsonIgnore]
        public string DeletedUsername { set; get; }
    }
}
