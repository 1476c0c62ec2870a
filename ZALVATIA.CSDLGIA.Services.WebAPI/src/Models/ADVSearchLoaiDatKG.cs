/*
 * Collects equality, substring and date-range filters over LoaiDatKGDTO, one expression per search
 * field that holds a real value. The "+ """ checks turn null into empty text, and each one treats
 * empty and "0" as unset. Each filter stands alone in the returned list. Which fields take part
 * depends on the checks below, not on every property declared.
 */
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using System.Collections.Generic;
using System.Web;
using ZALVATIA.CSDLGIA.Services.WebAPI.Models;
using System.Linq.Expressions;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class ADVSearchLoaiDatKG : IAdvanceSearch<LoaiDatKGDTO>
    {
        public int ID { get; set; }
        public Nullable<Guid> NHOM_ID { get; set; }
        public Nullable<int> VUNG_ID { get; set; }
        public Nullable<int> LOAI_ID_CHA { get; set; }
        public string MA_LOAI { get; set; }
        public string TEN_LOAI { get; set; }
        public string GHICHU { get; set; }
        public Nullable<int> STT { get; set; }
        public Nullable<int> TRANGTHAI { get; set; }
        public Nullable<int> NGUOITAO_ID { get; set; }
        public Nullable<DateTime> NGAYTAO { get; set; }
        public Nullable<DateTime> NGAY_TAO_TU { get; set; }
        public Nullable<DateTime> NGAY_TAO_DEN { get; set; }
        public List<Expression<Func<LoaiDatKGDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<LoaiDatKGDTO, bool>>>();
            // ID is a non-nullable int, so its text is never empty. Only the default 0 is skipped,
            // and any other value adds an exact Id match.
            if ((ID + "") != "")
            {
                if ((ID + "") != "0")
                    predicates.Add(x => x.Id == ID);
            }
            // A null NHOM_ID gives empty text and is skipped. A Guid's text is never "0", so any
            // set value adds an equality filter.
            if ((NHOM_ID + "") != "")
            {
                if ((NHOM_ID + "") != "0")
                    predicates.Add(x => x.NHOM_ID == NHOM_ID);
            }
            if ((MA_LOAI + "") != "")
            {
                if ((MA_LOAI + "") != "0")
                    predicates.Add(x => (x.MA_LOAI + "").ToLower().IndexOf(MA_LOAI.ToLower()) >= 0);
            }
            if ((TEN_LOAI + "") != "")
            {
                if ((TEN_LOAI + "") != "0")
                    predicates.Add(x => (x.TEN_LOAI + "").ToLower().IndexOf(TEN_LOAI.ToLower()) >= 0);
            }
            if ((GHICHU + "") != "")
            {
                if ((GHICHU + "") != "0")
                    predicates.Add(x => (x.GHICHU + "").ToLower().IndexOf(GHICHU.ToLower()) >= 0);
            }
            // A null STT and an STT of 0 both add no order filter. Any other number must match
            // exactly.
            if ((STT + "") != "")
            {
                if ((STT + "") != "0")
                    predicates.Add(x => x.STT == STT);
            }
            if (NGUOITAO_ID.HasValue)
            {
                if ((NGUOITAO_ID + "") != "0")
                    predicates.Add(x => x.NGUOITAO_ID == NGUOITAO_ID);
            }
            // NGAYTAO must equal the creation timestamp exactly, time part included. It is
            // separate from the range filters below.
            if ((NGAYTAO + "") != "")
            {
                if ((NGAYTAO + "") != "0")
                    predicates.Add(x => x.NGAYTAO == NGAYTAO);
            }
            if (NGAY_TAO_TU.HasValue)
            {
                predicates.Add(x => x.NGAYTAO >= NGAY_TAO_TU);
            }
            if (NGAY_TAO_DEN.HasValue)
            {
                // The end bound is stretched to 23:59:59.999 of its day, while NGAY_TAO_TU is used
                // exactly as given.
                var ngayDen = NGAY_TAO_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.NGAYTAO <= ngayDen);
            }


            // Status is checked only for null, so a status of 0 still filters.
            if (TRANGTHAI.HasValue)
            {
                predicates.Add(x => x.TRANGTHAI == TRANGTHAI);
            }

            return predicates;
        }
    }
}
