/*
 * Two client kinds with implicit values: JavaScript is 0, NativeConfidential is 1.
 */
namespace ZALVATIA.TSNNTT.Data.Context
{
    public enum ClientType
    {
        JavaScript,
        NativeConfidential
    }
}
