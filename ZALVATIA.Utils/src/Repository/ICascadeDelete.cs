/*
 * TContext is the data context type that OnDelete adds pending deletions to.
 */
namespace ZALVATIA.Utils.Repository
{
    /// <summary>
    /// 物理删除前由实体把其从属记录的删除加入同一个Context
    /// </summary>
    public interface ICascadeDelete<TContext>
    {
        void OnDelete(TContext context);
    }
}
