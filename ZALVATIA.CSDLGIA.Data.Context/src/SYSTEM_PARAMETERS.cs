/*
 * Pair of string properties, KEY and VALUE; either may be null.
 */
namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class SYSTEM_PARAMETERS
    {
        public string KEY { get; set; }
        public string VALUE { get; set; }
    }
}
