/*
 * Stores HOSO_VANBAN records, with their attached file held in C_FILE rows linked by HSVB_ID, on
 * top of the generic repository service. Create and update work on the CSDLGIA2Entities context
 * taken from the repository and map the DTO with AutoMapper. File content is stored as the ASCII
 * bytes of the FILE_DATA text. Deletion removes the linked file rows together with the record.
 */
using System;
using System.Data.Entity.SqlServer;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using System.Data.Entity.Core.Objects;
using AutoMapper;
using System.Data.Entity.Migrations;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.CSDLGIA.Services.Helper;
using System.Web;
namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceHoSoVanBan : GenericService<HOSO_VANBAN, int>, IServiceHoSoVanBan
    {

        public ServiceHoSoVanBan(IRepository<int> repository)
            : base(repository)
        { }

        /// <summary>
        /// True when at least one record with LOAI_QUYET_DINH 2 and TRANGTHAI 1 points to id
        /// through HSVB_TTBS.
        /// </summary>
        public bool checkQuyetDinhDuocThayThe(int id)
        {
            var n = _repository.Count<HOSO_VANBAN>(x => x.HSVB_TTBS == id && x.LOAI_QUYET_DINH == 2 && x.TRANGTHAI == 1);
            return n > 0;
        }

        /// <summary>
        /// The header is saved first so header.ID is filled in before the file row refers to it,
        /// and a file is added only when FILE_DATA is non-empty. ASCII GetBytes keeps the text as
        /// given, with no base64 decoding, and turns any non-ASCII character into '?'.
        /// </summary>
        public void CreateHoSoVanBan(HoSoVanBanDTO model, int userId)
        {
            try
            {
                model.NGAYTAO = DateTime.Now;
                model.NGUOITAO_ID = userId;
                var db = _repository.GetDbContext<CSDLGIA2Entities>();
                //Save header
                HOSO_VANBAN header = Mapper.Map<HOSO_VANBAN>(model);
                db.Set<HOSO_VANBAN>()
                    .Add(header);
                db.SaveChanges();
                if (!string.IsNullOrEmpty(model.FILE_DATA))
                {
                    var entity = new C_FILE
                    {
                        HSVB_ID = header.ID,
                        TEN_FILE = model.FILE_NAME,
                        DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.FILE_DATA)
                    };
                    db.Set<C_FILE>()
                    .Add(entity);
                }
                //Save data
                db.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void UpdateHoSoVanBan(int id, HoSoVanBanDTO model, int userId)
        {
            var db = _repository.GetDbContext<CSDLGIA2Entities>();
            var oItem = db.HOSO_VANBAN.Where(x => x.ID == id)
                .FirstOrDefault();
            Mapper.Map(model, oItem);
            _repository.Update(oItem);
            HOSO_VANBAN item = new HOSO_VANBAN();
            item = Mapper.Map<HOSO_VANBAN>(model);
            db.HOSO_VANBAN.AddOrUpdate(item);
            db.SaveChanges();
            // If file rows exist, they are replaced when FILE_CHANGED is true and FILE_DATA is
            // non-empty, all deleted when FILE_DATA is empty, and left alone otherwise. With no
            // existing rows, a file is added only when FILE_DATA is non-empty.
            if (db.C_FILE.Where(x => x.HSVB_ID == id)
                .Count() > 0)
            {
                if (model.FILE_CHANGED == true && !string.IsNullOrEmpty(model.FILE_DATA))
                {
                    //Update bieu mau
                    _repository.Delete<C_FILE>(x => x.HSVB_ID == id);
                    var Entity = new C_FILE
                    {
                        HSVB_ID = id,
                        TEN_FILE = model.FILE_NAME,
                        DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.FILE_DATA)
                    };
                    db.Set<C_FILE>()
                    .Add(Entity);
                }
                if (string.IsNullOrEmpty(model.FILE_DATA))
                {
                    _repository.Delete<C_FILE>(x => x.HSVB_ID == id);
                }
            }
            else if (!string.IsNullOrEmpty(model.FILE_DATA))
            {
                var Entity = new C_FILE
                {
                    HSVB_ID = id,
                    TEN_FILE = model.FILE_NAME,
                    DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.FILE_DATA)
                };
                db.Set<C_FILE>()
                .Add(Entity);
            }
            // Commits the C_FILE additions queued above.
            db.SaveChanges();
        }
        /// <summary>
        /// Removes every C_FILE row whose HSVB_ID is id and the record itself, then saves once
        /// through the repository.
        /// </summary>
        public void DeleteHoSoVanBanById(int id, int userId)
        {
            var item = _repository.Find<HOSO_VANBAN>(id);
            _repository.Delete<C_FILE>(x => x.HSVB_ID == id);
            _repository.Delete<HOSO_VANBAN>(x => x.ID == id);
            _repository.SaveChanges();
        }
    }
}
