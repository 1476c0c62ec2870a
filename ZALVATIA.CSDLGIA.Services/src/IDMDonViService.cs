/*
 * Generic C_DON_VI service plus getTenDonVi and getTenDonViCha, each taking a nullable int id and
 * returning a string.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;
using System.Linq.Dynamic;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;


namespace ZALVATIA.CSDLGIA.Services
{
    public interface IDMDonViService : IGenericService<C_DON_VI, int>
    {
        string getTenDonVi(int? Id);
        string getTenDonViCha(int? Id);
    }
}
