/*
 * Service contract in which each call names both the stored entity and the DTO; BaseService
 * implements it by projecting TEntity rows to TDto with AutoMapper and sending writes through
 * IRepository of TUserKey with the acting user id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using ZALVATIA.Utils.Repository;

namespace ZALVATIA.Utils.Service.Base
{
    /// <summary>
    /// Entity/DTO operations over IRepository&lt;TUserKey&gt;; predicates and sorting apply to the DTO.
    /// </summary>
    public interface IBaseService<TUserKey> where TUserKey : struct
    {
        IQueryable<TDto> Filter<TEntity, TDto>(params Expression<Func<TDto, bool>>[] predicates) where TEntity : class;
        TDto Find<TEntity, TDto>(params Expression<Func<TDto, bool>>[] predicates) where TEntity : class;
        Task<TDto> FindAsync<TEntity, TDto>(params Expression<Func<TDto, bool>>[] predicates) where TEntity : class;
        Task<int> CountAsync<TEntity, TDto>(params Expression<Func<TDto, bool>>[] predicates) where TEntity : class;
        /// <summary>
        /// Page is zero-based and StartingIndex is PageSize times Page, so page 2 of size 10 starts
        /// after 20 rows.
        /// </summary>
        PagingResult<TDto> GetPaged<TEntity, TDto>(PagingParams<TEntity, TDto> pagingParams) where TEntity : class;
        Task<PagingResult<TDto>> GetPagedAsync<TEntity, TDto>(PagingParams<TEntity, TDto> pagingParams) where TEntity : class;
        Task<TDto> CreateAsync<TEntity, TDto>(TUserKey userId, TDto dto) where TEntity : class;
        /// <summary>
        /// id is an untyped object and is passed as the key to the repository's FindAsync.
        /// </summary>
        Task<int> UpdateAsync<TEntity, TDto>(TUserKey userId, object id, TDto dto) where TEntity : class;
        Task<int> DeleteAsync<TEntity, TKey>(TUserKey userId, TKey id) where TEntity : class;
        ITransaction BeginTransaction();
    }
}
