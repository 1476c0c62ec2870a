/*
 * No members are declared, so instances hold no data.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class SP_GET_C_NHOM_CHITIEU_TINH_Result
    {
    }
}
