/*
 * Data-contract DTO whose DataAnnotations mark ID as the key and make LOAI_DICHVU_ID, MA_DIA_BAN
 * and TEN_CAUHINH required with length caps. Each RefTitleOf field sits beside the value it is
 * named after and has no validation of its own.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using ZALVATIA.CSDLGIA.Data.Dto.Common;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    #region DTOSelect
    public class CauHinhNhapLieuDTOSelect : Select2Item<int>
    {

    }
    #endregion
    #region DTO
    [Serializable, DataContract]
    public class CauHinhNhapLieuDTO
    {
        /// <summary>
        /// Required cannot reject a non-nullable int, so an unset ID of 0 still passes validation.
        /// </summary>
        [DataMember, Key, Required]
        public int ID { get; set; }

        /// <summary>
        /// Required also rejects an empty or whitespace-only string, and an 11-character value
        /// fails MaxLength(10).
        /// </summary>
        [DataMember, Required, MaxLength(10)]
        public string LOAI_DICHVU_ID { get; set; }

        [DataMember]
        public string RefTitleOfLOAI_DICHVU_ID { get; set; }

        [DataMember, Required, MaxLength(50)]
        public string MA_DIA_BAN { get; set; }

        [DataMember]
        public string RefTitleOfMA_DIA_BAN { get; set; }

        [DataMember]
        public DateTime? NGAY_BATDAU { get; set; }

        /// <summary>
        /// Both dates are optional, and nothing here checks that the end comes after the start.
        /// </summary>
        [DataMember]
        public DateTime? NGAY_KETTHUC { get; set; }

        [DataMember, Required, MaxLength(500)]
        public string TEN_CAUHINH { get; set; }

        [DataMember]
        public bool? TRANGTHAI { get; set; }

        [DataMember]
        public int? NGUOITAO_ID { get; set; }

        [DataMember]
        public string RefTitleOfNGUOITAO_ID { get; set; }

        [DataMember]
        public DateTime? NGAYTAO { get; set; }


    }
    #endregion
}
