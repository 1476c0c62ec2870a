/*
 * Carries either a whole price table or, through the second constructor, a single data cell. A
 * table holds header fields plus its BangGiaCot columns and BangGiaHang rows. Both shapes share
 * one class, so members of the unused shape stay at their defaults. The lists have no initialiser
 * and are null until assigned.
 */
using System;
using System.Collections.Generic;
using ZALVATIA.CSDLGIA.Data.Context;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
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

        /// <summary>
        /// GROUP_COT and isErrorBangGia are non-nullable bools, so they read false unless set.
        /// </summary>
        public bool GROUP_COT { get; set; }

        public List<BangGiaCotDTO> BangGiaCot { get; set; }

        public List<BangGiaHangDTO> BangGiaHang { get; set; }

        public int? DON_VI_TINH_ID { get; set; }

        public string TenDonViTinh { get; set; }
        public bool? LA_KHUNG_GIA { get; set; }


        public bool isErrorBangGia { get; set; }

        public bool? TRANG_THAI_CONG_KHAI { get; set; }

        // Members of one data cell (CH_BANG_GIA_HANG_DULIEU), when this DTO carries a cell.
        public Guid ID { get; set; }
        public Guid? HANG_DULIEU_ID { get; set; }
        public Guid? BANGGIA_HANG_ID { get; set; }
        public Guid? COT_ID { get; set; }
        public Guid? COT_CHA_ID { get; set; }
        public string GIA_TRI { get; set; }
        public string KIEU_GIA_TRI { get; set; }
        public int? LA_COT_GIA_TRI { get; set; }
        public int? STT { get; set; }
        public int? BIEU_MAU_ID { get; set; }
        public bool? LA_CHA { get; set; }
        public string GEOJSON { get; set; }

        public BangGiaDuLieuDTO() { }

        /// <summary>
        /// Copies the cell's identity, position, value and audit fields. ID and CH_BANG_GIA_ID are
        /// non-nullable, so a null source becomes Guid.Empty or 0 rather than null. BANGGIA_HANG_ID
        /// comes from CH_CAU_HINH_GIA_DAT_HANG_NHOM_BANG_GIA_ID, whereas BangGiaDuLieuHang reads
        /// cell.BANG_GIA_HANG_ID. Header fields such as MA_BANG_GIA and TEN_BANG_GIA stay null. A
        /// null cell throws NullReferenceException.
        /// </summary>
        public BangGiaDuLieuDTO(CH_BANG_GIA_HANG_DULIEU cell)
        {
            ID = cell.ID ?? Guid.Empty;
            HANG_DULIEU_ID = cell.HANG_DULIEU_ID;
            BANGGIA_HANG_ID = cell.CH_CAU_HINH_GIA_DAT_HANG_NHOM_BANG_GIA_ID;
            CH_BANG_GIA_ID = cell.CH_BANG_GIA_ID ?? 0;
            NHOM_BANG_GIA_ID = cell.NHOM_BANG_GIA_ID;
            COT_ID = cell.COT_ID;
            COT_CHA_ID = cell.COT_CHA_ID;
            GIA_TRI = cell.GIA_TRI;
            KIEU_GIA_TRI = cell.KIEU_GIA_TRI;
            TRANG_THAI = cell.TRANG_THAI;
            MA_DIA_BAN = cell.MA_DIA_BAN;
            LA_COT_GIA_TRI = cell.LA_COT_GIA_TRI;
            STT = cell.STT;
            BIEU_MAU_ID = cell.BIEU_MAU_ID;
            LA_CHA = cell.LA_CHA;
            VI_TRI = cell.VI_TRI;
            GEOJSON = cell.GEOJSON;
            NGUOI_TAO = cell.NGUOI_TAO;
            NGAY_TAO = cell.NGAY_TAO;
        }
    }
}
