/*
 * Row-level price table types. BangGiaHangDTO holds one row with its parent link, its order and a
 * list of BangGiaDuLieuHang cells. Each cell can be built from a CH_BANG_GIA_HANG_DULIEU entity.
 */
using System;
using System.Collections.Generic;
using ZALVATIA.CSDLGIA.Data.Context;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class BangGiaHangDTO
    {
        public int? CH_BANG_GIA_ID { get; set; }
        public bool? LA_CHA { get; set; }
        public Guid? BANG_GIA_HANG_CHA_ID { get; set; }
        public Guid BANG_GIA_HANG_ID { get; set; }
        public int? STT { get; set; }
        public int? NGUOI_TAO { get; set; }
        public DateTime? NGAY_TAO { get; set; }
        public string MA_DIA_BAN { get; set; }
        /// <summary>
        /// DuLieuBangGia has no initialiser and stays null until assigned.
        /// </summary>
        public List<BangGiaDuLieuHang> DuLieuBangGia { get; set; }
        public bool isError { get; set; }
        /// <summary>
        /// BANGGIA_HANG_ID and BANG_GIA_HANG_ID are two independent non-nullable Guids; setting one
        /// does not change the other.
        /// </summary>
        public Guid BANGGIA_HANG_ID { get; set; }
        public int? BANGGIA_ID { get; set; }
    }

    public class BangGiaDuLieuHang
    {
        public Guid? HANG_DULIEU_ID { get; set; }
        public Guid? BANG_GIA_HANG_ID { get; set; }
        public Guid? COT_ID { get; set; }
        public Guid? COT_CHA_ID { get; set; }
        public int? LA_COT_GIA_TRI { get; set; }
        public string GIA_TRI { get; set; }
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

        public BangGiaDuLieuHang() { }

        /// <summary>
        /// Copies twelve entity fields, taking BANG_GIA_HANG_ID from cell.BANG_GIA_HANG_ID rather
        /// than the CH_CAU_HINH id that BangGiaDuLieuDTO uses. GIA_TRI_OLD, TEN_DV_KV_HC, HE_SO,
        /// LA_COT_CHA, BANGGIA_QUYETDINH_ID and COMPONENT_NAME stay null. A null cell throws
        /// NullReferenceException.
        /// </summary>
        public BangGiaDuLieuHang(CH_BANG_GIA_HANG_DULIEU cell)
        {
            HANG_DULIEU_ID = cell.HANG_DULIEU_ID;
            BANG_GIA_HANG_ID = cell.BANG_GIA_HANG_ID;
            COT_ID = cell.COT_ID;
            COT_CHA_ID = cell.COT_CHA_ID;
            LA_COT_GIA_TRI = cell.LA_COT_GIA_TRI;
            GIA_TRI = cell.GIA_TRI;
            NGAY_TAO = cell.NGAY_TAO;
            NGUOI_TAO = cell.NGUOI_TAO;
            KIEU_GIA_TRI = cell.KIEU_GIA_TRI;
            VI_TRI = cell.VI_TRI;
            LA_CHA = cell.LA_CHA;
            CH_BANG_GIA_ID = cell.CH_BANG_GIA_ID;
        }
    }
}
