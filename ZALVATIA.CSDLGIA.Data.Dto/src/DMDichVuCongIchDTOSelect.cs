/*
 * Extends Select2Item<int> with a nullable TRANG_THAI value, null when unset.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class DMDichVuCongIchDTOSelect : Select2Item<int>
    {
        public int? TRANG_THAI { get; set; }
    }
}
