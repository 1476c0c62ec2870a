/*
 * Turns the filled-in fields of a search form into filter expressions over DoanhNghiepBDSDTO, with
 * one entry for each field that holds a value. Text fields become case-insensitive substring
 * tests, and the other fields become equality tests. The lambdas read the properties through this
 * object, so changing a property after GetPredicates returns still changes what the stored
 * expression tests.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;


namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchDoanhNghiepBDS : IAdvanceSearch<DoanhNghiepBDSDTO>
    {

		public int ID { get; set; }
		
		public string MA_DIA_BAN { get; set; }
		public string TEN_DOANHNGHIEP { get; set; }		
		public bool? TRANGTHAI { get; set; }
		public int? NGUOITAO_ID { get; set; }
		public DateTime? NGAYTAO { get; set; }

        public List<Expression<Func<DoanhNghiepBDSDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<DoanhNghiepBDSDTO, bool>>>();
            // An int plus "" is never empty, so only the inner test matters: ID 0 adds nothing,
            // and ID 7 adds x.ID == 7.
            if ((ID + "") != "")
            {
                if ((ID + "") != "0")
                    predicates.Add(x => x.ID == ID);
            }
            if ((MA_DIA_BAN + "") != "")
            {
                if ((MA_DIA_BAN + "") != "0")
                    predicates.Add(x => (x.MA_DIA_BAN + "").ToLower().IndexOf(MA_DIA_BAN.ToLower()) >= 0);
            }
            if ((TEN_DOANHNGHIEP + "") != "")
            {
                if ((TEN_DOANHNGHIEP + "") != "0")
                    predicates.Add(x => (x.TEN_DOANHNGHIEP + "").ToLower().IndexOf(TEN_DOANHNGHIEP.ToLower()) >= 0);
            }          
            // Null gives "" and is skipped, while true and false become "True" and "False", so
            // either one filters.
            if ((TRANGTHAI + "") != "")
            {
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
