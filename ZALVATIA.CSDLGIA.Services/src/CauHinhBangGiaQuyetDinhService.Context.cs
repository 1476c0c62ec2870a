/*
 * Gives the service a table wrapper, the AutoMapper instance and a save call, the wrapper and the
 * save both working on the context that _repository returns, so changes made through
 * ContextRepository are written by SaveChanges.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Services.Base;

namespace ZALVATIA.CSDLGIA.Services
{
    public partial class CauHinhBangGiaQuyetDinhService
    {
        /// <summary>
        /// The tables of the repository's own context.
        /// </summary>
        protected ContextRepository ContextRepository
        {
            get { return new ContextRepository(_repository.GetDbContext<CSDLGIA2Entities>()); }
        }

        protected IMapper MappingEngine
        {
            get { return Mapper.Instance; }
        }

        protected int SaveChanges()
        {
            return _repository.GetDbContext<CSDLGIA2Entities>().SaveChanges();
        }
    }
}
