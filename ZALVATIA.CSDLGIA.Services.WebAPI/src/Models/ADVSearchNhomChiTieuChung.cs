/*
 * Maps the fields of a search request for NhomChiTieuChungDTO records onto a list of filter
 * expressions. A field adds an entry only when its text form is neither empty nor "0", so null
 * strings, null numbers and zero numbers are all left out. String fields test whether the record's
 * value contains the search text, ignoring case, and the remaining fields test for equality. The
 * expressions read the property values as they stand when they are evaluated.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;


namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchNhomChiTieuChung : IAdvanceSearch<NhomChiTieuChungDTO>
    {

		public int ID { get; set; }
		public string LOAI_DICHVU_ID { get; set; }
		public int? NHOM_CHITIEU_ID_CHA { get; set; }
		public string MA_NHOM_CHITIEU { get; set; }
		public string TEN_NHOM_CHITIEU { get; set; }
		public string GHICHU { get; set; }
		public int? STT { get; set; }
		public bool? TRANGTHAI { get; set; }
		public int? DONVITINH_ID { get; set; }
		public string TEN_COT_KVHC { get; set; }
		public int? NGUOITAO_ID { get; set; }
		public DateTime? NGAYTAO { get; set; }

        /// <summary>
        /// A new list is built on each call. With no property set, or only zeros, nulls and empty
        /// strings, the list is empty.
        /// </summary>
        public List<Expression<Func<NhomChiTieuChungDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<NhomChiTieuChungDTO, bool>>>();
            // ID is a plain int, so its text is never empty and only the "0" test decides: the
            // default 0 leaves ID unfiltered.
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
            if ((NHOM_CHITIEU_ID_CHA + "") != "")
            {
                if ((NHOM_CHITIEU_ID_CHA + "") != "0")
                    predicates.Add(x => x.NHOM_CHITIEU_ID_CHA == NHOM_CHITIEU_ID_CHA);
            }
            if ((MA_NHOM_CHITIEU + "") != "")
            {
                if ((MA_NHOM_CHITIEU + "") != "0")
                    predicates.Add(x => (x.MA_NHOM_CHITIEU + "").ToLower().IndexOf(MA_NHOM_CHITIEU.ToLower()) >= 0);
            }
            if ((TEN_NHOM_CHITIEU + "") != "")
            {
                if ((TEN_NHOM_CHITIEU + "") != "0")
                    predicates.Add(x => (x.TEN_NHOM_CHITIEU + "").ToLower().IndexOf(TEN_NHOM_CHITIEU.ToLower()) >= 0);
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
                if ((TRANGTHAI + "") != "0")
                    predicates.Add(x => x.TRANGTHAI == TRANGTHAI);
            }
            // As with the other int? fields, a DONVITINH_ID of null or 0 adds nothing, and 12 adds
            // an exact match on 12.
            if ((DONVITINH_ID + "") != "")
            {
                if ((DONVITINH_ID + "") != "0")
                    predicates.Add(x => x.DONVITINH_ID == DONVITINH_ID);
            }
            // Searching "Ab" keeps a row whose value is "xaby", and a null column becomes "" so it
            // never matches a non-empty search.
            if ((TEN_COT_KVHC + "") != "")
            {
                if ((TEN_COT_KVHC + "") != "0")
                    predicates.Add(x => (x.TEN_COT_KVHC + "").ToLower().IndexOf(TEN_COT_KVHC.ToLower()) >= 0);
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
