/*
 * Matches the columns of SQL Server's diagram table: a name, owning principal_id, diagram_id,
 * nullable version and binary definition.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;
    
    public class sysdiagram
    {
        public string name { get; set; }
        public int principal_id { get; set; }
        public int diagram_id { get; set; }
        public Nullable<int> version { get; set; }
        public byte[] definition { get; set; }
    }
}
