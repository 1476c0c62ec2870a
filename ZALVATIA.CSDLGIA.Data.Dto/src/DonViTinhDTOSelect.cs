/*
 * Derives from Select2Item<int>, adding only a nullable TRANG_THAI value.
 */
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    using ZALVATIA.CSDLGIA.Data.Dto.Common;

    public class DonViTinhDTOSelect : Select2Item<int>
    {
        public int? TRANG_THAI { get; set; }
    }
}
