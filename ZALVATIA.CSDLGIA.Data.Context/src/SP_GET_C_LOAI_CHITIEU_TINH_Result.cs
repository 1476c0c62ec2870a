/*
 * Has no members of its own, so instances carry no values.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class SP_GET_C_LOAI_CHITIEU_TINH_Result
    {
    }
}
