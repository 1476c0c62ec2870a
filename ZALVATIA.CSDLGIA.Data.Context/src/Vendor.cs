/*
 * Only DKTS is const; TH and QLTSNN are writable statics.
 */
namespace ZALVATIA.CSDLGIA.Data.Context {
    public class Vendor {

        public const string DKTS = "DKTS";

        public Vendor() {
        }
        public static string TH = "TH";
        public static string QLTSNN = "QLTSNN";
    }
}
