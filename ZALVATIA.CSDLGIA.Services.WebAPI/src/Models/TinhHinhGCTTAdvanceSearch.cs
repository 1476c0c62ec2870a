/*
 * Builds the filter list for searching TinhHinhGCTTDTO report records, adding one expression per
 * criterion that has a value. Text criteria match by substring, ignoring case and surrounding
 * spaces, while codes, statuses and people match by equality. Date criteria are widened to whole
 * days: a from-date starts at midnight and a to-date ends at the last millisecond of its day.
 * NGUOI_NHAP is matched against the record's NGUOI_TAO, and the NGAY_NHAP range against NGAY_TAO.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class TinhHinhGCTTAdvanceSearch : IAdvanceSearch<TinhHinhGCTTDTO>
    {
        public int? ID { get; set; }
        public string TEN_BAO_CAO { get; set; }
        public string KY_HIEU_TEP { get; set; }

        public string MA_LINHVUC_CHUYENNGANH { get; set; }

        public DateTime? HIEU_LUC_TU { get; set; }

        public DateTime? HIEU_LUC_DEN { get; set; }

        public DateTime? NGAY_NHAP_TU { get; set; }

        public DateTime? NGAY_NHAP_DEN { get; set; }

        public DateTime? NGAY_GUI_TU { get; set; }

        public DateTime? NGAY_GUI_DEN { get; set; }

        public int? NGUOI_NHAP { get; set; }

        public int? NGUOI_GUI { get; set; }

        public int? TRANG_THAI { get; set; }

        public int? BANG_GIA_THANG { get; set; }

        public int? NAM { get; set; }

        public List<Expression<Func<TinhHinhGCTTDTO, bool>>> GetPredicates()
        {
            var expressions = new List<Expression<Func<TinhHinhGCTTDTO, bool>>>();

            // A null ID prints as an empty string and 0 prints as "0", so both leave the list
            // without an ID filter.
            if ((ID.ToString() ?? "") != "")
            {
                if ((ID.ToString() ?? "") != "0")
                {
                    expressions.Add(x => x.Id == ID);
                }
            }

            if (!String.IsNullOrEmpty(TEN_BAO_CAO))
            {
                // Both sides are trimmed and lower-cased, so " Gia " matches "Bang GIA quy". An
                // input of spaces only passes the empty check, trims to empty, and is then
                // contained in every non-null name.
                expressions.Add(x => x.TEN_BAO_CAO.Trim().ToLower().Contains(TEN_BAO_CAO.Trim().ToLower()));
            }

            if (!string.IsNullOrEmpty(KY_HIEU_TEP))
            {
                expressions.Add(x => x.KY_HIEU_TEP.Trim().ToLower().Contains(KY_HIEU_TEP.Trim().ToLower()));
            }

            if (!string.IsNullOrEmpty(MA_LINHVUC_CHUYENNGANH))
            {
                expressions.Add(x => x.MA_LINHVUC_CHUYENNGANH == MA_LINHVUC_CHUYENNGANH);
            }

            if (NGAY_NHAP_TU.HasValue)
            {
                // The date is copied to a local before the lambda, so the bound is fixed at this
                // call; 15:30 on a day becomes 00:00 of that day.
                DateTime ngayTu = (DateTime)NGAY_NHAP_TU;
                ngayTu = ngayTu.Date;
                expressions.Add(x => x.NGAY_TAO >= ngayTu);
            }

            if (NGAY_NHAP_DEN.HasValue)
            {
                DateTime ngayDen = (DateTime)NGAY_NHAP_DEN;
                // Moving to the next midnight and stepping back 1 ms makes the bound include the
                // whole day: any time on day D becomes D 23:59:59.999.
                ngayDen = ngayDen.AddDays(1).Date;
                ngayDen = ngayDen.AddMilliseconds(-1);
                expressions.Add(x => x.NGAY_TAO <= ngayDen);
            }

            if (NGAY_GUI_TU.HasValue)
            {
                DateTime ngayTu = (DateTime)NGAY_GUI_TU;
                ngayTu = ngayTu.Date;
                expressions.Add(x => x.NGAY_GUI >= ngayTu);
            }

            if (NGAY_GUI_DEN.HasValue)
            {
                DateTime ngayDen = (DateTime)NGAY_GUI_DEN;
                ngayDen = ngayDen.AddDays(1).Date;
                ngayDen = ngayDen.AddMilliseconds(-1);
                expressions.Add(x => x.NGAY_GUI <= ngayDen);
            }

            if (TRANG_THAI != null)
            {
                // Unlike NGUOI_GUI and NGUOI_NHAP below, a TRANG_THAI of 0 is a real filter, as is
                // 0 for BANG_GIA_THANG and NAM.
                expressions.Add(x => x.TRANG_THAI == TRANG_THAI);
            }

            if (HIEU_LUC_TU.HasValue)
            {
                DateTime ngayTu = (DateTime)HIEU_LUC_TU;
                ngayTu = ngayTu.Date;
                // Keeps records that start on or after the day, plus records already in effect on
                // it. For a from-day D, a record running D-5 to D+5 passes and one ending D-1 does
                // not. A record that started before D and has no end date fails both branches.
                expressions.Add(x => x.HIEU_LUC_TU >= ngayTu
                                        || (ngayTu >= x.HIEU_LUC_TU && x.HIEU_LUC_DEN >= ngayTu));
                
            }

            if (HIEU_LUC_DEN.HasValue)
            {
                DateTime ngayDen = (DateTime)HIEU_LUC_DEN;
                ngayDen = ngayDen.AddDays(1).Date;
                ngayDen = ngayDen.AddMilliseconds(-1);
                expressions.Add(x => x.HIEU_LUC_DEN <= ngayDen);
            }

            if (NGUOI_GUI != null)
            {
                // A value of 0 means no sender filter, the same as null; NGUOI_NHAP below follows
                // the same rule.
                if (NGUOI_GUI != 0)
                {
                    expressions.Add(x => x.NGUOI_GUI == NGUOI_GUI);
                }
            }

            if (NGUOI_NHAP != null)
            {
                if (NGUOI_NHAP != 0)
                {
                    expressions.Add(x => x.NGUOI_TAO == NGUOI_NHAP);
                }
            }


            if (BANG_GIA_THANG != null)
            {
                expressions.Add(x => x.BANG_GIA_THANG == BANG_GIA_THANG);
            }

            if (NAM != null)
            {
                expressions.Add(x => x.NAM == NAM);
            }

            return expressions;
        }
    }
}
