/*
 * Extends the generic C_DON_VI service with lookups by id and cap, lists of related ids,
 * DonViTreeNode builders in two variants, and queryable DonViDTO listings.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;

namespace ZALVATIA.CSDLGIA.Services
{
    public interface IDonViService : IGenericService<C_DON_VI, int>
    {
        /// <summary>
        /// Same signature as in IDMDonViService; the two interfaces share the C_DON_VI base but are
        /// separate types.
        /// </summary>
        string getTenDonVi(int? Id);

        string getMaDonVi(int id);

        List<int> GetListDonViChildIds(int nhomDonVi);

        List<C_DON_VI> GetListDonViByCap(int cap,int donViId);

        List<C_DON_VI> GetListDonVi(int cap, int donViId);
        List<int> GetListDonViById(int currentDonViId);
        /// <summary>
        /// Same optional-argument shape as the ForCauHinhNhapLieu variant below; both return
        /// DonViTreeNode lists.
        /// </summary>
        List<DonViTreeNode> GetActiveDonViTreeByFilter(string id, string filter = null, int? capDonVi = null, bool? fullLoad = false, int? expandLevel = null, bool? includeRoot = false); 
        /// <summary>
        /// parentId is a nullable int here, while the IDMDiaBanService counterpart takes a string
        /// parent.
        /// </summary>
        List<DonViTreeNode> GetActiveDonViTreeByParent(int? parentId, int? capDonVi = null);
        List<DonViTreeNode> GetActiveDonViTreeByFilterForCauHinhNhapLieu(string id, string filter = null, int? capDonVi = null, bool? fullLoad = false
                                                , int? expandLevel = null, bool? includeRoot = false);
        List<DonViTreeNode> GetActiveDonViTreeByParentForCauHinhNhapLieu(int? parentId, int? capDonVi = null);

        C_DON_VI GetDonViById(int id);
        /// <summary>
        /// Takes PagingParams typed on entity and DTO, and returns IQueryable, leaving enumeration
        /// to the caller.
        /// </summary>
        IQueryable<DonViDTO> GetAllDonVi(PagingParams<C_DON_VI, DonViDTO> pagingParams);

        IQueryable<DonViDTO> GetAll();
        List<int> GetListDonViCon(int donViId);
        List<int> GetAllByDonViId(int donViId);
    }
}
