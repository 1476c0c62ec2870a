/*
 * Derives from Select2Item<int> and adds no members of its own.
 */
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    using ZALVATIA.CSDLGIA.Data.Dto.Common;

    public class NhomChiTieuChungDTOSelect : Select2Item<int>
    {
    }
}
