/*
 * The non-generic IIdentifier lets IGenericService.UpdateAsync constrain a DTO without naming its
 * key type.
 */
namespace ZALVATIA.Utils.Repository.Audit
{
    /// <summary>
    /// 有唯一标识的对象
    /// </summary>
    public interface IIdentifier
    {
    }

    public interface IIdentifier<TKey> : IIdentifier
    {
        TKey Id { get; set; }
    }
}
