namespace ZALVATIA.CSDLGIA.Data.Dto
{
    using ZALVATIA.CSDLGIA.Data.Dto.Common;

    /// <summary>
    /// Description of KhuVucHanhChinhDTOSelect.
    /// </summary>
    public class KhuVucHanhChinhDTOSelect : Select2Item<int>
    {
    }
}
