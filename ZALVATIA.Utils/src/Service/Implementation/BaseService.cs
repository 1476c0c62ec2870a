using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Dynamic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using AutoMapper;
using AutoMapper.QueryableExtensions;
using ZALVATIA.Utils.Common;
using ZALVATIA.Utils.Repository;
using ZALVATIA.Utils.Service.Base;

namespace ZALVATIA.Utils.Service.Implementation
{
    /// <summary>
    /// Reads project TEntity rows to TDto with the static AutoMapper configuration; writes map the
    /// DTO onto the entity and go through the repository with the user id, so they are audited.
    /// </summary>
    public class BaseService<TUserKey> : IBaseService<TUserKey> where TUserKey : struct
    {
        protected IRepository<TUserKey> _repository;

        public BaseService(IRepository<TUserKey> repository)
        {
            _repository = repository;
        }

        public IQueryable<TDto> Filter<TEntity, TDto>(params Expression<Func<TDto, bool>>[] predicates) where TEntity : class
        {
            return _repository.All<TEntity>().ProjectTo<TDto>().WhereMany(predicates);
        }

        /// <summary>
        /// A map with AfterMap actions (such as file contents) can't run inside a projection: then the
        /// predicates are rewritten onto the entity and the one row found is mapped in memory.
        /// </summary>
        public TDto Find<TEntity, TDto>(params Expression<Func<TDto, bool>>[] predicates) where TEntity : class
        {
            var typeMap = Mapper.Configuration.FindTypeMapFor<TEntity, TDto>();
            var onEntity = typeMap != null && typeMap.AfterMapActions.Any() ? predicates.Select(p => OnEntity<TEntity, TDto>(typeMap, p)).ToList() : null;
            if (onEntity == null || onEntity.Contains(null))
                return Filter<TEntity, TDto>(predicates).FirstOrDefault();
            var entity = _repository.All<TEntity>().WhereMany(onEntity).FirstOrDefault();
            return entity == null ? default(TDto) : Mapper.Map<TDto>(entity);
        }

        public Task<TDto> FindAsync<TEntity, TDto>(params Expression<Func<TDto, bool>>[] predicates) where TEntity : class
        {
            var typeMap = Mapper.Configuration.FindTypeMapFor<TEntity, TDto>();
            if (typeMap != null && typeMap.AfterMapActions.Any())
                return Task.FromResult(Find<TEntity, TDto>(predicates));
            return Filter<TEntity, TDto>(predicates).FirstOrDefaultAsync();
        }

        /// <summary>The predicate on TDto with each DTO member replaced by its source on TEntity; null when one has none.</summary>
        private static Expression<Func<TEntity, bool>> OnEntity<TEntity, TDto>(TypeMap typeMap, Expression<Func<TDto, bool>> predicate)
        {
            var entity = Expression.Parameter(typeof(TEntity), "e");
            var visitor = new SourceVisitor(predicate.Parameters[0], entity, typeMap);
            try
            {
                var body = visitor.Visit(predicate.Body);
                return visitor.Failed ? null : Expression.Lambda<Func<TEntity, bool>>(body, entity);
            }
            catch (ArgumentException)
            {
                return null; // a member of a nested DTO that the entity's type lacks
            }
        }

        private class SourceVisitor : ExpressionVisitor
        {
            private readonly ParameterExpression _dto, _entity;
            private readonly TypeMap _typeMap;
            public bool Failed;

            public SourceVisitor(ParameterExpression dto, ParameterExpression entity, TypeMap typeMap)
            {
                _dto = dto;
                _entity = entity;
                _typeMap = typeMap;
            }

            protected override Expression VisitMember(MemberExpression node)
            {
                if (node.Expression != _dto) return base.VisitMember(node);
                var map = _typeMap.PropertyMaps.FirstOrDefault(p => p.DestinationName == node.Member.Name && !p.Ignored);
                Expression source = null;
                if (map?.CustomMapExpression != null)
                    source = new Replace(map.CustomMapExpression.Parameters[0], _entity).Visit(map.CustomMapExpression.Body);
                else if (map != null && map.SourceMembers.Any())
                    source = map.SourceMembers.Aggregate((Expression)_entity, Expression.MakeMemberAccess);
                if (source == null) Failed = true;
                return source == null ? node : source.Type == node.Type ? source : Expression.Convert(source, node.Type);
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                if (node == _dto) Failed = true;
                return node;
            }
        }

        private class Replace : ExpressionVisitor
        {
            private readonly Expression _from, _to;

            public Replace(Expression from, Expression to)
            {
                _from = from;
                _to = to;
            }

            public override Expression Visit(Expression node)
            {
                return node == _from ? _to : base.Visit(node);
            }
        }

        public Task<int> CountAsync<TEntity, TDto>(params Expression<Func<TDto, bool>>[] predicates) where TEntity : class
        {
            return Filter<TEntity, TDto>(predicates).CountAsync();
        }

        /// <summary>
        /// Filters, then sorts by SortExpression and skips StartingIndex rows (only when sorted, as
        /// EF needs an order to skip), then takes PageSize rows when PageSize &gt; 0.
        /// </summary>
        public IQueryable<TDto> FilterPaged<TEntity, TDto>(PagingParams<TEntity, TDto> pagingParams) where TEntity : class
        {
            var query = Filter<TEntity, TDto>().WhereMany(pagingParams.Predicates);
            if (!string.IsNullOrEmpty(pagingParams.SortExpression))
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
        /// One page of rows; Count is the number of rows matching the predicates before paging.
        /// </summary>
        public PagingResult<TDto> GetPaged<TEntity, TDto>(PagingParams<TEntity, TDto> pagingParams) where TEntity : class
        {
            return new PagingResult<TDto>
            {
                Count = Filter<TEntity, TDto>().WhereMany(pagingParams.Predicates).Count(),
                Items = FilterPaged(pagingParams).ToList()
            };
        }

        public async Task<PagingResult<TDto>> GetPagedAsync<TEntity, TDto>(PagingParams<TEntity, TDto> pagingParams) where TEntity : class
        {
            return new PagingResult<TDto>
            {
                Count = await Filter<TEntity, TDto>().WhereMany(pagingParams.Predicates).CountAsync(),
                Items = await FilterPaged(pagingParams).ToListAsync()
            };
        }

        /// <summary>
        /// Inserts the DTO as a new TEntity and copies the stored entity (generated keys included)
        /// back onto the DTO when an entity-to-DTO map exists; returns the same DTO.
        /// </summary>
        public async Task<TDto> CreateAsync<TEntity, TDto>(TUserKey userId, TDto dto) where TEntity : class
        {
            var entity = Mapper.Map<TDto, TEntity>(dto);
            await _repository.CreateAsync(userId, entity);
            return MapBack(entity, dto);
        }

        protected TDto MapBack<TEntity, TDto>(TEntity entity, TDto dto)
        {
            return Mapper.Configuration.FindTypeMapFor<TEntity, TDto>() != null ? Mapper.Map(entity, dto) : dto;
        }

        /// <summary>
        /// Loads the entity with key id, maps the DTO onto it and saves it.
        /// </summary>
        public async Task<int> UpdateAsync<TEntity, TDto>(TUserKey userId, object id, TDto dto) where TEntity : class
        {
            var entity = await _repository.FindAsync<TEntity>(id);
            Mapper.Map(dto, entity);
            return await _repository.UpdateAsync(userId, entity);
        }

        public Task<int> DeleteAsync<TEntity, TKey>(TUserKey userId, TKey id) where TEntity : class
        {
            return _repository.DeleteAsync<TEntity, TKey>(userId, id);
        }

        public ITransaction BeginTransaction()
        {
            return _repository.BeginTransaction();
        }
    }
}
