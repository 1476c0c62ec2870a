using System;
using System.Data.SQLite;
using System.Globalization;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    /// <summary>
    /// The SQLite EF6 provider sends string.Contains(p) as CHARINDEX(p, x) > 0, where SQLite's own
    /// CHARINDEX answers 0 for an empty p; the original database matches every text there, so this
    /// one answers the 1-based place of p in x, 1 for an empty p (registered at the start).
    /// </summary>
    [SQLiteFunction(Name = "CHARINDEX", Arguments = 2, FuncType = FunctionType.Scalar)]
    public class CharIndexFunction : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] == null || args[0] is DBNull || args[1] == null || args[1] is DBNull) return null;
            return Convert.ToString(args[1], CultureInfo.InvariantCulture).IndexOf(Convert.ToString(args[0], CultureInfo.InvariantCulture), StringComparison.Ordinal) + 1;
        }
    }
}
