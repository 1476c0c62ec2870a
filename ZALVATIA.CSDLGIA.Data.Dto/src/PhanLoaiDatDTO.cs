/*
 * An empty Select2Item<int> subclass and a data-contract DTO that holds a non-nullable int id and
 * Guid, a nested list of PhanVungKinhTeDTO, and several optional fields; only MA_LOAI_DAT has a
 * length cap.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    #region DTOSelect
    public class PhanLoaiDatDTOSelect : Select2Item<int>
    {
  
    }
    #endregion
    #region DTO
    [Serializable, DataContract]
    public class PhanLoaiDatDTO
    {
        [DataMember]
        public int LOAI_DAT_ID { get; set; }

        /// <summary>
        /// A non-nullable Guid is always written by the serializer and cannot use null to mean
        /// absent.
        /// </summary>
        [DataMember]
        public Guid LOAI_DAT_UID { get; set; }

        [DataMember]
        public string TEN_LOAI_DAT { get; set; }

        [DataMember]
        public int? LOAI_DAT_CHA_ID { get; set; }

        [DataMember, MaxLength(50)]
        public string MA_LOAI_DAT { get; set; }

        [DataMember]
        public string DON_VI_TINH { get; set; }

        [DataMember]
        public int? CAP { get; set; }

        /// <summary>
        /// The list has no initializer, so it stays null until a caller assigns one.
        /// </summary>
        [DataMember]
        public List<PhanVungKinhTeDTO> listPhanVungKT { get; set; }

        [DataMember]
        public string LOAI_KHUNG_GIA { get; set; }

        [DataMember]
        public int BANGGIA_QUYETDINH_ID { get; set; }

        [DataMember]
        public DateTime? NGAY_TAO { get; set; }

        [DataMember]
        public int? NGUOI_TAO { get; set; }
    }
    #endregion
}
