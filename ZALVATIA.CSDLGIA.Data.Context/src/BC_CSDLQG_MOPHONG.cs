/*
 * Stores a file as raw bytes with nullable Thang and Nam values, a Ma_Tinh string and an Id.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;
    
    public partial class BC_CSDLQG_MOPHONG
    {
        public int Id { get; set; }
        public Nullable<int> Thang { get; set; }
        public Nullable<int> Nam { get; set; }
        public string Ma_Tinh { get; set; }
        public byte[] DATA_FILE { get; set; }
    }
}
