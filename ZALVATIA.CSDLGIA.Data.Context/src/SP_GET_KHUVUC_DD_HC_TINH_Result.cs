/*
 * An empty type with no properties and so no values.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class SP_GET_KHUVUC_DD_HC_TINH_Result
    {
    }
}
