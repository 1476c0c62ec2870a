/*
 * Items starts empty; BaseService sets Count to the unpaged match total.
 */
using System.Collections.Generic;

namespace ZALVATIA.Utils.Repository
{
    /// <summary>
    /// 分页查询结果
    /// </summary>
    public class PagingResult<T>
    {
        public List<T> Items { get; set; } = new List<T>();

        public int Count { get; set; }
    }
}
