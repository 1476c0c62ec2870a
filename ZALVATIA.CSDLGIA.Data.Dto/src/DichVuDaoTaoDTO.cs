/*
 * Declares several Select2Item subclasses with extra fields, and the DichVuDaoTao price-row
 * payload. Select2ItemData and Select2ItemString type TRANG_THAI as int?, while Select2ItemDataDTO
 * types it as bool?, so the same name has different types across these classes.
 * DichVuDaoTaoDTOSelect adds nothing. The row pairs CAP_HOC_ID with its display name and a HOC_PHI
 * amount, links to a decision through BANGGIA_QUYETDINH_ID with a validity window, and places it
 * by DIA_BAN text plus MA_DIA_BAN, MA_TINH, MA_HUYEN and MA_XA codes.
 */
using ZALVATIA.CSDLGIA.Data.Context.Commons;
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class Select2ItemData: Select2Item<int>
    {
        public int? TRANG_THAI { get; set; }
        public int? LOAI_DOANH_NGHIEP { get; set; }
        public string MA_TINH { get; set; }
        public int? BC_LOAI_HANG_HOA_ID { get; set; }
        public string MA_HANG_HOA { get; set; }
    }
    public class Select2ItemDataDTO : Select2Item<int>
    {
        public bool? TRANG_THAI { get; set; }
        public int? CAP { get; set; }
        public int? MA_DIA_BAN_CHA { get; set; }
    }
    /// <summary>
    /// Keyed by string instead of int.
    /// </summary>
    public class Select2ItemString : Select2Item<string>
    {
        public int? TRANG_THAI { get; set; }
    }
    public class DichVuDaoTaoDTOSelect : Select2Item<int>
    {
    }

    [Serializable]
    [DataContract(IsReference = true)]
    public class DichVuDaoTaoDTO
    {
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// Non-nullable, so an absent value reads 0 rather than null.
        /// </summary>
        [DataMember]
        public int DULIEU_BANGGIA_ID { get; set; }
        [DataMember]
        public int? CAP_HOC_ID { get; set; }
        [DataMember]
        public string TEN_CAP_HOC { get; set; }
        [DataMember]
        public string DIA_BAN { get; set; }
        [DataMember]
        public decimal? HOC_PHI { get; set; }
        [DataMember]
        public string MA_DIA_BAN { get; set; }
        [DataMember]
        public string MA_TINH { get; set; }
        [DataMember]
        public string MA_HUYEN { get; set; }
        [DataMember]
        public string MA_XA { get; set; }
        [DataMember]
        public DateTime? HIEU_LUC_TU { get; set; }
        [DataMember]
        public DateTime? HIEU_LUC_DEN { get; set; }
        [DataMember]
        public int? NGUOI_TAO { get; set; }
        [DataMember]
        public DateTime? NGAY_TAO { get; set; }
        [DataMember]
        public int? BANGGIA_QUYETDINH_ID { get; set; }
        [DataMember]
        public int? TRANG_THAI_QD { get; set; }
        [DataMember]
        public int? DON_VI_ID { get; set; }
        [DataMember]
        public string TEN_DICH_VU { get; set; }
        // lỗi import
        [DataMember]
        public bool isError { get; set; }
        /// <summary>
        /// Both stay at their defaults (false and null) until a row is marked as failed.
        /// </summary>
        [DataMember]
        public string message { get; set; }
    }
}
