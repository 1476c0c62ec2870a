/*
 * Turns a VungDatDTO search request into filter expressions, with one entry per property that
 * holds a usable value, checked in the order below. Each property is first concatenated with "",
 * and a result that is empty or "0" means no filter, so null and zero both count as unset. String
 * fields match by case-insensitive substring, and the rest match exactly.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;


namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchVungDat : IAdvanceSearch<VungDatDTO>
    {

		public int ID { get; set; }
		public int? NHOM_ID { get; set; }
		public string MA_VUNG { get; set; }
		public string TEN_VUNG { get; set; }
		public string GHICHU { get; set; }
		public int? STT { get; set; }
		public bool? TRANGTHAI { get; set; }
		public int? NGUOITAO_ID { get; set; }
		public DateTime? NGAYTAO { get; set; }

        public List<Expression<Func<VungDatDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<VungDatDTO, bool>>>();
            if ((ID + "") != "")
            {
                if ((ID + "") != "0")
                    predicates.Add(x => x.ID == ID);
            }
            if ((NHOM_ID + "") != "")
            {
                // NHOM_ID 3 adds x.NHOM_ID == 3, while null gives "" and 0 gives "0", and both of
                // these skip the filter.
                if ((NHOM_ID + "") != "0")
                    predicates.Add(x => x.NHOM_ID == NHOM_ID);
            }
            if ((MA_VUNG + "") != "")
            {
                if ((MA_VUNG + "") != "0")
                    predicates.Add(x => (x.MA_VUNG + "").ToLower().IndexOf(MA_VUNG.ToLower()) >= 0);
            }
            if ((TEN_VUNG + "") != "")
            {
                if ((TEN_VUNG + "") != "0")
                    predicates.Add(x => (x.TEN_VUNG + "").ToLower().IndexOf(TEN_VUNG.ToLower()) >= 0);
            }
            if ((GHICHU + "") != "")
            {
                // GHICHU + "" turns null into "". x.GHICHU is padded the same way inside the
                // lambda, so a null column compares as empty text.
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
                // Unlike the int fields, a non-null TRANGTHAI always filters, because "False" is
                // not "0".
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
