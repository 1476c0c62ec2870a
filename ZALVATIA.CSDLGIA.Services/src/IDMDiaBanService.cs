/*
 * Generic C_DIA_BAN service plus lookups keyed by string codes: children, parent, combined names,
 * and tree nodes by parent or filter.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;
using System.Collections.Generic;
using System.Linq.Dynamic;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IDMDiaBanService : IGenericService<C_DIA_BAN, int>
    {
        List<C_DIA_BAN> GetListDiaBanChildByMaDiaBan(string maDiaBan);
        C_DIA_BAN GetDiaBanCha(string id);
        string GetTenTinhHuyenByMaXa(string xaId);
        string GetTenTinhByDonViId(int donviId);
        string GetDiaDiem(string soNha, string maDiaBan);
        List<DiaBanTreeNode> GetActiveDonViTreeByParent(string parentId, int? capDonVi = null);
        /// <summary>
        /// Every argument after id is optional; fullLoad and includeRoot default to false, not
        /// null.
        /// </summary>
        List<DiaBanTreeNode> GetActiveDonViTreeByFilter(string id, string filter = null, int? capDonVi = null, bool? fullLoad = false, int? expandLevel = null, bool? includeRoot = false);
    }
}
