/*
 * Two Select2Item<int> option types; DNTKDTOSelect adds its own nullable Id property alongside
 * whatever the base type defines.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class DoanhNghiepDTOSelect : Select2Item<int>
    {
        public string MA_SO_THUE { get; set; }
        public string TEN_DOANH_NGHIEP { get; set; }
        public bool? TRANG_THAI_HOAT_DONG { get; set; }
    }
    public class DNTKDTOSelect : Select2Item<int>
    {
        public int? Id { get; set; }
        public bool? TRANGTHAI { get; set; }
        public string TenDoanhNghiep { get; set; }
    }
}
