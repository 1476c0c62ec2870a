/*
 * Carries one price row keyed by DULIEU_BANGGIA_ID, pairing each lookup ID with a display name and
 * adding a decimal price, effective dates, location codes, status values and error fields. Every
 * property is a DataMember on a DataContract class, and for DataContractSerializer the
 * DataContract mark takes precedence over Serializable, so all listed properties are written. No
 * member computes or validates anything.
 */
using System;
using System.ComponentModel.DataAnnotations;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace ZALVATIA.CSDLGIA.Data.Dto
{   [Serializable]
    [DataContract]
    public class ThueCongTrinhKCHTDTO
    {
        /// <summary>
        /// ID
        /// </summary>
        [DataMember]
        public int ID
        {
            get;
            set;
        }
        /// <summary>
        /// ID bảng thuê công trình kết cấu hạ tầng bảng dữ liệu giá
        /// </summary>
        [DataMember]
        public int DULIEU_BANGGIA_ID
        {
            get;
            set;
        }
        /// <summary>
        /// LINH_VUC_ID
        /// </summary>        
        [DataMember]
        public int? LINH_VUC_ID
        {
            // Each lookup ID here and below has a matching name property (TEN_LINH_VUC,
            // TEN_DON_VI_TINH, TEN_LOAI_CONG_TRINH). They are set independently, so changing an ID
            // leaves the name as it was until the caller updates it.
            get;
            set;
        }
        /// <summary>
        /// TEN_LINH_VUC
        /// </summary>        
        [DataMember]
        public string TEN_LINH_VUC
        {
            get;
            set;
        }
        /// <summary>
        /// ĐVT
        /// </summary>
        [DataMember]
        public int? DON_VI_TINH_ID
        {
            get;
            set;
        }
        /// <summary>
        /// ĐVT
        /// </summary>
        [DataMember]
        public string TEN_DON_VI_TINH
        {
            get;
            set;
        }
        /// <summary>
        /// Giá cho thuê
        /// </summary>
        [DataMember]
        public decimal? GIA_CHO_THUE
        {
            get;
            set;
        }
        /// <summary>
        /// Ngày tạo
        /// </summary>
        [DataMember]
        public DateTime? NGAY_TAO
        {
            get;
            set;
        }
        /// <summary>
        ///  Người tạo
        /// </summary>
        [DataMember]
        public int? NGUOI_TAO
        {
            get;
            set;
        }
        /// <summary>
        /// BANGGIA_QUYETDINH_ID
        /// </summary>
        [DataMember]
        public int? BANGGIA_QUYETDINH_ID
        {
            get;
            set;
        }

        
        [DataMember]
        public string MA_DIA_BAN { get; set; }
        [DataMember]
        public int? LOAI_CONG_TRINH_ID { get; set; }
        [DataMember]
        public string TEN_LOAI_CONG_TRINH { get; set; }
        [DataMember]
        public string TEN_CONG_TRINH { get; set; }
        /// <summary>
        /// Both dates are nullable and the class never compares them, so any ordering between
        /// HIEU_LUC_TU and HIEU_LUC_DEN rests with the code that fills them.
        /// </summary>
        [DataMember]
        public DateTime? HIEU_LUC_TU { get; set; }
        [DataMember]
        public DateTime? HIEU_LUC_DEN { get; set; }
        [DataMember]
        public int? TRANG_THAI_QD { get; set; }
        [DataMember]
        public int? DON_VI_ID { get; set; }
        [DataMember]
        public string MA_TINH { get; set; }
        [DataMember]
        public string MA_HUYEN { get; set; }
        [DataMember]
        public string MA_XA { get; set; }
        /// <summary>
        /// isError defaults to false; message stays null unless set, and TrangThaiCongKhai can hold
        /// true, false or null.
        /// </summary>
        [DataMember]
        public bool isError { get; set; }
        [DataMember]
        public string message { get; set; }
        [DataMember]
        public bool? TrangThaiCongKhai { get; set; }
    }
}
