namespace ZALVATIA.CSDLGIA.Data.Dto
{
    using ZALVATIA.CSDLGIA.Data.Dto.Common;

    /// <summary>
    /// Description of LoaiHoSoDTOSelect.
    /// </summary>
    public class LoaiHoSoDTOSelect : Select2Item<int>
    {
    }
}
