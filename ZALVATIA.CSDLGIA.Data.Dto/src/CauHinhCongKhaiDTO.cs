/*
 * CauHinhCongKhaiDTO groups codes, names and several nullable state fields under a string Id.
 * CongKhaiDuLieuDTO inherits all of them and adds BANGGIA_QUYETDINH_ID, two nullable DateTime
 * bounds and creator fields. The two select classes are list items, one keyed by int and one by
 * string, and the string-keyed one also carries MA_PHAN_LOAI_GIA.
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class CauHinhCongKhaiDTOSelect : Common.Select2Item<int>
    {
        public Nullable<int> TRANG_THAI { get; set; }
    }

    public class CauHinhCongKhaiDTOSelectString : Common.Select2Item<string>
    {
        public Nullable<int> TRANG_THAI { get; set; }
        public string MA_PHAN_LOAI_GIA { get; set; }
    }

    [Serializable]
    [DataContract]
    public class CauHinhCongKhaiDTO
    {
        /// <summary>
        /// A string key, unlike the int Id of most records here, so of the two select item classes
        /// only the string-keyed one matches its type.
        /// </summary>
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public Nullable<int> HHDV_NN_DG_ID { get; set; }

        [DataMember]
        public string TEN_PHAN_LOAI_GIA { get; set; }

        [DataMember]
        public string MA_PHAN_LOAI_GIA { get; set; }

        /// <summary>
        /// trạng thái phân loại
        /// </summary>
        [DataMember]
        public Nullable<int> TRANG_THAI_PHAN_LOAI { get; set; }

        /// <summary>
        /// Trạng thái dịch vụ
        /// </summary>
        [DataMember]
        public Nullable<bool> TRANG_THAI_DICH_VU { get; set; }

        /// <summary>
        ///  1: public | 2: Private
        /// </summary>
        [DataMember]
        public Nullable<int> TRANG_THAI_CAU_HINH { get; set; }

        [DataMember]
        public Nullable<int> HangHoaDichVuCon { get; set; }

        /// <summary>
        /// Cap : 1: cấp hàng hóa - dịch vụ | 2: cấp dịch vụ
        /// </summary>
        [DataMember]
        public Nullable<int> CAP { get; set; }

        [DataMember]
        public string TEN_TRANG_THAI_CAU_HINH { get; set; }
    }

    public class CongKhaiDuLieuDTO : CauHinhCongKhaiDTO
    {
        [DataMember]
        public int BANGGIA_QUYETDINH_ID { get; set; }

        /// <summary>
        /// Either bound may be null, and this class enforces no order between HIEU_LUC_TU and
        /// HIEU_LUC_DEN.
        /// </summary>
        [DataMember]
        public Nullable<DateTime> HIEU_LUC_TU { get; set; }

        [DataMember]
        public Nullable<DateTime> HIEU_LUC_DEN { get; set; }

        [DataMember]
        public Nullable<int> NGUOI_TAO { get; set; }
        [DataMember]
        public string TEN_NGUOI_NHAP { get; set; }
    }
}
