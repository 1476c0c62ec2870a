/*
 * Builds LINQ expression predicates for an advanced search over LoaiGiaChungDTO from whichever
 * public properties the caller filled. GetPredicates checks each property in turn with the same
 * string-concatenation test to decide whether it is set. It adds a case-insensitive substring test
 * for the text fields and an equality test for the numeric, boolean and date fields. Each
 * expression reads the property through this, so the value used is the one present when the
 * expression is evaluated.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchLoaiGiaChung : IAdvanceSearch<LoaiGiaChungDTO>
    {
        public int ID { get; set; }
        public string LOAI_DICHVU_ID { get; set; }
        public int? LOAIGIA_ID_CHA { get; set; }
        public string MA_LOAIGIA { get; set; }
        public string TEN_LOAIGIA { get; set; }
        public string GHICHU { get; set; }
        public int? STT { get; set; }
        public bool? TRANGTHAI { get; set; }
        public bool? DULIEU_SO { get; set; }
        public int? DULIEU_REF_ID { get; set; }
        public int? NGUOITAO_ID { get; set; }
        public DateTime? NGAYTAO { get; set; }
        public List<Expression<Func<LoaiGiaChungDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<LoaiGiaChungDTO, bool>>>();
            //Noi dung filter
            if (("" + ID) != "")
            {
                // For the int ID the empty check can never fail, so only the value 0 is treated as
                // unset.
                if (("" + ID) != "0")
                {
                    predicates.Add(x => x.ID == this.ID);
                }
            }
            if (("" + LOAI_DICHVU_ID) != "")
            {
                if (("" + LOAI_DICHVU_ID) != "0")
                {
                    predicates.Add(x => (x.LOAI_DICHVU_ID + "").ToLower().IndexOf((this.LOAI_DICHVU_ID.ToLower())) >= 0);
                }
            }
            // For int? values, null gives "" and 0 gives "0", so a parent of either kind adds no
            // criterion.
            if (("" + LOAIGIA_ID_CHA) != "")
            {
                if (("" + LOAIGIA_ID_CHA) != "0")
                {
                    predicates.Add(x => x.LOAIGIA_ID_CHA == this.LOAIGIA_ID_CHA);
                }
            }
            if (("" + MA_LOAIGIA) != "")
            {
                if (("" + MA_LOAIGIA) != "0")
                {
                    // Both sides are lowered and a null column becomes "", so the code matches
                    // when the search text appears anywhere in it, in any case.
                    predicates.Add(x => (x.MA_LOAIGIA + "").ToLower().IndexOf((this.MA_LOAIGIA.ToLower())) >= 0);
                }
            }
            if (("" + TEN_LOAIGIA) != "")
            {
                if (("" + TEN_LOAIGIA) != "0")
                {
                    predicates.Add(x => (x.TEN_LOAIGIA + "").ToLower().IndexOf((this.TEN_LOAIGIA.ToLower())) >= 0);
                }
            }
            if (("" + GHICHU) != "")
            {
                if (("" + GHICHU) != "0")
                {
                    // The note gets the same contains test as the code and name.
                    predicates.Add(x => (x.GHICHU + "").ToLower().IndexOf((this.GHICHU.ToLower())) >= 0);
                }
            }
            if (("" + STT) != "")
            {
                // A sequence number of 0 is treated as unset, the same as null.
                if (("" + STT) != "0")
                {
                    predicates.Add(x => x.STT == this.STT);
                }
            }
            if (("" + TRANGTHAI) != "")
            {
                // For bool? the text is "" for null and "True" or "False" otherwise, never "0". So
                // false is kept as a real criterion and matches only rows whose TRANGTHAI is
                // false.
                if (("" + TRANGTHAI) != "0")
                {
                    predicates.Add(x => x.TRANGTHAI == this.TRANGTHAI);
                }
            }
            if (("" + DULIEU_SO) != "")
            {
                // Same rule as TRANGTHAI: false is a criterion, and only null skips it.
                if (("" + DULIEU_SO) != "0")
                {
                    predicates.Add(x => x.DULIEU_SO == this.DULIEU_SO);
                }
            }
            if (("" + DULIEU_REF_ID) != "")
            {
                if (("" + DULIEU_REF_ID) != "0")
                {
                    predicates.Add(x => x.DULIEU_REF_ID == this.DULIEU_REF_ID);
                }
            }
            if (("" + NGUOITAO_ID) != "")
            {
                if (("" + NGUOITAO_ID) != "0")
                {
                    predicates.Add(x => x.NGUOITAO_ID == this.NGUOITAO_ID);
                }
            }
            if (("" + NGAYTAO) != "")
            {
                // A set DateTime? never prints as "0", so any value is added. The test is exact
                // equality including the time of day, not a same-day match.
                if (("" + NGAYTAO) != "0")
                {
                    predicates.Add(x => x.NGAYTAO == this.NGAYTAO);
                }
            }
            // Returns an empty list when no property is set.
            return predicates;
        }

    }
}
