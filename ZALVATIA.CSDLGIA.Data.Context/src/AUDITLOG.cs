/*
 * Records one audit entry: entity and field names, an int log type, entity value and text, before
 * and after values kept as strings, a time, the acting user's id and reference, an origin and a
 * group name.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;
    
    public partial class AUDITLOG
    {
        public int ID { get; set; }
        public string ENTITYNAME { get; set; }
        public string FIELDNAME { get; set; }
        public int LOGTYPE { get; set; }
        public string ENTITYVALUE { get; set; }
        public string ENTITYTEXT { get; set; }
        public string FROMVALUE { get; set; }
        public string TOVALUE { get; set; }
        /// <summary>
        /// Non-nullable, so an unset LOGDATE reads as DateTime.MinValue.
        /// </summary>
        public System.DateTime LOGDATE { get; set; }
        public int LOGBYUSERID { get; set; }
        public string ORIGIN { get; set; }
        public string GROUPNAME { get; set; }
        public System.Guid ROWID { get; set; }
    
        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
}
