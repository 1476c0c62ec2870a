/*
 * Extends Select2Item<int> with a nullable TRANGTHAI value, null when unset.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class DonViCongTacDTOSelect : Select2Item<int>
    {
        public int? TRANGTHAI { get; set; }
    }
}
