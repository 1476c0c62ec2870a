/*
 * Generic CRUD service for C_PHAN_LOAI_DAT records that checks MA_LOAI_DAT codes for duplicates
 * and maintains the CH_COT column rows tied to a land type. On create it writes one text parent
 * column for the land type plus one number child column per C_VI_TRI of the chosen
 * C_NHOM_BANG_GIA; on update it rewrites only the parent. Reads go through the inherited
 * _repository, while writes go through a CSDLGIA2Entities context created per call.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using System.Linq;
using System;
using System.Data.Entity.Migrations;
using ZALVATIA.CSDLGIA.Data.Dto;
namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceLoaiDat : GenericService<C_PHAN_LOAI_DAT, int>, IServiceLoaiDat
    {
        public ServiceLoaiDat(IRepository<int> repository)
            : base(repository)
        {

        }
        /// <summary>
        /// True when a record with exactly this MA_LOAI_DAT exists, false when Find returns null.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            var data = _repository.Find<C_PHAN_LOAI_DAT>(x => x.MA_LOAI_DAT == ma);
            if (data != null)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// An isCreate of 1 takes the create path, and any other value, such as 0 or 2, takes the
        /// update path. The method returns the parent column's COT_ID, or Guid.Empty when an update
        /// finds no parent.
        /// </summary>
        public Guid CreateorUpdateCH_COT(LoaiDatDTO loaiDatDTO,int userId,int isCreate)
        {
            CSDLGIA2Entities entities = new CSDLGIA2Entities();
            CH_COT Item = new CH_COT();
            if(isCreate == 1)
            {
                Item.COT_ID = Guid.NewGuid();
                Item.TEN_COT = loaiDatDTO.TEN_LOAI;
                Item.TEN_HIEN_THI = loaiDatDTO.TEN_LOAI;
                Item.KIEU_GIA_TRI = "text";
                Item.TRANG_THAI = loaiDatDTO.TRANGTHAI;
                Item.NGAY_TAO = DateTime.Now;
                Item.NGUOI_TAO = userId;
                Item.LOAI_DAT_ID = loaiDatDTO.Id;
                Item.VI_TRI = loaiDatDTO.VI_TRI;
                entities.CH_COT.Add(Item);
                // The parent row is saved on its own first, and the child rows follow in the
                // second SaveChanges.
                entities.SaveChanges();
                // Example: a group with three positions yields one parent and three children, four
                // CH_COT rows in all, each child carrying the parent's COT_ID and LOAI_DAT_ID.
                foreach (var item in (_repository.Find<C_NHOM_BANG_GIA>(x => x.NHOM_BANG_GIA_ID == loaiDatDTO.NHOM_ID)).C_VI_TRI.ToList())
                {
                    CH_COT bg = new CH_COT();
                    bg.COT_ID = Guid.NewGuid();
                    bg.TEN_COT = item.TEN_VI_TRI;
                    bg.TEN_HIEN_THI = item.TEN_VI_TRI;
                    bg.KIEU_GIA_TRI = "number";
                    bg.TRANG_THAI = item.TRANG_THAI;
                    bg.NGAY_TAO = DateTime.Now;
                    bg.NGUOI_TAO = userId;
                    bg.VI_TRI_DAT_ID = item.VI_TRI_ID;
                    bg.VI_TRI = item.VI_TRI;
                    bg.COT_CHA_ID = Item.COT_ID;
                    bg.LOAI_DAT_ID = Item.LOAI_DAT_ID;
                    entities.CH_COT.Add(bg);
                }
                entities.SaveChanges();
            }
            else
            {
                // Only the parent column with this LOAI_DAT_ID is updated; its child columns are
                // left unchanged.
                Item = _repository.Filter<CH_COT>(x => x.LOAI_DAT_ID == loaiDatDTO.Id && x.COT_CHA_ID == null).FirstOrDefault();
                if (Item != null)
                {
                    Item.TEN_COT = loaiDatDTO.TEN_LOAI;
                    Item.TEN_HIEN_THI = loaiDatDTO.TEN_LOAI;
                    Item.TRANG_THAI = loaiDatDTO.TRANGTHAI;
                    Item.VI_TRI = loaiDatDTO.VI_TRI;
                    entities.CH_COT.AddOrUpdate(Item);
                    entities.SaveChanges();
                }
            }    
            return Item != null ? Item.COT_ID : Guid.Empty;
        }

    }
}
