/*
 * Defines the payload for synchronising a report: a header with area, data source, period, report
 * times, attached Word and PDF file names, creator and approver, plus a list of item rows. Each
 * item row holds raw inputs (item code, LOAI_GIA_ID, GIA_KY_SAU, NGUON_THONG_TIN_ID) and exposes
 * get-only properties derived from them. Only the raw inputs can be filled in, because the derived
 * ones have no setter.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using ZALVATIA.CSDLGIA.Data.Context.Commons.BaoCaoTinhHinhGCTT;
using ZALVATIA.CSDLGIA.Data.Context;
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// Dto BC đồng bộ tình hình GCTT
    /// </summary>
    public class DongBoTinhHinhGCTTDTO
    {
        [DataMember]
        public string DIA_BAN { get; set; }
        [DataMember]
        public string NGUON_SO_LIEU { get; set; }
        [DataMember]
        public int? DINH_KY { get; set; }
        [DataMember]
        public int? THOI_GIAN_BC_1 { get; set; }
        [DataMember]
        public int? THOI_GIAN_BC_2 { get; set; }
        [DataMember]
        public int? THOI_GIAN_BC_NAM { get; set; }
        [DataMember]
        public string FILE_DINH_KEM_WORD { get; set; }
        [DataMember]
        public string FILE_DINH_KEM_PDF { get; set; }
        [DataMember]
        public string NGUOI_TAO { get; set; }
        [DataMember]
        public string NGUOI_DUYET { get; set; }
        [DataMember]
        public List<DongBoBCHangHoaDTO> DS_HHDV_TT { get; set; }
    }

    public class DongBoBCHangHoaDTO
    {
        [DataMember]
        public string BC_MA_HANG_HOA { get; set; }
        [DataMember]
        public int? LOAI_GIA_ID { get; set; }
        [DataMember]
        public decimal? GIA_KY_SAU { get; set; }
        [DataMember]
        public int? NGUON_THONG_TIN_ID { get; set; }
        /// <summary>
        /// Maps LOAI_GIA_ID 1 to 10 and 2 to 5, and any other id, null included, to null. For
        /// example, LOAI_GIA_ID = 2 gives LOAI_GIA = 5.
        /// </summary>
        [DataMember]
        public int? LOAI_GIA
        {
            get
            {
                if (LOAI_GIA_ID == 1)
                {
                    return 10;
                }
                if (LOAI_GIA_ID == 2)
                {
                    return 5;
                }
                return null;
            }
        }
        /// <summary>
        /// Both an empty string and null come out as null, so MA_HHDV is never "".
        /// </summary>
        [DataMember]
        public string MA_HHDV => !string.IsNullOrEmpty(BC_MA_HANG_HOA) ? BC_MA_HANG_HOA : null;
        [DataMember]
        public string DON_VI_TINH { get; set; }
        /// <summary>
        /// Mirrors GIA_KY_SAU exactly, null included.
        /// </summary>
        [DataMember]
        public decimal? GIA_KY_NAY => GIA_KY_SAU != null ? GIA_KY_SAU : null;
        /// <summary>
        /// Conversion is delegated to NguonThongTin.DongBoNguonThongTin. The ?? 0 fallback is never
        /// reached because null is tested first, so a null id yields null without the call.
        /// </summary>
        [DataMember]
        public int? NGUON_THONG_TIN
        {
            get
            {
                if(NGUON_THONG_TIN_ID != null)
                {
                    return NguonThongTin.DongBoNguonThongTin(NGUON_THONG_TIN_ID ?? 0);
                }
                return null;
            }
        }
        [DataMember]
        public string GHI_CHU { get; set; }
    }
}
