/*
 * An empty subclass of Select2Item<int> that adds no members.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
using System.ComponentModel.DataAnnotations;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    #region DTOSelect
    public class NhomTaiSanDTOSelect : Select2Item<int>
    {
    }
    #endregion
}
