/*
 * Creates, updates and deletes D_DULIEU_BANGGIA_GDBDS records together with the C_FILE and
 * C_LICHSU rows linked to them through BANGGIA_GDBDS_ID. Creation saves the record first, then
 * uses its DULIEU_BANGGIA_ID to link an optional file and a history entry, and saves again.
 * Updating maps the DTO onto the stored record and then replaces, removes or adds the file
 * depending on FILE_CHANGED and FILE_DATA. It also logs a history row. Deletion removes the files
 * and history before the record itself, and commits all three deletions at once.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Text;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceGiaGiaoDichBDS : GenericService<D_DULIEU_BANGGIA_GDBDS, int>, IServiceGiaGiaoDichBDS
    {
        public ServiceGiaGiaoDichBDS(IRepository<int> repository)
          : base(repository)
        {
        }

        public void CreateGiaGiaoDichBDS (GiaGiaoDichBDSDTO model, int userId)
        {
            try
            {
                // The timestamp and user are set on the DTO before mapping so that they reach the
                // entity. The history row below reuses this same NGAY_TAO.
                model.NGAY_TAO = DateTime.Now;
                model.NGUOI_TAO = userId;
                var context = _repository.GetDbContext<CSDLGIA2Entities>();

                var item = Mapper.Map<D_DULIEU_BANGGIA_GDBDS>(model);
                context.D_DULIEU_BANGGIA_GDBDS.Add(item);
                // The record is saved before the file and history rows are built, because both
                // take their link from item.DULIEU_BANGGIA_ID.
                context.SaveChanges();

                //file
                if (!String.IsNullOrEmpty(model.FILE_DATA))
                {
                    // FILE_DATA is stored as its Encoding.ASCII bytes, and any character outside
                    // ASCII becomes '?'.
                    var FILE = new C_FILE
                    {
                        BANGGIA_GDBDS_ID = item.DULIEU_BANGGIA_ID,
                        TEN_FILE = model.FILE_NAME,
                        DATA_FILE = Encoding.ASCII.GetBytes(model.FILE_DATA)
                    };
                    context.C_FILE.Add(FILE);
                }

                // lich su
                var lichsu = new C_LICHSU
                {
                    BANGGIA_GDBDS_ID = item.DULIEU_BANGGIA_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = model.NGAY_TAO,
                    NOI_DUNG = "Thêm mới bảng giá "
                };
                context.C_LICHSU.Add(lichsu);
                // This second save commits the optional file together with the history entry. If
                // it fails, the record committed by the first save stays in place.
                context.SaveChanges();

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void UpdateGiaGiaoDichBDS(int id, GiaGiaoDichBDSDTO model, int userId)
        {
            var context = _repository.GetDbContext<CSDLGIA2Entities>();
            // FirstOrDefault yields null when no record has this id.
            var exist = context.D_DULIEU_BANGGIA_GDBDS.Where(x => x.DULIEU_BANGGIA_ID == id).FirstOrDefault();
            Mapper.Map(model, exist);
            _repository.Update(exist);

            var FILE = new D_DULIEU_BANGGIA_GDBDS();
            FILE = Mapper.Map<D_DULIEU_BANGGIA_GDBDS>(model);
            // AddOrUpdate matches the newly mapped entity by its key, so it updates the existing
            // row or inserts a new one.
            context.D_DULIEU_BANGGIA_GDBDS.AddOrUpdate(FILE);
            context.SaveChanges();

            // file

            if (context.C_FILE.Where(x => x.BANGGIA_GDBDS_ID == id).Count() > 0)
            {
                // xoa cái cũ đi
                if (model.FILE_CHANGED == true && !String.IsNullOrEmpty(model.FILE_DATA))
                {
                    // A stored file exists and a changed, non-empty file has arrived, so every
                    // file of this record is deleted and the new one is added in its place.
                    _repository.Delete<C_FILE>(x => x.BANGGIA_GDBDS_ID == id);
                    var cFile = new C_FILE
                    {
                        BANGGIA_GDBDS_ID = id,
                        TEN_FILE = model.FILE_NAME,
                        DATA_FILE = Encoding.ASCII.GetBytes(model.FILE_DATA)
                    };
                    context.C_FILE.Add(cFile);
                }
                if (String.IsNullOrEmpty(model.FILE_DATA))
                {
                    // An empty or null FILE_DATA removes the stored files even when FILE_CHANGED
                    // is false.
                    _repository.Delete<C_FILE>(x => x.BANGGIA_GDBDS_ID == id);
                }
            }
            else
            {
                // With no stored file, a non-empty FILE_DATA is attached as a new file, and an
                // empty one leaves the record without a file.
                if (!String.IsNullOrEmpty(model.FILE_DATA))
                {
                    var FILE_TO_ADD = new C_FILE
                    {
                        BANGGIA_GDBDS_ID = id,
                        TEN_FILE = model.FILE_NAME,
                        DATA_FILE = System.Text.Encoding.ASCII.GetBytes(model.FILE_DATA)
                    };
                    context.C_FILE.Add(FILE_TO_ADD);
                }
            }


            // lich su
            var lichsu = new C_LICHSU
            {
                BANGGIA_GDBDS_ID = exist.DULIEU_BANGGIA_ID,
                NGUOI_CAP_NHAT = userId,
                NGAY_CAP_NHAT = DateTime.Now,
                NOI_DUNG = "Cập nhật bảng giá "
            };
            // The history entry uses the current time, not the DTO's NGAY_TAO, and this save
            // commits it together with any file added above.
            context.C_LICHSU.Add(lichsu);
            context.SaveChanges();
        }

        /// <summary>
        /// Children that reference the record by BANGGIA_GDBDS_ID are removed before the record
        /// itself, and a single SaveChanges commits all three deletions.
        /// </summary>
        public void DeleteBDSById(int id, int userId)
        {
            _repository.Find<D_DULIEU_BANGGIA_GDBDS>(id);


            _repository.Delete<C_FILE>(x => x.BANGGIA_GDBDS_ID == id);
            _repository.Delete<C_LICHSU>(x => x.BANGGIA_GDBDS_ID == id);
            _repository.Delete<D_DULIEU_BANGGIA_GDBDS>(x => x.DULIEU_BANGGIA_ID == id);

            _repository.SaveChanges();
        }
    }
}
