/*
 * Reads and writes SYSTEM_PARAMETERS rows, which are looked up by a string key. GetValue returns
 * the stored value, and UpdateParameter inserts or updates it.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Service.Implementation;

namespace ZALVATIA.CSDLGIA.Services.HeThong
{
    public class SystemParameterService : GenericService<SYSTEM_PARAMETERS, int>, ISystemParameterService
    {
        public SystemParameterService(IRepository<int> repository) : base(repository)
        {
        }

        /// <summary>
        /// Returns null when no row has the key.
        /// </summary>
        public string GetValue(string key)
        {
            var entity = _repository.Find<SYSTEM_PARAMETERS>(key);
            if (entity != null)
            {
                return entity.VALUE;
            }
            return null;
        }

        /// <summary>
        /// Creates the row if the key is missing and otherwise overwrites its value. Each call
        /// saves at once.
        /// </summary>
        public void UpdateParameter(string key, string value)
        {
            var entity = _repository.Find<SYSTEM_PARAMETERS>(key);
            if (entity == null)
            {
                entity = new SYSTEM_PARAMETERS();
                entity.KEY = key;
                entity.VALUE = value;
                _repository.Create(entity);
            }
            else
            {
                entity.VALUE = value;
                _repository.Update(entity);
            }
            _repository.SaveChanges();
        }
    }
}
