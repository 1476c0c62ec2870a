/*
 * Adds TRANG_THAI to Select2Item<int> as a public field, not a property.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class LoaiBatDongSanDTOSelect : Select2Item<int>
    {
        public int? TRANG_THAI;
    }
}
