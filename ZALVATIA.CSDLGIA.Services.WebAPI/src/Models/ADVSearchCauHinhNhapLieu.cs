/*
 * Turns a search form for input-configuration records into a list of LINQ expression filters over
 * CauHinhNhapLieuDTO. Each property that carries a value adds one predicate to the list
 * GetPredicates returns. A property left null, empty or "0" adds nothing, so an empty form yields
 * an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using ZALVATIA.CSDLGIA.Data.Dto;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchCauHinhNhapLieu: IAdvanceSearch<CauHinhNhapLieuDTO>
    {
        public int ID { get; set; }
        public String LOAI_DICHVU_ID { get; set; }
        public String MA_DIA_BAN { get; set; }
        public DateTime? NGAY_BATDAU { get; set; }
        public DateTime? NGAY_KETTHUC { get; set; }
        public String TEN_CAUHINH { get; set; }
        public bool? TRANGTHAI { get; set; }
        public int? NGUOITAO_ID { get; set; }
        public DateTime? NGAYTAO { get; set; }

        /// <summary>
        /// Each field is tested by its string form. A null nullable value gives "", so it is
        /// skipped, and "0" is treated as "no filter". ID is an int, so its text is never empty and
        /// only 0 skips it; ID 0 therefore means any record. TRANGTHAI prints as "True" or "False",
        /// never "0", so either state filters once it is set.
        /// </summary>
        public List<Expression<Func<CauHinhNhapLieuDTO, bool>>> GetPredicates()
        {
            List<Expression<Func<CauHinhNhapLieuDTO, bool>>> predicates = new List<Expression<Func<CauHinhNhapLieuDTO, bool>>>();
            if ((ID.ToString()??"") != "") 
            {
                if((ID.ToString()??"") != "0")
                {
                    predicates.Add(x=>x.ID== ID);
			    }              
            }
			if ((LOAI_DICHVU_ID??"") != "") 
            {
                if((LOAI_DICHVU_ID??"") != "0")
                {
                    // Text fields match case-insensitively as substrings. Appending "" turns a
                    // null column into "", and IndexOf >= 0 accepts a match at any position.
                    // Example: LOAI_DICHVU_ID "ab" matches a row holding "XABY" but not one
                    // holding null.
                    predicates.Add(x=>(x.LOAI_DICHVU_ID+"").ToLower().IndexOf(LOAI_DICHVU_ID.ToLower())>=0);
			    }              
            }
			if ((MA_DIA_BAN??"") != "") 
            {
                if((MA_DIA_BAN??"") != "0")
                {
                    predicates.Add(x=>(x.MA_DIA_BAN+"").ToLower().IndexOf(MA_DIA_BAN.ToLower())>=0);
			    }              
            }
			if ((NGAY_BATDAU.ToString()??"") != "") 
            {
                if((NGAY_BATDAU.ToString()??"") != "0")
                {
                    // Dates are compared for exact equality, time of day included. A row with the
                    // same day but a different time does not pass.
                    predicates.Add(x=>x.NGAY_BATDAU== NGAY_BATDAU);
			    }              
            }
			if ((NGAY_KETTHUC.ToString()??"") != "") 
            {
                if((NGAY_KETTHUC.ToString()??"") != "0")
                {
                    predicates.Add(x=>x.NGAY_KETTHUC== NGAY_KETTHUC);
			    }              
            }
			if ((TEN_CAUHINH??"") != "") 
            {
                if((TEN_CAUHINH??"") != "0")
                {
                    predicates.Add(x=>(x.TEN_CAUHINH+"").ToLower().IndexOf(TEN_CAUHINH.ToLower())>=0);
			    }              
            }
			if ((TRANGTHAI.ToString()??"") != "") 
            {
                if((TRANGTHAI.ToString()??"") != "0")
                {
                    predicates.Add(x=>x.TRANGTHAI== TRANGTHAI);
			    }              
            }
			if ((NGUOITAO_ID.ToString()??"") != "") 
            {
                if((NGUOITAO_ID.ToString()??"") != "0")
                {
                    predicates.Add(x=>x.NGUOITAO_ID== NGUOITAO_ID);
			    }              
            }
			if ((NGAYTAO.ToString()??"") != "") 
            {
                if((NGAYTAO.ToString()??"") != "0")
                {
                    predicates.Add(x=>x.NGAYTAO== NGAYTAO);
			    }              
            }
            return predicates;
        }
    }
}
