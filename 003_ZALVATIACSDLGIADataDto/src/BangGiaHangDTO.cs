using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// One row of a price table. BANG_GIA_HANG_CHA_ID refers to another row's BANG_GIA_HANG_ID,
    /// which lets rows nest.
    /// </summary>
    public class BangGiaHangDTO
    {
        public int? CH_BANG_GIA_ID { get; set; }
        public bool? LA_CHA { get; set; }
        public Guid? BANG_GIA_HANG_CHA_ID { get; set; }
        /// <summary>
        /// Non-nullable here, unlike the parent id, so every row carries an id that its cells can
        /// point back to.
        /// </summary>
        public Guid BANG_GIA_HANG_ID { get; set; }
        public int? STT { get; set; }
        public int? NGUOI_TAO { get; set; }
        public DateTime? NGAY_TAO { get; set; }
        public string MA_DIA_BAN { get; set; }
        public List<BangGiaDuLieuHang> DuLieuBangGia { get; set; }
        public bool isError { get; set; }
    }

    /// <summary>
    /// One cell of a row, tied to its row by BANG_GIA_HANG_ID and to its column by COT_ID.
    /// </summary>
    public class BangGiaDuLieuHang
    {
        public Guid? HANG_DULIEU_ID { get; set; }
        public Guid? BANG_GIA_HANG_ID { get; set; }
        public Guid? COT_ID { get; set; }
        public Guid? COT_CHA_ID { get; set; }
        public int? LA_COT_GIA_TRI { get; set; }
        public string GIA_TRI { get; set; }
        /// <summary>
        /// Keeps the previous GIA_TRI next to the current one, so both values travel together.
        /// </summary>
        public string GIA_TRI_OLD { get; set; }
        public string TEN_DV_KV_HC { get; set; }
        public decimal? HE_SO { get; set; }
        public DateTime? NGAY_TAO { get; set; }
        public int? NGUOI_TAO { get; set; }
        public string KIEU_GIA_TRI { get; set; }
        public int? VI_TRI { get; set; }
        public bool? LA_CHA { get; set; }
        public bool? LA_COT_CHA { get; set; }
        public int? BANGGIA_QUYETDINH_ID { get; set; }
        public string COMPONENT_NAME { get; set; }
        public int? CH_BANG_GIA_ID { get; set; }

    }
}
