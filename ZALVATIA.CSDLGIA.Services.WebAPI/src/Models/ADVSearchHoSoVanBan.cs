/*
 * Builds the list of LINQ expression predicates used to search HoSoVanBanDTO records from optional
 * criteria. Each supplied field adds one predicate, and with nothing supplied the list is empty.
 * Identifiers and status codes match exactly, and most text fields match as case-insensitive
 * substrings. The received-date bounds are widened to whole days.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{

    public class ADVSearchHoSoVanBan : IAdvanceSearch<HoSoVanBanDTO>
    {
        public int ID { get; set; }
        public string LOAI_DICHVU_ID { get; set; }
        public string MA_DIA_BAN { get; set; }
        public string SO_HSVB { get; set; }
        public string TEN_HSVB { get; set; }
        public Nullable<System.DateTime> NGAY_NHAN { get; set; }
        public string MA_CVQD { get; set; }
        public string COQUAN_BANHANH { get; set; }
        public Nullable<System.DateTime> NGAY_BANHANH { get; set; }
        public string NOIDUNG { get; set; }
        public Nullable<System.DateTime> HIEULUC_TUNGAY { get; set; }
        public Nullable<System.DateTime> HIEULUC_DENNGAY { get; set; }
        public Nullable<System.DateTime> NGAYNHAN_TU { get; set; }
        public Nullable<System.DateTime> NGAYNHAN_DEN { get; set; }
        public Nullable<int> STT { get; set; }
        public Nullable<int> SD_BS { get; set; }
        public Nullable<int> THAYTHE { get; set; }
        public Nullable<int> TRANGTHAI { get; set; }
        public Nullable<int> LOAI_QUYET_DINH { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }

        public List<Expression<Func<HoSoVanBanDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<HoSoVanBanDTO, bool>>>();


            if ((ID.ToString() ?? "") != "" && (ID.ToString() ?? "") != "0")
                predicates.Add(x => x.Id == ID);
            
            if ((SO_HSVB ?? "") != "" && (SO_HSVB ?? "") != "0")
                predicates.Add(x => (x.SO_HSVB+"").ToLower().IndexOf(SO_HSVB.ToLower()) >= 0);
            
            if ((TEN_HSVB ?? "") != "" && (TEN_HSVB ?? "") != "0")
                predicates.Add(x => (x.TEN_HSVB+"").ToLower().IndexOf(TEN_HSVB.ToLower()) >= 0);
           
            // The lower bound is cut to midnight, so a start value with any time of day still
            // includes records received earlier that day.
            if (NGAYNHAN_TU.HasValue)
            {
                DateTime ngayTu = NGAYNHAN_TU.Value.Date;
                predicates.Add(x => x.NGAY_NHAN >= ngayTu);
            }
				
            if (NGAYNHAN_DEN.HasValue)
            {
                // Extends the upper bound to the last millisecond of its day: 15:30 on day D
                // becomes midnight of D+1 minus 1 ms, which is 23:59:59.999 on D. The local copies
                // fix both bounds at the values computed here.
                DateTime ngayDen = NGAYNHAN_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAY_NHAN <= ngayDen);
            }
				
            // Unlike the received-date bounds, the validity bounds compare the stored values
            // exactly as given, with no widening to whole days. A row whose date is null fails the
            // lifted comparison.
            if (HIEULUC_DENNGAY.HasValue)
                predicates.Add(x => x.HIEULUC_DENNGAY <= HIEULUC_DENNGAY);
            
            if (HIEULUC_TUNGAY.HasValue)
                predicates.Add(x => x.HIEULUC_TUNGAY >= HIEULUC_TUNGAY);
            
            if ((MA_CVQD ?? "") != "" && (MA_CVQD ?? "") != "0")
                predicates.Add(x => (x.MA_CVQD+"").ToLower().IndexOf(MA_CVQD.ToLower()) >= 0);
            
            // This filter skips whitespace-only input but not "0". It uses Contains without
            // lowering, so case handling depends on whatever evaluates the expression.
            if (!String.IsNullOrWhiteSpace(COQUAN_BANHANH))
                predicates.Add(x => x.COQUAN_BANHANH.Contains(COQUAN_BANHANH));
				
            if (NGAY_BANHANH.HasValue)
                predicates.Add(x => x.NGAY_BANHANH == NGAY_BANHANH);
            
            if ((NOIDUNG ?? "") != "" && (NOIDUNG ?? "") != "0")
                predicates.Add(x => (x.NOIDUNG+"").ToLower().IndexOf(NOIDUNG.ToLower()) >= 0);

            if ((STT.ToString() ?? "") != "" && (STT.ToString() ?? "") != "0")
                predicates.Add(x => x.STT == STT);

            // TRANGTHAI and LOAI_QUYET_DINH are tested with HasValue, so a value of 0 still
            // filters, unlike the ToString checks, which skip 0.
            if (TRANGTHAI.HasValue)
                predicates.Add(x => x.TRANGTHAI == TRANGTHAI);

            if (LOAI_QUYET_DINH.HasValue)
                predicates.Add(x => x.LOAI_QUYET_DINH == LOAI_QUYET_DINH);

            // SD_BS and THAYTHE are matched against the record's own Id. LOAI_QUYET_DINH is fixed
            // at 1 for SD_BS and at 2 for THAYTHE.
            if ((SD_BS.ToString() ?? "") != "" && (SD_BS.ToString() ?? "") != "0")
                predicates.Add(x => (x.LOAI_QUYET_DINH == 1) && (x.Id == SD_BS));

            if ((THAYTHE.ToString() ?? "") != "" && (THAYTHE.ToString() ?? "") != "0")
                predicates.Add(x => ( x.LOAI_QUYET_DINH == 2)&& (x.Id == THAYTHE));

            if ((NGUOITAO_ID.ToString() ?? "") != "" && (NGUOITAO_ID.ToString() ?? "") != "0")
                predicates.Add(x => x.NGUOITAO_ID == NGUOITAO_ID);
            
            if ((NGAYTAO.ToString() ?? "") != "" && (NGAYTAO.ToString() ?? "") != "0")
                predicates.Add(x => x.NGAYTAO == NGAYTAO);


            return predicates;
        }
    }
}
