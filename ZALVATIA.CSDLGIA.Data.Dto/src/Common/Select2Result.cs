using System.Collections.Generic;

namespace ZALVATIA.CSDLGIA.Data.Dto.Common
{
    /// <summary>
    /// Định nghĩa dữ liệu khi load dropdown ajax select2
    /// </summary>
    public class Select2Result<T>
    {
        /// <summary>
        /// Danh sách dữ liệu được load
        /// </summary>
        public IEnumerable<T> items { get; set; }
        /// <summary>
        /// Tổng số bản ghi
        /// </summary>
        public int total_count { get; set; }
    }
    /// <summary>
    /// With no DataContract here, a serializer uses the lowercase names as they stand, so renaming
    /// id or text changes the wire format.
    /// </summary>
    public class Select2Item<T>
    {
        public T id { get; set; }
        public virtual string text { get; set; }
        public virtual bool? LA_TRA_CUU { get; set; }
    }
}
