/*
 * Holds an int key, a name and a code, with no references.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_DONVI_HANHCHINH
    {
        public int DONVI_HANHCHINH_ID { get; set; }
        public string TEN_DONVI_HANHCHINH { get; set; }
        public string MA_DONVI_HANHCHINH { get; set; }
    }
}
