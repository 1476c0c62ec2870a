/*
 * Stores HOSO_VANBAN_QLNN records with any number of C_FILE rows linked through HSVB_QLNN_ID.
 * Create and update derive TRANGTHAI from HIEULUC_DENNGAY before mapping the DTO with AutoMapper,
 * so the stored status reflects the end date at the moment of saving. Update replaces the whole
 * file set: it deletes every linked row and re-adds the files listed in the DTO. CheckDublicate
 * tests whether a SO_HSVB value is already used.
 */
using System;
using System.Data.Entity.SqlServer;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Migrations;
using AutoMapper;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.Helper;
using System.Web;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceHoSoVanBanQLNN : GenericService<HOSO_VANBAN_QLNN, int>, IServiceHoSoVanBanQLNN
    {
        public ServiceHoSoVanBanQLNN(IRepository<int> repository)
            : base(repository)
        { }
        public void CreateHoSoVanBanQLNN(HoSoVanBanQLNNDTO model, int userId)
        {
            try
            {
                model.NGAYTAO = DateTime.Now;
                model.NGUOITAO_ID = userId;
                model.TRANGTHAI = 1;
                // TRANGTHAI is 1 only when an end date is given and is now or later. An end date
                // tomorrow gives 1; yesterday or none gives 0.
                if (model.HIEULUC_DENNGAY != null && model.HIEULUC_DENNGAY >= DateTime.Now)
                {
                    model.TRANGTHAI = 1;
                }
                else
                {
                    model.TRANGTHAI = 0;
                }
                var db = _repository.GetDbContext<CSDLGIA2Entities>();
                //Save header
                HOSO_VANBAN_QLNN header = Mapper.Map<HOSO_VANBAN_QLNN>(model);
                db.Set<HOSO_VANBAN_QLNN>()
                    .Add(header);
                // Saved before the files so header.ID is set for their HSVB_QLNN_ID.
                db.SaveChanges();
                if (model.ListFileHSVB != null)
                {
                    foreach (var file in model.ListFileHSVB)
                    {
                        // Each listed file needs non-null FILE_DATA, since Encoding.GetBytes
                        // throws ArgumentNullException on a null string; ASCII turns non-ASCII
                        // characters into '?'.
                        var entity = new C_FILE
                        {
                            HSVB_QLNN_ID = header.ID,
                            TEN_FILE = file.FILE_NAME,
                            DATA_FILE = System.Text.Encoding.ASCII.GetBytes(file.FILE_DATA)
                        };
                        db.Set<C_FILE>()
                        .Add(entity);
                    }
                }
                //Save data
                db.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void UpdateHoSoVanBanQLNN(int id, HoSoVanBanQLNNDTO model, int userId)
        {
            var db = _repository.GetDbContext<CSDLGIA2Entities>();
            var oItem = db.HOSO_VANBAN_QLNN.Where(x => x.ID == id)
                .FirstOrDefault();
            // Same status rule as create, applied before mapping so the updated row's status
            // follows the new end date.
            model.TRANGTHAI = 1;
            if (model.HIEULUC_DENNGAY != null && model.HIEULUC_DENNGAY >= DateTime.Now)
            {
                model.TRANGTHAI = 1;
            }
            else
            {
                model.TRANGTHAI = 0;
            }
            Mapper.Map(model, oItem);
            _repository.Update(oItem);
            HOSO_VANBAN_QLNN item = new HOSO_VANBAN_QLNN();
            item = Mapper.Map<HOSO_VANBAN_QLNN>(model);
            db.HOSO_VANBAN_QLNN.AddOrUpdate(item);
            db.SaveChanges();
            // All existing file rows for id are deleted before the listed files are added, so
            // files missing from ListFileHSVB are dropped.
            _repository.Delete<C_FILE>(x => x.HSVB_QLNN_ID == id);
            // ListFileHSVB may be null here, as in create; then no files are added back.
            if (model.ListFileHSVB != null)
            foreach (var file in model.ListFileHSVB)
            {
                var entity = new C_FILE();
                entity.DATA_FILE = System.Text.Encoding.ASCII.GetBytes(file.FILE_DATA);
                entity.TEN_FILE = file.FILE_NAME;
                // The link and FILE_ID come from each file DTO rather than from id, so a file
                // stays linked to this record only if the caller sent HSVB_QLNN_ID set to it.
                entity.HSVB_QLNN_ID = file.HSVB_QLNN_ID;
                entity.FILE_ID = file.FILE_ID;
                db.Set<C_FILE>()
                .Add(entity);
            }
            db.SaveChanges();
        }
        public void DeleteHoSoVanBanQLNNById(int id, int userId)
        {
            var item = _repository.Find<HOSO_VANBAN_QLNN>(id);
            _repository.Delete<C_FILE>(x => x.HSVB_QLNN_ID == id);
            _repository.Delete<HOSO_VANBAN_QLNN>(x => x.ID == id);
            _repository.SaveChanges();
        }
        /// <summary>
        /// Returns true when the repository finds any record whose SO_HSVB equals ma. No record is
        /// excluded, including one being edited.
        /// </summary>
        public bool CheckDublicate(string ma){
            var item = _repository.Find<HOSO_VANBAN_QLNN>(x => x.SO_HSVB == ma);
            if (item != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
