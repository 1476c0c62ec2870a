using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using ZALVATIA.CSDLGIA.Data.Context;
using ZALVATIA.Utils.Common;

namespace ZALVATIA.CSDLGIA.Services.Base
{
    /// <summary>
    /// The tables of one CSDLGIA2Entities, each as a ContextTable that queries and changes it
    /// directly; changes are written by the context's SaveChanges.
    /// </summary>
    public class ContextRepository
    {
        public ContextRepository(CSDLGIA2Entities context)
        {
            Context = context;
        }

        public CSDLGIA2Entities Context { get; private set; }

        public ContextTable<C_DIA_BAN> C_DIA_BAN { get { return new ContextTable<C_DIA_BAN>(Context); } }
        public ContextTable<CH_BANG_GIA_COT> CH_BANG_GIA_COT { get { return new ContextTable<CH_BANG_GIA_COT>(Context); } }
        public ContextTable<CH_BANG_GIA_HANG_DULIEU> CH_BANG_GIA_HANG_DULIEU { get { return new ContextTable<CH_BANG_GIA_HANG_DULIEU>(Context); } }
        public ContextTable<CH_CAU_HINH_GIA_DAT_HANG_NHOM_BANG_GIA> CH_CAU_HINH_GIA_DAT_HANG_NHOM_BANG_GIA { get { return new ContextTable<CH_CAU_HINH_GIA_DAT_HANG_NHOM_BANG_GIA>(Context); } }
    }

    public class ContextTable<T> where T : class
    {
        public ContextTable(CSDLGIA2Entities context)
        {
            Context = context;
        }

        public CSDLGIA2Entities Context { get; private set; }

        /// <summary>
        /// Rows for which every predicate holds.
        /// </summary>
        public IQueryable<T> GetAll(params Expression<Func<T, bool>>[] predicates)
        {
            return GetAll(predicates, null);
        }

        /// <summary>
        /// Rows for which every predicate holds, with the navigation path include (if any) loaded.
        /// </summary>
        public IQueryable<T> GetAll(Expression<Func<T, bool>>[] predicates, string include)
        {
            return (include == null ? Context.Set<T>() : Context.Set<T>().Include(include)).WhereMany(predicates);
        }

        public T Get(params object[] keyValues)
        {
            return Context.Set<T>().Find(keyValues);
        }

        public void Add(T entity)
        {
            Context.Set<T>().Add(entity);
        }

        /// <summary>
        /// Attaches entity as changed, so SaveChanges writes all its columns.
        /// </summary>
        public void Edit(T entity)
        {
            Context.Entry(entity).State = EntityState.Modified;
        }
    }
}
