/*
 * Holds only an int KHUVUC_HANHCHINH_ID, with no other fields or references.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class C_KHUVUC_HANHCHINH
    {
        public int KHUVUC_HANHCHINH_ID { get; set; }
    }
}
