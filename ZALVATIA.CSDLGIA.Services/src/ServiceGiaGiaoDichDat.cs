/*
 * Creates, updates and deletes D_DULIEU_BANGGIA_GDTTTT records, along with an optional attached
 * C_FILE row and C_LICHSU history rows keyed by the record's id. Create and update both finish by
 * adding a history row that names the user and the record's TEN_TAI_SAN. Delete removes the file
 * and history rows first, then the record itself.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Text;
using AutoMapper;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceGiaGiaoDichDat : GenericService<D_DULIEU_BANGGIA_GDTTTT, int>, IServiceGiaGiaoDichDat
    {
        public ServiceGiaGiaoDichDat(IRepository<int> repository)
            : base(repository)
        {

        }
        /// <summary>
        /// NGAY_TAO and NGUOI_TAO are set on the DTO before mapping, so the mapped entity carries
        /// them. The first SaveChanges inserts the record so that item.DULIEU_BANGGIA_ID holds its
        /// stored key before the file and history rows point to it.
        /// </summary>
        public void CreateGiaGiaoDichDat(GiaGiaoDichDatDTO model, int userId)
        {
            try
            {
                model.NGAY_TAO = DateTime.Now;
                model.NGUOI_TAO = userId;

                CSDLGIA2Entities dbContext = _repository.GetDbContext<CSDLGIA2Entities>();

                D_DULIEU_BANGGIA_GDTTTT item = new D_DULIEU_BANGGIA_GDTTTT();
                item = Mapper.Map<D_DULIEU_BANGGIA_GDTTTT>(model);

                dbContext.Set<D_DULIEU_BANGGIA_GDTTTT>().Add(item);
                dbContext.SaveChanges();

                // A null or empty FILE_DATA adds no file row. The text is turned into bytes with
                // ASCII encoding, so any non-ASCII character is stored as '?'.
                if (!string.IsNullOrEmpty(model.FILE_DATA))
                {
                    C_FILE fileParams = new C_FILE()
                    {
                        BANGGIA_GDTT_ID = item.DULIEU_BANGGIA_ID,
                        TEN_FILE = model.FILE_NAME,
                        DATA_FILE = Encoding.ASCII.GetBytes(model.FILE_DATA)
                    };
                    dbContext.Set<C_FILE>().Add(fileParams);
                }

                C_LICHSU lichsu = new C_LICHSU()
                {
                    BANGGIA_GDTT_ID = item.DULIEU_BANGGIA_ID,
                    NGUOI_CAP_NHAT = userId,
                    NGAY_CAP_NHAT = DateTime.Now,
                    NOI_DUNG = "Thêm mới tài sản " + item.TEN_TAI_SAN
                };

                dbContext.Set<C_LICHSU>().Add(lichsu);
                // This second SaveChanges writes the file row and the history row together.
                dbContext.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The DTO is mapped onto the tracked entity loaded by id, and also onto a new entity that
        /// AddOrUpdate matches against stored rows by key. SaveChanges then writes the record
        /// before the file and history rows are handled.
        /// </summary>
        public void UpdateGiaGiaoDichDat(int id, GiaGiaoDichDatDTO model, int userId)
        {
            CSDLGIA2Entities dbContext = _repository.GetDbContext<CSDLGIA2Entities>();
            D_DULIEU_BANGGIA_GDTTTT existingItem =
                dbContext.D_DULIEU_BANGGIA_GDTTTT.Where(x => x.DULIEU_BANGGIA_ID == id).FirstOrDefault();

            Mapper.Map<GiaGiaoDichDatDTO, D_DULIEU_BANGGIA_GDTTTT>(model, existingItem);
            _repository.Update(existingItem);

            D_DULIEU_BANGGIA_GDTTTT item = new D_DULIEU_BANGGIA_GDTTTT();
            item = Mapper.Map<D_DULIEU_BANGGIA_GDTTTT>(model);

            dbContext.D_DULIEU_BANGGIA_GDTTTT.AddOrUpdate(item);
            dbContext.SaveChanges();

            try
            {
                // There are three file cases. If a file exists, FILE_CHANGED is true and FILE_DATA
                // is not empty, the file is replaced. If a file exists and FILE_DATA is empty, it
                // is removed. If no file exists and FILE_DATA is not empty, one is added. An
                // existing file with FILE_CHANGED false and FILE_DATA not empty is left as it is.
                if (dbContext.C_FILE.Where(x => x.BANGGIA_GDTT_ID == id).Count() > 0)
                {
                    if (model.FILE_CHANGED == true && !string.IsNullOrEmpty(model.FILE_DATA))
                    {
                        _repository.Delete<C_FILE>(x => x.BANGGIA_GDTT_ID == id);

                        C_FILE fileParams = new C_FILE()
                        {
                            BANGGIA_GDTT_ID = id,
                            TEN_FILE = model.FILE_NAME,
                            DATA_FILE = Encoding.ASCII.GetBytes(model.FILE_DATA)
                        };
                        dbContext.Set<C_FILE>().Add(fileParams);
                    }

                    if (string.IsNullOrEmpty(model.FILE_DATA))
                    {
                        _repository.Delete<C_FILE>(x => x.BANGGIA_GDTT_ID == id);
                    }
                }
                else if (!string.IsNullOrEmpty(model.FILE_DATA))
                {
                    C_FILE fileParams = new C_FILE()
                    {
                        BANGGIA_GDTT_ID = id,
                        TEN_FILE = model.FILE_NAME,
                        DATA_FILE = Encoding.ASCII.GetBytes(model.FILE_DATA)
                    };
                    dbContext.Set<C_FILE>().Add(fileParams);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // The history row uses the id of the loaded record. The file rows added above are
            // written by the SaveChanges that follows.
            C_LICHSU lichsu = new C_LICHSU()
            {
                BANGGIA_GDTT_ID = existingItem.DULIEU_BANGGIA_ID,
                NGUOI_CAP_NHAT = userId,
                NGAY_CAP_NHAT = DateTime.Now,
                NOI_DUNG = "Cập nhật tài sản " + item.TEN_TAI_SAN
            };

            dbContext.Set<C_LICHSU>().Add(lichsu);
            dbContext.SaveChanges();

            
        }

        /// <summary>
        /// The file and history rows that reference the id are removed before the record. A single
        /// SaveChanges call at the end commits the whole delete.
        /// </summary>
        public void DeleteGiaGiaoDichDatById(int id, int userId)
        {
            D_DULIEU_BANGGIA_GDTTTT existingItem = _repository.Find<D_DULIEU_BANGGIA_GDTTTT>(id);
            _repository.Delete<C_FILE>(x => x.BANGGIA_GDTT_ID == id);
            _repository.Delete<C_LICHSU>(x => x.BANGGIA_GDTT_ID == id);

            _repository.Delete<D_DULIEU_BANGGIA_GDTTTT>(x => x.DULIEU_BANGGIA_ID == id);
            _repository.SaveChanges();
        }
    }
}
