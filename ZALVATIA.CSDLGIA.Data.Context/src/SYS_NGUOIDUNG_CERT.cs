/*
 * Pairs TEN_DANG_NHAP with byte-array SYS_NGUOIDUNG_CERT_ID and CERT_CONTENT, nullable TU_NGAY and
 * DEN_NGAY dates, text MA_SO and GHI_CHU, and a nullable decimal TRANG_THAI.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    using System;
    
    public class SYS_NGUOIDUNG_CERT
    {
        public byte[] SYS_NGUOIDUNG_CERT_ID { get; set; }
        public string TEN_DANG_NHAP { get; set; }
        public byte[] CERT_CONTENT { get; set; }
        public Nullable<System.DateTime> TU_NGAY { get; set; }
        public Nullable<System.DateTime> DEN_NGAY { get; set; }
        public string MA_SO { get; set; }
        public string GHI_CHU { get; set; }
        public Nullable<decimal> TRANG_THAI { get; set; }
    }
}
