using System;
using System.Data.SQLite;
using System.Globalization;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    /// <summary>
    /// SQLite has no function for DbFunctions.TruncateTime, which queries send as TruncateTime(x):
    /// this one answers the date part of x (registered at the start).
    /// </summary>
    [SQLiteFunction(Name = "TruncateTime", Arguments = 1, FuncType = FunctionType.Scalar)]
    public class TruncateTimeFunction : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] == null || args[0] is DBNull) return null;
            var value = args[0] is string text ? DateTime.Parse(text, CultureInfo.InvariantCulture) : Convert.ToDateTime(args[0], CultureInfo.InvariantCulture);
            return value.Date;
        }
    }
}
