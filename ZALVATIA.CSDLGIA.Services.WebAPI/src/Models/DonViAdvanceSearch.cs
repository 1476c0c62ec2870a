/*
 * Builds filters over DonViInfo from a free-text keyword and a parent unit id. The keyword is
 * trimmed, lowercased and looked for in either the unit name or the unit code. For example, " ha "
 * finds a unit whose name or code contains "HA".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;

namespace ZALVATIA.CSDLGIA.Services.WebAPI.Models
{
    public class DonViAdvanceSearch : IAdvanceSearch<DonViInfo>
    {
        public Guid Id { get; set; }
        public int? DonViChaId { get; set; }
        public string KeySearch { get; set; }
        public string MaDonVi { get; set; }
        public string Cap { get; set; }
        public string TenDonVi { get; set; }
        public string MaTinh { get; set; }
        public string MaHuyen { get; set; }
        public string MaXa { get; set; }

        public List<System.Linq.Expressions.Expression<Func<DonViInfo, bool>>> GetPredicates()
        {
            var predicates = new List<System.Linq.Expressions.Expression<Func<DonViInfo, bool>>>();
            // A keyword made only of spaces is skipped, so the Contains test is never given empty
            // text.
            if (!string.IsNullOrWhiteSpace(KeySearch))
                predicates.Add(x => x.TenDonVi.Trim().ToLower().Contains(KeySearch.Trim().ToLower()) ||
                                    x.MaDonVi.Trim().ToLower().Contains(KeySearch.Trim().ToLower()));
            // The parent id is matched exactly whenever it is set, 0 included.
            if (DonViChaId != null) predicates.Add(x => x.DonViChaId == DonViChaId);
            return predicates;
        }
    }
}
