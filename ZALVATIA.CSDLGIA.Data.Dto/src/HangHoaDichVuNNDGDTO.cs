/*
 * HangHoaDichVuNNDGDTO holds an int-keyed record with code, name, status, creator, unit and
 * MA_PHAN_LOAI_GIA fields. HangHoaDichVuNNDGDTOSelect adds TRANG_THAI and MA_PHAN_LOAI_GIA to a
 * Common.Select2Item<int> list item.
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class HangHoaDichVuNNDGDTOSelect : Common.Select2Item<int>
    {
        public Nullable<int> TRANG_THAI { get; set; }
        public string MA_PHAN_LOAI_GIA { get; set; }
    }

    public class HangHoaDichVuNNDGDTO
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string TEN_HANG_HOA { get; set; }

        [DataMember]
        public string MA_HANG_HOA { get; set; }

        [DataMember]
        public Nullable<int> TRANG_THAI { get; set; }

        [DataMember]
        public Nullable<int> NGUOI_TAO { get; set; }

        [DataMember]
        public Nullable<DateTime> NGAY_TAO { get; set; }

        /// <summary>
        /// Uses the same field name as PhanLoaiGiaDTO and CauHinhCongKhaiDTO, so the shared value
        /// is a string code rather than an int id.
        /// </summary>
        [DataMember]
        public string MA_PHAN_LOAI_GIA { get; set; }

        [DataMember]
        public Nullable<int> DON_VI_TINH_ID { get; set; }

        [DataMember]
        public string TEN_PHAN_LOAI_GIA { get; set; }

        [DataMember]
        public string TEN_NGUOITAO { get; set; }
    }
}
