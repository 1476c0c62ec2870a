/*
 * Stores access-count rows in the TK_LUOT_TRUY_CAP table through Entity Framework. One method adds
 * a row with a count of one for a given service type. The other loads a row by ID, copies the
 * caller's DTO onto it with the count raised by one, and saves it.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using System;
using ZALVATIA.Utils.Service.Implementation;
using ZALVATIA.Utils.Common;
using AutoMapper;
using System.Linq.Expressions;
using System.Linq.Dynamic;
using ZALVATIA.CSDLGIA.Data.Dto;
using System.Web.Caching;
using DryIoc;
using ZALVATIA.Utils.Email;
using System.Linq;

namespace ZALVATIA.CSDLGIA.Services.GiaHangHoaDichVu
{
    public class ThongKeTruyCapService : GenericService<TK_LUOT_TRUY_CAP, int>, IThongKeTruyCapService
    {

        public ThongKeTruyCapService(IRepository<int> repository)
            : base(repository)
        { }
        public void CreateThongKeTruyCap(string LoaiDichVu, ThongKeTruyCapDTO ThongKeTruyCapData)
        {
            try
            {
                int SO_LUONG = 1;
                ThongKeTruyCapData = new ThongKeTruyCapDTO();
                var context = _repository.GetDbContext<CSDLGIA2Entities>();
                // Every new row starts at one access and carries the fixed function value set
                // below.
                ThongKeTruyCapData.SO_LUOT = SO_LUONG;
                ThongKeTruyCapData.LOAI_DICH_VU = LoaiDichVu;
                ThongKeTruyCapData.CHUC_NANG = "TRA_CUU";
                var model = Mapper.Map<TK_LUOT_TRUY_CAP>(ThongKeTruyCapData);
                context.Set<TK_LUOT_TRUY_CAP>().Add(model);
                context.SaveChanges();
            } catch(Exception ex)
            {
                throw ex;
            }
            
        }

        public void UpdateThongKeTruyCap(int id, ThongKeTruyCapDTO model)
        {
            try
            {
                var context = _repository.GetDbContext<CSDLGIA2Entities>();
                var modelUpdate = context.TK_LUOT_TRUY_CAP.Where(x => x.ID == id).FirstOrDefault();
                // The new count comes from the caller's DTO, not from the stored row. A DTO with
                // SO_LUOT 4 saves 5, and the caller's object is changed too.
                model.SO_LUOT = model.SO_LUOT + 1;
                // The fields are mapped into the entity that the context has loaded, so
                // SaveChanges writes them.
                Mapper.Map(model, modelUpdate);
                _repository.Update(modelUpdate); // Update
                context.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
           
        }
    }
}
