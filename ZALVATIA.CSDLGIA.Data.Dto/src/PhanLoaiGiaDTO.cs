/*
 * PhanLoaiGiaDTO is a data contract record keyed by a string Id, with code, name, note, status and
 * creator fields. PhanLoaiGiaDTOSelect is a list item keyed by string, matching that Id type, and
 * adds TRANG_THAI.
 */
using System;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class PhanLoaiGiaDTOSelect : Common.Select2Item<string>
    {
        public Nullable<int> TRANG_THAI { get; set; }
    }

    [Serializable]
    [DataContract]
    public class PhanLoaiGiaDTO
    {
        /// <summary>
        /// Both this Id and LOAI_DICHVU_ID are strings, so comparing them with the int ids used
        /// elsewhere needs a conversion.
        /// </summary>
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string LOAI_DICHVU_ID { get; set; }

        [DataMember]
        public string RefTitleOfLOAI_DICHVU_ID { get; set; }

        [DataMember]
        public string TEN_PHAN_LOAI_GIA { get; set; }

        [DataMember]
        public string MA_PHAN_LOAI_GIA { get; set; }

        [DataMember]
        public string GHICHU { get; set; }

        [DataMember]
        public Nullable<int> TRANG_THAI { get; set; }

        [DataMember]
        public Nullable<int> NGUOI_TAO { get; set; }

        [DataMember]
        public string TEN_NGUOITAO { get; set; }

        [DataMember]
        public Nullable<DateTime> NGAY_TAO { get; set; }
    }
}
