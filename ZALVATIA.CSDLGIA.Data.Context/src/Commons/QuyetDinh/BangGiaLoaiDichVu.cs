/*
 * String codes held as constants; each constant's value equals its name except for NSSH and
 * DTBHTGX. Being const, the values are copied into calling code when it compiles, so changing one
 * needs the callers rebuilt.
 */
namespace ZALVATIA.CSDLGIA.Data.Context.Commons.QuyetDinh
{
    public static class BangGiaLoaiDichVu
    {
        /// <summary>
        /// The value NUOC_SH differs from the constant's name, so text compared against NSSH must
        /// carry the value, not the name.
        /// </summary>
        public const string NSSH = "NUOC_SH";
        public const string TGTC = "TGTC";
        public const string KCB = "KCB";
        public const string RUNG = "RUNG";
        public const string PHI = "PHI";
        public const string DATCL = "DATCL";
        public const string DATUBNN = "DATUBNN";
        public const string GDDT = "GDDT";
        public const string DVCI = "DVCI";
        public const string TSVH = "TSVH";
        public const string HHDVBOG = "HHDVBOG";
        public const string TDG = "TDG";
        public const string KKGHHDV = "KKGHHDV";
        public const string KGD = "KGD";
        public const string KOXHCV = "KOXHCV";
        public const string DMNUOC = "DMNUOC";
        public const string TDMN = "TDMN";
        public const string GOXHCV = "GOXHCV";
        public const string DGSDD = "DGSDD";
        public const string CTKC = "CTKC";
        public const string TTMS = "TTMS";
        public const string HHDVCTQLG = "HHDVCTQLG";
        public const string HHDVQDPL = "HHDVQDPL";
        public const string HHDVCSDLGIA = "HHDVCSDLGIA";
        /// <summary>
        /// Holds DTBH, shorter than the constant's name, so text equal to the name won't match it.
        /// </summary>
        public const string DTBHTGX = "DTBH";
        public const string VLXD = "VLXD";
        public const string VLXDTP = "VLXDTP";
        public const string VLXDNSX = "VLXDNSX";
        public const string SPDVTL = "SPDVTL";
        public const string XLVCR = "XLVCR";
    }
}
