/*
 * Turns the optional criteria of a price-declaration search into a list of filter expressions over
 * KeKhaiGiaHHDVDTO records. Each criterion that is set adds one expression, and a null, empty or
 * zero criterion adds none. Every list starts with a fixed service-type test, so even an empty
 * search is narrowed to that type. Text criteria are substring matches, date criteria are widened
 * to whole days, and numeric criteria are inclusive bounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using ZALVATIA.CSDLGIA.Data.Context;
using System.Linq.Expressions;
using ZALVATIA.CSDLGIA.Data.Dto;
using System.Linq.Dynamic;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class KeKhaiGiaHHDVAdvanceSearch : IAdvanceSearch<KeKhaiGiaHHDVDTO>
    {
        public int ID { get; set; }
        public string LOAI_DICH_VU { get; set; }

        public int? TEN_DOANH_NGHIEP { get; set; }
        public Nullable<int> HANG_HOA_ID { get; set; }
        public string LOAI_HANGHOA_ID { get; set; }
        public Nullable<int> TRANG_THAI { get; set; }
        public Nullable<System.DateTime> NGAYTAO { get; set; }
        public string MA_DIA_BAN { get; set; }
        public Nullable<decimal> GIA_HIEN_HANH_TU { get; set; }
        public Nullable<decimal> GIA_HIEN_HANH_DEN { get; set; }
        public Nullable<decimal> GIA_MOI_TU { get; set; }
        public Nullable<decimal> GIA_MOI_DEN { get; set; }
        public Nullable<decimal> GIA_TANG_GIAM_TU { get; set; }
        public Nullable<decimal> GIA_TANG_GIAM_DEN { get; set; }
        public Nullable<decimal> TY_LE_TANG_GIAM_TU { get; set; }
        public Nullable<decimal> TY_LE_TANG_GIAM_DEN { get; set; }
        public string SO_QUYET_DINH { get; set; }
        public Nullable<System.DateTime> AP_DUNG_TU { get; set; }
        public Nullable<System.DateTime> AP_DUNG_DEN { get; set; }
        public string MA_LOAI_HANGHOA { get; set; }
        public string TEN_HANG_HOA { get; set; }


        /// <summary>
        /// The list always has at least one entry, and each later entry tests one criterion on its
        /// own.
        /// </summary>
        public List<Expression<Func<KeKhaiGiaHHDVDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<KeKhaiGiaHHDVDTO, bool>>>();

            // Added unconditionally, so no combination of the properties can reach records of
            // another service type.
            predicates.Add(x => x.LOAI_DICH_VU == "KKGHHDV");

            if (!string.IsNullOrEmpty(MA_LOAI_HANGHOA))
            {
                // Maps the key sent by the client to the stored category code. The lookup uses the
                // default comparer, so it is case-sensitive: "KhamChuaBenhNN" finds nothing.
                var maHangHoaTuDanhMucDungChung = new Dictionary<string, string>()
                {
                    { "khamchuabenhnn", "0016" },
                    { "khamchuabenhtn", "0010" },
                    { "khidaumo","0013"}
                };
                // Any value other than the three listed keys adds no filter, so new categories
                // must be added to this map first.
                string maHangHoa;
                if (maHangHoaTuDanhMucDungChung.TryGetValue(MA_LOAI_HANGHOA, out maHangHoa))
                    predicates.Add(x => x.MA_LOAI_HANGHOA == maHangHoa);
            }


            // These lambdas read the properties through the instance, so changing a property after
            // this call changes what the expression tests.
            if (!string.IsNullOrEmpty(SO_QUYET_DINH))
                predicates.Add(x => x.SO_QUYET_DINH.ToLower().Contains(SO_QUYET_DINH.ToLower()));

            if (ID.ToString() != "")
            {
                // An int's string form is never empty, so this is the test that counts: an ID of
                // 0, the default, adds no filter.
                if (ID.ToString() != "0")
                {
                    predicates.Add(x => x.BANGGIA_QUYETDINH_ID == ID);
                }
            }

            if (AP_DUNG_DEN != null)
            {
                // This moves the bound to the last millisecond of the given day, so 15:30 becomes
                // 23:59:59.999 and records starting any time that day are included. The bound is
                // checked against the record's AP_DUNG_TU.
                var ngayDen = AP_DUNG_DEN.Value.AddDays(1).Date.AddMilliseconds(-1);
                predicates.Add(x => x.AP_DUNG_TU <= ngayDen);
            }

            if (AP_DUNG_TU != null)
            {
                // The bound is truncated to midnight, so records starting at any hour of that day
                // pass.
                var ngayTu = AP_DUNG_TU.Value.Date;
                predicates.Add(x => x.AP_DUNG_TU >= ngayTu);
            }

            if (!String.IsNullOrWhiteSpace(MA_DIA_BAN))
                predicates.Add(x => x.MA_DIA_BAN.Contains(MA_DIA_BAN));

            // The value of TEN_DOANH_NGHIEP is compared with the record's DOANH_NGHIEP_ID.
            if (TEN_DOANH_NGHIEP != null)
                predicates.Add(x => x.DOANH_NGHIEP_ID == TEN_DOANH_NGHIEP);

            if (TRANG_THAI != null)
                predicates.Add(x => x.TRANG_THAI == TRANG_THAI);

            // Each bound is inclusive and independent, so a range can be open at either end. If a
            // lower bound exceeds its upper bound, no record matches.
            if (GIA_HIEN_HANH_TU != null)
                predicates.Add((x => x.GIA_HIEN_HANH >= GIA_HIEN_HANH_TU));

            if (GIA_HIEN_HANH_DEN != null)
                predicates.Add((x => x.GIA_HIEN_HANH <= GIA_HIEN_HANH_DEN));

            if (GIA_MOI_TU != null)
                predicates.Add((x => x.GIA_MOI >= GIA_MOI_TU));

            if (GIA_MOI_DEN != null)
                predicates.Add((x => x.GIA_MOI <= GIA_MOI_DEN));

            if (GIA_TANG_GIAM_TU != null)
                predicates.Add((x => x.GIA_TANG_GIAM >= GIA_TANG_GIAM_TU));

            if (GIA_TANG_GIAM_DEN != null)
                predicates.Add((x => x.GIA_TANG_GIAM <= GIA_TANG_GIAM_DEN));

            if (TY_LE_TANG_GIAM_TU != null)
                predicates.Add((x => x.TY_LE_TANG_GIAM >= TY_LE_TANG_GIAM_TU));

            if (TY_LE_TANG_GIAM_DEN != null)
                predicates.Add((x => x.TY_LE_TANG_GIAM <= TY_LE_TANG_GIAM_DEN));


            if (!string.IsNullOrEmpty(TEN_HANG_HOA))
            {
                predicates.Add(x => x.TEN_HANG_HOA.ToLower().Contains(TEN_HANG_HOA.ToLower()));
            }

            return predicates;
        }
    }
}
