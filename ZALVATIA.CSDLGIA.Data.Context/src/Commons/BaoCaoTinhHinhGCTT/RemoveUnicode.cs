/*
 * Strips diacritics: FormD splits letters from their marks, nonspacing marks are dropped, and the
 * rest is recomposed. Null input returns null.
 */
namespace ZALVATIA.CSDLGIA.Data.Context.Commons.BaoCaoTinhHinhGCTT
{
    using System.Globalization;
    using System.Linq;
    using System.Text;

    public static class RemoveUnicode
    {
        public static string RemoveUnicodeFun(string text)
        {
            if (text == null) return null;
            var chars = text.Normalize(NormalizationForm.FormD)
                .Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark).ToArray();
            // đ and Đ don't decompose, so they are replaced by hand.
            return new string(chars).Normalize(NormalizationForm.FormC).Replace('đ', 'd').Replace('Đ', 'D');
        }
    }
}
