/*
 * Builds LINQ filter expressions over VatTuVatLieuDTO from the optional search fields and returns
 * them as a list for the caller to apply. Each field adds a filter only if it is set. LOAI_GIA is
 * special: it is parsed around its last "-", and the result picks which TEN_PHAN_LOAI column to
 * match. That parse also overwrites the LOAI_GIA property, so the object's state changes with
 * every call.
 */
using ZALVATIA.CSDLGIA.Data.Dto.HHDVNhaNuocDinhGia;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class VatTuVatLieuAdvanceSearch : IAdvanceSearch<VatTuVatLieuDTO>
    {
        public int ID { get; set; }
        public String HUYEN { get; set; }
        public int? LOAI_VATTU_VATLIEU_XD { get; set; }
        public int? VATTU_VATLIEU_XD { get; set; }
        public decimal? GIA_TU { get; set; }
        public decimal? GIA_DEN { get; set; }
        public int? TRANG_THAI { get; set; }
        public string MA_PHAN_CAP { get; set; }
        public string TEN { get; set; }
        public int? NAM { get; set; }
        public int? QUY { get; set; }

        //Bảng giá tiếp nhận quyết định
        public string BANG_GIA { get; set; }
        public string LOAI_GIA { get; set; }

        public List<Expression<Func<VatTuVatLieuDTO, bool>>> GetPredicates()
        {
            List<Expression<Func<VatTuVatLieuDTO, bool>>> predicates = new List<Expression<Func<VatTuVatLieuDTO, bool>>>();
            if (ID.ToString() != "")
            {
                if (ID.ToString() != "0")
                {
                    predicates.Add(x => x.BANGGIA_QUYETDINH_ID == this.ID);
                }
            }
            // TRANG_THAI and the price bounds are checked only for null, so a value of 0 still
            // filters. QUY and NAM below treat 0 like null.
            if (this.TRANG_THAI != null)
            {
                predicates.Add(x => x.TRANG_THAI == TRANG_THAI);
            }
            if (!String.IsNullOrEmpty(this.TEN))
            {
                // Exact equality on TEN_VAT_LIEU, unlike the prefix match used for MA_PHAN_CAP.
                predicates.Add(x => x.TEN_VAT_LIEU == TEN);
            }
            if (this.QUY != null && this.QUY != 0)
            {
                predicates.Add(x => x.QUY == QUY);
            }
            if (this.NAM != null && this.NAM != 0)
            {
                predicates.Add(x => x.NAM == NAM);
            }
            if (GIA_TU != null)
            {
                predicates.Add(x => x.DON_GIA >= GIA_TU);
            }
            if (GIA_DEN != null)
            {
                predicates.Add(x => x.DON_GIA <= GIA_DEN);
            }
            if (!String.IsNullOrEmpty(this.HUYEN))
            {
                predicates.Add(x => x.MA_DIA_BAN == this.HUYEN);
            }
            if (this.VATTU_VATLIEU_XD != null)
            {
                predicates.Add(x => x.LOAI_VAT_LIEU_XD_ID == VATTU_VATLIEU_XD);
            }
            if (!String.IsNullOrEmpty(this.MA_PHAN_CAP))
            {
                // Prefix match, so a MA_PHAN_CAP value also matches the codes ranked beneath it.
                predicates.Add(x => x.MA_PHAN_CAP.StartsWith(MA_PHAN_CAP));
            }

            //Nếu Bảng giá tiếp nhận quyết định không rỗng
            if (!string.IsNullOrEmpty(BANG_GIA))
            {
                predicates.Add(x => x.LOAI_DICH_VU == BANG_GIA);
            }
            //Nếu Loại giá tiếp nhận quyết định không rỗng
            if (!string.IsNullOrEmpty(LOAI_GIA))
            {
                //Tìm kiếm dấu "-"
                var pos = LOAI_GIA.LastIndexOf("-");
                //Nếu phân loại có phân cấp và phân cấp >=2
                if (pos >= 0)
                {
                    // Keeps only the text after the last "-" and writes it back into the property;
                    // the predicates below read the property, so they compare against this trimmed
                    // value. When "-" is the last character, nothing is cut: "A-" stays "A-". A
                    // second call on the same object parses the already trimmed text again: "A-B"
                    // gives "B" on the first call, and the next call has no "-", so it matches
                    // TEN_PHAN_LOAI_1.
                    LOAI_GIA = pos + 1 < LOAI_GIA.Length ? LOAI_GIA.Substring(pos + 1) : LOAI_GIA;
                }
                // The column is chosen by the character index of the last "-", not by a count of
                // dashes. With no "-", TEN_PHAN_LOAI_1 is used. "-B" (index 0) matches
                // TEN_PHAN_LOAI_2 against "B", "A-B" (index 1) uses TEN_PHAN_LOAI_3, and "AB-C"
                // (index 2) uses TEN_PHAN_LOAI_4. At index 3 or beyond, no LOAI_GIA predicate is
                // added.
                if (pos == -1)
                {
                    predicates.Add(x => x.TEN_PHAN_LOAI_1 == LOAI_GIA);
                }
                else if (pos == 0)
                {
                    predicates.Add(x => x.TEN_PHAN_LOAI_2 == LOAI_GIA);
                }
                else if (pos == 1)
                {
                    predicates.Add(x => x.TEN_PHAN_LOAI_3 == LOAI_GIA);
                }
                else if (pos == 2)
                {
                    predicates.Add(x => x.TEN_PHAN_LOAI_4 == LOAI_GIA);
                }
            }
            return predicates;
        }
    }
}
