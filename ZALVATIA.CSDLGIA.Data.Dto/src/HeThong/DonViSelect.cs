/*
 * Two Select2 option types with the same extra strings: one keyed by string with a required int
 * DonViId, and one keyed by int whose DonViId is nullable and which adds a nullable Cap.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;

namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong
{
    public class DonViSelect : Select2Item<string>
    {
        public int DonViId { get; set; }
        public string MaDV { get; set; }
        public string TenDonVi { get; set; }
    }
    public class DonViSelectLazyLoad : Select2Item<int>
    {
        public int? DonViId { get; set; }
        public string MaDV { get; set; }
        public string TenDonVi { get; set; }
        public int? Cap { get; set; }
    }
}
