/*
 * Select2 option keyed by int, extended with extra string, nullable int and nullable bool fields
 * beyond the base option members.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;

namespace ZALVATIA.CSDLGIA.Data.Dto.HHDVNhaNuocDinhGia
{
    public class DMVatLieuSelect : Select2Item<int>
    {
        public string MA_PHAN_CAP { get; set; }
        public int? LOAI_CHA_ID { get; set; }
        public bool? LA_CAP_NHO_NHAT { get; set; }
        public string TEN_CHA_GAN_NHAT { get; set; }
    }
}
