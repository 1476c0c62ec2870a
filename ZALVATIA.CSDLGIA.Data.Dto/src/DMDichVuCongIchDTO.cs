/*
 * Plain property bag with no serialization attributes; Id and DICHVU_CONGICH_ID are separate
 * properties, and nothing here keeps them equal.
 */
using System;

namespace ZALVATIA.CSDLGIA.Data.Dto
{
    public class DMDichVuCongIchDTO
    {
        public int Id { get; set; }
        public int DICHVU_CONGICH_ID { get; set; }
        public string TEN_DICH_VU { get; set; }
        public string MA_DICH_VU { get; set; }
        public int? TRANG_THAI { get; set; }
        public int? NGUOI_TAO { get; set; }
        public DateTime? NGAY_TAO { get; set; }
        public string TEN_NGUOI_TAO { get; set; }
    }
}
