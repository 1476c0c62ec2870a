/*
 * Collects filter expressions over LoaiChiTieuChungDTO from whichever search properties a caller
 * has filled in. Every property first goes through a text test: null becomes "" and is skipped,
 * and a value whose text is "0" is skipped too. This makes 0 act as "any" for the integer fields.
 * Strings filter by case-insensitive substring and the other types by equality, and the list keeps
 * the order of the checks below.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;


namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchLoaiChiTieuChung : IAdvanceSearch<LoaiChiTieuChungDTO>
    {

		public int ID { get; set; }
		public string LOAI_DICHVU_ID { get; set; }
		/// <summary>
		/// Left null, this property adds no filter, and GetPredicates also treats 0 as unset.
		/// </summary>
		public int? NHOM_CHITIEU_ID { get; set; }
		public int? LOAI_CHITIEU_ID_CHA { get; set; }
		public string MA_LOAI_CHITIEU { get; set; }
		public string TEN_LOAI_CHITIEU { get; set; }
		public string GHICHU { get; set; }
		public int? STT { get; set; }
		public bool? TRANGTHAI { get; set; }
		public int? NGUOITAO_ID { get; set; }
		public DateTime? NGAYTAO { get; set; }

        public List<Expression<Func<LoaiChiTieuChungDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<LoaiChiTieuChungDTO, bool>>>();
            if ((ID + "") != "")
            {
                if ((ID + "") != "0")
                    predicates.Add(x => x.ID == ID);
            }
            if ((LOAI_DICHVU_ID + "") != "")
            {
                if ((LOAI_DICHVU_ID + "") != "0")
                    predicates.Add(x => (x.LOAI_DICHVU_ID + "").ToLower().IndexOf(LOAI_DICHVU_ID.ToLower()) >= 0);
            }
            // For an int? the text is "" when null and "0" when zero, and both are skipped, so
            // NHOM_CHITIEU_ID 5 adds x.NHOM_CHITIEU_ID == 5 while 0 adds nothing.
            if ((NHOM_CHITIEU_ID + "") != "")
            {
                if ((NHOM_CHITIEU_ID + "") != "0")
                    predicates.Add(x => x.NHOM_CHITIEU_ID == NHOM_CHITIEU_ID);
            }
            if ((LOAI_CHITIEU_ID_CHA + "") != "")
            {
                if ((LOAI_CHITIEU_ID_CHA + "") != "0")
                    predicates.Add(x => x.LOAI_CHITIEU_ID_CHA == LOAI_CHITIEU_ID_CHA);
            }
            if ((MA_LOAI_CHITIEU + "") != "")
            {
                // Because of the check above, the search text "0" adds no filter, just as an empty
                // one does.
                if ((MA_LOAI_CHITIEU + "") != "0")
                    predicates.Add(x => (x.MA_LOAI_CHITIEU + "").ToLower().IndexOf(MA_LOAI_CHITIEU.ToLower()) >= 0);
            }
            if ((TEN_LOAI_CHITIEU + "") != "")
            {
                if ((TEN_LOAI_CHITIEU + "") != "0")
                    predicates.Add(x => (x.TEN_LOAI_CHITIEU + "").ToLower().IndexOf(TEN_LOAI_CHITIEU.ToLower()) >= 0);
            }
            if ((GHICHU + "") != "")
            {
                if ((GHICHU + "") != "0")
                    predicates.Add(x => (x.GHICHU + "").ToLower().IndexOf(GHICHU.ToLower()) >= 0);
            }
            if ((STT + "") != "")
            {
                if ((STT + "") != "0")
                    predicates.Add(x => x.STT == STT);
            }
            if ((TRANGTHAI + "") != "")
            {
                // TRANGTHAI renders as "True" or "False", never "0", so any non-null value
                // filters, false included.
                if ((TRANGTHAI + "") != "0")
                    predicates.Add(x => x.TRANGTHAI == TRANGTHAI);
            }
            if ((NGUOITAO_ID + "") != "")
            {
                if ((NGUOITAO_ID + "") != "0")
                    predicates.Add(x => x.NGUOITAO_ID == NGUOITAO_ID);
            }
            if ((NGAYTAO + "") != "")
            {
                if ((NGAYTAO + "") != "0")
                    predicates.Add(x => x.NGAYTAO == NGAYTAO);
            }
            
           

            return predicates;
        }
    }
}
