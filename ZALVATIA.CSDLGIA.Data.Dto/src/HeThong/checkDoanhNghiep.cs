/*
 * Pairs a DoanhNghiepId held as a string with an int NguonThongTin.
 */
namespace ZALVATIA.CSDLGIA.Data.Dto.HeThong
{
    public class checkDoanhNghiep
    {
        public string DoanhNghiepId { get; set; }
        public int NguonThongTin { get; set; }
    }
}
