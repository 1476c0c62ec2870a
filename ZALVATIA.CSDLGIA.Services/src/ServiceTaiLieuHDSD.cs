/*
 * Manages TAILIEU_HDSD documents and their C_FILE attachment rows, which are linked by TL_HDSD_ID.
 * Create and update work on the repository's CSDLGIA2Entities context and store an attachment as
 * the ASCII bytes of the FILE_DATA string. Delete removes the attachment rows before the document
 * row.
 */
using System;
using System.Linq;
using System.Text;
using ZALVATIA.Utils.Service.Implementation;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Data.Context;
using AutoMapper;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.CSDLGIA.Services;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceTaiLieuHDSD : GenericService<TAILIEU_HDSD, int>, IServiceTaiLieuHDSD
    {
        public ServiceTaiLieuHDSD(IRepository<int> repository) : base(repository)
        {

        }


        /// <summary>
        /// NGAYTAO and NGUOITAO_ID are set on the DTO before mapping so that they reach the entity.
        /// The first SaveChanges runs before the attachment is built so that model_.ID reflects the
        /// saved row.
        /// </summary>
        public void CreateTaiLieuHDSD(TaiLieuHDSDDTO model, int userId)
        {
            try
            {
                model.NGAYTAO = DateTime.Now;
                model.NGUOITAO_ID = userId;
                var dbContext = _repository.GetDbContext<CSDLGIA2Entities>();
                var model_ = Mapper.Map<TAILIEU_HDSD>(model);
                dbContext.Set<TAILIEU_HDSD>().Add(model_);
                dbContext.SaveChanges();

                if (!string.IsNullOrEmpty(model.FILE_DATA))
                {
                    var file = new C_FILE();
                    file.TL_HDSD_ID = model_.ID;
                    file.TEN_FILE = model.FILE_NAME;
                    // Encoding.ASCII turns any character outside ASCII into '?'.
                    file.DATA_FILE = System.Text.ASCIIEncoding.ASCII.GetBytes(model.FILE_DATA);

                    dbContext.Set<C_FILE>().Add(file);
                }
                dbContext.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Copies the DTO onto the loaded row and passes it to Update. It then maps the DTO again
        /// into a fresh entity and upserts it by key before saving the document.
        /// </summary>
        public void UpdateTaiLieuHDSD(int id, TaiLieuHDSDDTO model, int userId)
        {
            var dbContext = _repository.GetDbContext<CSDLGIA2Entities>();
            var quyetDinh = dbContext.TAILIEU_HDSD.Where(x => x.ID == id).FirstOrDefault();
            Mapper.Map(model, quyetDinh);
            _repository.Update(quyetDinh);

            var quyetDinhMapper = new TAILIEU_HDSD();
            quyetDinhMapper = Mapper.Map<TAILIEU_HDSD>(model);
            dbContext.TAILIEU_HDSD.AddOrUpdate(quyetDinhMapper);
            dbContext.SaveChanges();

            // With an existing attachment, FILE_CHANGED replaces it; otherwise the attachment is
            // kept.
            if (dbContext.C_FILE.Where(x => x.TL_HDSD_ID == id).Count() > 0)
            {
                if (model.FILE_CHANGED == true)
                {
                    // Removes every attachment row for this document, even when no replacement
                    // follows.
                    _repository.Delete<C_FILE>(x => x.TL_HDSD_ID == id);
                    if (!string.IsNullOrEmpty(model.FILE_DATA))
                    {
                    var file = new C_FILE();
                    file.TL_HDSD_ID = quyetDinh.ID;
                    file.TEN_FILE = model.FILE_NAME;
                    // Only reached when FILE_DATA holds data; otherwise the attachment is just
                    // removed.
                    file.DATA_FILE = System.Text.ASCIIEncoding.ASCII.GetBytes(model.FILE_DATA);

                    dbContext.Set<C_FILE>().Add(file);
                    }

                }
            }
            else if (!string.IsNullOrEmpty(model.FILE_DATA))
            {

                // With no attachment yet, one is added only when FILE_DATA is non-empty, and
                // FILE_CHANGED is not consulted.
                var file = new C_FILE();
                file.TL_HDSD_ID = quyetDinh.ID;
                file.TEN_FILE = model.FILE_NAME;
                file.DATA_FILE = System.Text.ASCIIEncoding.ASCII.GetBytes(model.FILE_DATA);

                dbContext.Set<C_FILE>().Add(file);
            }
            dbContext.SaveChanges();
        }

        /// <summary>
        /// Deletes the C_FILE rows for id before the TAILIEU_HDSD row and commits both with one
        /// repository SaveChanges.
        /// </summary>
        public void DeleteTaiLieuHDSDById(int id, int userId)
        {
            var resourse = _repository.Find<TAILIEU_HDSD>(id);
            _repository.Delete<C_FILE>(x => x.TL_HDSD_ID == id);
            _repository.Delete<TAILIEU_HDSD>(x => x.ID == id);
            _repository.SaveChanges();
        }

        /// <summary>
        /// Matches on TEN_TAILIEU, not a code column: true when a document with exactly this name
        /// exists.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            if (_repository.Find<TAILIEU_HDSD>(x => x.TEN_TAILIEU == ma) != null)
            {
                return true;
            }
            return false;
        }
    }
}
