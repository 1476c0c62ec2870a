/*
 * Carries only PHUONGPHAP_THAMDINH_ID, which is therefore its key under CodeFirstModel.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_PHUONGPHAP_THAMDINH
    {
        public int PHUONGPHAP_THAMDINH_ID { get; set; }
    }
}
