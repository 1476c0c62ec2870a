/*
 * Groups services around one repository that is switched into transaction mode, so their changes
 * are saved together by a single Commit. Each service is created on first access and then reused.
 * Every service is built on the same repository.
 */
using ZALVATIA.CSDLGIA.Services.HeThong;
using ZALVATIA.Utils.Repository;
using System.Linq.Dynamic;

namespace ZALVATIA.CSDLGIA.Services.Base
{
    public class UnitOfWork
    {
        private IRepository<int> _repository;
        private ISystemParameterService _systemParameterService;
        private IDMDonViService _dmDonViService;
        private IDMDiaBanService _dmDiaBanService;
        public UnitOfWork(IRepository<int> repository)
        {
            _repository = repository;
            // Done before any service exists, so every service writes into the same pending
            // transaction until Commit is called.
            _repository.SetInTransaction(true);
        }

        public void Commit()
        {
            _repository.Commit();
        }
        public ISystemParameterService systemParameterService
        {
            get
            {
                // Lazy creation is not locked, so two threads reading this property at once can
                // each build a service.
                if (_systemParameterService == null)
                {
                    _systemParameterService = new SystemParameterService(_repository);
                }

                return _systemParameterService;
            }
        }
        public IDMDonViService dmDonViService
        {
            get
            {
                if (_dmDonViService == null)
                {
                    _dmDonViService = new DMDonViService(_repository);
                }

                return _dmDonViService;
            }
        }
        public IDMDiaBanService dmDiaBanService
        {
            get
            {
                if (_dmDiaBanService == null)
                {
                    _dmDiaBanService = new DMDiaBanService(_repository);
                }

                return _dmDiaBanService;
            }
        }
        /// <summary>
        /// Passes straight through to the repository, for work the services do not cover.
        /// </summary>
        public TDbContext GetDbContext<TDbContext>() where TDbContext : class
        {
            return _repository.GetDbContext<TDbContext>();
        }



    }

}
