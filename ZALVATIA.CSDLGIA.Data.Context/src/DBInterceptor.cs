/*
 * Hooks into Entity Framework command execution after a data reader is returned. The override only
 * hands off to the base class, so results pass through unchanged, and it runs only once registered
 * with DbInterception.
 */
using Microsoft.AspNet.Identity;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.Interception;
using System.Data.Entity.Migrations;
using System.Security.Claims;
using System.Data.Common;
using System.Data.SqlClient;

namespace ZALVATIA.CSDLGIA.Data.Context
{
    public class DBInterceptor : DbCommandInterceptor
    {
        public override void ReaderExecuted(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext)
        {
            base.ReaderExecuted(command, interceptionContext);
        }
    }
}
