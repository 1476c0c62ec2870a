/*
 * Builds the filter expressions for a KhungThueDatMatNuocDTO search. It adds one predicate for
 * each search field that holds a value and skips the rest, so an empty search returns an empty
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq.Dynamic;
using System.Linq.Expressions;
using System.Web;
using ZALVATIA.CSDLGIA.Services.KhungThueDatMatNuoc;
using ZALVATIA.CSDLGIA.Data.Dto;
namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    /// <summary>
    /// Khung thue dat mat nuoc
    /// </summary>
    public class KhungThueDatMatNuocAdvanceSearch:IAdvanceSearch<KhungThueDatMatNuocDTO>
    {  
        public int ID { get; set; }
        public DateTime? NGAYTAO { get; set; }

        public DateTime? HIEU_LUC_TU { get; set; }

        public DateTime? HIEU_LUC_DEN { get; set; }

        public String NOI_DUNG { get; set; }

        public Decimal? DON_GIA_TU { get; set; }

        public Decimal? DON_GIA_DEN { get; set; }

        public string MA_TINH { get; set; }

        public string MA_HUYEN { get; set; }

        public string MA_XA { get; set; }

        public List<Expression<Func<KhungThueDatMatNuocDTO, Boolean>>> GetPredicates()
        {
            List<Expression<Func<KhungThueDatMatNuocDTO, Boolean>>> predicates = new List<Expression<Func<KhungThueDatMatNuocDTO, Boolean>>>();
            // ID is a non-nullable int, so its text is never empty. The default 0 means no filter,
            // and any other value is matched against BANGGIA_QUYETDINH_ID.
            if (ID.ToString() != "")
            {
                if (ID.ToString() != "0")
                { predicates.Add(x => x.BANGGIA_QUYETDINH_ID == ID); }
            }
            // Each bound is checked against the record's matching column. DON_GIA_TU 5 keeps
            // records whose DON_GIA_TU is at least 5.
            if (DON_GIA_TU.HasValue) { predicates.Add(x => x.DON_GIA_TU >= DON_GIA_TU); }
            if (DON_GIA_DEN.HasValue) { predicates.Add(x => x.DON_GIA_DEN <= DON_GIA_DEN); }
            if (HIEU_LUC_DEN.HasValue) { predicates.Add(x => x.HIEU_LUC_DEN <= HIEU_LUC_DEN); }
            if (HIEU_LUC_TU.HasValue) { predicates.Add(x => x.HIEU_LUC_TU >= HIEU_LUC_TU); }
            // Null, empty and "0" all mean there is no text filter.
            if ((NOI_DUNG ?? "") != "")
            {
                if ((NOI_DUNG ?? "") != "0")
                { predicates.Add(x => (x.NOI_DUNG + "").ToLower().IndexOf(NOI_DUNG.ToLower()) >= 0); }
            }
            if (!String.IsNullOrWhiteSpace(MA_TINH)) { predicates.Add(x => x.MA_TINH == this.MA_TINH); }
            if (!String.IsNullOrWhiteSpace(MA_HUYEN)) { predicates.Add(x => x.MA_HUYEN == this.MA_HUYEN); }
            if (!String.IsNullOrWhiteSpace(MA_XA)) { predicates.Add(x => x.MA_XA == this.MA_XA); }
            
            return predicates;
        }
    }
}
