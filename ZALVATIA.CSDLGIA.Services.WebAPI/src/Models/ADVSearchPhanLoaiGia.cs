/*
 * Turns the optional filters of a price-classification search into a list of LINQ expression
 * predicates over PhanLoaiGiaDTO. GetPredicates checks each input in turn and adds a condition
 * only for those that are set. Text inputs become case-insensitive substring tests, status and
 * creator compare exactly, and the two creation dates form an inclusive range whose end covers the
 * whole day. Null, empty and "0" inputs add nothing.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchPhanLoaiGia : IAdvanceSearch<PhanLoaiGiaDTO>
    {
        public string ID { get; set; }
        public string LOAI_DICHVU_ID { get; set; }
        public string TEN_PHAN_LOAI_GIA { get; set; }
        public string MA_PHAN_LOAI_GIA { get; set; }
        public int? TRANGTHAI { get; set; }
        public int? NGUOITAO_ID { get; set; }
        public DateTime? NGAYTAO { get; set; }
        
        public DateTime? NGAY_TAO_TU { get; set; }
        public DateTime? NGAY_TAO_DEN { get; set; }
        
       
        public List<Expression<Func<PhanLoaiGiaDTO, bool>>> GetPredicates()
        {
            
            List<Expression<Func<PhanLoaiGiaDTO, bool>>> ListWHERE = new List<Expression<Func<PhanLoaiGiaDTO, bool>>>();
            
            

            
            
            // ID is a string here, so null, empty and "0" are all skipped. Any other text becomes
            // an exact equality test on Id.
            if ((ID ?? "") != "")
            {
                if ((ID ?? "") != "0")
                {
                    ListWHERE.Add(x => x.Id == ID);
                }
            }
        
            
            if ((LOAI_DICHVU_ID ?? "") != "")
            {
                if ((LOAI_DICHVU_ID ?? "") != "0")
                {
                    // The service-type id is matched as a substring, not exactly, so an input of
                    // "1" also matches a stored "12".
                    ListWHERE.Add(x => (x.LOAI_DICHVU_ID+"").ToLower().IndexOf(LOAI_DICHVU_ID.ToLower()) >= 0);
                }
            }
            
            if ((TEN_PHAN_LOAI_GIA ?? "") != "")
            {
                if ((TEN_PHAN_LOAI_GIA ?? "") != "0")
                {
                    ListWHERE.Add(x => (x.TEN_PHAN_LOAI_GIA+"").ToLower().IndexOf(TEN_PHAN_LOAI_GIA.ToLower()) >= 0);
                }
            }
            
            if ((MA_PHAN_LOAI_GIA ?? "") != "")
            {
                if ((MA_PHAN_LOAI_GIA ?? "") != "0")
                {
                    ListWHERE.Add(x => (x.MA_PHAN_LOAI_GIA+"").ToLower().IndexOf(MA_PHAN_LOAI_GIA.ToLower()) >= 0);
                }
            }
            
            if (TRANGTHAI.HasValue)
            {
                // The TRANGTHAI input is compared with the DTO's TRANG_THAI property. Any set
                // value, including 0, filters.
                ListWHERE.Add(x => x.TRANG_THAI ==TRANGTHAI );
            }
            
            // ToString on a nullable with no value returns an empty string, so the first test
            // skips null and the second skips a creator id of 0.
            if ((NGUOITAO_ID.ToString() ?? "") != "")
            {
                if ((NGUOITAO_ID.ToString() ?? "") != "0")
                {
                    ListWHERE.Add(x => x.NGUOI_TAO == NGUOITAO_ID );
                }
            }
            
            if (NGAY_TAO_TU.HasValue)
            {
                // The lower bound is inclusive and keeps its time of day.
                ListWHERE.Add(x => x.NGAY_TAO >= NGAY_TAO_TU);
            }
            if (NGAY_TAO_DEN.HasValue)
            {
                // The upper bound becomes the last millisecond of the chosen day. For example, D
                // at 09:00 becomes D at 23:59:59.999.
                DateTime ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                ListWHERE.Add(x => x.NGAY_TAO <= ngayDen);
            }

            return ListWHERE;
        }
    }
}
