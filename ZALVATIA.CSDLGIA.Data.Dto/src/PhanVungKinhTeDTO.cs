/*
 * Declares PhanVungKinhTeDTO, a [Serializable] data contract holding ids, price bounds, nested
 * LoaiXaDTO and LoaiDoThiDTO lists and an IsError flag. It also declares PhanVungKinhTeDTOSelect,
 * a Select2Item<int> subclass with a nullable TRANG_THAI.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using ZALVATIA.CSDLGIA.Data.Dto.Common;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class PhanVungKinhTeDTOSelect : Select2Item<int>
    {
        public int? TRANG_THAI { get; set; }
    }
    [Serializable]
    [DataContract]
    public class PhanVungKinhTeDTO
    {
        /// <summary>
        /// Both ids are int?, so either may be null, and nothing here keeps them equal.
        /// </summary>
        [DataMember]
        public int? PHANVUNG_KINHTE_ID { get; set; }
        [DataMember]
        public int? Id { get; set; }
        [DataMember]
        [MaxLength(50)]
        public string MA_PHAN_VUNG { get; set; }
        [DataMember]
        [MaxLength(500)]
        public string TEN_PHAN_VUNG { get; set; }
        [DataMember]
        public string MO_TA { get; set; }
        [DataMember]
        public int? TRANG_THAI { get; set; }
        [DataMember]
        public DateTime? NGAY_TAO { get; set; }
        [DataMember]
        public int? NGUOI_TAO { get; set; }
        [DataMember]
        public String TEN_NGUOI_TAO { get; set; }
        /// <summary>
        /// The lists have no initializer, so they are null until a caller assigns them, and code
        /// that reads them must allow for that.
        /// </summary>
        [DataMember]
        public List<LoaiXaDTO> listLoaiXa { get; set; }
        [DataMember]
        public List<LoaiDoThiDTO> listDoThi { get; set; }
        
        [DataMember]
        public decimal? GIA_TOI_THIEU { get; set; }
        [DataMember]
        public decimal? GIA_TOI_DA { get; set; }
        [DataMember]
        public int? BANGGIA_QUYETDINH_ID { get; set; }
        [DataMember]
        public int? LOAI_DAT_ID { get; set; }

        #region import excel
        /// <summary>
        /// IsError is a plain bool, so it is false unless set, and it is serialized like every
        /// other member.
        /// </summary>
        [DataMember]
        public bool IsError { get; set; }
        #endregion
    }
}
