/*
 * A Select2Item<int> subclass that carries TRANG_THAI, LOAI and CAP, and a data-contract DTO that
 * repeats those fields alongside codes, names, creator details, a pair of optional decimal bounds
 * and further nullable int ids. The DTO also has a non-nullable IsError flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using ZALVATIA.CSDLGIA.Data.Dto.Common;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    #region DTO
    public class LoaiDoThiDTOSelect : Select2Item<int>
    {
        public int? TRANG_THAI { set; get; }
        public int? LOAI { get; set; }
        public int? CAP { get; set; }
    }
    [Serializable, DataContract]
    public class LoaiDoThiDTO
    {
        /// <summary>
        /// Both Id and LOAI_DOTHI_ID are nullable ints and are set independently.
        /// </summary>
        [DataMember]
        public int? Id { get; set; }
        [DataMember]
        public int? LOAI_DOTHI_ID { set; get; }
        [DataMember, MaxLength(50)]
        public string MA_LOAI_DOTHI { get; set; }

        [DataMember, MaxLength(500)]
        public string TEN_LOAI_DOTHI { get; set; }

        [DataMember]
        public int? TRANG_THAI { get; set; }

        [DataMember]
        public int? NGUOI_TAO { get; set; }

        [DataMember]
        public string TEN_NGUOI_TAO { get; set; }

        [DataMember]
        public string MO_TA { get; set; }

        [DataMember]
        public DateTime? NGAY_TAO { get; set; }

        [DataMember]
        public int? CAP { get; set; }

        [DataMember]
        public int? LOAI { get; set; }

        /// <summary>
        /// Nothing here checks that GIA_TOI_DA is at least GIA_TOI_THIEU, and either may be null.
        /// </summary>
        [DataMember]
        public decimal? GIA_TOI_DA { get; set; }

        [DataMember]
        public decimal? GIA_TOI_THIEU { get; set; }

        [DataMember]
        public int? BANGGIA_QUYETDINH_ID { get; set; }

        [DataMember]
        public int? PHANVUNG_KINHTE_ID { get; set; }

        [DataMember]
        public int? LOAI_DAT_ID { get; set; }

        /// <summary>
        /// Not nullable, so it defaults to false and is always serialized.
        /// </summary>
        [DataMember]
        public bool IsError { get; set; }
    }
    #endregion
}
