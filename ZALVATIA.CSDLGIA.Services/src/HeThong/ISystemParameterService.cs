/*
 * Contract for reading and updating SYSTEM_PARAMETERS entries by string key, with string values.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.CSDLGIA.Services.HeThong
{
    public interface ISystemParameterService : IGenericService<SYSTEM_PARAMETERS, int>
    {
        string GetValue(string key);
        void UpdateParameter(string key, string value);
    }
}
