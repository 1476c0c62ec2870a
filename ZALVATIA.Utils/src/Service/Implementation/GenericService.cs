/*
 * Binds one entity type, TEntity, to BaseService's generic operations, so callers name only a DTO
 * type. Most members forward to the base's overloads that take the entity type as their first type
 * argument, passing TEntity. The entity-typed Filter, Find and FindAsync and the multi-key
 * DeleteAsync call the inherited repository directly and return entities unmapped. Key lookups
 * fetch the entity from the repository and map it through AutoMapper's static Mapper in ToDto,
 * which turns a missing row into default(TDto).
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using AutoMapper;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Repository.Audit;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.Utils.Service.Implementation
{
    /// <summary>
    /// BaseService fixed to TEntity: the members without an entity type argument work on TEntity.
    /// </summary>
    public class GenericService<TEntity, TUserKey> : BaseService<TUserKey>, IGenericService<TEntity, TUserKey> where TEntity : class where TUserKey : struct
    {
        /// <summary>
        /// The repository goes to BaseService; the _repository member used below is inherited,
        /// since this class declares no fields.
        /// </summary>
        public GenericService(IRepository<TUserKey> repository)
            : base(repository)
        {
        }

        public IQueryable<TDto> All<TDto>()
        {
            return Filter<TEntity, TDto>();
        }

        public IQueryable<TEntity> Filter(params Expression<Func<TEntity, bool>>[] predicates)
        {
            return _repository.Filter(predicates);
        }

        public IQueryable<TDto> Filter<TDto>(params Expression<Func<TDto, bool>>[] predicates)
        {
            return Filter<TEntity, TDto>(predicates);
        }

        public IQueryable<TDto> FilterPaged<TDto>(PagingParams<TEntity, TDto> pagingParams)
        {
            return FilterPaged<TEntity, TDto>(pagingParams);
        }

        public TEntity Find(params Expression<Func<TEntity, bool>>[] predicates)
        {
            return _repository.Find(predicates);
        }

        public TDto Find<TDto>(params Expression<Func<TDto, bool>>[] predicates)
        {
            return Find<TEntity, TDto>(predicates);
        }

        /// <summary>
        /// Finds the entity by primary key and maps it to TDto (default when there is none).
        /// </summary>
        public TDto Find<TDto>(params object[] keyValues)
        {
            // Lambdas cannot convert to object, so a call with predicate lambdas binds to the
            // Expression overload above. Plain key values, e.g. Find<TDto>(5), come here.
            return ToDto<TDto>(_repository.Find<TEntity>(keyValues));
        }

        public Task<TEntity> FindAsync(params Expression<Func<TEntity, bool>>[] predicates)
        {
            return _repository.FindAsync(predicates);
        }

        public Task<TDto> FindAsync<TDto>(params Expression<Func<TDto, bool>>[] predicates)
        {
            return FindAsync<TEntity, TDto>(predicates);
        }

        public async Task<TDto> FindAsync<TDto>(params object[] keyValues)
        {
            // The entity is awaited and only then mapped, so a key with no row completes the task
            // with default(TDto).
            return ToDto<TDto>(await _repository.FindAsync<TEntity>(keyValues));
        }

        private static TDto ToDto<TDto>(TEntity entity)
        {
            // This check keeps a missing entity away from the mapper: the result is default(TDto),
            // which is null for a class DTO and a zeroed value for a struct.
            return entity == null ? default(TDto) : Mapper.Map<TEntity, TDto>(entity);
        }

        public int Count<TDto>(params Expression<Func<TDto, bool>>[] predicates)
        {
            // Queryable.Count is applied to the filtered query, so the counting is left to that
            // query's provider.
            return Filter<TEntity, TDto>(predicates).Count();
        }

        public Task<int> CountAsync<TDto>(params Expression<Func<TDto, bool>>[] predicates)
        {
            return CountAsync<TEntity, TDto>(predicates);
        }

        public Task<bool> ContainAsync<TDto>(params Expression<Func<TDto, bool>>[] predicates)
        {
            // EF6's AnyAsync works only when the filtered query comes from a provider that
            // supports async queries; on a plain LINQ-to-Objects IQueryable it throws
            // InvalidOperationException.
            return Filter<TEntity, TDto>(predicates).AnyAsync();
        }

        public PagingResult<TDto> GetPaged<TDto>(PagingParams<TEntity, TDto> pagingParams)
        {
            return GetPaged<TEntity, TDto>(pagingParams);
        }

        public Task<PagingResult<TDto>> GetPagedAsync<TDto>(PagingParams<TEntity, TDto> pagingParams)
        {
            return GetPagedAsync<TEntity, TDto>(pagingParams);
        }

        /// <summary>
        /// Inserts without a user (nothing is stamped or audited), e.g. a self-registration.
        /// </summary>
        public async Task<TDto> CreateAsync<TDto>(TDto dto)
        {
            // The same entity instance is inserted and then passed to MapBack, so anything the
            // repository set on it during CreateAsync is there when the returned value is built.
            var entity = Mapper.Map<TDto, TEntity>(dto);
            await _repository.CreateAsync(entity);
            return MapBack(entity, dto);
        }

        public Task<TDto> CreateAsync<TDto>(TUserKey userId, TDto dto)
        {
            return CreateAsync<TEntity, TDto>(userId, dto);
        }

        public Task<int> UpdateAsync<TDto>(TUserKey userId, object id, TDto dto)
        {
            return UpdateAsync<TEntity, TDto>(userId, id, dto);
        }

        /// <summary>
        /// Updates the entity whose key is the DTO's Id property.
        /// </summary>
        public Task<int> UpdateAsync<TDto>(TUserKey userId, TDto dto) where TDto : IIdentifier
        {
            // The key is read by the property name Id and passed on as an object; the overload
            // below, with an explicit TKey, reads dto.Id directly.
            return UpdateAsync<TEntity, TDto>(userId, dto.GetProperty("Id"), dto);
        }

        public Task<int> UpdateAsync<TDto, TKey>(TUserKey userId, TDto dto) where TDto : IIdentifier<TKey>
        {
            // TKey appears only in the constraint, which C# type inference ignores, so callers
            // must write both type arguments, e.g. UpdateAsync<OrderDto, int>(userId, dto).
            return UpdateAsync<TEntity, TDto>(userId, dto.Id, dto);
        }

        public Task<int> DeleteAsync<TKey>(TUserKey userId, TKey id)
        {
            return DeleteAsync<TEntity, TKey>(userId, id);
        }

        /// <summary>
        /// A single key binds to the overload above, because a normal-form match beats a params
        /// expansion. Several keys or an explicit array come here and reach the repository in one
        /// DeleteAsync call.
        /// </summary>
        public Task<int> DeleteAsync<TKey>(TUserKey userId, params TKey[] ids)
        {
            return _repository.DeleteAsync<TEntity, TKey>(userId, ids);
        }
    }
}
