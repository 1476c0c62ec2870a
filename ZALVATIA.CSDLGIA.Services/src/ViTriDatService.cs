/*
 * Generic int-keyed service for C_VI_TRI records that also checks MA_VI_TRI codes for duplicates.
 * It keeps one CH_COT row in step with a position, either by creating a new column on request or
 * by updating the column already linked through VI_TRI_DAT_ID. It returns that column's COT_ID.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Data.Entity.Migrations;
using System.Linq;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ViTriDatService : GenericService<C_VI_TRI, int>, IViTriDatService
    {
        public ViTriDatService(IRepository<int> repository)
         : base(repository)
        {
        }

        /// <summary>
        /// Returns true when Find yields any C_VI_TRI whose MA_VI_TRI equals ma.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            if (_repository.Find<C_VI_TRI>(x => x.MA_VI_TRI == ma) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// An isCreate of 1 inserts a new CH_COT, and any other value updates the first CH_COT
        /// whose VI_TRI_DAT_ID equals the DTO's Id. Name, display name, status and VI_TRI are
        /// copied from the DTO in both cases.
        /// </summary>
        public Guid CreateCH_COT(ViTriDatDTO viTriDatDTO, int userId, int isCreate)
        {
            // create cho ch_cot
            CSDLGIA2Entities context = new CSDLGIA2Entities();
            CH_COT ex = new CH_COT();
            if (isCreate == 1)
            {
                // A fresh Guid is generated here, so the COT_ID returned for a new column is known
                // before saving.
                ex.COT_ID = Guid.NewGuid();
                ex.TEN_COT = viTriDatDTO.TEN_VI_TRI;
                ex.TEN_HIEN_THI = viTriDatDTO.TEN_VI_TRI;
                // New columns always get the value type "number", and updates leave the stored
                // type unchanged.
                ex.KIEU_GIA_TRI = "number";
                ex.TRANG_THAI = viTriDatDTO.TRANG_THAI;
                ex.NGAY_TAO = DateTime.Now;
                ex.NGUOI_TAO = userId;
                ex.VI_TRI_DAT_ID = viTriDatDTO.Id;
                ex.VI_TRI = viTriDatDTO.VI_TRI;

                context.CH_COT.Add(ex);
                context.SaveChanges();
            }
            else
            {
                // The column is read through _repository but written back by key through the local
                // context with AddOrUpdate.
                ex = _repository.Filter<CH_COT>(x => x.VI_TRI_DAT_ID == viTriDatDTO.Id).FirstOrDefault();
                if (ex != null)
                {
                    ex.TEN_COT = viTriDatDTO.TEN_VI_TRI;
                    ex.TEN_HIEN_THI = viTriDatDTO.TEN_VI_TRI;
                    ex.TRANG_THAI = viTriDatDTO.TRANG_THAI;
                    ex.VI_TRI = viTriDatDTO.VI_TRI;
                    context.CH_COT.AddOrUpdate(ex);
                    context.SaveChanges();
                }
            }
            // For example, isCreate = 0 with no linked column saves nothing and returns
            // Guid.Empty.
            return ex != null ? ex.COT_ID : Guid.Empty;
        }
    }
}
