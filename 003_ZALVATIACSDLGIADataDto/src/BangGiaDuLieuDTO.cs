using System;
using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    /// <summary>
    /// One configurable price table with its header columns and data rows carried together for
    /// display or entry.
    /// </summary>
    public class BangGiaDuLieuDTO
    {
        public int CH_BANG_GIA_ID { get; set; }

        public string MA_BANG_GIA { get; set; }

        public string TEN_BANG_GIA { get; set; }

        public int? FORM_NHAP_ID { get; set; }

        public int? TRANG_THAI { get; set; }

        public string MA_TINH { get; set; }

        public string MA_HUYEN { get; set; }

        public string MA_XA { get; set; }

        public string TEN_TINH { get; set; }

        public string TEN_HUYEN { get; set; }

        public string FULL_TEN_DIA_BAN { get; set; }

        public int? NGUOI_TAO { get; set; }

        public int? VI_TRI { get; set; }

        public DateTime? NGAY_TAO { get; set; }

        public Guid? NHOM_BANG_GIA_ID { get; set; }

        public string LOAI_DICH_VU { get; set; }

        public int? LOAI_DAT_ID { get; set; }

        public string MA_DIA_BAN { get; set; }

        public bool GROUP_COT { get; set; }

        /// <summary>
        /// Columns and rows are linked by COT_ID in each row cell, so both lists must describe the
        /// same table.
        /// </summary>
        public List<BangGiaCotDTO> BangGiaCot { get; set; }

        public List<BangGiaHangDTO> BangGiaHang { get; set; }

        public int? DON_VI_TINH_ID { get; set; }

        public string TenDonViTinh { get; set; }
        public bool? LA_KHUNG_GIA { get; set; }


        /// <summary>
        /// Flag set on the whole table, separate from the per-row isError on BangGiaHangDTO.
        /// </summary>
        public bool isErrorBangGia { get; set; }

        public bool? TRANG_THAI_CONG_KHAI { get; set; }
    }
}
