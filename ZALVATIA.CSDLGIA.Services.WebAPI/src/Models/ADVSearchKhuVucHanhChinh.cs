/*
 * Builds filter expressions over KhuVucHanhChinhDTO from the properties a request has set, with
 * one entry per filled field, in the order of the checks below. Each field goes through the same
 * two tests on its text form: an empty result (a null value) or the text "0" leaves the field out.
 * Text fields match by case-insensitive substring and the other fields by equality. When nothing
 * is set, the list comes back empty.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;


namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchKhuVucHanhChinh : IAdvanceSearch<KhuVucHanhChinhDTO>
    {

		public int ID { get; set; }
		public string LOAI_DICHVU_ID { get; set; }
		public int? KHUVUC_DD_ID_CHA { get; set; }
		public string TEN_KHUVUC_DD { get; set; }
		public string GHICHU { get; set; }
		public int? STT { get; set; }
		public int? NGUOITAO_ID { get; set; }
		public DateTime? NGAYTAO { get; set; }
		public string MA_KHUVUC_DD { get; set; }

        public List<Expression<Func<KhuVucHanhChinhDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<KhuVucHanhChinhDTO, bool>>>();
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
            if ((KHUVUC_DD_ID_CHA + "") != "")
            {
                if ((KHUVUC_DD_ID_CHA + "") != "0")
                    predicates.Add(x => x.KHUVUC_DD_ID_CHA == KHUVUC_DD_ID_CHA);
            }
            if ((TEN_KHUVUC_DD + "") != "")
            {
                if ((TEN_KHUVUC_DD + "") != "0")
                    predicates.Add(x => (x.TEN_KHUVUC_DD + "").ToLower().IndexOf(TEN_KHUVUC_DD.ToLower()) >= 0);
            }
            if ((MA_KHUVUC_DD + "") != "")
            {
                if ((MA_KHUVUC_DD + "") != "0")
                    predicates.Add(x => (x.MA_KHUVUC_DD + "").ToLower().IndexOf(MA_KHUVUC_DD.ToLower()) >= 0);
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
            if ((NGUOITAO_ID + "") != "")
            {
                if ((NGUOITAO_ID + "") != "0")
                    predicates.Add(x => x.NGUOITAO_ID == NGUOITAO_ID);
            }
            // Any non-null date renders as non-empty text that is never "0", so it always filters.
            // The equality compares the full value, time of day included.
            if ((NGAYTAO + "") != "")
            {
                if ((NGAYTAO + "") != "0")
                    predicates.Add(x => x.NGAYTAO == NGAYTAO);
            }
            
           

            return predicates;
        }
    }
}
