/*
 * Builds LINQ expression predicates over HoSoVanBanQLNNDTO from optional criteria, one per
 * supplied field, and returns an empty list when nothing is supplied. SO_HSVB and TEN_HSVB match
 * as case-insensitive substrings. The validity dates act as range bounds taken exactly as given.
 * Status, type, order and creator fields match exactly.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchHoSoVanBanQLNN : IAdvanceSearch<HoSoVanBanQLNNDTO>
    {
        public int ID { get; set; }
        public string SO_HSVB { get; set; }
        public string TEN_HSVB { get; set; }
        public string NOIDUNG { get; set; }
        public Nullable<System.DateTime> HIEULUC_TUNGAY { get; set; }
        public Nullable<System.DateTime> HIEULUC_DENNGAY { get; set; }
        public Nullable<int> STT { get; set; }
        public Nullable<int> TRANGTHAI { get; set; }
        public Nullable<int> LOAI_HSVB { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }

        public List<Expression<Func<HoSoVanBanQLNNDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<HoSoVanBanQLNNDTO, bool>>>();


            if ((ID.ToString() ?? "") != "" && (ID.ToString() ?? "") != "0")
                predicates.Add(x => x.Id == ID);

            // Skipped when null, empty or "0". Appending "" lets a null column compare as empty
            // text instead of failing on ToLower.
            if ((SO_HSVB ?? "") != "" && (SO_HSVB ?? "") != "0")
                predicates.Add(x => (x.SO_HSVB+"").ToLower().IndexOf(SO_HSVB.ToLower()) >= 0);

            if ((TEN_HSVB ?? "") != "" && (TEN_HSVB ?? "") != "0")
                predicates.Add(x => (x.TEN_HSVB+"").ToLower().IndexOf(TEN_HSVB.ToLower()) >= 0);

            // HIEULUC_DENNGAY caps the record's end of validity and HIEULUC_TUNGAY sets a floor on
            // its start, both at the exact instant given, so a time of day in the input narrows
            // the range.
            if (HIEULUC_DENNGAY.HasValue)
                predicates.Add(x => x.HIEULUC_DENNGAY <= HIEULUC_DENNGAY);
            
            if (HIEULUC_TUNGAY.HasValue)
                predicates.Add(x => x.HIEULUC_TUNGAY >= HIEULUC_TUNGAY);
            
            if ((STT.ToString() ?? "") != "" && (STT.ToString() ?? "") != "0")
                predicates.Add(x => x.STT == STT);

            // HasValue lets 0 through as a real filter value for TRANGTHAI and LOAI_HSVB, whereas
            // STT and NGUOITAO_ID treat 0 as unset.
            if (TRANGTHAI.HasValue)
                predicates.Add(x => x.TRANGTHAI == TRANGTHAI);

            if (LOAI_HSVB.HasValue)
                predicates.Add(x => x.LOAI_HSVB == LOAI_HSVB);

            if ((NGUOITAO_ID.ToString() ?? "") != "" && (NGUOITAO_ID.ToString() ?? "") != "0")
                predicates.Add(x => x.NGUOITAO_ID == NGUOITAO_ID);
            
            if ((NGAYTAO.ToString() ?? "") != "" && (NGAYTAO.ToString() ?? "") != "0")
                predicates.Add(x => x.NGAYTAO == NGAYTAO);


            return predicates;
        }
    }
}
