/*
 * Declares no properties, so an instance carries no data at all.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class SP_GET_C_CAUHINH_BANGGIA_CHUNG_DOC_Result
    {
    }
}
