/*
 * Extends Select2Item<int> with a nullable TRANG_THAI and a string LOAI_HANGHOA_ID.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class HangHoaDichVuDTOSelect : Select2Item<int>
    {
        public int? TRANG_THAI { get; set; }
        public string LOAI_HANGHOA_ID { get; set; }
    }
}
