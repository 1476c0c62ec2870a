/*
 * Result row of version, a nullable int, and definition, raw bytes.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;

    public class sp_helpdiagramdefinition_Result
    {
        public Nullable<int> version { get; set; }
        public byte[] definition { get; set; }
    }
}
