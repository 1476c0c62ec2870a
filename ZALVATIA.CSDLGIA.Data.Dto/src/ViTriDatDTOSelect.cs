/*
 * Derives from Select2Item<int>, adding only a nullable TRANGTHAI value.
 */
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    using ZALVATIA.CSDLGIA.Data.Dto.Common;

    public class ViTriDatDTOSelect : Select2Item<int>
    {
        public int? TRANGTHAI { get; set; }
    }
}
