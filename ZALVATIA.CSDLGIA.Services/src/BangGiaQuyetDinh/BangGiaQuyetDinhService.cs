/*
 * Manages price-table decision records (D_BANGGIA_QUYETDINH) and their dependent rows, working
 * through the inherited repository and, in several methods, directly on a CSDLGIA2Entities
 * context. It checks whether a decision has a sent replacement, deletes a decision together with
 * the detail tables chosen by its service type, and lists decisions as DTOs. It moves the
 * TRANG_THAI workflow codes on decisions (2 approve, 1 cancel approval, 3 bulk rejection) and on
 * the linked TDG appraisal rows (1 approve, 2 reject). It also rewrites the public-disclosure flag
 * through AutoMapper. Each writing method stages its changes and then calls SaveChanges once.
 */
using AutoMapper;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Context.Commons.QuyetDinh;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services.BangGiaQuyetDinh
{
    /// <summary>
    /// Generic service keyed by int over D_BANGGIA_QUYETDINH; the _repository used throughout comes
    /// from the GenericService base.
    /// </summary>
    public class BangGiaQuyetDinhService : GenericService<D_BANGGIA_QUYETDINH, int>, IBangGiaQuyetDinhService
    {
        /// <summary>
        /// The repository is only handed to the base constructor; no other state is set here.
        /// </summary>
        public BangGiaQuyetDinhService(IRepository<int> repository)
            : base(repository)
        {

        }

        /// <summary>
        /// check xem quyết định bị thay thế đã dc gửi chưa
        /// nếu đã gửi hoặc duyệt thì trả ra true
        /// chưa gửi trả false
        /// </summary>
        /// <param name="id"></param>
        /// <param name="loaiDichVu"></param>
        /// <returns></returns>
        public async Task<bool> checkQuyetDinhDuocThayThe(int id,string loaiDichVu)
        {
            
            // First test: is there any decision of the same service type whose QUYETDINH_TTBS
            // points at id and whose LOAI_QUYET_DINH is ThayThe? The enum is cast to decimal? to
            // match the nullable numeric column.
            bool rs =await _repository.CountAsync<D_BANGGIA_QUYETDINH>(x => x.QUYETDINH_TTBS == id
                                                       && x.LOAI_DICH_VU==loaiDichVu
                                                       && x.LOAI_QUYET_DINH == (decimal?)LoaiQuyetDinh.ThayThe) > 0 ;
            // When nothing replaces id, the method returns false without running the second count.
            if(rs)
            {
                // Second test is on the replaced decision id itself, and only the DaGui state
                // matches. Example: row 11 has QUYETDINH_TTBS = 10 and type ThayThe; the result is
                // true only if row 10 has TRANG_THAI = DaGui, and false for any other state of row
                // 10.
                rs = await _repository.CountAsync<D_BANGGIA_QUYETDINH>(x => x.BANGGIA_QUYETDINH_ID == id
                                                       && x.LOAI_DICH_VU == loaiDichVu
                                                               && x.TRANG_THAI == (decimal?)TrangThai.DaGui) > 0;
            }
            return rs;
        }

        /// <summary>
        /// Removes a decision and every row keyed to it. Children are deleted before the parent,
        /// and one SaveChanges at the end commits all the staged deletes together.
        /// </summary>
        public void DeleteByQuyetDinhId(int id,int userId)
        {
            
            // The decision is loaded first because its LOAI_DICH_VU decides which detail tables
            // the switch below clears.
            var quyetdinh = _repository.Find<D_BANGGIA_QUYETDINH>(id);
            //xoá file

            _repository.Delete<D_BANGGIA_FILE>(x => x.BANGGIA_QUYETDINH_ID == id);
           

             

            // xóa lịch sử
            _repository.Delete<HI_BANGGIA_QUYETDINH>(x => x.BANGGIA_QUYETDINH_ID == id);
            // History and system-notification rows are cleared for every service type, before the
            // type-specific tables.
            _repository.Delete<C_THONGBAO_HETHONG>(x => x.BANGGIA_QUYETDINH_ID == id);
            // Each case deletes the data tables for one service type. Types without a case delete
            // no detail rows and go straight to removing the parent.
            switch (quyetdinh.LOAI_DICH_VU)
            {
                #region NSNN
                case BangGiaLoaiDichVu.NSSH:
                    _repository.Delete<D_DULIEU_BANGGIA_NSSH>(x => x.BANGGIA_QUYETDINH_ID == id);
                    // The NSSH link table matches on D_BANGGIA_QUYETDINH_ID, not
                    // BANGGIA_QUYETDINH_ID like the other tables.
                    _repository.Delete<D_BANGGIA_QUYETDINH_NSSH>(x => x.D_BANGGIA_QUYETDINH_ID == id);
                    break;
                case BangGiaLoaiDichVu.TGTC:
                    // TGTC, KCB, RUNG, PHI, DATCL and DATUBNN share the configured-table pair. In
                    // each, the data rows are deleted before the link rows.
                    _repository.Delete<D_DULIEU_BANGGIA_CAUHINH>(x => x.BANGGIA_QUYETDINH_ID == id);
                    _repository.Delete<D_BANGGIA_QUYETDINH_CHBANGGIA>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                case BangGiaLoaiDichVu.KCB:
                    _repository.Delete<D_DULIEU_BANGGIA_CAUHINH>(x => x.BANGGIA_QUYETDINH_ID == id);
                    _repository.Delete<D_BANGGIA_QUYETDINH_CHBANGGIA>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                case BangGiaLoaiDichVu.RUNG:
                    _repository.Delete<D_DULIEU_BANGGIA_CAUHINH>(x => x.BANGGIA_QUYETDINH_ID == id);
                    _repository.Delete<D_BANGGIA_QUYETDINH_CHBANGGIA>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                case BangGiaLoaiDichVu.PHI:
                    _repository.Delete<D_DULIEU_BANGGIA_CAUHINH>(x => x.BANGGIA_QUYETDINH_ID == id);
                    _repository.Delete<D_BANGGIA_QUYETDINH_CHBANGGIA>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                case BangGiaLoaiDichVu.DATCL:
                    _repository.Delete<D_DULIEU_BANGGIA_CAUHINH>(x => x.BANGGIA_QUYETDINH_ID == id);
                    _repository.Delete<D_BANGGIA_QUYETDINH_CHBANGGIA>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                case BangGiaLoaiDichVu.DATUBNN:
                    _repository.Delete<D_DULIEU_BANGGIA_CAUHINH>(x => x.BANGGIA_QUYETDINH_ID == id);
                    _repository.Delete<D_BANGGIA_QUYETDINH_CHBANGGIA>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                case BangGiaLoaiDichVu.GDDT:
                    _repository.Delete<D_DULIEU_BANGGIA_GDDT>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                case BangGiaLoaiDichVu.DVCI:
                    _repository.Delete<D_DULIEU_BANGGIA_SPDV>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                case BangGiaLoaiDichVu.TSVH:
                    _repository.Delete<D_DULIEU_BANGGIA_TSVH>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                // HHDVBOG clears both the HHDV rows and the TDMN rows, while KKGHHDV and TDMN each
                // clear only one of those tables.
                case BangGiaLoaiDichVu.HHDVBOG:
                    _repository.Delete<D_DULIEU_BANGGIA_HHDV>(x => x.BANGGIA_QUYETDINH_ID == id);
                    _repository.Delete<D_DULIEU_BANGGIA_TDMN>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                // TDG data is split across the real-estate table and the asset table, so both are
                // cleared.
                case BangGiaLoaiDichVu.TDG:
                    _repository.Delete<D_DULIEU_BANGGIA_TDG_NDBDS>(x => x.BANGGIA_QUYETDINH_ID == id);
                    _repository.Delete<D_DULIEU_BANGGIA_TDG_TAISAN>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                case BangGiaLoaiDichVu.KKGHHDV:
                    _repository.Delete<D_DULIEU_BANGGIA_HHDV>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                case BangGiaLoaiDichVu.KGD:
                    _repository.Delete<D_DULIEU_BANGGIA_DAT>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                case BangGiaLoaiDichVu.KOXHCV:
                    _repository.Delete<D_DULIEU_BANGGIA_KGTNOXH>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                case BangGiaLoaiDichVu.DMNUOC:
                    _repository.Delete<D_DULIEU_BANGGIA_KGTDMN>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                case BangGiaLoaiDichVu.TDMN:
                    _repository.Delete<D_DULIEU_BANGGIA_TDMN>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                case BangGiaLoaiDichVu.GOXHCV:
                    _repository.Delete<D_DULIEU_BANGGIA_TNOXH>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                case BangGiaLoaiDichVu.DGSDD:
                    _repository.Delete<D_DULIEU_BANGGIA_DGQSDD>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                case BangGiaLoaiDichVu.CTKC:
                    _repository.Delete<D_DULIEU_BANGGIA_CTKCHT>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                case BangGiaLoaiDichVu.TTMS:
                    _repository.Delete<D_DULIEU_BANGGIA_TTMS>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                #endregion

                #region GIA
                // HHDVCTQLG, HHDVQDPL and HHDVCSDLGIA all store their data in the shared HHDVKHAC
                // table.
                case BangGiaLoaiDichVu.HHDVCTQLG:
                    _repository.Delete<D_DULIEU_BANGGIA_HHDVKHAC>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                case BangGiaLoaiDichVu.HHDVQDPL:
                    _repository.Delete<D_DULIEU_BANGGIA_HHDVKHAC>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                case BangGiaLoaiDichVu.HHDVCSDLGIA:
                    _repository.Delete<D_DULIEU_BANGGIA_HHDVKHAC>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                // DTBHTGX data lives in two tables, TGX and DTBH, and both are cleared.
                case BangGiaLoaiDichVu.DTBHTGX:
                    _repository.Delete<D_DULIEU_BANGGIA_TGX>(x => x.BANGGIA_QUYETDINH_ID == id);
                    _repository.Delete<D_DULIEU_BANGGIA_DTBH>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                #endregion

                #region XÂY DỰNG
                // The three construction-material types share the VLXD table.
                case BangGiaLoaiDichVu.VLXD:
                    _repository.Delete<D_DULIEU_BANGGIA_VLXD>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                case BangGiaLoaiDichVu.VLXDTP:
                    _repository.Delete<D_DULIEU_BANGGIA_VLXD>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                case BangGiaLoaiDichVu.VLXDNSX:
                    _repository.Delete<D_DULIEU_BANGGIA_VLXD>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                #endregion

                #region THUY LOI
                // Irrigation service data is split into rice rows and other rows, both keyed by
                // decision id.
                case BangGiaLoaiDichVu.SPDVTL:
                    _repository.Delete<D_DULIEU_BANGGIA_SPDVTL_LUA>(x => x.BANGGIA_QUYETDINH_ID == id);
                    _repository.Delete<D_DULIEU_BANGGIA_SPDVTL_KHAC>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                #endregion
                #region XU LY VI PHAM CHE
                case BangGiaLoaiDichVu.XLVCR:
                    _repository.Delete<D_DULIEU_BANGGIA_XLVCR>(x => x.BANGGIA_QUYETDINH_ID == id);
                    break;
                    #endregion
            }
            // The parent decision is deleted last, after every table that references it has been
            // staged for deletion.
            _repository.Delete<D_BANGGIA_QUYETDINH>(x => x.BANGGIA_QUYETDINH_ID == id);

            _repository.SaveChanges();
        }

        public IQueryable<BangGiaQuyetDinhDTO> GetAll()
        {
            // Reads every decision row from the context and maps each to a DTO in memory.
            var bg = _repository.GetDbContext<CSDLGIA2Entities>().D_BANGGIA_QUYETDINH.Select(c => c);
            List<BangGiaQuyetDinhDTO> dto = new List<BangGiaQuyetDinhDTO>();
            foreach (var item in bg)
            {
                var x = Mapper.Map<BangGiaQuyetDinhDTO>(item);
                dto.Add(x);
            }
            // The result is an IQueryable over an in-memory list, so any filtering the caller adds
            // runs in memory, not in the database.
            return dto.AsQueryable();

        }
        /// <summary>
        /// duyệt quyết định loạt
        /// </summary>
        /// <param name="IDs"></param>
        /// <returns></returns>
        public async Task ApproveBangGiaQuyetDinh(List<int> IDs)
        {
            // Bulk approval. Each id is looked up with SingleOrDefault, which throws if more than
            // one row has that id. Each row gets TRANG_THAI 2 and the local time as NGAY_DUYET.
            using (var db=_repository.GetDbContext<CSDLGIA2Entities>())
            {
                foreach (var item in IDs)
                {
                     var data = db.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == item).SingleOrDefault();
                    data.TRANG_THAI = 2;
                    data.NGAY_DUYET = DateTime.Now;
                }

                // A single SaveChanges after the loop writes all approvals in the batch together.
                db.SaveChanges();
            }
           
           
        }
        /// <summary>
        /// duyệt quyết định đơn lẻ
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public async Task ApproveBangGiaQuyetDinh(int ID)
        {
            using (var db = _repository.GetDbContext<CSDLGIA2Entities>())
            {
                // Single approval sets the same state code 2 and approval time as the bulk
                // overload.
                var data = db.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == ID).SingleOrDefault();
                data.TRANG_THAI = 2;
                data.NGAY_DUYET = DateTime.Now;

                db.SaveChanges();
            }
        }
        /// <summary>
        /// Huy duyet
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public async Task UpdateTrangThaiHuyDuyet(int Id)
        {
            // Cancelling approval puts TRANG_THAI back to 1. An id that matches no row is ignored,
            // and nothing is saved.
            var updata = await _repository.FindAsync<D_BANGGIA_QUYETDINH>(x => x.BANGGIA_QUYETDINH_ID == Id);
            if (updata != null)
            {
                updata.TRANG_THAI = 1;
                _repository.SaveChanges();
            }
        }

        /// <summary>
        /// Update trang thai cong khai
        /// </summary>
        /// <param name="bangGia"></param>
        /// <returns></returns>
        public async Task<BangGiaQuyetDinhDTO> UpdateBangGiaCongKhai(BangGiaQuyetDinhDTO bangGia)
        {
            // Uses a new context of its own rather than the repository's. The DTO's public flag is
            // set to true (Convert.ToBoolean(1)) before mapping.
            using (CSDLGIA2Entities context = new CSDLGIA2Entities())
            {
                //Change status public
                bangGia.TrangThaiCongKhai = Convert.ToBoolean(1);

                var quyetDinhEdit = await context.D_BANGGIA_QUYETDINH.FirstOrDefaultAsync(x => x.BANGGIA_QUYETDINH_ID == bangGia.BANGGIA_QUYETDINH_ID);

                // Mapper.Map copies the DTO onto the tracked entity, so every property the mapping
                // covers is overwritten by the DTO's values. Callers should pass the full current
                // record, not just the flag.
                Mapper.Map(bangGia, quyetDinhEdit);
                context.SaveChanges();
            }

            // Returns the same DTO instance the caller passed, now with the flag set to true.
            return bangGia;
        }

        /// <summary>
        /// typeUpdate 1 sets the public flag to true and 0 sets it to false. Any other value keeps
        /// whatever flag the DTO already carries, and that value is still mapped and saved.
        /// </summary>
        public async Task<BangGiaQuyetDinhDTO> UpdateCongKhaiDuieu(BangGiaQuyetDinhDTO bangGia, int typeUpdate)
        {
            using (CSDLGIA2Entities context = new CSDLGIA2Entities())
            {
                //Change status public
                if (typeUpdate == 1)
                {
                    bangGia.TrangThaiCongKhai = Convert.ToBoolean(1);
                }
                if (typeUpdate == 0)
                {
                    bangGia.TrangThaiCongKhai = Convert.ToBoolean(0);
                }

                var quyetDinhEdit = await context.D_BANGGIA_QUYETDINH.FirstOrDefaultAsync(x => x.BANGGIA_QUYETDINH_ID == bangGia.BANGGIA_QUYETDINH_ID);

                Mapper.Map(bangGia, quyetDinhEdit);
                context.SaveChanges();
            }

            return bangGia;
        }



        /// <summary>
        /// duyệt all
        /// </summary>
        /// <param name="IDs"></param>
        /// <param name="DonViID"></param>
        /// <returns></returns>
        public async Task DuyetAll(List<int> IDs,int DonViID)
        {
            // Bulk appraisal approval. For each id, it loads the decision and its single TDG row.
            // An existing TDG row gets state 1 and the approving unit; otherwise a new one is
            // built. The decision itself moves to TRANG_THAI 2.
            using (CSDLGIA2Entities context = _repository.GetDbContext<CSDLGIA2Entities>())
            {
                foreach (var id in IDs)
                {

                    var quyetDinhEdit = context.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == id).SingleOrDefault();
                    var tdg = context.D_BANGGIA_QUYETDINH_TDG.Where(x => x.BANGGIA_QUYETDINH_ID == id).SingleOrDefault();
                    if (tdg != null)
                    {
                        tdg.TRANG_THAI = 1;
                        tdg.DON_VI_TD_ID = DonViID;
                    }
                    else
                    {
                        // A new TDG row takes its decision id and LOAI_TAI_SAN_ID from the loaded
                        // decision, plus state 1, the unit and the current time.
                        var model = new D_BANGGIA_QUYETDINH_TDG
                        {
                            BANGGIA_QUYETDINH_ID = quyetDinhEdit.BANGGIA_QUYETDINH_ID,
                            NGAY_TAO = DateTime.Now,
                            TRANG_THAI = 1,
                            LOAI_TAI_SAN_ID = quyetDinhEdit.LOAI_TAI_SAN_ID,
                            DON_VI_TD_ID = DonViID
                        };
                        // New TDG rows are added through _repository, while existing TDG rows and
                        // decisions are edited on the local context.
                        _repository.Create<D_BANGGIA_QUYETDINH_TDG>(model);
                    }

                    if(quyetDinhEdit!=null)
                    {
                        // The decision's state is set only when the decision row was found.
                        quyetDinhEdit.TRANG_THAI = 2;
                    }
                }
                // One SaveChanges covers every id in the list.
                context.SaveChanges();
            }
        }
        /// <summary>
        /// duyet
        /// </summary>
        /// <param name="id"></param>
        /// <param name="DonViID"></param>
        /// <returns></returns>
        public async Task Duyet(int id,int DonViID)
        {
            // Unlike DuyetAll, this sets only the TDG row to 1 and leaves the decision's own
            // TRANG_THAI as it was.
            using (CSDLGIA2Entities context = _repository.GetDbContext<CSDLGIA2Entities>())
            {
                
                var quyetDinhEdit =  context.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == id).SingleOrDefault();
                // Looks up the TDG row for this decision. SingleOrDefault throws if two TDG rows
                // share the decision id.
                var tdg = context.D_BANGGIA_QUYETDINH_TDG.Where(x => x.BANGGIA_QUYETDINH_ID == id).SingleOrDefault();
                if (tdg != null)
                {
                    tdg.TRANG_THAI = 1;
                    tdg.DON_VI_TD_ID = DonViID;
                }
                else
                {
                    var model = new D_BANGGIA_QUYETDINH_TDG
                    {
                        BANGGIA_QUYETDINH_ID = quyetDinhEdit.BANGGIA_QUYETDINH_ID,
                        NGAY_TAO = DateTime.Now,
                        TRANG_THAI = 1,
                        LOAI_TAI_SAN_ID = quyetDinhEdit.LOAI_TAI_SAN_ID,
                        DON_VI_TD_ID = DonViID
                    };
                    // As in DuyetAll, the new TDG row goes through _repository rather than the
                    // local context.
                    _repository.Create<D_BANGGIA_QUYETDINH_TDG>(model);
                }
                context.SaveChanges();
            }
        }
        /// <summary>
        /// TU CHOI ALL
        /// </summary>
        /// <param name="IDs"></param>
        /// <param name="DonViID"></param>
        /// <returns></returns>
        public async Task TuChoiAll(List<int> IDs, int DonViID)
        {
            using (CSDLGIA2Entities context = _repository.GetDbContext<CSDLGIA2Entities>())
            {
                // Mirrors DuyetAll with rejection codes: the TDG row, existing or new, gets 2 and
                // the unit, and the decision gets 3.
                foreach (var id in IDs)
                {
                    var quyetDinhEdit = context.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == id).SingleOrDefault();
                    var tdg = context.D_BANGGIA_QUYETDINH_TDG.Where(x => x.BANGGIA_QUYETDINH_ID == id).SingleOrDefault();
                    if (tdg != null)
                    {
                        // State 2 marks rejection on the TDG row, 3 on the decision.
                        tdg.TRANG_THAI = 2;
                        tdg.DON_VI_TD_ID = DonViID;
                    }
                    else
                    {
                        // A rejection on a decision without a TDG row creates one already in state
                        // 2, copying the decision id and asset type.
                        var model = new D_BANGGIA_QUYETDINH_TDG
                        {
                            BANGGIA_QUYETDINH_ID = quyetDinhEdit.BANGGIA_QUYETDINH_ID,
                            NGAY_TAO = DateTime.Now,
                            TRANG_THAI = 2,
                            LOAI_TAI_SAN_ID = quyetDinhEdit.LOAI_TAI_SAN_ID,
                            DON_VI_TD_ID = DonViID
                        };
                        _repository.Create<D_BANGGIA_QUYETDINH_TDG>(model);
                    }

                    if (quyetDinhEdit != null)
                    {
                        quyetDinhEdit.TRANG_THAI = 3;
                    }       
                }
                // All rejections in the list are saved by this one call.
                context.SaveChanges();
            }
        }
        /// <summary>
        /// TU CHOI
        /// </summary>
        /// <param name="id"></param>
        /// <param name="DonViID"></param>
        /// <returns></returns>
        public async Task TuChoi(int id, int DonViID)
        {
            // Unlike TuChoiAll, only the TDG row is set to 2; the decision's TRANG_THAI is
            // unchanged.
            using (CSDLGIA2Entities context = _repository.GetDbContext<CSDLGIA2Entities>())
            {
                var quyetDinhEdit = context.D_BANGGIA_QUYETDINH.Where(x => x.BANGGIA_QUYETDINH_ID == id).SingleOrDefault();
                // Same lookup and create-or-update path as Duyet, differing only in the state code
                // 2.
                var tdg = context.D_BANGGIA_QUYETDINH_TDG.Where(x => x.BANGGIA_QUYETDINH_ID == id).SingleOrDefault();
                if (tdg != null)
                {
                    tdg.TRANG_THAI = 2;
                    tdg.DON_VI_TD_ID = DonViID;
                }
                else
                {
                    var model = new D_BANGGIA_QUYETDINH_TDG
                    {
                        BANGGIA_QUYETDINH_ID = quyetDinhEdit.BANGGIA_QUYETDINH_ID,
                        NGAY_TAO = DateTime.Now,
                        TRANG_THAI = 2,
                        LOAI_TAI_SAN_ID = quyetDinhEdit.LOAI_TAI_SAN_ID,
                        DON_VI_TD_ID = DonViID
                    };
                    _repository.Create<D_BANGGIA_QUYETDINH_TDG>(model);
                }
                // Saves the TDG change; the decision row was read only to supply values for a new
                // TDG row.
                context.SaveChanges();
            }              
        }
    }
}
