/*
 * Narrows IBaseService to one entity type so calls name only the DTO; adds entity-level queries,
 * key-based lookups, a Contain check and update overloads that take the key from the DTO itself.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Repository.Audit;

namespace ZALVATIA.Utils.Service.Base
{
    /// <summary>
    /// IBaseService fixed to one entity type; the generic members project TEntity rows to TDto.
    /// </summary>
    public interface IGenericService<TEntity, TUserKey> : IBaseService<TUserKey> where TEntity : class where TUserKey : struct
    {
        IQueryable<TDto> All<TDto>();
        /// <summary>
        /// The overloads without a type argument work on TEntity rows directly, with no DTO
        /// projection.
        /// </summary>
        IQueryable<TEntity> Filter(params Expression<Func<TEntity, bool>>[] predicates);
        IQueryable<TDto> Filter<TDto>(params Expression<Func<TDto, bool>>[] predicates);
        IQueryable<TDto> FilterPaged<TDto>(PagingParams<TEntity, TDto> pagingParams);
        TEntity Find(params Expression<Func<TEntity, bool>>[] predicates);
        TDto Find<TDto>(params Expression<Func<TDto, bool>>[] predicates);
        /// <summary>
        /// Looks up by primary key values rather than predicates, then returns the row as TDto.
        /// </summary>
        TDto Find<TDto>(params object[] keyValues);
        Task<TEntity> FindAsync(params Expression<Func<TEntity, bool>>[] predicates);
        Task<TDto> FindAsync<TDto>(params Expression<Func<TDto, bool>>[] predicates);
        Task<TDto> FindAsync<TDto>(params object[] keyValues);
        int Count<TDto>(params Expression<Func<TDto, bool>>[] predicates);
        Task<int> CountAsync<TDto>(params Expression<Func<TDto, bool>>[] predicates);
        Task<bool> ContainAsync<TDto>(params Expression<Func<TDto, bool>>[] predicates);
        PagingResult<TDto> GetPaged<TDto>(PagingParams<TEntity, TDto> pagingParams);
        Task<PagingResult<TDto>> GetPagedAsync<TDto>(PagingParams<TEntity, TDto> pagingParams);
        /// <summary>
        /// This overload takes no user id, unlike the other writes here.
        /// </summary>
        Task<TDto> CreateAsync<TDto>(TDto dto);
        Task<TDto> CreateAsync<TDto>(TUserKey userId, TDto dto);
        Task<int> UpdateAsync<TDto>(TUserKey userId, object id, TDto dto);
        /// <summary>
        /// TDto bound to the non-generic IIdentifier only marks the DTO as identifiable; the TKey
        /// overload below lets its Id be read with a known key type.
        /// </summary>
        Task<int> UpdateAsync<TDto>(TUserKey userId, TDto dto) where TDto : IIdentifier;
        Task<int> UpdateAsync<TDto, TKey>(TUserKey userId, TDto dto) where TDto : IIdentifier<TKey>;
        Task<int> DeleteAsync<TKey>(TUserKey userId, TKey id);
        /// <summary>
        /// The params ids let one call delete several rows.
        /// </summary>
        Task<int> DeleteAsync<TKey>(TUserKey userId, params TKey[] ids);
    }
}
