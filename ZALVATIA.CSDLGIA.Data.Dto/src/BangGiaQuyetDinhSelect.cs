/*
 * Extends Select2Item<int> with area code, unit id, service type, field code and status. DON_VI_ID
 * is non-nullable, so it reads 0 when unset.
 */
using ZALVATIA.CSDLGIA.Data.Dto.Common;
namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class BangGiaQuyetDinhSelect : Select2Item<int>
    {
        public string MA_DIA_BAN { get; set; }
        public int DON_VI_ID { get; set; }
        public string LOAI_DICH_VU { get; set; }
        public string MA_LINHVUC_CHUYENNGANH { get; set; }
        public int? TRANG_THAI { get; set; }
    }
}
