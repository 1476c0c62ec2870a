/*
 * Carries only SANPHAM_DICHVU_ID, which is therefore its key under CodeFirstModel.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_SANPHAM_DICHVU
    {
        public int SANPHAM_DICHVU_ID { get; set; }
    }
}
