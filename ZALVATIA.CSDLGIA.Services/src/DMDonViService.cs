/*
 * Looks up unit names by id through the inherited repository, giving either a unit's own name or
 * its parent unit's name.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using ZALVATIA.CSDLGIA.Data.Dto;
using System;
using AutoMapper;

namespace ZALVATIA.CSDLGIA.Services
{
    public class DMDonViService : GenericService<C_DON_VI, int>, IDMDonViService
    {
        public DMDonViService(IRepository<int> repository)
            : base(repository)
        {
        }
        public string getTenDonVi(int? Id)
        {
            return _repository.Find<C_DON_VI>(x => x.DON_VI_ID == Id).TEN_DON_VI;
        }

        public string getTenDonViCha(int? Id)
        {
            try
            {
                var donvi = _repository.Find<C_DON_VI>(x => x.DON_VI_ID == Id);
                if (donvi != null)
                {
                    // Second lookup finds the unit whose DON_VI_ID equals this unit's
                    // DON_VI_CHA_ID.
                    return _repository.Find<C_DON_VI>(x => x.DON_VI_ID == donvi.DON_VI_CHA_ID).TEN_DON_VI;
                }
                // An unmatched id gives an empty string.
                return "";
            }
            catch (Exception e)
            {
                // Any exception from either lookup or from reading the parent's name also gives an
                // empty string.
                return "";
            }
        }
    }
}
