/*
 * Holds one record with code, name, GHICHU, nullable STT and status fields, and the three string
 * codes MA_TINH, MA_HUYEN and MA_XA. Its references to C_DIA_BAN and ASPNETUSER start null.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_DONVI_CONGTAC
    {
        public int ID { get; set; }
        public string MA_DONVI { get; set; }
        public string TEN_DONVI { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<int> TRANGTHAI { get; set; }
        public Nullable<int> STT { get; set; }
        public Nullable<int> DONVI_ID { get; set; }
        public string GHICHU { get; set; }
        public string MA_TINH { get; set; }
        public string MA_HUYEN { get; set; }
        public string MA_XA { get; set; }
    
        public virtual C_DIA_BAN C_DIA_BAN { get; set; }
        public virtual ASPNETUSER ASPNETUSER { get; set; }
    }
}
