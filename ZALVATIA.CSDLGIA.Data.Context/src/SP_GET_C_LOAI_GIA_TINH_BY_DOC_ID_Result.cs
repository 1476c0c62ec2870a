/*
 * Declares nothing, so an instance of it holds no data.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class SP_GET_C_LOAI_GIA_TINH_BY_DOC_ID_Result
    {
    }
}
