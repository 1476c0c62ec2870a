/*
 * Builds LINQ predicates over DuLieuBangGiaDTO rows from optional criteria: SO_QUYET_DINH and
 * TEN_DV_KV_HC as trimmed case-insensitive substrings, an exact NGAY_BAN_HANH, an entry-date range
 * on NGAY_TAO, land type, entering user, effective-period bounds, area codes, VI_TRI and
 * BANG_GIA_DAT_ID. Each check adds at most one predicate. Date lower bounds are cut to the start
 * of their day and upper bounds pushed to its last millisecond, so a range covers whole days.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class BangGiaDuLieuDatSearchDTO : IAdvanceSearch<DuLieuBangGiaDTO>
    {
        public int? ID { get; set; }

        public string MA_TINH { get; set; }

        public string MA_HUYEN { get; set; }

        public string MA_XA { get; set; }

        public DateTime? HIEU_LUC_TU { get; set; }

        public DateTime? HIEU_LUC_DEN { get; set; }

        public string SO_QUYET_DINH { get; set; }

        public DateTime? NGAY_BAN_HANH { get; set; }

        public string TEN_DV_KV_HC { get; set; }

        public int? VI_TRI { get; set; }

        public DateTime? NGAY_NHAP_TU { get; set; }

        public DateTime? NGAY_NHAP_DEN { get; set; }

        public int? LOAI_DAT_ID { get; set; }

        public string LOAI_DICH_VU { get; set; }

        public int? NGUOI_NHAP { get; set; }

        public int? TRANG_THAI { get; set; }

        public int? BANG_GIA_DAT_ID { get; set; }

        public List<Expression<Func<DuLieuBangGiaDTO, bool>>> GetPredicates()
        {
            List<Expression<Func<DuLieuBangGiaDTO, bool>>> predicates = new List<Expression<Func<DuLieuBangGiaDTO, bool>>>();

            // Both sides are trimmed and lowercased, so surrounding spaces and letter case don't
            // affect the match.
            if (!string.IsNullOrEmpty(SO_QUYET_DINH))
            {
                predicates.Add(x => x.SO_QUYET_DINH.Trim().ToLower().Contains(SO_QUYET_DINH.Trim().ToLower()));
            }

            if (!string.IsNullOrEmpty(TEN_DV_KV_HC))
            {
                predicates.Add(x => x.TEN_DV_KV_HC.Trim().ToLower().Contains(TEN_DV_KV_HC.Trim().ToLower()));
            }

            // Exact equality, so a time part must match too.
            if (NGAY_BAN_HANH != null)
            {
                predicates.Add(x => x.NGAY_BAN_HANH == NGAY_BAN_HANH);
            }

            if (NGAY_NHAP_TU != null)
            {
                // Truncated to midnight so records from any time on the start day pass.
                var ngayTu = NGAY_NHAP_TU.Value.Date;
                predicates.Add(x => x.NGAY_TAO >= ngayTu);
            }

            if (NGAY_NHAP_DEN != null)
            {
                var ngayDen = NGAY_NHAP_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAY_TAO <= ngayDen);
            }

            if (LOAI_DAT_ID != null)
            {
                predicates.Add(x => x.LOAI_DAT_ID == LOAI_DAT_ID);
            }

            // A user ID of 0 counts as no filter.
            if (NGUOI_NHAP != null && NGUOI_NHAP != 0)
            {
                predicates.Add(x => x.NGUOI_TAO == NGUOI_NHAP);
            }

            if (HIEU_LUC_TU != null)
            {
                var hieuLucTu = HIEU_LUC_TU.Value.Date;
                // A row passes when each effective bound it has is on or after the start date:
                // only HIEU_LUC_TU, only HIEU_LUC_DEN, or both must pass; rows with neither bound
                // never match.
                predicates.Add(x => ((x.HIEU_LUC_TU != null) && (x.HIEU_LUC_DEN == null) && x.HIEU_LUC_TU >= hieuLucTu) || ((x.HIEU_LUC_DEN != null) && (x.HIEU_LUC_TU == null) && x.HIEU_LUC_DEN >= hieuLucTu) || ((x.HIEU_LUC_TU != null) && (x.HIEU_LUC_DEN != null) && (x.HIEU_LUC_TU >= hieuLucTu && x.HIEU_LUC_DEN >= hieuLucTu)));
            }
            if (HIEU_LUC_DEN != null)
            {
                var hieuLucDen = HIEU_LUC_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                // Mirror test against the end of the chosen day; with both filters, each bound a
                // row has must lie in range, e.g. a row effective from day 3 with no end passes a
                // day 1 to day 5 search, while day 3 to day 9 fails.
                predicates.Add(x => ((x.HIEU_LUC_TU != null) && (x.HIEU_LUC_DEN == null) && x.HIEU_LUC_TU <= hieuLucDen) || ((x.HIEU_LUC_DEN != null) && (x.HIEU_LUC_TU == null) && x.HIEU_LUC_DEN <= hieuLucDen) || ((x.HIEU_LUC_TU != null) && (x.HIEU_LUC_DEN != null) && (x.HIEU_LUC_TU <= hieuLucDen && x.HIEU_LUC_DEN <= hieuLucDen)));
            }

            // Only null or empty is skipped; a whitespace-only code still adds an equality filter.
            if (!string.IsNullOrEmpty(MA_TINH))
            {
                predicates.Add(x => x.MA_TINH == MA_TINH);
            }

            if (!string.IsNullOrEmpty(MA_HUYEN))
            {
                predicates.Add(x => x.MA_HUYEN == MA_HUYEN);
            }

            if (!string.IsNullOrEmpty(MA_XA))
            {
                predicates.Add(x => x.MA_XA == MA_XA);
            }

            if (VI_TRI != null)
            {
                predicates.Add(x => x.VI_TRI == VI_TRI);
            }

            if (BANG_GIA_DAT_ID != null)
            {
                predicates.Add(x => x.BANG_GIA_DAT_ID == BANG_GIA_DAT_ID);
            }

            return predicates;
        }

    }
}
