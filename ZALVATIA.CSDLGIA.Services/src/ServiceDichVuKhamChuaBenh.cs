/*
 * Service for C_DICHVU_KHAMCHUABENH records built on the generic repository service; it adds a
 * check for whether a service code is already in use.
 */
using AutoMapper;
using System.Linq.Dynamic;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using ZALVATIA.Utils.Service.Base;
using System.Data.Entity;
using System.Data.SqlClient;
using ZALVATIA.Utils.Common;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceDichVuKhamChuaBenh : GenericService<C_DICHVU_KHAMCHUABENH, int>, IServiceDichVuKhamChuaBenh
    {
        public ServiceDichVuKhamChuaBenh(IRepository<int> repository) : base(repository)
        {
        }

        /// <summary>
        /// Returns true when the repository finds a record whose MA_DVKCB equals ma, and false when
        /// none matches.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            var existing = _repository.Find<C_DICHVU_KHAMCHUABENH>(x => x.MA_DVKCB == ma);
            if (existing != null)
                return true;
            else
                return false;
        }
    }
}
