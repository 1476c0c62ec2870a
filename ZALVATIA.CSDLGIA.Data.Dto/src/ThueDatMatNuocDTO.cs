/*
 * Declares ThueDatMatNuocDTO, a property bag of ids, nullable decimal measures and amounts, area
 * codes and an error flag, plus one computed label. HINH_THUC_TRA_TIEN_TEXT turns the nullable
 * HINH_THUC_TRA_TIEN code into one of two fixed strings on every read. That label and
 * TrangThaiCongKhai have no [DataMember], unlike every other property.
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class ThueDatMatNuocDTO
    {
        [DataMember]
        public Nullable<int> Id { get; set; }
        [DataMember]
        public Nullable<int> DULIEU_BANGGIA_ID { get; set; }
        [DataMember]
        public Nullable<int> DULIEU_KHUNGGIA_ID { get; set; }
        [DataMember]
        public Nullable<int> LOAI_KHUNG_GIA { get; set; }
        [DataMember]
        public string VI_TRI { get; set; }
        [DataMember]
        public string NOI_DUNG { get; set; }
        [DataMember]
        public Nullable<int> BANGGIA_QUYETDINH_ID { get; set; }
        [DataMember]
        public Nullable<DateTime> NGAY_TAO { get; set; }
        [DataMember]
        public Nullable<int> NGUOI_TAO { get; set; }
        /// <summary>
        /// DON_GIA_THUE, TY_LE, DIEN_TICH, GIA_HO_TRO and TONG_TIEN_THUE are stored side by side.
        /// TONG_TIEN_THUE is not computed from the others here, so it holds only what the filling
        /// code set.
        /// </summary>
        [DataMember]
        public Nullable<decimal> DON_GIA_THUE { get; set; }
        [DataMember]
        public Nullable<decimal> TY_LE { get; set; }
        [DataMember]
        public Nullable<decimal> DIEN_TICH { get; set; }
        [DataMember]
        public Nullable<decimal> GIA_HO_TRO { get; set; }
        [DataMember]
        public Nullable<decimal> TONG_TIEN_THUE { get; set; }
        [DataMember]
        public Nullable<int> TRANG_THAI_QD { get; set; }
        [DataMember]
        public Nullable<int> DON_VI_ID { get; set; }
        [DataMember]
        public Guid IdU4 { set; get; }
        [DataMember]
        public Nullable<int> TrangThai { set; get; }

        [DataMember]
        public string MA_TINH { set; get; }
        [DataMember]
        public string MA_HUYEN { set; get; }
        [DataMember]
        public string MA_XA { set; get; }
        [DataMember]
        public bool isError { set; get; }
        [DataMember]
        public string message { set; get; }
        [DataMember]
        public string DOI_TUONG_THUE { get; set; }
        [DataMember]
        public decimal? THOI_GIAN_THUE { get; set; }
        [DataMember]
        public Nullable<int> HINH_THUC_TRA_TIEN { get; set; }
        /// <summary>
        /// This property is read-only and is recomputed on each get. Only the value 1 gives the
        /// first string, and any other value falls to the else branch. For example, 1 gives "Hằng
        /// năm", while 0, 2 or null give "Một lần".
        /// </summary>
        public string HINH_THUC_TRA_TIEN_TEXT 
        {
            get {
                // This is a lifted nullable comparison: when HINH_THUC_TRA_TIEN is null, null == 1
                // is false and throws no exception, so an unset code reads as the else string.
                if (HINH_THUC_TRA_TIEN == 1)
                    return "Hằng năm";
                else
                    return "Một lần";
            } 
        }
        /// <summary>
        /// This nullable bool has no [DataMember], unlike the settable properties above it.
        /// </summary>
        public Nullable<bool> TrangThaiCongKhai { get; set; }
    }
}
