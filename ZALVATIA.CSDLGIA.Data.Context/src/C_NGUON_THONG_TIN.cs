/*
 * Holds only an int ID and a name, with no references.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_NGUON_THONG_TIN
    {
        public int ID { get; set; }
        public string TEN_NGUON_THONG_TIN { get; set; }
    }
}
