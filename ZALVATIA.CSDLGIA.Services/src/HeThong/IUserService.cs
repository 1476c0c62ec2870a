/*
 * User service contract over ASPNETUSER entities keyed by int, exposing IQueryable projections to
 * UserInfo and DoanhNghiepUserDTO plus asynchronous create, update, approval and lock operations.
 */
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.CSDLGIA.Data.Dto.HeThong;
using ZALVATIA.Utils.Service.Base;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZALVATIA.CSDLGIA.Services.HeThong
{
    public interface IUserService : IGenericService<ASPNETUSER, int>
    {
        IQueryable<DoanhNghiepUserDTO> GetAllDN();
        IQueryable<UserInfo> GetAll();
        IQueryable<UserInfo> GetAllUser(PagingParams<ASPNETUSER, UserInfo> pagingParams);
        IQueryable<DoanhNghiepUserDTO> GetAllDoanhNghiep(PagingParams<ASPNETUSER, DoanhNghiepUserDTO> pagingParams);
        /// <summary>
        /// Takes both an int userId and a string userName alongside the new user's data; UpdateUser
        /// has the same shape.
        /// </summary>
        Task CreateUser(int userId, UserCreate newUser, string userName);
        Task UpdateUser(int userId, UserUpdate editedUser, string userName);
        Task UpdateUserPermission(UsersPermissionUpdate user);
        IQueryable<int> GetDNCDs();
        /// <summary>
        /// Takes no ids, unlike ApproveUsers, which takes an explicit list.
        /// </summary>
        Task ApproveUserAll();
        Task ApproveUsers(List<int> IDs);
        /// <summary>
        /// The state is passed as an int value, not a bool.
        /// </summary>
        Task LockAndUnlock(int id, int value);
        Task UserUpdate(int id, UserUpdate user);
    }
}
