/*
 * A Select2Item<string> option that also carries a nullable int ID and TRANG_THAI.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class LoaiCongTrinhDTOSelect : Select2Item<string>
    {
        public int? TRANG_THAI { get; set; }
        public int? ID { get; set; }
    }
}
