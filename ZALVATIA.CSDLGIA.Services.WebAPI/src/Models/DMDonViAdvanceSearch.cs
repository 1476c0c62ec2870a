/*
 * Turns optional DonViDTO search fields into LINQ predicates. Code and name match as trimmed,
 * lower-cased substrings, and the area codes must match exactly. When no field is set, the list
 * holds a single predicate that keeps rows whose MaDonViCha is null, instead of returning an empty
 * list.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using System;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class DMDonViAdvanceSearch : IAdvanceSearch<DonViDTO>
    {
        public string MaDonVi { get; set; }
        public string Cap { get; set; }
        public string TenDonVi { get; set; }
        public string MaTinh { get; set; }
        public string MaHuyen { get; set; }
        public string MaXa { get; set; }
        public List<Expression<Func<DonViDTO, bool>>> GetPredicates()
        {
            var predicates = new List<Expression<Func<DonViDTO, bool>>>();
            if (!string.IsNullOrEmpty(MaDonVi))
            {
                predicates.Add(x => x.MaDonVi.Trim().ToLower().Contains(this.MaDonVi.Trim().ToLower()));
            }
            if (!string.IsNullOrEmpty(TenDonVi))
            {
                // TenDonVi is matched against the unit name as a trimmed, case-insensitive substring.
                predicates.Add(x => x.TenDonVi.Trim().ToLower().Contains(this.TenDonVi.Trim().ToLower()));
            }
            if (!string.IsNullOrEmpty(Cap))
            {
                // The stored value is turned into text before the comparison, so Cap must use the
                // same form: a stored 2 matches "2" but not "02".
                predicates.Add(x => x.Cap.Value.ToString() == this.Cap);
            }
            if (!string.IsNullOrEmpty(MaTinh))
            {
                predicates.Add(x => x.MaTinh == this.MaTinh);
            }
            if (!string.IsNullOrEmpty(MaHuyen))
            {
                predicates.Add(x => x.MaQuanHuyen == this.MaHuyen);
            }
            if (!string.IsNullOrEmpty(MaXa))
            {
                predicates.Add(x => x.MaXaPhuong == this.MaXa);
            }
            // These use IsNullOrEmpty like the checks above, so a whitespace-only field counts as
            // set and suppresses the MaDonViCha fallback.
            if (string.IsNullOrEmpty(MaDonVi)
                && string.IsNullOrEmpty(TenDonVi)
                && string.IsNullOrEmpty(Cap)
                && string.IsNullOrEmpty(MaTinh)
                && string.IsNullOrEmpty(MaHuyen)
                && string.IsNullOrEmpty(MaXa))
            {
                predicates.Add(x => x.MaDonViCha == null);
            }
            return predicates;
        }
    }
}
