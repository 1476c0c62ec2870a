/*
 * Manages C_DOANH_NGHIEP records through the injected repository and maps them to and from
 * DoanhNghiepDTO with AutoMapper. Reads fill the DTO with linked C_LOAI_HANG_HOA_DK_KK entries and
 * with flags and texts that show account, price submission and activity status. Create and update
 * attach the checked entries, looked up by MA_LOAI_HANG_HOA, only when LOAI_DOANH_NGHIEP is 1.
 * Update then rebuilds the PERMISSIONS of the record's active users from the PERMISSION_ID strings
 * of its linked entries. IsTaiKhoanAndBangGiaExist alone opens its own CSDLGIA2Entities context
 * instead of using the repository.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;
using AutoMapper;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services
{
    public class ServiceDoanhNghiep : GenericService<C_DOANH_NGHIEP, int>, IServiceDoanhNghiep
    {
        public ServiceDoanhNghiep(IRepository<int> repository)
            : base(repository)
        {

        }

        /// <summary>
        /// True when some C_DOANH_NGHIEP already has MA_SO_THUE equal to ma, since Find yields null
        /// when no row matches.
        /// </summary>
        public bool CheckDublicate(string ma)
        {
            var doanhNghiep = _repository.Find<C_DOANH_NGHIEP>(x => x.MA_SO_THUE == ma);
            return doanhNghiep != null ? true : false;
        }

        public async Task<DoanhNghiepDTO> IsTaiKhoanAndBangGiaExist(DoanhNghiepDTO idDN)
        {
            // The context is disposed at the end of the block, so the lazy C_LOAI_HANG_HOA_DK_KK
            // navigation and all three queries must run inside it.
            using (var dct = new CSDLGIA2Entities())
            {
                var getDoanhNghiep = await dct.C_DOANH_NGHIEP.Where(x => x.ID == idDN.Id).FirstOrDefaultAsync();
                idDN.ListLoaiHangHoa = Mapper.Map<LoaiHangHoaDNDTO[]>(getDoanhNghiep.C_LOAI_HANG_HOA_DK_KK.ToArray()).ToList();
                // The account flag is true when at least one ASPNETUSERS row has this
                // DoanhNghiepId.
                idDN.TRANG_THAI_DANG_KY_TK = (await dct.ASPNETUSERS.Where(x => x.DoanhNghiepId == idDN.Id).CountAsync()) > 0;
                // Rows with TRANG_THAI 0 are ignored, so the flag is true only when some
                // D_BANGGIA_QUYETDINH row for this record has another status.
                idDN.TRANG_THAI_DK_KK = (await dct.D_BANGGIA_QUYETDINH.Where(x => x.DOANH_NGHIEP_ID == idDN.Id && x.TRANG_THAI != 0).CountAsync()) > 0;
                if (idDN.TRANG_THAI_DANG_KY_TK == true)
                {
                    idDN.TRANG_THAI_DKTK_TEXT = "Đã đăng ký";
                }
                else
                {
                    idDN.TRANG_THAI_DKTK_TEXT = "Chưa đăng ký";
                }
                if (idDN.TRANG_THAI_DK_KK == true)
                {
                    idDN.TRANG_THAI_DKKK_TEXT = "Đã gửi";
                }
                else
                {
                    idDN.TRANG_THAI_DKKK_TEXT = "Chưa gửi";
                }
                // TRANG_THAI_HOAT_DONG is taken from the DTO as passed in, not reloaded. The same
                // DTO instance is changed and returned.
                if (idDN.TRANG_THAI_HOAT_DONG == true)
                {
                    idDN.TRANG_THAI_HD_TEXT = "Đang hoạt động";
                }
                else
                {
                    idDN.TRANG_THAI_HD_TEXT = "Dừng hoạt động";
                }
                return idDN;
            }
        }


        /// <summary>
        /// Returns an empty DTO, not null, when no record has this ID.
        /// </summary>
        public async Task<DoanhNghiepDTO> GetDoanhNghiepById(int idDN)
        {
            DoanhNghiepDTO doaNghiepDTO = new DoanhNghiepDTO();
            var getDoanhNghiep = await _repository.FindAsync<C_DOANH_NGHIEP>(x => x.ID == idDN);
            if (getDoanhNghiep != null)
            {
                doaNghiepDTO = Mapper.Map<DoanhNghiepDTO>(getDoanhNghiep);
                // Takes the first linked type's ID, or the default value of ID when no type is
                // linked.
                doaNghiepDTO.LOAI_DOANH_NGHIEP = getDoanhNghiep.C_LOAI_DOANH_NGHIEP.Select(x => x.ID).FirstOrDefault();
                var getListLoaiHH = Mapper.Map<LoaiHangHoaDNDTO[]>(getDoanhNghiep.C_LOAI_HANG_HOA_DK_KK.ToArray()).ToList();
                // The list shown is the active entries with one of three fixed codes, not the
                // record's own links.
                var getListLoaiHHMacDinh = Mapper.Map<LoaiHangHoaDNDTO[]>(_repository.Filter<C_LOAI_HANG_HOA_DK_KK>(x => x.TRANG_THAI == 1 && (x.MA_LOAI_HANG_HOA == "0010" || x.MA_LOAI_HANG_HOA == "0013" || x.MA_LOAI_HANG_HOA == "0016")).ToArray()).ToList();
                doaNghiepDTO.ListLoaiHangHoa = getListLoaiHHMacDinh;
                // Marks IS_CHECK by code match. For example, with links "0013" and "0020", only
                // "0013" is checked, and "0020" does not appear because it is outside the fixed
                // set.
                foreach (var item in doaNghiepDTO.ListLoaiHangHoa)
                {
                    if (getListLoaiHH.Where(x => x.MA_LOAI_HANG_HOA == item.MA_LOAI_HANG_HOA).Any())
                    {
                        item.IS_CHECK = true;
                    }
                }
            }
            return doaNghiepDTO;
        }
        public async Task UpdateDoanhNghiep(int userId, int idDoanhNgiep, DoanhNghiepDTO doanhNghiep)
        {
            try
            {
                var dct = _repository.GetDbContext<CSDLGIA2Entities>();
                var doanhNghiepETT = Mapper.Map<C_DOANH_NGHIEP>(doanhNghiep);
                // AddOrUpdate inserts or updates the mapped entity by its key.
                dct.C_DOANH_NGHIEP.AddOrUpdate(doanhNghiepETT);
                // When the type is not 1 or the list is empty, the existing links stay untouched.
                if (doanhNghiep.LOAI_DOANH_NGHIEP == 1 && doanhNghiep.ListLoaiHangHoa != null && doanhNghiep.ListLoaiHangHoa.Count > 0)
                {
                    var ss = await _repository.FindAsync<C_DOANH_NGHIEP>(x => x.ID == doanhNghiepETT.ID);
                    var old = ss.C_LOAI_HANG_HOA_DK_KK;
                    // Enumerates a copy, because removing from the collection while iterating it
                    // would throw.
                    foreach (var item in old.ToList())
                    {
                        ss.C_LOAI_HANG_HOA_DK_KK.Remove(item);
                    }
                    foreach (var item in doanhNghiep.ListLoaiHangHoa)
                    {
                        if(item.IS_CHECK == true)
                        {
                            // Each checked item adds the entry found by its code.
                            var getlh = await _repository.FindAsync<C_LOAI_HANG_HOA_DK_KK>(x => x.MA_LOAI_HANG_HOA == item.MA_LOAI_HANG_HOA);
                            ss.C_LOAI_HANG_HOA_DK_KK.Add(getlh);
                        }
                    }
                }
                // This first save stores the record and its links before the permission step reads
                // the links back.
                await dct.SaveChangesAsync();

                // Uses idDoanhNgiep rather than the mapped entity's ID, and matches only when the
                // first linked type has ID 1.
                C_DOANH_NGHIEP ss2 = await _repository.FindAsync<C_DOANH_NGHIEP>(x => x.ID == idDoanhNgiep && x.C_LOAI_DOANH_NGHIEP.FirstOrDefault().ID == 1);
                if (ss2 != null)
                {
                    var oldPermissionOB = ss2.C_LOAI_HANG_HOA_DK_KK.Select(x => x.PERMISSION_ID).ToList();
                    // Only users of this record with TRANG_THAI 1 have their permissions rebuilt.
                    List<ASPNETUSER> doanhNghiepNPPList = _repository.Filter<ASPNETUSER>(x => x.DoanhNghiepId == idDoanhNgiep && x.TRANG_THAI == 1).ToList();
                    foreach (ASPNETUSER userItem in doanhNghiepNPPList)
                    {
                        // Xoa quyen doanh nghiep
                        var oldPermissions = userItem.PERMISSIONS.ToList();
                        // Works on a copy so that the user's collection can be cleared while
                        // looping.
                        foreach(var xxx in oldPermissions)
                        {
                            userItem.PERMISSIONS.Remove(xxx);
                        }

                        // Sua quyen doanh nghiep
                        foreach (string alpha in oldPermissionOB)
                        {
                            // Each PERMISSION_ID holds comma-separated ids. For "3,7,x",
                            // permissions 3 and 7 are added and "x" is skipped because TryParse
                            // fails.
                            var list = alpha.Split(',');
                            foreach (var item in list)
                            {
                                int quyenId = 0;
                                if (int.TryParse(item, out quyenId))
                                {
                                    var vvv = await _repository.FindAsync<PERMISSION>(x => x.ID == quyenId);
                                    userItem.PERMISSIONS.Add(vvv);
                                }
                            }
                        }
                    }
                }
                // This second save stores the rebuilt permissions.
                await dct.SaveChangesAsync();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Creates the doanh nghiep.
        /// </summary>
        /// <param name="idUser">The identifier user.</param>
        /// <param name="obj">The object.</param>
        /// <returns>System.Int32.</returns>
        public async Task<int> CreateDoanhNghiep(int idUser, DoanhNghiepDTO obj)
        {
            try
            {
                // Stamped on the DTO before mapping so that the entity carries creator and time.
                obj.NGAY_TAO = DateTime.Now;
                obj.NGUOI_TAO = idUser;
                var doanhnghiep = Mapper.Map<C_DOANH_NGHIEP>(obj);
                // The type and goods links are added to the created entity afterwards, and the
                // final SaveChangesAsync stores them. The ID is read after that save.
                await _repository.CreateAsync(idUser, doanhnghiep);
                // LOAI_DOANH_NGHIEP may be null, in which case no type is linked.
                if (obj.LOAI_DOANH_NGHIEP != null)
                {
                    var lh = await _repository.FindAsync<C_LOAI_DOANH_NGHIEP>(x => x.ID == obj.LOAI_DOANH_NGHIEP);
                    doanhnghiep.C_LOAI_DOANH_NGHIEP.Add(lh);
                }
                if (obj.LOAI_DOANH_NGHIEP == 1 && obj.ListLoaiHangHoa != null && obj.ListLoaiHangHoa.Count > 0)
                {
                    foreach (var item in obj.ListLoaiHangHoa)
                    {
                        if(item.IS_CHECK == true)
                        {
                            var getlh = await _repository.FindAsync<C_LOAI_HANG_HOA_DK_KK>(x => x.MA_LOAI_HANG_HOA == item.MA_LOAI_HANG_HOA);
                            doanhnghiep.C_LOAI_HANG_HOA_DK_KK.Add(getlh);
                        }
                    }
                }
                await _repository.SaveChangesAsync();
                return doanhnghiep.ID;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<List<DoanhNghiepDTOSelect>> GetAllMaSoThueDoanhNghiep() 
        {
            // Only records with TRANG_THAI_HOAT_DONG true are mapped. The filter runs
            // synchronously, so the returned task is already complete.
            List<C_DOANH_NGHIEP> getMaSoThue = _repository.Filter<C_DOANH_NGHIEP>(x => x.TRANG_THAI_HOAT_DONG == true).ToList();
            List<DoanhNghiepDTOSelect> listMSTDN = new List<DoanhNghiepDTOSelect>();
            List<DoanhNghiepDTOSelect> Temp = Mapper.Map<DoanhNghiepDTOSelect[]>(getMaSoThue.ToArray()).ToList();
            return Temp;
        }
    }
}
