/*
 * Carries one record as settable properties, each marked [DataMember] so a DataContractSerializer
 * includes it. The class has no logic and no validation attributes, so the lengths noted beside
 * the properties are not checked by annotation-based validation.
 */
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    #region Using directives used by this template

    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    #endregion Using directives used by this template

    /// <summary>
    /// Description of DonViTinhDTO.
    /// </summary>
    [DataContract]
    [Serializable]
    public class DonViTinhDTO
    {
        #region Properties

        [DataMember]
        public int Id { get; set; } // DONVITINH_ID (Primary key)

        [DataMember]
        public string LOAI_DICHVU_ID { get; set; } // LOAI_DICHVU_ID (length: 10)

        /// <summary>
        /// A string set next to LOAI_DICHVU_ID; nothing in this class links the two, so whoever
        /// fills the DTO must set both.
        /// </summary>
        [DataMember]
        public string RefTitleOfLOAI_DICHVU_ID { get; set; } //length: 255

        [DataMember]
        public string TEN_DON_VI_TINH { get; set; } // TEN_DON_VI_TINH (length: 200)

        [DataMember]
        public string MA_DONVI_TINH { get; set; } // MA_DONVI_TINH (length: 50)

        [DataMember]
        public string GHICHU { get; set; } // GHICHU (length: 50)

        [DataMember]
        public int? TRANGTHAI { get; set; } // TRANGTHAI (length: 1)

        [DataMember]
        public int? NGUOITAO_ID { get; set; } // NGUOITAO_ID

        [DataMember]
        public string TEN_NGUOITAO { get; set; }

        [DataMember]
        public DateTime? NGAYTAO { get; set; } // NGAYTAO

        #endregion Properties
    }
}
