/*
 * Manages user accounts through a shared repository and its Entity Framework context: creating and
 * editing users with their role links, syncing named permissions, projecting users into paged list
 * DTOs, and approving or locking accounts by their TRANG_THAI status. Each write method loads the
 * tracked entities, changes them and ends with a single save, so all changes in one call persist
 * together. Approval sets status 1 and a timestamp, then emails the user's linked business when it
 * has an address.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Dynamic;
using System.Net.Mail;
using System.Text;
using System.Threading.Tasks;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Implementation;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Service.Base;
using ZALVATIA.Utils.Email;
using System.Configuration;
using AutoMapper;

namespace ZALVATIA.CSDLGIA.Services.HeThong
{
    /// <summary>
    /// Entity service for ASPNETUSER keyed by int; _repository and GetAll come from this class and
    /// its GenericService base.
    /// </summary>
    public class UserService : GenericService<ASPNETUSER, int>, IUserService
    {
        public UserService(IRepository<int> repository) : base(repository)
        {
        }

        /// <summary>
        /// The user is saved first so the generated Id exists; it is copied back onto newUser, and
        /// a second save stores the role links. A role id listed twice still adds that role once,
        /// since roles are selected by filtering the role table.
        /// </summary>
        public async Task CreateUser(int userId, UserCreate newUser, string userName)
        {
            var aspUser = Mapper.Map<ASPNETUSER>(newUser);
            aspUser.CreatedDate = DateTime.Now;
            aspUser.NguoiTao = userName;
            await _repository.CreateAsync(userId, aspUser);
            newUser.Id = aspUser.Id;
            var selectRoleId = newUser.ListRoleId;
            foreach (var role in _repository.Filter<ASPNETROLE>(x => selectRoleId.Contains(x.Id)).ToList())
            {
                aspUser.ASPNETROLES.Add(role);
            }
            await _repository.SaveChangesAsync();
        }
        public async Task UpdateUser(int userId, UserUpdate editedUser, string userName)
        {
            editedUser.NguoiTao = userName;
            var user = await _repository.FindAsync<ASPNETUSER>(editedUser.Id);
            // A null password keeps the stored hash, because the mapping below overwrites
            // PasswordHash with editedUser.Password.
            if (editedUser.Password == null)
            {
                editedUser.Password = user.PasswordHash;
            }
            Mapper.Map(editedUser, user);
            var dupdateId = await _repository.UpdateAsync(userId, user);
            var listRole = _repository.Filter<ASPNETROLE>(x => editedUser.ListRoleId.Contains(x.Id)).ToList();
            // Snapshot of the roles before editing: the removal loop iterates this copy rather
            // than the live collection, and the add loop checks against the original set. Example:
            // current {1,2}, requested {2,3} gives 1 removed and 3 added.
            var currentRoles = user.ASPNETROLES.ToList();
            foreach (var role in currentRoles)
            {
                if (!editedUser.ListRoleId.Contains(role.Id))
                {
                    user.ASPNETROLES.Remove(role);
                }
            }
            foreach (var role in listRole)
            {
                if (!currentRoles.Select(x => x.Id).Contains(role.Id))
                {
                    user.ASPNETROLES.Add(role);
                }
            }
            await _repository.SaveChangesAsync();
            return ;
        }

        /// <summary>
        /// Makes the user's permissions exactly the PERMISSION rows whose NAME is in
        /// user.Permissions. Stale ones are removed and missing ones added, all in one save.
        /// </summary>
        public async Task UpdateUserPermission(UsersPermissionUpdate user)
        {
            var permission = await _repository.Filter<PERMISSION>().Where(x => x.ID != null && user.Permissions.Contains(x.NAME)).ToListAsync();            
            var entity = await _repository.FindAsync<ASPNETUSER>(user.Id);

            // ToList copies the collection so items can be removed from it while looping.
            foreach (var item in entity.PERMISSIONS.ToList())
            {
                if (!permission.Contains(item))
                {
                    entity.PERMISSIONS.Remove(item);
                }
            }
            foreach (var item in permission)
            {
                if (!entity.PERMISSIONS.Contains(item))
                {
                    entity.PERMISSIONS.Add(item);
                }
            }
            await _repository.SaveChangesAsync();
        }

        /// <summary>
        /// Builds a query and does not run it. Predicates filter, then SortExpression orders. Skip
        /// is applied only when a sort is given, since Entity Framework needs an ordered query
        /// before Skip. Take applies either way. Example: sort set, StartingIndex 20, PageSize 10
        /// returns rows 21–30; with no sort, the same values return the first 10 rows.
        /// </summary>
        public IQueryable<UserInfo> GetAllUser(PagingParams<ASPNETUSER, UserInfo> pagingParams)
        {
            var query = GetAll();

            if ((pagingParams.Predicates != null) && pagingParams.Predicates.Any())
            {
                var predicate = pagingParams.Predicates;
                query = query.WhereMany(predicate);
            }
            if (pagingParams.SortExpression != null)
            {
                query = query.OrderBy(pagingParams.SortExpression);
                if (pagingParams.StartingIndex > 0)
                {
                    query = query.Skip(pagingParams.StartingIndex);
                }
            }
            if (pagingParams.PageSize > 0)
            {
                query = query.Take(pagingParams.PageSize);
            }
            return query;
        }
        /// <summary>
        /// Same filter, sort and page steps as GetAllUser, over the business-user projection from
        /// GetAllDN.
        /// </summary>
        public IQueryable<DoanhNghiepUserDTO> GetAllDoanhNghiep(PagingParams<ASPNETUSER, DoanhNghiepUserDTO> pagingParams)
        {
            var query = GetAllDN();

            if ((pagingParams.Predicates != null) && pagingParams.Predicates.Any())
            {
                var predicate = pagingParams.Predicates;
                query = query.WhereMany(predicate);
            }
            if (pagingParams.SortExpression != null)
            {
                query = query.OrderBy(pagingParams.SortExpression);
                if (pagingParams.StartingIndex > 0)
                {
                    query = query.Skip(pagingParams.StartingIndex);
                }
            }
            if (pagingParams.PageSize > 0)
            {
                query = query.Take(pagingParams.PageSize);
            }
            return query;
        }
        /// <summary>
        /// Sends only when the user's linked business has an email, and sends to that address
        /// rather than to user.Email.
        /// </summary>
        private void SendEmail(ASPNETUSER user)
        {
            if (!string.IsNullOrEmpty(user.C_DOANH_NGHIEP.EMAIL))
            {
                var emailHelper = new EmailHelper();
                // The sender comes from a setting whose key is the PREFIX value plus "_SENDER";
                // PREFIX "X" reads "X_SENDER".
                var prefix = ConfigurationManager.AppSettings["PREFIX"];
                var message = new MailMessage(ConfigurationManager.AppSettings[prefix + "_SENDER"], user.C_DOANH_NGHIEP.EMAIL);

                // Unicode body encoding carries the Vietnamese text.
                message.BodyEncoding = System.Text.Encoding.Unicode;
                message.Subject = "Cơ sở dữ liệu giá địa phương - Thông báo tài khoản của bạn đã được duyệt";
                message.Body = "Dear " + user.UserName + ",\n";

                message.Body += "Chúc mừng bạn! Tài khoản trên CSDL Giá địa phương đã được duyệt\n";
                message.Body += "Tên doanh nghiệp bạn đang công tác:" + user.C_DOANH_NGHIEP.TEN_DOANH_NGHIEP + "\n";
                message.Body += "Tài khoản:" + user.UserName + "\n";
                message.Body += "Thanks, CSDL Giá địa phương";

                SmtpSetting smtpService = null;

                emailHelper.SendEmail(message, smtpService);
            }
        }

        public IQueryable<UserInfo> GetAll()
        {
            
            var _DataContext = _repository.GetDbContext<CSDLGIA2Entities>();
            
            return _DataContext.ASPNETUSERS.Select(c => new UserInfo()
            {
                Id = c.Id,
                Username = c.UserName,
                NguoiTao = c.NguoiTao,
                Email = c.Email,
                FullName = c.FullName,
                DonViTrucThuoc = c.DON_VI_ID,
                TenDonVi = c.C_DON_VI.TEN_DON_VI,
                DienThoai = c.PhoneNumber,
                NgayTao = c.CreatedDate,
                Tinh = "",
                LoaiTaiKhoan = c.LoaiTaiKhoan != null ? c.LoaiTaiKhoan : 0
            });
        }
        public IQueryable<DoanhNghiepUserDTO> GetAllDN()
        {
            var _DataContext = _repository.GetDbContext<CSDLGIA2Entities>();
            return _DataContext.ASPNETUSERS.Select(c => new DoanhNghiepUserDTO()
            {
                Id = c.Id,
                Username = c.UserName,
                NguoiTao = c.NguoiTao,
                Email = c.Email,
                FullName = c.FullName,
                TenDoanhNghiep = c.C_DOANH_NGHIEP.TEN_DOANH_NGHIEP,
                DienThoai = c.PhoneNumber,
                NgayTao = c.CreatedDate,
                DoanhNghiepId = c.DoanhNghiepId,
                TrangThai = c.TRANG_THAI,
                NgayDuyet = c.ApprovedDate
            });
        }
        /// <summary>
        /// Ids of users still at status 0, the state this service treats as awaiting approval.
        /// </summary>
        public IQueryable<int> GetDNCDs()
        {
            
            var _DataContext = _repository.GetDbContext<CSDLGIA2Entities>();
            return _DataContext.ASPNETUSERS.Where(c => c.TRANG_THAI == 0).Select(c => c.Id);
        }
        /// <summary>
        /// Each pending user is set to status 1 with an approval time. One SaveChanges at the end
        /// commits them all, after their emails have gone out.
        /// </summary>
        public async Task ApproveUserAll()
        {
            using (var _DataContext = _repository.GetDbContext<CSDLGIA2Entities>())
            {
                // Ids that no longer match a row are skipped by the null check below.
                foreach (var Id in GetDNCDs())
                {
                    var s = await _DataContext.ASPNETUSERS.Where(x => x.Id == Id).SingleOrDefaultAsync();
                    if (s == null)
                    {
                        continue;
                    }
                    s.TRANG_THAI = 1;
                    s.ApprovedDate = DateTime.Now;
                    // This checks user.Email, while SendEmail itself checks the business email;
                    // both must be set for a message.
                    if (s != null && s.Email != null)
                    {
                        SendEmail(s);
                    }
                }
                _DataContext.SaveChanges();
            }
        }

        /// <summary>
        /// Approves the given ids. Unknown ids are ignored, and every change is saved once at the
        /// end.
        /// </summary>
        public async Task ApproveUsers(List<int> IDs)
        {
            using (var _DataContext = _repository.GetDbContext<CSDLGIA2Entities>())
            {
                foreach (var id in IDs)
                {
                    var s = await _DataContext.ASPNETUSERS.Where(x => x.Id == id).SingleOrDefaultAsync();
                    if (s != null)
                    {
                        s.TRANG_THAI = 1;
                        s.ApprovedDate = DateTime.Now;
                        SendEmail(s);
                    }
                }
                _DataContext.SaveChanges();
            }
        }

        /// <summary>
        /// value is written straight into TRANG_THAI. A value of 1 also stamps LockoutEndDateUtc
        /// with the current time, and any other value clears it.
        /// </summary>
        public async Task LockAndUnlock(int id, int value)
        {
            using (var _DataContext = _repository.GetDbContext<CSDLGIA2Entities>())
            {
                var s = await _DataContext.ASPNETUSERS.Where(x => x.Id == id).SingleOrDefaultAsync();
                s.TRANG_THAI = value;
                s.LockoutEndDateUtc = value == 1 ? DateTime.Now : (DateTime?)null;
                _DataContext.SaveChanges();
            }
        }

        /// <summary>
        /// The user row is loaded and changed only when NewPassword is set, and PasswordHash then
        /// takes user.Password. SaveChanges runs in either case.
        /// </summary>
        public async Task UserUpdate(int id, UserUpdate user)
        {

            using (var _DataContext = _repository.GetDbContext<CSDLGIA2Entities>())
            {
                if (user.NewPassword != null)
                {
                    var s = await _DataContext.ASPNETUSERS.Where(x => x.Id == id).SingleOrDefaultAsync();
                    s.PasswordHash = user.Password;
                }
                _DataContext.SaveChanges();
            }

        }
    }
}
