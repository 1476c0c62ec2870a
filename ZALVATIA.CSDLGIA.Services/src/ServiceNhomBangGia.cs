/*
 * Manages C_NHOM_BANG_GIA rows. It checks MA_NHOM codes for duplicates and replaces the set of
 * C_VI_TRI linked to a group with the IDs sent in a NhomBangGiaDTO, saving once at the end.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services
{
	public class ServiceNhomBangGia : GenericService<C_NHOM_BANG_GIA, int> , IServiceNhomBangGia
	{
		public ServiceNhomBangGia(IRepository<int> repository)
			: base(repository)
		{
		}

        public async Task UpdateViTri(NhomBangGiaDTO banggia)
        {
            // If no group has this Id, nothing is changed or saved.
            var entity = _repository.Find<C_NHOM_BANG_GIA>(x => x.NHOM_BANG_GIA_ID == banggia.Id);
            if (entity != null)
            {
                // The links are copied with ToList so that Remove on entity.C_VI_TRI does not
                // change the sequence the loop is enumerating.
                List<C_VI_TRI> list = entity.C_VI_TRI.ToList<C_VI_TRI>();
                List<C_VI_TRI> listNew = _repository.Filter<C_VI_TRI>(x => banggia.ListViTriIdUpdate.Contains(x.VI_TRI_ID)).ToList<C_VI_TRI>(); /*Vi Tri Thuoc Update*/ //Tat Ca Vitri Trong Update
                foreach (C_VI_TRI item in list)
                {
                    if (banggia.ListViTriIdUpdate.Contains(item.VI_TRI_ID))
                    {
                        //tiếp tục
                    }
                    else
                    {
                        entity.C_VI_TRI.Remove(item);
                    }
                }
                // The add step skips IDs found in banggia.ListViTriId, not IDs in the entity's
                // current links. Example: current {1,2,3}, ListViTriId {1,2,3}, ListViTriIdUpdate
                // {2,4} removes 1 and 3 and adds 4.
                foreach (C_VI_TRI vitri in listNew)
                {
                    if (!banggia.ListViTriId.Contains(vitri.VI_TRI_ID))
                    {
                        entity.C_VI_TRI.Add(vitri);
                    }
                }
                // Removals and additions are saved together in one call, only after both loops
                // finish.
                await _repository.SaveChangesAsync();
            }
        }
        public bool CheckDublicate(string ma)
        {
            if (_repository.Find<C_NHOM_BANG_GIA>(x => x.MA_NHOM == ma) != null)
            {
                return true;
            }
            return false;
        }
	}
}
